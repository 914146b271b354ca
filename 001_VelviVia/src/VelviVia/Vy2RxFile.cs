/*
 * Presents one prescription from a card as a COM-visible file entry that a summary loader can
 * read. The constructor keeps the grower, farm and field SUIDs plus a converted FWPrescription,
 * and fills the display properties. Read later looks farm, grower and field up again through the
 * card it is given, adds the field domain with its boundary, and imports the prescription as a
 * raster surface or a polygon set. Both import paths create the Rx only when none of that kind
 * exists under Key, then write one attribute per cell or zone, matched by index.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using MapShots.COM.FODM;
using MapShots.COM.UOM;
using CNHVoyager2;

namespace VelviVia
{
    /// <summary>
    /// COM registration: the fixed Guid and ProgId let COM clients create this class, and
    /// AutoDispatch exposes its public members for late-bound calls.
    /// </summary>
    [Guid("02608360-2587-4AC5-80CC-ADDF79BD609A")]
    [ComVisible(true)]
    [ProgId("VelviVia.Vy2RxFile")]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class Vy2RxFile : IfoFile, IFileReader
    {
        /// <summary>
        /// Set by the constructor, then replaced by the card passed to Read and set to null when
        /// Read finishes, so product lookups during import use Read's card.
        /// </summary>
        private Vyg2Card _card = null;
        private IfoProperties _properties = null;
        /// <summary>
        /// Only SUIDs are stored, so Read can look the objects up again through whatever card it
        /// receives.
        /// </summary>
        private string _growerSUID = null;
        private string _farmSUID = null;
        private string _fieldSUID = null;
        /// <summary>
        /// The converted prescription; its SUID becomes Key, which also serves as the Rx key, its
        /// GUID and its value key.
        /// </summary>
        private FWPrescription _rx = null;

        /// <summary>
        /// There are no null checks, so farm, field, rx and the grower found for farm must all
        /// exist.
        /// </summary>
        public Vy2RxFile(Vyg2Card card, CNHV2Farm farm, CNHV2Field field, CNHV2Prescription rx)
        {
            _card = card;
            _properties = Helper.CreateProgID<IfoProperties>("FODM.foProperties");

            // The grower is used here only for its name in the properties.
            Vyg2Grower grower = _card.GetGrower(farm);

            _growerSUID = farm.GrowerSUID;
            _farmSUID = farm.SUID;
            _fieldSUID = field.SUID;

            _rx = FWPrescription.Create(rx);

            // connect file info
            this.Key = _rx.SUID;
            this.Name = field.Name;
            this.Selected = true;

            // data pairs
            Helper.Assign(_properties, "Type", "Planned");
            Helper.Assign(_properties, "Grower", grower.Name);
            Helper.Assign(_properties, "Farm", farm.Name);
            Helper.Assign(_properties, "Field", field.Name);
            Helper.Assign(_properties, "Crop", "");
            Helper.Assign(_properties, "Status", "");
            Helper.Assign(_properties, "StartTime", "");
        }

        #region IFile
        public bool Cartesian
        {
            get { return false; }
        }

        /// <summary>
        /// Extension, Folder, FullPath and ProjectionCode all return empty strings; only Key, Name,
        /// Properties, Selected and Tag carry data.
        /// </summary>
        public string Extension
        {
            get { return ""; }
        }

        public string Folder
        {
            get { return ""; }
        }

        public string FullPath
        {
            get { return ""; }
        }

        /// <summary>
        /// Set once in the constructor and not changed afterwards.
        /// </summary>
        public string Key { get; private set; }

        public string Name { get; private set; }

        public string ProjectionCode
        {
            get { return ""; }
        }

        public IfoProperties Properties
        {
            get { return _properties; }
        }

        public bool Selected { get; set; }

        public object Tag { get; set; }
        #endregion

        #region IFileReader
        /// <summary>
        /// Returns false for a prescription whose SUID is null, empty or whitespace, because such
        /// an entry would have no usable Key.
        /// </summary>
        public static bool IsInteresting(CNHV2Prescription rx)
        {
            return !String.IsNullOrWhiteSpace(rx.SUID);
        }

        /// <summary>
        /// Matches the single Increment(1.0) at the end of Read, so progress reaches the total
        /// exactly once.
        /// </summary>
        double IFileReader.ProgressTotal
        {
            get { return 1.0; }
        }

        void IFileReader.Read(IfoSummaryLoader3 loader, FODMCallback callback, ICard card)
        {
            DebugLog.Log("Reading prescription.");

            // The card must be a Vyg2Card, or the cast throws InvalidCastException.
            _card = (Vyg2Card)card;

            CNHV2Farm cnhFarm = _card.GetFarm(_farmSUID);
            Vyg2Grower cnhGrower = _card.GetGrower(cnhFarm);
            CNHV2Field cnhField = Helper.GetField(cnhFarm, _fieldSUID);

            DebugLog.Log(String.Format("[Grower]Name={0},SUID={1}", cnhGrower.Name, _growerSUID));
            DebugLog.Log(String.Format("[Farm]Name={0},SUID={1}", cnhFarm.Name, _farmSUID));
            DebugLog.Log(String.Format("[Field]Name={0},SUID={1}", cnhField.Name, _fieldSUID));

            // The field domain is always fetched, but its boundary is set only when the field has
            // boundary cycles.
            IfoDomain foField = CNHInfo.GetField(loader, cnhGrower, cnhFarm, cnhField);
            if (CNHInfo.HasBoundaryCycles(cnhField))
            {
                foField.BoundaryWKT = CNHInfo.GetBoundary(cnhField);
            }

            // If an import throws, the lines below are skipped, so _card stays set and progress is
            // not incremented.
            ImportRxs(_rx, loader);
            _card = null;
            callback.Increment(1.0);
            DebugLog.Log("Reading complete.");
        }
        #endregion

        /// <summary>
        /// Prescription types other than raster and polygon are ignored, and nothing is imported
        /// for them.
        /// </summary>
        private void ImportRxs(FWPrescription cnhRx, IfoSummaryLoader3 foLoader)
        {
            if (cnhRx != null)
            {
                if (cnhRx.PrescriptionType == CNHV2PrescriptionType.CNHV2PrescriptionTypeRaster)
                {
                    ImportRasterRx(cnhRx, foLoader);
                }
                else if (cnhRx.PrescriptionType == CNHV2PrescriptionType.CNHV2PrescriptionTypePolygon)
                {
                    ImportPolygonRx(cnhRx, foLoader);
                }
            }
        }

        /// <summary>
        /// If a surface already exists under Key, nothing is done, not even a value refresh. An
        /// existing Rx of another kind gives null from the cast, so a new surface is created.
        /// </summary>
        private void ImportRasterRx(FWPrescription cnhRx, IfoSummaryLoader3 foLoader)
        {
            IfoRx rx = foLoader.Summary.Rxs[Key];
            IfoRxSurface foRx = rx as IfoRxSurface;
            if (foRx == null)
            {
                // create raster
                if (cnhRx != null)
                {
                    // x and y receive the projected cell width and height.
                    double x = 0.0; double y = 0.0;
                    // The origin corner and the corner one cell further on are both projected, so
                    // that the x and y deltas give the cell width and height in projected units.
                    Helper.Factory.ProjectLLtoXY(cnhRx.SpatialGrid.Longitude, cnhRx.SpatialGrid.Latitude,
                        cnhRx.SpatialGrid.Longitude + cnhRx.SpatialGrid.CellWidth,
                        cnhRx.SpatialGrid.Latitude + cnhRx.SpatialGrid.CellHeight, ref x, ref y);

                    // NOTE: grid JobKey not established here but set below via foRx.JobKey
                    foRx = foLoader.Summary.Rxs.CreateRxSurface(this.Key, this.Name,
                        Lookup.GetKey(LookupType.Field, _fieldSUID), "",
                        cnhRx.SpatialGrid.NumColumns, cnhRx.SpatialGrid.NumRows,
                        x, y, cnhRx.SpatialGrid.Longitude, cnhRx.SpatialGrid.Latitude);
                    
                    // If creation returns null, ImportRasterRxValues is still called below but
                    // does nothing for a null surface.
                    if (foRx != null)
                    {
                        foRx.GUID = this.Key;
                        foRx.JobKey = "";
                        foRx.Selected = true;

                        // date
                        foRx.Extent.AddTime(cnhRx.DateCreated);

                        // attributes
                        IfoRxValue foRxValue = foRx.Values[this.Key];
                        // The value is created only when none exists under Key, so an existing
                        // value keeps its set-points.
                        if (foRxValue == null)
                        {
                            // If no product is found on the card, the default product is used;
                            // with neither, the value gets an empty product key.
                            IfoProduct foProduct = Vy2TaskFile.GetProduct(_card, foLoader, cnhRx.ProductSUID) ??
                                Vy2TaskFile.GetDefaultProduct(foLoader, cnhRx.ProductSUID);

                            foRxValue = foRx.CreateValue(this.Key, cnhRx.Name, FODM_RxTypes.VriRate, foProduct != null ? foProduct.Key : "",
                                2, Helper.UOM.GetUOM(CNHInfo.GetProductUnits(cnhRx.ProductForm), MPS_UOM_Units.SYSDEF).Unit,
                                cnhRx.DefaultApplicationRate, 0.0, FODM_CellValueMethods.VALUE_METHOD_AVERAGE, true);

                            // Only finite target-rate attributes count toward the set-point range.
                            // If none remain, the range is left as it is.
                            var aas = from a in cnhRx.AttributeCollection
                                      where a.Type == CNHV2AttributeType.CNHV2AttributeTypeTargetRate &&
                                      !Double.IsInfinity((double)a.Value) && !Double.IsNaN((double)a.Value)
                                      select a;

                            // Example: target-rate values 50, NaN and 120 leave 50 and 120, giving
                            // MinSetPoint 50 and MaxSetPoint 120.
                            if (foRxValue != null && aas.Any())
                            {
                                foRxValue.MinSetPoint = aas.Min(a => (Double)a.Value);
                                foRxValue.MaxSetPoint = aas.Max(a => (Double)a.Value);
                            }
                        }
                    }

                    ImportRasterRxValues(cnhRx, foRx);
                }
            }
        }

        /// <summary>
        /// Visits surface cells in order from MoveFirst, one per attribute, so attribute i goes to
        /// the i-th cell. The number of cells written equals the attribute count, not NumColumns
        /// times NumRows.
        /// </summary>
        private void ImportRasterRxValues(FWPrescription cnhRx, IfoRxSurface foRxSurface)
        {            
            // set all ycells, xcells
            if (cnhRx != null && foRxSurface != null)
            {
                if (foRxSurface.Initialize() && foRxSurface.MoveFirst())
                {
                    for (int i = 0; i < cnhRx.AttributeCollection.Count; i++)
                    {
                        // Each cell is bracketed by Edit and Update; changes made between them are
                        // written by Update.
                        foRxSurface.Edit();
                        // A cell is out of field by default and is marked in field only when its
                        // attribute is valid.
                        foRxSurface.IsOutOfField = true;

                        // FIRST: clear all values in case this Rx has changed, so that cells
                        // no longer holding a value do not keep an old one.

                        // Set all values to -1.
                        foreach (IfoRxValue foRxValue0 in foRxSurface.Values)
                        {
                            // Every value on the surface, not only this prescription's, is reset
                            // to -1 for the current cell.
                            foRxValue0.Value = -1.0;
                        }

                        // THEN: update this Rx's values.
                        IfoRxValue foRxValue = foRxSurface.Values[this.Key];
                        if (foRxValue != null)
                        {
                            // Gives 0.0 when no attribute exists at index i.
                            foRxValue.Value = 0.0;

                            FWAttribute cnhAttr = cnhRx != null ? cnhRx.AttributeCollection.ElementAtOrDefault(i) : null;
                            if (cnhAttr != null)
                            {
                                double dd = (double)cnhAttr.Value;
                                // Example: an invalid attribute, or a value of NaN or infinity, is
                                // stored as 0.0; a valid 85.5 is stored as 85.5.
                                foRxValue.Value = (cnhAttr.IsValid && !Double.IsNaN(dd) && !Double.IsInfinity(dd)) ? dd : 0.0;
                                foRxSurface.IsOutOfField = !cnhAttr.IsValid;

                                // leave moves separate for simplicity
                            }
                        }

                        foRxSurface.Update();
                        // The result of MoveNext is not checked; the loop length depends only on
                        // the attribute count.
                        foRxSurface.MoveNext();
                    }
                }
            }
        }

        /// <summary>
        /// Works like ImportRasterRx, except that the value is created only when a product is
        /// found, with no empty product key.
        /// </summary>
        private void ImportPolygonRx(FWPrescription cnhRx, IfoSummaryLoader3 foLoader)
        {
            IfoRx rx = foLoader.Summary.Rxs[Key];
            IfoRxPoly foRx = rx as IfoRxPoly;
            if (foRx == null)
            {
                if (cnhRx != null)
                {
                    foRx = foLoader.Summary.Rxs.CreateRxPoly(this.Key, this.Name, Lookup.GetKey(LookupType.Field, _fieldSUID), "");
                    if (foRx != null)
                    {
                        foRx.GUID = this.Key;
                        foRx.JobKey = "";
                        foRx.Selected = true;

                        // date
                        foRx.Extent.AddTime(cnhRx.DateCreated);

                        // attributes
                        IfoRxValue foRxValue = foRx.Values[this.Key];
                        IfoProduct foProduct = Vy2TaskFile.GetProduct(_card, foLoader, cnhRx.ProductSUID) ??
                            Vy2TaskFile.GetDefaultProduct(foLoader, cnhRx.ProductSUID);

                        if (foRxValue == null && foProduct != null)
                        {
                            foRxValue = foRx.CreateValue(this.Key, cnhRx.Name, FODM_RxTypes.VriRate, foProduct != null ? foProduct.Key : "",
                                2, Helper.UOM.GetUOM(CNHInfo.GetProductUnits(cnhRx.ProductForm), MPS_UOM_Units.SYSDEF).Unit,
                                cnhRx.DefaultApplicationRate, 0.0, FODM_CellValueMethods.VALUE_METHOD_AVERAGE, true);
                            
                            var aas = from a in cnhRx.AttributeCollection
                                      where a.Type == CNHV2AttributeType.CNHV2AttributeTypeTargetRate &&
                                      !Double.IsInfinity((double)a.Value) && !Double.IsNaN((double)a.Value)
                                      select a;

                            if (foRxValue != null && aas.Any())
                            {
                                foRxValue.MinSetPoint = aas.Min(a => (Double)a.Value);
                                foRxValue.MaxSetPoint = aas.Max(a => (Double)a.Value);
                            }
                        }
                    }

                    ImportPolygonRxValues(cnhRx, foRx, foLoader);
                }
            }
        }

        /// <summary>
        /// AddNew is called once before the loop, then each spatial polygon goes through Edit,
        /// geometry, values and Update. Attributes are matched to polygons by index.
        /// </summary>
        private void ImportPolygonRxValues(FWPrescription cnhRx, IfoRxPoly foRxPoly, IfoSummaryLoader3 foLoader)
        {
            if (cnhRx != null && foRxPoly != null)
            {
                if (foRxPoly.Initialize() && foRxPoly.AddNew())
                {
                    int i = 0;
                    foreach (FWSpatialPolygon spatialPoly in cnhRx.SpatialPolygonCollection)
                    {
                        foRxPoly.Edit();
                        foRxPoly.GeometryWKT = CNHInfo.GetGeometryWKT(spatialPoly);

                        // FIRST: clear all values in case this Rx has changed, so that zones
                        // no longer holding a value do not keep an old one.

                        // Set all values to -1.
                        foreach (IfoRxValue foRxValue0 in foRxPoly.Values)
                        {
                            foRxValue0.Value = -1.0;
                        }

                        // THEN: update this Rx's values.
                        IfoRxValue foRxValue = foRxPoly.Values[this.Key];
                        // When there are fewer attributes than polygons, ElementAtOrDefault
                        // returns null, and this value stays at -1 from the reset above rather
                        // than 0.0.
                        FWAttribute cnhAttr = cnhRx != null ? cnhRx.AttributeCollection.ElementAtOrDefault(i) : null;

                        if (foRxValue != null && cnhAttr != null)
                        {
                            double dd = (double)cnhAttr.Value;
                            foRxValue.Value = (cnhAttr.IsValid && !Double.IsNaN(dd) && !Double.IsInfinity(dd)) ? dd : 0.0;

                            // leave moves separate for simplicity
                        }
                        foRxPoly.Update();
                        // i advances once per polygon so it stays in step with the attribute
                        // index.
                        i++;
                    }
                }
            }
        }
    }
}
