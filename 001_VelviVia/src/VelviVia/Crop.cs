/*
 * Holds a fixed table of crop records and maps between crop enum values and numeric RMA ids. Each
 * record pairs a CropTypeEnum value with a display name, market units, LbsPerBu and TargetMC. The
 * static constructor builds the table once, creating the None and Unknown records and three
 * template records first, because several table entries copy their values from them. FindCrop
 * looks a record up by enum value and falls back to Unknown, while GetCropType turns a raw integer
 * into an enum value only when it is a defined member. FindCropType and FindRmaID translate RMA
 * ids in each direction through two separate switch tables that do not undo each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MapShots.COM.UOM;

namespace VelviVia
{
    /// <summary>
    /// Records cannot be changed from outside once built, because every property has a private
    /// setter and is assigned only in the two constructors. Callers normally get a shared record
    /// through FindCrop rather than building their own.
    /// </summary>
    internal class Crop
    {
        /// <summary>
        /// Every member has an explicit value, so reordering members changes nothing. Renumbering
        /// one changes which stored integer GetCropType maps to it. The defined values run without
        /// gaps from -1 through 99, so GetCropType accepts exactly that range.
        /// </summary>
        public enum CropTypeEnum
        {
            /// <summary>
            /// Unknown is itself a defined member. GetCropType(-1) passes the IsDefined check and
            /// returns Unknown through the cast, which is the same result an undefined id such as
            /// 100 gets.
            /// </summary>
            Unknown = -1,
            /// <summary>
            /// None takes 54, the slot between Cotton_4 (53) and Beans_Broad (55), so the numeric
            /// sequence stays unbroken even though None is listed second.
            /// </summary>
            None = 54,
            Soybeans = 0,
            Corn = 1,
            Wheat = 2,
            Oats = 3,
            Rye_Winter = 4,
            Barley_Winter = 5,
            Sorghum = 6,
            Popcorn = 7,
            Beans_Edible = 8,
            Corn_2 = 9,
            Canola = 10,
            Rice = 11,
            Sunflowers = 12,
            Maize_CCM = 13,
            Maize = 14,
            Grains_Other = 15,
            Alfalfa = 16,
            Barley_Fall = 17,
            Barley_Spring = 18,
            Beans_Adzuki = 19,
            Beans_Faber = 20,
            Beans_Field = 21,
            Buckwheat = 22,
            Borage = 23,
            Clover_Crimson = 24,
            Clover_White = 25,
            Flax_Oil = 26,
            Grass_Bent = 27,
            Grass_Blue = 28,
            Grass_Red_Fescue = 29,
            Grass_Orchard = 30,
            Lentils = 31,
            Grass = 32,
            Ryegrass_Annual = 33,
            Lupins = 34,
            Meadowfoam = 35,
            Millet = 36,
            Mustard = 37,
            Peanuts = 38,
            Peas_Chick = 39,
            Peas_Field = 40,
            Rape_Seed = 41,
            Rice_Wild = 42,
            Ryegrass_Per = 43,
            Rye_Spring = 44,
            Safflower = 45,
            Triticale = 46,
            Wheat_Durum = 47,
            Wheat_Spring = 48,
            Wheat_Winter = 49,
            Cotton_ELS = 50,
            Cotton_Upland = 51,
            Cotton_3 = 52,
            Cotton_4 = 53,
            Beans_Broad = 55,
            Berries = 56,
            Bulbs = 57,
            Cabbage = 58,
            Cotton = 59,
            Fruit = 60,
            Grapes = 61,
            Hay_and_Forage = 62,
            Hemp = 63,
            Horseradish = 64,
            Lettuce = 65,
            Melons = 66,
            Nuts = 67,
            Onions = 68,
            Peas_Pigeon = 69,
            Potatoes = 70,
            Spices = 71,
            SugarBeets = 72,
            SugarCane = 73,
            Tomatoes = 74,
            Vegetable = 75,
            Crop_Tractor_1 = 76,
            Crop_Tractor_2 = 77,
            Crop_Tractor_3 = 78,
            Crop_Tractor_4 = 79,
            SugarCane_0 = 80,
            GreenCane = 81,
            BurntCane = 82,
            SeedCane = 83,
            SugarCane_1 = 84,
            SugarCane_2 = 85,
            SugarCane_3 = 86,
            SugarCane_4 = 87,
            Maize_Long = 88,
            Maize_Short = 89,
            Forage_Wet = 90,
            Forage_HalfDry = 91,
            Forage_Dry = 92,
            Alfalfa_Forage = 93,
            Whole_Crop_Wet = 94,
            Whole_Crop_Dry = 95,
            Corn_Cob_Mix = 96,
            Miscanthus = 97,
            Wood = 98,
            Sorghum_Sweet = 99, 
        }

        /// <summary>
        /// This is the key FindCrop compares against. Template records keep Unknown here, but the
        /// copying constructor replaces it, so only the copy's own value is ever looked up.
        /// </summary>
        public CropTypeEnum CropType { get; private set; }
        public string Name { get; private set; }
        /// <summary>
        /// This is UnitsUnknown when the constructor gets no units, as for Fruit, Hemp or the None
        /// record. It is Bu for most grain entries and Kg for the entries near the end of the
        /// table.
        /// </summary>
        public MPS_UOM_Units MarketUnits { get; private set; }
        /// <summary>
        /// A value of 0 means none was given, as for Bulbs, Grapes and every Kg entry. Code that
        /// divides by this value gets infinity or NaN for those records.
        /// </summary>
        public double LbsPerBu { get; private set; }
        /// <summary>
        /// The constructor default is 100, so name-only records such as Fruit or Sugar Cane carry
        /// 100. The Kg entries pass 0 explicitly, so 100 and 0 mark two different kinds of records
        /// without a set value.
        /// </summary>
        public double TargetMC { get; private set; }

        /// <summary>
        /// Built once by the static constructor and never changed afterwards. FindCrop scans it
        /// front to back, so if two entries ever share a CropType, the earlier one wins.
        /// </summary>
        private static readonly List<Crop> List;

        /// <summary>
        /// Both are assigned before List in the static constructor. None is also copied into the
        /// table under CropTypeEnum.None, so FindCrop(CropTypeEnum.None) returns an equal-valued
        /// but separate instance, not this field. Unknown is the fallback FindCrop returns on a
        /// miss.
        /// </summary>
        public static readonly Crop None;
        public static readonly Crop Unknown;

        /// <summary>
        /// Note the parameter order: targetMC comes before lbsPerBu. Most table entries pass both
        /// by name, but the CornCCM template passes them by position, so its 15.5 is TargetMC and
        /// its 56 is LbsPerBu.
        /// </summary>
        public Crop(CropTypeEnum eCropType, string name, MPS_UOM_Units marketUnits = MPS_UOM_Units.UnitsUnknown, double targetMC = 100, double lbsPerBu = 0)
        {
            this.CropType = eCropType;
            this.Name = name;
            this.MarketUnits = marketUnits;
            this.TargetMC = targetMC;
            this.LbsPerBu = lbsPerBu;
        }

        /// <summary>
        /// This copies every value except CropType from a template. That lets several enum ids
        /// share one name and set of units, such as the five cotton ids or the SugarCane_n ids.
        /// </summary>
        private Crop(CropTypeEnum eCropType, Crop crop)
        {
            // The template's own CropType is dropped, which is why the templates can be built with
            // Unknown and never collide with real entries. The template must not be null, or
            // reading crop.Name throws, so None and Unknown must exist before List is built.
            this.CropType = eCropType;
            this.Name = crop.Name;
            this.MarketUnits = crop.MarketUnits;
            this.TargetMC = crop.TargetMC;
            this.LbsPerBu = crop.LbsPerBu;
        }

        /// <summary>
        /// Guards a raw integer, for example one read from stored data, before it is treated as an
        /// enum value. A bare cast alone would produce undefined values that match no switch case
        /// and no table entry.
        /// </summary>
        public static CropTypeEnum GetCropType(int cropID)
        {
            // IsDefined compares the boxed int against the enum's declared values, so 54 returns
            // None, 99 returns Sorghum_Sweet, and 100 or -5 return Unknown. This works only
            // because the argument type matches the enum's underlying int type.
            if (!Enum.IsDefined(typeof(CropTypeEnum), cropID))
                return CropTypeEnum.Unknown;
            else
                return (CropTypeEnum)cropID;
        }

        /// <summary>
        /// A linear lookup over the roughly one hundred table entries, so the cost is small but
        /// grows with the table.
        /// </summary>
        public static Crop FindCrop(CropTypeEnum eCrop)
        {
            // FirstOrDefault yields null when nothing matches, and the ?? turns that into the
            // shared Unknown record. For example, FindCrop(CropTypeEnum.Unknown) finds no entry,
            // because the Unknown and template records are never added to List, and so returns
            // Crop.Unknown. An out-of-range cast such as (CropTypeEnum)500 ends the same way.
            return List.FirstOrDefault(c => c.CropType == eCrop) ?? Crop.Unknown;
        }

        // RMA ID : https://sdms-rma.sc.egov.usda.gov/SDMWEB/sitecrop.aspx
        public static CropTypeEnum FindCropType(int rmaID)
        {
            // Every path through the switch below assigns eCrop, including the default, so this
            // method never returns Unknown. An unmatched id yields None.
            CropTypeEnum eCrop = CropTypeEnum.Unknown;
            // Many ids collapse onto one crop. For example, 21 and 22 both give Cotton, 41, 42, 44
            // and 62 all give Corn, and 34, 36, 60 and several ids above 200 all give Fruit. The
            // cases are not in numeric order, so search for an id rather than scanning for it.
            switch (rmaID)
            {
                case 11: eCrop = CropTypeEnum.Wheat; break;
                case 12: eCrop = CropTypeEnum.Berries; break;
                case 13: eCrop = CropTypeEnum.Onions; break;
                case 15: eCrop = CropTypeEnum.Canola; break;
                case 16: eCrop = CropTypeEnum.Oats; break;
                case 17: eCrop = CropTypeEnum.Millet; break;
                case 18: eCrop = CropTypeEnum.Rice; break;
                case 20: eCrop = CropTypeEnum.Nuts; break;
                case 21: eCrop = CropTypeEnum.Cotton; break;
                case 22: eCrop = CropTypeEnum.Cotton; break;
                case 23: eCrop = CropTypeEnum.Nuts; break;
                case 31: eCrop = CropTypeEnum.Flax_Oil; break;
                case 32: eCrop = CropTypeEnum.Hay_and_Forage; break;
                case 33: eCrop = CropTypeEnum.Hay_and_Forage; break;
                case 34: eCrop = CropTypeEnum.Fruit; break;
                case 210: eCrop = CropTypeEnum.Fruit; break;
                case 257: eCrop = CropTypeEnum.Fruit; break;
                case 36: eCrop = CropTypeEnum.Fruit; break;
                case 38: eCrop = CropTypeEnum.SugarCane; break;
                // Ids listed explicitly as None behave the same as the default branch. A caller
                // therefore cannot tell a known id that maps to no crop from an id this table does
                // not list.
                case 230: eCrop = CropTypeEnum.None; break;
                case 39: eCrop = CropTypeEnum.SugarBeets; break;
                case 41: eCrop = CropTypeEnum.Corn; break;
                case 229: eCrop = CropTypeEnum.None; break;
                case 42: eCrop = CropTypeEnum.Corn; break;
                case 43: eCrop = CropTypeEnum.Popcorn; break;
                case 44: eCrop = CropTypeEnum.Corn; break;
                case 46: eCrop = CropTypeEnum.Beans_Edible; break;
                case 47: eCrop = CropTypeEnum.Beans_Field; break;
                case 49: eCrop = CropTypeEnum.Safflower; break;
                case 50: eCrop = CropTypeEnum.Sorghum; break;
                case 62: eCrop = CropTypeEnum.Corn; break;
                case 501: eCrop = CropTypeEnum.Fruit; break;
                case 256: eCrop = CropTypeEnum.None; break;
                case 51: eCrop = CropTypeEnum.Sorghum; break;
                case 52: eCrop = CropTypeEnum.Grapes; break;
                case 53: eCrop = CropTypeEnum.Grapes; break;
                case 57: eCrop = CropTypeEnum.Berries; break;
                case 58: eCrop = CropTypeEnum.Berries; break;
                case 59: eCrop = CropTypeEnum.Sorghum; break;
                case 60: eCrop = CropTypeEnum.Fruit; break;
                case 64: eCrop = CropTypeEnum.None; break;
                case 67: eCrop = CropTypeEnum.Peas_Field; break;
                case 72: eCrop = CropTypeEnum.Cabbage; break;
                case 74: eCrop = CropTypeEnum.Spices; break;
                case 75: eCrop = CropTypeEnum.Peanuts; break;
                case 78: eCrop = CropTypeEnum.Sunflowers; break;
                case 81: eCrop = CropTypeEnum.Soybeans; break;
                case 83: eCrop = CropTypeEnum.Spices; break;
                case 84: eCrop = CropTypeEnum.Potatoes; break;
                case 86: eCrop = CropTypeEnum.Tomatoes; break;
                case 87: eCrop = CropTypeEnum.Tomatoes; break;
                case 89: eCrop = CropTypeEnum.Fruit; break;
                case 91: eCrop = CropTypeEnum.Barley_Winter; break;
                case 92: eCrop = CropTypeEnum.Fruit; break;
                case 94: eCrop = CropTypeEnum.Rye_Winter; break;
                case 114: eCrop = CropTypeEnum.Buckwheat; break;
                case 147: eCrop = CropTypeEnum.None; break;
                case 201: eCrop = CropTypeEnum.Fruit; break;
                case 202: eCrop = CropTypeEnum.Fruit; break;
                case 205: eCrop = CropTypeEnum.Fruit; break;
                case 214: eCrop = CropTypeEnum.Fruit; break;
                case 231: eCrop = CropTypeEnum.None; break;
                case 470: eCrop = CropTypeEnum.Nuts; break;
                // The fallback is None rather than Unknown. Callers that test the result for
                // Unknown will never see it from this method.
                default: eCrop = CropTypeEnum.None; break;
            }
            return eCrop;
        }

        // RMA ID : https://sdms-rma.sc.egov.usda.gov/SDMWEB/sitecrop.aspx
        public static int FindRmaID(CropTypeEnum eCrop)
        {
            // int.MinValue is the result meaning "no id". It is what every crop without a number
            // below gets, and what None, Unknown and any undefined enum value get through the
            // default.
            int rmaID = int.MinValue;
            // This table does not invert FindCropType. For example, Corn_2 gives 41 but 41 gives
            // Corn, Alfalfa gives 33 but 33 gives Hay_and_Forage, Lentils gives 67 but 67 gives
            // Peas_Field, and Meadowfoam gives 15 but 15 gives Canola. A round trip keeps an enum
            // value only for entries such as Wheat, Grapes or Sorghum.
            switch (eCrop)
            {
                case CropTypeEnum.Alfalfa: rmaID = 33; break;
                // Explicit int.MinValue cases give the same result as the default. Removing them
                // would not change any return value.
                case CropTypeEnum.Alfalfa_Forage: rmaID = int.MinValue; break;
                case CropTypeEnum.Barley_Fall: rmaID = 91; break;
                case CropTypeEnum.Barley_Spring: rmaID = 91; break;
                case CropTypeEnum.Barley_Winter: rmaID = 91; break;
                case CropTypeEnum.Beans_Adzuki: rmaID = 46; break;
                case CropTypeEnum.Beans_Broad: rmaID = 46; break;
                case CropTypeEnum.Beans_Edible: rmaID = 46; break;
                case CropTypeEnum.Beans_Faber: rmaID = 46; break;
                case CropTypeEnum.Beans_Field: rmaID = 47; break;
                case CropTypeEnum.Berries: rmaID = int.MinValue; break;
                case CropTypeEnum.Borage: rmaID = int.MinValue; break;
                case CropTypeEnum.Buckwheat: rmaID = 114; break;
                case CropTypeEnum.Bulbs: rmaID = int.MinValue; break;
                case CropTypeEnum.BurntCane: rmaID = int.MinValue; break;
                case CropTypeEnum.Cabbage: rmaID = 72; break;
                case CropTypeEnum.Canola: rmaID = 15; break;
                case CropTypeEnum.Clover_Crimson: rmaID = 33; break;
                case CropTypeEnum.Clover_White: rmaID = 33; break;
                case CropTypeEnum.Corn: rmaID = 41; break;
                case CropTypeEnum.Corn_2: rmaID = 41; break;
                case CropTypeEnum.Corn_Cob_Mix: rmaID = int.MinValue; break;
                case CropTypeEnum.Cotton: rmaID = 21; break;
                case CropTypeEnum.Cotton_3: rmaID = 21; break;
                case CropTypeEnum.Cotton_4: rmaID = 21; break;
                case CropTypeEnum.Cotton_ELS: rmaID = 22; break;
                case CropTypeEnum.Cotton_Upland: rmaID = 21; break;
                case CropTypeEnum.Crop_Tractor_1: rmaID = int.MinValue; break;
                case CropTypeEnum.Crop_Tractor_2: rmaID = int.MinValue; break;
                case CropTypeEnum.Crop_Tractor_3: rmaID = int.MinValue; break;
                case CropTypeEnum.Crop_Tractor_4: rmaID = int.MinValue; break;
                case CropTypeEnum.Flax_Oil: rmaID = 31; break;
                case CropTypeEnum.Forage_Dry: rmaID = int.MinValue; break;
                case CropTypeEnum.Forage_HalfDry: rmaID = int.MinValue; break;
                case CropTypeEnum.Forage_Wet: rmaID = int.MinValue; break;
                case CropTypeEnum.Fruit: rmaID = int.MinValue; break;
                case CropTypeEnum.Grains_Other: rmaID = int.MinValue; break;
                case CropTypeEnum.Grapes: rmaID = 53; break;
                case CropTypeEnum.Grass: rmaID = 32; break;
                case CropTypeEnum.Grass_Bent: rmaID = 32; break;
                case CropTypeEnum.Grass_Blue: rmaID = 32; break;
                case CropTypeEnum.Grass_Orchard: rmaID = 32; break;
                case CropTypeEnum.Grass_Red_Fescue: rmaID = 32; break;
                case CropTypeEnum.GreenCane: rmaID = int.MinValue; break;
                case CropTypeEnum.Hay_and_Forage: rmaID = 33; break;
                case CropTypeEnum.Hemp: rmaID = int.MinValue; break;
                case CropTypeEnum.Horseradish: rmaID = int.MinValue; break;
                case CropTypeEnum.Lentils: rmaID = 67; break;
                case CropTypeEnum.Lettuce: rmaID = int.MinValue; break;
                case CropTypeEnum.Lupins: rmaID = 47; break;
                case CropTypeEnum.Maize: rmaID = 41; break;
                case CropTypeEnum.Maize_CCM: rmaID = 41; break;
                case CropTypeEnum.Maize_Long: rmaID = int.MinValue; break;
                case CropTypeEnum.Maize_Short: rmaID = int.MinValue; break;
                case CropTypeEnum.Meadowfoam: rmaID = 15; break;
                case CropTypeEnum.Melons: rmaID = int.MinValue; break;
                case CropTypeEnum.Millet: rmaID = 17; break;
                case CropTypeEnum.Miscanthus: rmaID = int.MinValue; break;
                case CropTypeEnum.Mustard: rmaID = int.MinValue; break;
                case CropTypeEnum.Nuts: rmaID = int.MinValue; break;
                case CropTypeEnum.Oats: rmaID = 16; break;
                case CropTypeEnum.Onions: rmaID = 13; break;
                case CropTypeEnum.Peanuts: rmaID = 75; break;
                case CropTypeEnum.Peas_Chick: rmaID = 67; break;
                case CropTypeEnum.Peas_Field: rmaID = 67; break;
                case CropTypeEnum.Peas_Pigeon: rmaID = 67; break;
                case CropTypeEnum.Popcorn: rmaID = 43; break;
                case CropTypeEnum.Potatoes: rmaID = 84; break;
                case CropTypeEnum.Rape_Seed: rmaID = 15; break;
                case CropTypeEnum.Rice: rmaID = 18; break;
                case CropTypeEnum.Rice_Wild: rmaID = 18; break;
                case CropTypeEnum.Rye_Spring: rmaID = 94; break;
                case CropTypeEnum.Rye_Winter: rmaID = 94; break;
                case CropTypeEnum.Ryegrass_Annual: rmaID = 94; break;
                case CropTypeEnum.Ryegrass_Per: rmaID = 94; break;
                case CropTypeEnum.Safflower: rmaID = 49; break;
                case CropTypeEnum.SeedCane: rmaID = int.MinValue; break;
                case CropTypeEnum.Sorghum: rmaID = 51; break;
                case CropTypeEnum.Sorghum_Sweet: rmaID = 51; break;
                case CropTypeEnum.Soybeans: rmaID = 81; break;
                case CropTypeEnum.Spices: rmaID = int.MinValue; break;
                case CropTypeEnum.SugarBeets: rmaID = 39; break;
                case CropTypeEnum.SugarCane: rmaID = 38; break;
                case CropTypeEnum.SugarCane_0: rmaID = 38; break;
                case CropTypeEnum.SugarCane_1: rmaID = 38; break;
                case CropTypeEnum.SugarCane_2: rmaID = 38; break;
                case CropTypeEnum.SugarCane_3: rmaID = 38; break;
                case CropTypeEnum.SugarCane_4: rmaID = 38; break;
                case CropTypeEnum.Sunflowers: rmaID = 78; break;
                case CropTypeEnum.Tomatoes: rmaID = 87; break;
                case CropTypeEnum.Triticale: rmaID = 94; break;
                case CropTypeEnum.Vegetable: rmaID = int.MinValue; break;
                case CropTypeEnum.Wheat: rmaID = 11; break;
                case CropTypeEnum.Wheat_Durum: rmaID = 11; break;
                case CropTypeEnum.Wheat_Spring: rmaID = 11; break;
                case CropTypeEnum.Wheat_Winter: rmaID = 11; break;
                case CropTypeEnum.Whole_Crop_Dry: rmaID = int.MinValue; break;
                case CropTypeEnum.Whole_Crop_Wet: rmaID = int.MinValue; break;
                case CropTypeEnum.Wood: rmaID = int.MinValue; break;
                // Also reached by None and Unknown, since neither has a case. Passing int.MinValue
                // back into FindCropType then hits its default and yields None.
                default: rmaID = int.MinValue; break;
            }
            return rmaID;
        }

        /// <summary>
        /// Runs once, before the first access to any static member. The three templates and the
        /// None and Unknown records are created first, because the list initializer copies from
        /// them. Building List before assigning None or Unknown would pass null into the copying
        /// constructor and throw inside this type initializer.
        /// </summary>
        static Crop()
        {
            // The arguments are positional, so 15.5 lands in targetMC and 56 in lbsPerBu. The
            // template is copied into Corn, Corn_2, Maize_CCM and Maize, which all show the name
            // "Corn".
            Crop CornCCM = new Crop(CropTypeEnum.Unknown, "Corn", MPS_UOM_Units.Bu, 15.5, 56);
            // Only LbsPerBu is passed by name, so TargetMC stays at the default 100. The template
            // is copied into Cotton and the four Cotton_ enum entries, so all five share the name
            // "Cotton" and Bunit units.
            Crop CottonLint = new Crop(CropTypeEnum.Unknown, "Cotton", MPS_UOM_Units.Bunit, lbsPerBu: 32);
            // Only a name is given, so its copies SugarCane_0 through SugarCane_4 get
            // UnitsUnknown, TargetMC 100 and LbsPerBu 0. Their name is "Sugarcane", which differs
            // from the separate SugarCane entry named "Sugar Cane".
            Crop SugarCaneBunit = new Crop(CropTypeEnum.Unknown, "Sugarcane");

            // Assigned here, before List, because the list's None entry and the four Crop_Tractor
            // entries copy from these records. Those entries therefore show the names "None" and
            // "Unknown".
            None = new Crop(CropTypeEnum.None, "None");
            Unknown = new Crop(CropTypeEnum.Unknown, "Unknown");

            // The entries follow enum order up to Cotton_4, then None (54), then the values from
            // 55 upward. Order matters only through FindCrop's first-match rule. Entries built
            // from a template share its values but are separate objects, so a change to one
            // template's constructor call affects every entry copied from it.
            List = new List<Crop>()
            {
                new Crop(CropTypeEnum.Soybeans, "Soybeans", MPS_UOM_Units.Bu, lbsPerBu: 60, targetMC: 13), 
                new Crop(CropTypeEnum.Corn, CornCCM),
                new Crop(CropTypeEnum.Wheat, "Wheat", MPS_UOM_Units.Bu, lbsPerBu: 60, targetMC: 13.5),
                new Crop(CropTypeEnum.Oats, "Oats", MPS_UOM_Units.Bu, lbsPerBu: 32, targetMC: 14),
                new Crop(CropTypeEnum.Rye_Winter, "Rye (Winter)", MPS_UOM_Units.Bu, lbsPerBu: 56, targetMC: 14),
                new Crop(CropTypeEnum.Barley_Winter, "Barley (Winter)", MPS_UOM_Units.Bu, lbsPerBu: 48, targetMC: 14.5),
                new Crop(CropTypeEnum.Sorghum, "Sorghum", MPS_UOM_Units.Bu, lbsPerBu: 56, targetMC: 15.5),
                new Crop(CropTypeEnum.Popcorn, "Popcorn", MPS_UOM_Units.Bu, lbsPerBu: 100, targetMC: 15.5),
                new Crop(CropTypeEnum.Beans_Edible, "Beans (Edible)", MPS_UOM_Units.Bu, lbsPerBu: 60, targetMC: 13),
                new Crop(CropTypeEnum.Corn_2, CornCCM), 
                new Crop(CropTypeEnum.Canola, "Canola", MPS_UOM_Units.Bu, lbsPerBu: 50, targetMC: 8.5),
                new Crop(CropTypeEnum.Rice, "Rice", MPS_UOM_Units.Bu, lbsPerBu: 45, targetMC: 14),
                new Crop(CropTypeEnum.Sunflowers, "Sunflowers", MPS_UOM_Units.Bu, lbsPerBu: 100, targetMC: 10),
                new Crop(CropTypeEnum.Maize_CCM, CornCCM),
                new Crop(CropTypeEnum.Maize, CornCCM), 
                new Crop(CropTypeEnum.Grains_Other, "Grains (Other)", MPS_UOM_Units.Bu, lbsPerBu: 40, targetMC: 14),
                new Crop(CropTypeEnum.Alfalfa, "Alfalfa", MPS_UOM_Units.Bu, lbsPerBu: 60, targetMC: 14),
                new Crop(CropTypeEnum.Barley_Fall, "Barley (Fall)", MPS_UOM_Units.Bu, lbsPerBu: 48, targetMC: 14.5),
                new Crop(CropTypeEnum.Barley_Spring, "Barley (Spring)", MPS_UOM_Units.Bu, lbsPerBu: 48, targetMC: 14.5),
                new Crop(CropTypeEnum.Beans_Adzuki, "Beans (Adzuki)", MPS_UOM_Units.Bu, lbsPerBu: 60, targetMC: 13),
                new Crop(CropTypeEnum.Beans_Faber, "Beans (Faber)", MPS_UOM_Units.Bu, lbsPerBu: 60, targetMC: 13),
                new Crop(CropTypeEnum.Beans_Field, "Beans (Field)", MPS_UOM_Units.Bu, lbsPerBu: 60, targetMC: 13),
                new Crop(CropTypeEnum.Buckwheat, "Buckwheat", MPS_UOM_Units.Bu, lbsPerBu: 44, targetMC: 13),
                new Crop(CropTypeEnum.Borage, "Borage", MPS_UOM_Units.Bu, lbsPerBu: 60, targetMC: 14),
                new Crop(CropTypeEnum.Clover_Crimson, "Clover (Crimson)", MPS_UOM_Units.Bu, lbsPerBu: 60, targetMC: 14),
                new Crop(CropTypeEnum.Clover_White, "Clover (White)", MPS_UOM_Units.Bu, lbsPerBu: 60, targetMC: 14),
                new Crop(CropTypeEnum.Flax_Oil, "Flax Oil", MPS_UOM_Units.Bu, lbsPerBu: 60, targetMC: 10),
                new Crop(CropTypeEnum.Grass_Bent, "Grass (Bent)", MPS_UOM_Units.Bu, lbsPerBu: 14, targetMC: 14),
                new Crop(CropTypeEnum.Grass_Blue, "Grass (Blue)", MPS_UOM_Units.Bu, lbsPerBu: 14, targetMC: 14),
                new Crop(CropTypeEnum.Grass_Red_Fescue, "Grass (Red Fescue)", MPS_UOM_Units.Bu, lbsPerBu: 14, targetMC: 14),
                new Crop(CropTypeEnum.Grass_Orchard, "Grass (Orchard)", MPS_UOM_Units.Bu, lbsPerBu: 14, targetMC: 14),
                new Crop(CropTypeEnum.Lentils, "Lentils", MPS_UOM_Units.Bu, lbsPerBu: 60, targetMC: 14),
                new Crop(CropTypeEnum.Grass, "Grass", MPS_UOM_Units.Bu, lbsPerBu: 14, targetMC: 14),
                new Crop(CropTypeEnum.Ryegrass_Annual, "Ryegrass (Annual)", MPS_UOM_Units.Bu, lbsPerBu: 56, targetMC: 14),
                new Crop(CropTypeEnum.Lupins, "Lupins", MPS_UOM_Units.Bu, lbsPerBu: 60, targetMC: 13),
                new Crop(CropTypeEnum.Meadowfoam, "Meadowfoam", MPS_UOM_Units.Bu, lbsPerBu: 60, targetMC: 12),
                new Crop(CropTypeEnum.Millet, "Millet", MPS_UOM_Units.Bu, lbsPerBu: 50, targetMC: 13),
                new Crop(CropTypeEnum.Mustard, "Mustard", MPS_UOM_Units.Bu, lbsPerBu: 55, targetMC: 10), 
                new Crop(CropTypeEnum.Peanuts, "Peanuts", MPS_UOM_Units.Bu, lbsPerBu: 45, targetMC: 10),
                new Crop(CropTypeEnum.Peas_Chick, "Peas (Chick)", MPS_UOM_Units.Bu, lbsPerBu: 60, targetMC: 13),
                new Crop(CropTypeEnum.Peas_Field, "Peas (Field)", MPS_UOM_Units.Bu, lbsPerBu: 60, targetMC: 13),
                new Crop(CropTypeEnum.Rape_Seed, "Rape (Seed)", MPS_UOM_Units.Bu, lbsPerBu: 60, targetMC: 8.5),
                new Crop(CropTypeEnum.Rice_Wild, "Rice (Wild)", MPS_UOM_Units.Bu, lbsPerBu: 45, targetMC: 14),
                new Crop(CropTypeEnum.Ryegrass_Per, "Ryegrass (Per)", MPS_UOM_Units.Bu, lbsPerBu: 56, targetMC: 14),
                new Crop(CropTypeEnum.Rye_Spring, "Rye (Spring)", MPS_UOM_Units.Bu, lbsPerBu: 56, targetMC: 14),
                new Crop(CropTypeEnum.Safflower, "Safflower", MPS_UOM_Units.Bu, lbsPerBu: 38, targetMC: 8),
                new Crop(CropTypeEnum.Triticale, "Triticale", MPS_UOM_Units.Bu, lbsPerBu: 50, targetMC: 14),
                new Crop(CropTypeEnum.Wheat_Durum, "Wheat (Durum)", MPS_UOM_Units.Bu, lbsPerBu: 60, targetMC: 13.5),
                new Crop(CropTypeEnum.Wheat_Spring, "Wheat (Spring)", MPS_UOM_Units.Bu, lbsPerBu: 60, targetMC: 13.5),
                new Crop(CropTypeEnum.Wheat_Winter, "Wheat (Winter)", MPS_UOM_Units.Bu, lbsPerBu: 60, targetMC: 13.5),
                new Crop(CropTypeEnum.Cotton_ELS, CottonLint), 
                new Crop(CropTypeEnum.Cotton_Upland, CottonLint),
                new Crop(CropTypeEnum.Cotton_3, CottonLint), 
                new Crop(CropTypeEnum.Cotton_4, CottonLint), 
    
                new Crop(CropTypeEnum.None, None), 

                new Crop(CropTypeEnum.Beans_Broad, "Beans (Broad)", MPS_UOM_Units.Bu, lbsPerBu: 60), 
                new Crop(CropTypeEnum.Berries, "Berries", MPS_UOM_Units.Bu, lbsPerBu: 40),
                new Crop(CropTypeEnum.Bulbs, "Bulbs"), 
                new Crop(CropTypeEnum.Cabbage, "Cabbage", MPS_UOM_Units.Bu, lbsPerBu: 50), 
                new Crop(CropTypeEnum.Cotton, CottonLint), 
                new Crop(CropTypeEnum.Fruit, "Fruit"), 
                new Crop(CropTypeEnum.Grapes, "Grapes"), 
                new Crop(CropTypeEnum.Hay_and_Forage, "Hay & Forage"),  
                new Crop(CropTypeEnum.Hemp, "Hemp"), 
                new Crop(CropTypeEnum.Horseradish, "Horseradish"), 
                new Crop(CropTypeEnum.Lettuce, "Lettuce"), 
                new Crop(CropTypeEnum.Melons, "Melons"),
                new Crop(CropTypeEnum.Nuts, "Nuts"), 
                new Crop(CropTypeEnum.Onions, "Onions", MPS_UOM_Units.Bu, lbsPerBu: 57), // https://www.apsnet.org/edcenter/resources/commonnames/Pages/FreshVeg.aspx
                new Crop(CropTypeEnum.Peas_Pigeon, "Peas (Pigeon)"), 
                new Crop(CropTypeEnum.Potatoes, "Potatoes"), 
                new Crop(CropTypeEnum.Spices, "Spices"), 
                new Crop(CropTypeEnum.SugarBeets, "Sugar Beets"), 
                new Crop(CropTypeEnum.SugarCane, "Sugar Cane"), 
                new Crop(CropTypeEnum.Tomatoes, "Tomatoes", MPS_UOM_Units.Bu, lbsPerBu: 53), // https://www.apsnet.org/edcenter/resources/commonnames/Pages/FreshVeg.aspx
                new Crop(CropTypeEnum.Vegetable, "Vegetable"), 
                new Crop(CropTypeEnum.Crop_Tractor_1, Crop.Unknown),
                new Crop(CropTypeEnum.Crop_Tractor_2, Crop.Unknown),
                new Crop(CropTypeEnum.Crop_Tractor_3, Crop.Unknown),
                new Crop(CropTypeEnum.Crop_Tractor_4, Crop.Unknown),
                new Crop(CropTypeEnum.SugarCane_0, SugarCaneBunit),
                new Crop(CropTypeEnum.GreenCane, "Greencane"), 
                new Crop(CropTypeEnum.BurntCane, "Burntcane"), 
                new Crop(CropTypeEnum.SeedCane, "SeedCane"), 
                new Crop(CropTypeEnum.SugarCane_1, SugarCaneBunit),
                new Crop(CropTypeEnum.SugarCane_2, SugarCaneBunit),
                new Crop(CropTypeEnum.SugarCane_3, SugarCaneBunit),
                new Crop(CropTypeEnum.SugarCane_4, SugarCaneBunit),
                new Crop(CropTypeEnum.Maize_Long, "Maize (long)", MPS_UOM_Units.Kg, targetMC: 0),
                new Crop(CropTypeEnum.Maize_Short, "Maize (short)", MPS_UOM_Units.Kg, targetMC: 0),
                new Crop(CropTypeEnum.Forage_Wet, "Forage (wet)", MPS_UOM_Units.Kg, targetMC: 0),
                new Crop(CropTypeEnum.Forage_HalfDry, "Forage (half dry)", MPS_UOM_Units.Kg, targetMC: 0),
                new Crop(CropTypeEnum.Forage_Dry, "Forage (dry)", MPS_UOM_Units.Kg, targetMC: 0),
                new Crop(CropTypeEnum.Alfalfa_Forage, "Alfalfa", MPS_UOM_Units.Kg, targetMC: 0),
                new Crop(CropTypeEnum.Whole_Crop_Wet, "Whole Crop (wet)", MPS_UOM_Units.Kg, targetMC: 0),
                new Crop(CropTypeEnum.Whole_Crop_Dry, "Whole Crop (dry)", MPS_UOM_Units.Kg, targetMC: 0),
                new Crop(CropTypeEnum.Corn_Cob_Mix, "Corn Cob Mix", MPS_UOM_Units.Kg, targetMC: 0),
                new Crop(CropTypeEnum.Miscanthus, "Miscanthus", MPS_UOM_Units.Kg, targetMC: 0),
                new Crop(CropTypeEnum.Wood, "Wood", MPS_UOM_Units.Kg, targetMC: 0),
                new Crop(CropTypeEnum.Sorghum_Sweet, "Sweet Sorghum", MPS_UOM_Units.Kg, targetMC: 0),
            };
        }


    }
}
