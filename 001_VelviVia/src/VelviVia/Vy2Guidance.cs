/*
 * Exposes one field's guidance data from a Voyager 2 card as a selectable file entry that can be
 * loaded into a FODM summary. The constructor reads everything it needs up front: it keeps the
 * grower, farm and field SUIDs and the guidance text, and fills the display properties. Read later
 * uses the stored SUIDs to find the same farm, grower and field on the card it is given. It gets
 * the field's domain from the loader, writes the stored guidance into it, and reports one unit of
 * progress.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using MapShots.COM.FODM;
using CNHVoyager2;

namespace VelviVia
{
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]     
    [ProgId("VelviVia.Vy2Guidance")]     
    [Guid("5A1F0DC7-70CC-4C3B-B5F9-37E315151B05")]
    public class Vy2Guidance : IfoFile, IFileReader
    {
        MapShots.COM.FODM.IfoProperties _properties;
        string _growerSUID;
        string _farmSUID;
        string _fieldSUID;
        /// <summary>
        /// Guidance text captured when the object is built; Read writes this stored copy rather
        /// than reading the field again.
        /// </summary>
        string _guidance;

        public Vy2Guidance(Vyg2Card card, ICNHV2Farm farm, ICNHV2Field field)
        {
            Vyg2Grower grower = card.GetGrower(farm);

            _properties = Helper.CreateProgID<IfoProperties>("FODM.foProperties");
            _growerSUID = grower.SUID;
            _farmSUID = farm.SUID;
            _fieldSUID = field.SUID;

            _guidance = CNHInfo.GetGuidance(field);

            // Key comes only from the field SUID, so two entries for the same field get the same
            // key.
            Key = "guidn:" + field.SUID;
            Name = field.Name;
            Selected = true;

            // Max on a DateTime selector throws when GuidanceCollection is empty, so construction
            // fails for a field with no guidance.
            DateTime lastDate = Helper.AsEnumerable(field.GuidanceCollection).Max(o => o.DateCreated);

            Helper.Assign(_properties, "Type", "Guidance");
            Helper.Assign(_properties, "Grower", grower.Name);
            Helper.Assign(_properties, "Farm", farm.Name);
            Helper.Assign(_properties, "Field", field.Name);
            Helper.Assign(_properties, "Crop", "");
            Helper.Assign(_properties, "Status", "");
            Helper.Assign(_properties, "StartTime", lastDate.ToString());
        }

        #region IfoFile Members

        public bool Cartesian { get { return false; } }

        public string Extension { get { return ""; } }

        public string Folder { get { return ""; } }

        public string FullPath { get { return ""; } }

        public string Key { get; private set; }
        
        public string Name { get; private set; }

        public string ProjectionCode { get { return ""; } }

		public IfoProperties Properties { get { return _properties; } }

        public bool Selected { get; set; }

        #endregion

        public object Tag { get; set; }

        #region IFileReader Members

        /// <summary>
        /// A total of 1 matches the single Increment(1) that Read makes.
        /// </summary>
        double IFileReader.ProgressTotal { get { return 1; } }

        void IFileReader.Read(IfoSummaryLoader3 loader, FODMCallback callback, ICard card)
        {
            // The card must be a Vyg2Card; any other ICard makes this cast throw.
            Vyg2Card vygCard = (Vyg2Card)card;
            CNHV2Farm farm = vygCard.GetFarm(_farmSUID);
            Vyg2Grower grower = vygCard.GetGrower(farm);
            CNHV2Field field = Helper.GetField(farm, _fieldSUID);
            IfoDomain domain = CNHInfo.GetField(loader, grower, farm, field);

            IfoProperty guidanceProp = domain.Properties["GUIDANCE"];
            // The property is created only when the lookup returns null; otherwise the existing
            // GUIDANCE value is overwritten.
            if (null == guidanceProp)
            { guidanceProp = domain.Properties.Create("GUIDANCE", "", ""); }

            guidanceProp.Value = _guidance;
            
            callback.Increment(1);
        }

        #endregion
    }
}
