/*
 * Exports a farm-data summary to a Voyager 2 setup card and reports the outcome as XML. Publish
 * opens a repository and a card, exports resources first (growers, farms, fields with boundaries,
 * guidance and obstacles, then operators, products, markers and tags), then prescriptions, and
 * finally writes the card. Exported card objects go into a per-run cache keyed by lookup type and
 * source key. Later steps use that cache to link farms to growers, fields to farms, and
 * prescriptions to fields and products, so the order of the steps matters. Most steps catch their
 * own exceptions and record them as Warning elements; an exception that escapes them becomes an
 * Error and a false result.
 */
using MapShots.COM.FODM;
using MapShots.COM.UOM;

using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Microsoft.CSharp.RuntimeBinder;
using CNHVoyager2;
using Microsoft.SqlServer.Types;
using FODM.Guidance;
using FODM.GuidanceEx;
using FODM.Guidance.Patterns;

using FODM.Features;
using VelviVia;

namespace VelviVia
{
    /// <summary>
    /// COM-visible publisher that turns a summary into card objects. The export methods read
    /// _response, _repository and _card, which only Publish assigns, so they rely on being called
    /// from inside a Publish run.
    /// </summary>
    [Guid("DC277F16-4277-41FD-9491-2625508C5618")]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ProgId("VelviVia.Writer")]
    [FODMDescription("Writer", "Voyager 2 Publisher (JaldaVik)", "Voyager 2 Publisher", FODM_DataFilters.dfDomains | FODM_DataFilters.dfOperators | FODM_DataFilters.dfProducts)]
    [ComVisible(true)]
    public class Writer : IfoPublisher
    {
        /// <summary>
        /// Default prescription grid size in feet, used by the constructor to build GridSize.
        /// </summary>
        private const double MIN_CELL_FEET = 25;

        /// <summary>
        /// Per-run map from lookup type to a map of source key to exported card object. Publish
        /// replaces it at the start of a run and sets it to null at the end, so lookups work only
        /// during a run.
        /// </summary>
        private Dictionary<LookupType, Dictionary<string, object>> _cache = new Dictionary<LookupType, Dictionary<string, object>>();
        /// <summary>
        /// Opened in Publish with OpenCard and closed after WriteCard; the getters passed to
        /// Lookup.GetObject query it by SUID.
        /// </summary>
        private Vyg2Repository _repository;
        /// <summary>
        /// Card created under OutputPath; the export methods fill its collections, and Publish
        /// writes it together with the repository.
        /// </summary>
        private Vyg2SetupCard _card;
        /// <summary>
        /// Writer over the StringBuilder created in Publish; it is null outside a run.
        /// </summary>
        private XmlWriter _response;

        /// <summary>
        /// Yes/No option; "Yes" makes ShouldRasterize send every prescription through the grid
        /// path.
        /// </summary>
        private IfoProperty _exportRxAsGrid;

        // Num changed to valid grid size.
        private int _gridChanged;

        // invalid boundaries detected.
        private int _numInvalidBounds;

        /// <summary>
        /// Sets the DLL directory, then creates the property set and registers the two user
        /// options. GridSize is fixed at 25 ft here, while VarietyGridSize is read from an editable
        /// property on each access.
        /// </summary>
        public Writer()
        {
            DLLHelper.SetDirectory();
            Properties = Helper.CreateProgID<IfoProperties>("FODM.foProperties");

            // Construct a default grid size in feet.
            GridSize = Helper.UOM.GetUOMValue3(MPS_UOM_Units.muLen_Ft, MIN_CELL_FEET);
            // The default text "15" is later read in GridSize's unit, so it means 15 feet.
            _varietyGridSize = Properties.Create("VarietyGridSize", "Variety Grid Size", "15");

            // The Values list holds the two choices. ExportAsGrid and ShouldRasterize compare
            // against the exact, case-sensitive text "Yes", so any other value means no.
            _exportRxAsGrid = Properties.Create("ExportRxAsGrid", "Export prescriptions as grids", "No");
            _exportRxAsGrid.Values.Add("Yes");
            _exportRxAsGrid.Values.Add("No");
        }

        #region IfoPublisher Members

        public IfoProperty AvailableChannels
        {
            get { return null; }
        }

        public string BuildRxFilename(IfoSummary3 oSummary, string sDomainKey, string sTaskKey, FODM_RxTypes eRxType, string sResourceKey)
        {
            return String.Empty;
        }

        public IfoCallBack CallBack { get; set; }

        public string Context { get; set; }

        public IfoProperty FilenameTemplate
        {
            get { return null; }
        }

        public ImpsUOMValue GridSize { get; private set; }

        private IfoProperty _varietyGridSize;
        /// <summary>
        /// Each read parses the property text again and builds the value in GridSize's unit. Text
        /// that does not parse gives 0, which GetNormalizedVarietyGridSize then raises to its
        /// computed minimum.
        /// </summary>
        public ImpsUOMValue VarietyGridSize
        {
            get
            {
                double size = 0;
                double.TryParse(_varietyGridSize.Value, out size);
                return Helper.UOM.GetUOMValue3(GridSize.Numerator, size);
            }
        }

        public string Language { get; set; }

        public string Name
        {
            get { return "Voyager 2 Publisher"; }
        }

        public string OutputPath { get; set; }

        public bool PreviewRxs(IfoSummary3 oSummary, FODM_PublishFlags eFlags = FODM_PublishFlags.pfDefault)
        {
            return false;
        }

        public IfoProperties Properties { get; private set; }

        /// <summary>
        /// Same test as the first clause of ShouldRasterize.
        /// </summary>
        public bool ExportAsGrid
        {
            get { return _exportRxAsGrid != null && _exportRxAsGrid.Value == "Yes"; }
        }

        /// <summary>
        /// Runs one complete export. Resources come before prescriptions because ExportRx and
        /// ExportPrescription look up fields and products in the cache that the resource steps
        /// fill. The method returns false only when an exception escapes the inner steps; warnings
        /// caught inside those steps still leave it true. The response XML is stored in ResultXML
        /// in both cases.
        /// </summary>
        public bool Publish(IfoSummary3 oSummary,
                            FODM_PublishMasks eMask = FODM_PublishMasks.pmAll,
                            FODM_PublishFlags eFlags = FODM_PublishFlags.pfDefault)
        {
            // The counters are reset for each run; the export steps increment them, and the
            // message boxes below report them.
            _numInvalidBounds = 0;
            _gridChanged = 0;
            // Create the response xml text stream.
            var settings = new XmlWriterSettings {Indent = true, OmitXmlDeclaration = true, NewLineOnAttributes = false};
            // Response text collects here and is handed to the debug log and ResultXML after the
            // writer is flushed.
            var responseText = new StringBuilder();
            _response = XmlWriter.Create(responseText, settings);
            _response.WriteStartDocument(true);
            _response.WriteStartElement("PublisherResponse");

            bool success = true;
            try
            {
                // A new cache for each run keeps card objects from an earlier run out of this one.
                _cache = new Dictionary<LookupType, Dictionary<string, object>>();
                // CreateDirectory does nothing if OutputPath already exists; the card below is
                // created in that folder.
                Directory.CreateDirectory(OutputPath);

                // JaldaVik specific.
                _repository = new Vyg2Repository();
                _repository.OpenCard();

                // Publish the information to card.
                _card = new Vyg2SetupCard(OutputPath);
                // ExportResources must finish before ExportRxs, because prescriptions need the
                // cached card fields and products.
                ExportResources(oSummary);
                ExportRxs(oSummary);

                // Both counts are shown in modal message boxes before the card is written, so
                // Publish waits until the user closes them.
                if (_gridChanged > 0)
                {
                    string msg = String.Format("The specified grid size was too small for {0} field(s). These fields were exported with the minimal allowed size.", _gridChanged);
                    MessageBox.Show(msg, Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                if (_numInvalidBounds > 0)
                {
                    string msg = String.Format("Invalid boundaries were detected on {0} field(s) and will not be written out.", _numInvalidBounds);
                    MessageBox.Show(msg, Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // Reached only when nothing above threw. After an Error, this call and CloseCard
                // are not made.
                _card.WriteCard(_repository);

                _repository.CloseCard();
            }
            catch (Exception error)
            {
                // The full exception text becomes an Error element, and the run reports failure.
                _response.WriteElementString("Error", error.ToString());
                success = false;
            }

            // WriteEndDocument closes PublisherResponse and any element an exception left open,
            // such as Resources or Prescriptions, so the response stays well formed.
            _response.WriteEndDocument();
            _response.Flush();
            _response = null;

            DebugLog.Log("Response", responseText.ToString());
            ResultXML = responseText.ToString();

            // Dropping the cache ends the per-run lookups; the next Publish creates a new one.
            _cache = null;
            return success;
        }

        /// <summary>
        /// Writes a Resources element holding a start timestamp and one Export count line per
        /// resource kind. Each Export* method catches errors inside its own loop, so this catch
        /// sees only failures outside those loops, such as in the count lines.
        /// </summary>
        private void ExportResources(IfoSummary3 oSummary)
        {
            _response.WriteStartElement("Resources");
            _response.WriteStartElement("StartTime");
            // WriteValue writes the DateTime in XML date-time format.
            _response.WriteValue(DateTime.Now);
            _response.WriteEndElement();

            try
            {
                ExportDomains(oSummary);
                ExportOperators(oSummary);
                ExportProducts(oSummary);
                ExportMarkers(oSummary);
                ExportTags(oSummary);
            }
            catch (Exception error)
            {
                _response.WriteElementString("Error", error.ToString());
            }

            _response.WriteEndElement();
        }

        public bool PublishResources(IfoSummary3 oSummary, FODM_PublishFlags eFlags = FODM_PublishFlags.pfDefault)
        {
            return Publish(oSummary, FODM_PublishMasks.pmResources, eFlags);
        }

        public bool PublishRxs(IfoSummary3 oSummary, FODM_PublishFlags eFlags = FODM_PublishFlags.pfDefault)
        {
            return Publish(oSummary, FODM_PublishMasks.pmRxs, eFlags);
        }

        public string ResultXML { get; private set; }

        public bool ValidateRxFilename(string sFileName)
        {
            return false;
        }

        public string Version
        {
            get { return Helper.GetCurrentVersion(); }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// A repeated key for the same lookup type replaces the object stored earlier.
        /// </summary>
        private void AddCache(LookupType type, string key, object obj)
        {
            Helper.GetOrNew(_cache, type)[key] = obj;
        }

        /// <summary>
        /// Returns null when nothing is cached under the type and key, so callers can treat null as
        /// "not exported yet", as ExportProduct does. A cached object of another type throws
        /// instead, so a key stored under the wrong lookup type is reported rather than returned as
        /// null.
        /// </summary>
        private T FindCache<T>(LookupType type, string key) where T : class
        {
            Dictionary<string, object> cache;
            object value;
            if (!_cache.TryGetValue(type, out cache) || !cache.TryGetValue(key, out value))
                return null;

            T result = (value as T);
            if (result == null)
                throw new Exception(string.Format("Cache item type mismatch '{0}:{1}' is '{2}'", type, key, value.GetType().Name));
            return result;
        }

        /// <summary>
        /// Used for warnings that are not tied to a domain; additionalInfo tells where the error
        /// came from.
        /// </summary>
        private void AddResponseElement(string tag, string text, string additionalInfo)
        {
            _response.WriteStartElement(tag);
            _response.WriteAttributeString("AdditionalInfo", additionalInfo);
            _response.WriteValue(text);
            _response.WriteEndElement();
        }

        /// <summary>
        /// Writes the element with the keys that place it. Crop zone, field and farm keys are found
        /// by walking up the parent chain; rx keys and rx value keys are added when those arguments
        /// are given. For example, a crop-zone domain under a field under a farm yields
        /// CropZoneKey, FieldKey and FarmKey, while a field domain yields only FieldKey and
        /// FarmKey.
        /// </summary>
        private void AddResponseElement(string tag, string text, IfoDomain domain, IfoRx rx = null, IfoRxValue value = null)
        {
            _response.WriteStartElement(tag);
            // Each level that matches moves domain to its parent. A crop zone whose parent is a
            // farm therefore gets CropZoneKey and FarmKey. A grower, or a null domain, adds no
            // location keys.
            if (domain != null && domain.DomainType == FODM_DomainTypes.dtCropZone)
            {
                _response.WriteAttributeString("CropZoneKey", domain.Key);
                domain = domain.Parent;
            }
            if ((domain != null) && (domain.DomainType == FODM_DomainTypes.dtField))
            {
                _response.WriteAttributeString("FieldKey", domain.Key);
                domain = domain.Parent;
            }
            if ((domain != null) && (domain.DomainType == FODM_DomainTypes.dtFarm))
            {
                _response.WriteAttributeString("FarmKey", domain.Key);
                domain = domain.Parent;
            }
            if (rx != null)
            {
                _response.WriteAttributeString("RxKey", rx.Key);
                _response.WriteAttributeString("DomainKey", rx.DomainKey);
            }
            if (value != null)
            {
                _response.WriteAttributeString("RxValueKey", value.Key);
                _response.WriteAttributeString("ProductKey", value.ResourceKey);
            }
            _response.WriteValue(text);
            _response.WriteEndElement();
        }

        #endregion 

        #region Domains

        /// <summary>
        /// Dispatches each domain by its type and counts it; crop zones and any other types are
        /// passed over. Domains are handled in the summary's enumeration order, and that order
        /// matters: a farm links only to a grower that is already cached, and a field needs its
        /// farm in the cache. An exception ends the loop for all remaining domains, and the counts
        /// written afterwards include only the domains handled before it.
        /// </summary>
        private void ExportDomains(IfoSummary3 oSummary)
        {
            int numberOfGrowers = 0;
            int numberOfFarms = 0;
            int numberOfFields = 0;

            try
            {
                foreach (IfoDomain domain in oSummary.Domains.AsEnumerable())
                {
                    switch (domain.DomainType)
                    {
                        case FODM_DomainTypes.dtFarm: ExportFarm(domain); numberOfFarms++; break;
                        case FODM_DomainTypes.dtField: ExportField(domain); numberOfFields++; break;
                        case FODM_DomainTypes.dtGrower: ExportGrower(domain); numberOfGrowers++; break;
                    }
                }
            }
            catch (Exception error)
            {
                AddResponseElement("Warning", error.ToString(), "Exception");
            }

            _response.WriteElementString("Export", string.Format("{0} grower(s) were written to the card", numberOfGrowers));
            _response.WriteElementString("Export", string.Format("{0} farm(s) were written to the card", numberOfFarms));
            _response.WriteElementString("Export", string.Format("{0} field(s) were written to the card", numberOfFields));
        }

        /// <summary>
        /// Gets or creates the card grower for this domain key, names it, and caches it so
        /// ExportFarm can link farms to it.
        /// </summary>
        private void ExportGrower(IfoDomain domain)
        {
            var setupGrower = Lookup.GetObject(LookupType.Grower, domain.Key,
                suid => _repository.GetGrower(suid),
                _card.SetupGrowerCollection,
                (coll, o) => Helper.Add(coll, o),
                coll => Helper.Create(coll),
                o => o.SUID);

            setupGrower.Name = domain.Name;
            AddCache(LookupType.Grower, domain.Key, setupGrower);
        }

        private CNHV2SetupGrower FindGrower(string key)
        {
            return FindCache<CNHV2SetupGrower>(LookupType.Grower, key);
        }

        /// <summary>
        /// Follows the same pattern as ExportGrower. If the farm has no grower ancestor,
        /// SetupGrower is left as Lookup returned it. If the grower is not cached, FindGrower
        /// returns null and that null is assigned.
        /// </summary>
        private void ExportFarm(IfoDomain domain)
        {
            var setupFarm = Lookup.GetObject(LookupType.Farm, domain.Key,
                suid => _repository.GetFarm(suid),
                _card.SetupFarmCollection,
                (coll, o) => Helper.Add(coll, o),
                coll => Helper.Create(coll),
                o => o.SUID);

            setupFarm.Name = (domain != null) ? domain.Name : "UnknownFarm";

            IfoDomain grower = null;
            if (domain != null)
            {
                // Takes the first grower in the order GetAncestors returns them.
                grower = domain.GetAncestors(false).Where(o => o.DomainType == FODM_DomainTypes.dtGrower).FirstOrDefault();
            }
            if (grower != null)
            {
                setupFarm.SetupGrower = FindGrower(grower.Key);
            }

            // Cached so ExportField can find the card farm for each field.
            AddCache(LookupType.Farm, domain.Key, setupFarm);
        }

        private CNHV2SetupFarm FindFarm(string key)
        {
            return FindCache<CNHV2SetupFarm>(LookupType.Farm, key);
        }

        /// <summary>
        /// Builds the card field under its farm, then adds the boundary, guidance and obstacles.
        /// The three sub-exports catch their own errors, so a bad boundary still lets guidance and
        /// features be written, and the field is still cached for ExportRx.
        /// </summary>
        private void ExportField(IfoDomain domain)
        {
            // All Voyager fields are attached to a CNHV2SetupFarm object so find it first.
            IfoDomain farm = domain.GetAncestors(false).Where(o => o.DomainType == FODM_DomainTypes.dtFarm).FirstOrDefault();
            // Fields without a farm ancestor are skipped silently, though ExportDomains still counts
            // them as written.
            if (farm == null)
                return;
            // FindFarm returns null when the farm was not exported earlier. Reading SUID then
            // throws, and the catch in ExportDomains ends the domain loop.
            var setupFarm = FindFarm(farm.Key);
            // The field getter passed to Lookup below searches this repository farm by SUID.
            var repositoryFarm = _repository.GetFarm(setupFarm.SUID);

            var setupField = Lookup.GetObject(LookupType.Field, domain.Key,
                suid => Helper.GetField(repositoryFarm, suid),
                setupFarm.SetupFieldCollection,
                (coll, o) => Helper.Add(coll, o),
                coll => Helper.Create(coll),
                x => x.SUID);
            setupField.Name = domain.Name;

            ExportBoundary(domain, setupField);
            ExportGuidance(domain, setupField);
            ExportFeatures(domain, setupField);

            AddCache(LookupType.Field, domain.Key, setupField);
        }

        private CNHV2SetupField FindField(string key)
        {
            return FindCache<CNHV2SetupField>(LookupType.Field, key);
        }

        /// <summary>
        /// MakeValid repairs the WKT first. Each polygon part then becomes an outer polygon
        /// followed by one inner polygon per hole, and parts that are not polygons are skipped. An
        /// empty BoundaryWKT writes nothing. On any exception a warning is added and
        /// _numInvalidBounds counts the field; polygons added before the failure stay on the
        /// boundary.
        /// </summary>
        private void ExportBoundary(IfoDomain domain, CNHV2SetupField setupField)
        {
            try
            {
                if (domain.BoundaryWKT.Length > 0)
                {
                    var setupBoundary = setupField.SetupBoundary;
                    var geometry = SqlGeometry.Parse(domain.BoundaryWKT).MakeValid();
                    // SQL geometry numbers parts, rings and points from 1, so these loops run from
                    // 1 to the count inclusive. A single polygon has one part.
                    for (int i = 1; i <= geometry.STNumGeometries(); i++)
                    {
                        var part = geometry.STGeometryN(i);
                        // STGeometryType returns mixed-case names such as "Polygon"; SqlString
                        // compares them without regard to case.
                        if (part.STGeometryType() != "POLYGON")
                            continue;

                        // Holes are not nested inside the outer polygon; each is added to the
                        // boundary right after it as a separate inner polygon.
                        var setupPolygon = setupBoundary.NewSetupBoundaryPolygon(CNHV2PolygonType.CNHV2PolygonTypePolygonOuter);
                        ExportPoints(part.STExteriorRing(), setupPolygon.SpatialPolygon);
                        for (int j = 1; j <= part.STNumInteriorRing(); j++)
                        {
                            setupPolygon = setupBoundary.NewSetupBoundaryPolygon(CNHV2PolygonType.CNHV2PolygonTypePolygonInner);
                            ExportPoints(part.STInteriorRingN(j), setupPolygon.SpatialPolygon);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AddResponseElement("Warning", e.ToString(), "Boundary Error: " + domain.FullDescription());
                DebugLog.Log("Writing files has caused an exception:");
                DebugLog.Log(e.ToString());

                _numInvalidBounds++;
            }
        }

        /// <summary>
        /// Passes the GUIDANCE property value to fgDomain.ImportXmlFile and turns each imported
        /// pattern into a guidance line on the field. Any error becomes one warning naming the
        /// domain, and it stops the remaining patterns.
        /// </summary>
        private void ExportGuidance(IfoDomain domain, CNHV2SetupField setupField)
        {
            try
            {
                string guidanceValue = string.Empty;
                // A missing property or a blank value skips guidance for this field.
                IfoProperty guidanceProperty = domain.Properties["GUIDANCE"];
                if (guidanceProperty != null)
                    guidanceValue = guidanceProperty.Value;

                if (!string.IsNullOrWhiteSpace(guidanceValue))
                {
                    fgDomain guidance = new fgDomain();
                    guidance.ImportXmlFile(guidanceValue);

                    foreach (IfgPattern patternType in guidance.Patterns.AsEnumerable())
                    {
                        ExportGuidancePattern(setupField, patternType);
                    }

                    // Must come after the loop, because it regroups the MultiSwathPlus lines just
                    // created and checks new group ids against every line on the field.
                    UpdateMultiSwathGroups(setupField);
                }
            }
            catch (Exception e)
            {
                AddResponseElement("Warning", e.ToString(), "Guidance Error: " + domain.FullDescription());
            }
        }

        /// <summary>
        /// The FEATURES XML is read by Features.ImportXML. Each obstacle's WKT is repaired with
        /// MakeValid and written as a polygon or polyline obstacle. One bad obstacle raises a
        /// warning and stops the remaining obstacles of that field.
        /// </summary>
        private void ExportFeatures(IfoDomain domain, CNHV2SetupField setupField)
        {
            try
            {
                var property = domain.Properties["FEATURES"];
                if (property != null)
                {
                    Features features = Features.ImportXML(property.Value);
                    // Obstacles are reached through an additional interface on the field, not
                    // through a collection property.
                    ICNHV2SetupObstacleColl setupObstacles = (ICNHV2SetupObstacleColl)setupField.GetAdditionalInterface(CNHV2DAdditionalInterface.CNHV2AdditionalInterfaceSetupObstacle);

                    foreach (Obstacle obstacle in features.Obstacles)
                    {
                        var geometry = SqlGeometry.Parse(obstacle.GeometryWKT).MakeValid();
                        // Any geometry type other than Polygon, such as a LineString or a
                        // multi-part result of MakeValid, is written as a polyline obstacle.
                        var setupObstacle = setupObstacles.NewSetupObstacle(geometry.STGeometryType() == "Polygon" ? CNHV2PolygonType.CNHV2PolygonTypePolygonOuter : CNHV2PolygonType.CNHV2PolygonTypeObstaclePolyline);
                        setupObstacle.Name = obstacle.Name;
                        // Passable obstacles map to the Possible type, and all others to
                        // NotPossible.
                        setupObstacle.ObstacleType = obstacle.IsPassable ? CNHV2ObstacleType.CNHV2ObstacleTypePossible : CNHV2ObstacleType.CNHV2ObstacleTypeNotPossible;
                        setupObstacle.ObstacleSubType = GetObstacleType(obstacle.Type);
                        ExportPoints(geometry, setupObstacle.SpatialPolygon);
                    }
                }
            }
            catch (Exception e)
            {
                AddResponseElement("Warning", e.ToString(), "Feature Error: " + domain.FullDescription());
            }
        }

        /// <summary>
        /// Copies the geometry's points in order, writing latitude (STY) before longitude (STX).
        /// For a closed ring, STNumPoints includes the repeated closing point, so that point is
        /// copied too.
        /// </summary>
        private static void ExportPoints(SqlGeometry ring, CNHV2SpatialPolygon cnhPolygon)
        {
            for (int k = 1; k <= ring.STNumPoints(); k++)
            {
                var point = ring.STPointN(k);
                cnhPolygon.SpatialPointCollection.NewPoint(point.STY.Value, point.STX.Value);
            }
        }

        #region Obstacle

        /// <summary>
        /// Matching ignores case, so "Fence" and "FENCE" map to the same type. Any unknown text,
        /// including an empty string, gives Other.
        /// </summary>
        private CNHV2BoundaryObstacleType GetObstacleType(string type)
        {
            switch (type.ToLower())
            {
                case "fence": return CNHV2BoundaryObstacleType.CNHV2BoundaryObstacleTypeFence;
                case "grasswaterway": return CNHV2BoundaryObstacleType.CNHV2BoundaryObstacleTypeGrassWaterway;
                case "terrace": return CNHV2BoundaryObstacleType.CNHV2BoundaryObstacleTypeTerrace;
                case "pond": return CNHV2BoundaryObstacleType.CNHV2BoundaryObstacleTypePond;
                case "road": return CNHV2BoundaryObstacleType.CNHV2BoundaryObstacleTypeRoad;
                case "stream": return CNHV2BoundaryObstacleType.CNHV2BoundaryObstacleTypeRiverStream;
                case "slough": return CNHV2BoundaryObstacleType.CNHV2BoundaryObstacleTypeSlough;
                case "ditch": return CNHV2BoundaryObstacleType.CNHV2BoundaryObstacleTypeDitch;
                case "tileinlet": return CNHV2BoundaryObstacleType.CNHV2BoundaryObstacleTypeTileInlet;
                default: return CNHV2BoundaryObstacleType.CNHV2BoundaryObstacleTypeOther;
            }
        }

        #endregion

        /// <summary>
        /// Creates one guidance line on the field and fills it from the pattern. The description
        /// prefix H:, S: or P: selects the swath type for curves in GetSwathType, and it is
        /// stripped before the rest of the description is tried as the swath group id.
        /// </summary>
        private void ExportGuidancePattern(CNHV2SetupField field, IfgPattern pattern)
        {
            CNHV2SetupGuidance guidance = field.SetupGuidanceCollection.NewSetupGuidance();
            guidance.Name = pattern.Name;
            guidance.SwathType = GetSwathType(pattern);
            guidance.SwathWidth = pattern.Width;
            guidance.DateCreated = DateTime.Now;
            guidance.DateModified = guidance.DateCreated.AddSeconds(1);
            // GetInteger returns null for a missing property, so SwathNumber falls back to 0 and,
            // for field swaths, headlands to 3.
            guidance.SwathNumber = pattern.Properties.GetInteger("SwathNumber") ?? 0;

            if (guidance.SwathType == CNHV2SwathType.CNHV2SwathTypeFieldSwath)
            {
                guidance.NumberOfHeadlands = pattern.Properties.GetInteger("NumOfHeadlands") ?? 3;
            }

            // The prefix is stripped for every pattern type, not only curves. For example,
            // "P:Ab12Cd34" becomes "Ab12Cd34", which passes IsValidSUID and becomes the group.
            // "H:Field 1" becomes "Field 1", which fails, so the guidance's own SUID is used
            // instead.
            string suid = pattern.Description;
            if (suid.StartsWith("H:", true, CultureInfo.InvariantCulture) ||
                suid.StartsWith("S:", true, CultureInfo.InvariantCulture) ||
                suid.StartsWith("P:", true, CultureInfo.InvariantCulture))
            {
                suid = suid.Substring(2);
            }
            if (!IsValidSUID(suid))
            {
                suid = guidance.SUID;
            }
            guidance.SwathGroup = suid;

            // AB lines, curves and pivots supply points; any other pattern type leaves a guidance
            // entry with no points.
            if (pattern is IfgABPattern)
            {
                ExportABPattern(guidance, (IfgABPattern)pattern);
            }
            else if (pattern is IfgCurvePattern)
            {
                ExportCurvePattern(guidance, (IfgCurvePattern)pattern);
            }
            else if (pattern is IfgPivotPattern)
            {
                ExportPivotPattern(guidance, (IfgPivotPattern)pattern);
            }
        }

        /// <summary>
        /// All MultiSwathPlus lines with the same Name form one group and get a fresh shared
        /// SwathGroup, replacing what ExportGuidancePattern set. For example, two lines named
        /// "Pass" and one named "Edge" end up in two groups with two new ids. Lines of other types
        /// keep their groups.
        /// </summary>
        private void UpdateMultiSwathGroups(CNHV2SetupField field)
        {
            var multiSwaths = field.SetupGuidanceCollection.AsEnumerable().Where(g => g.SwathType == CNHV2SwathType.CNHV2SwathTypeMultiSwathPlus).ToLookup(g => g.Name, g => g);
            foreach (IGrouping<string, ICNHV2SetupGuidance> multiSwath in multiSwaths)
            {
                // A new id is drawn for each name group. Ids already given to earlier groups are
                // on the lines by now, so CreateUniqueSUID avoids them as well.
                var suid = CreateUniqueSUID(field.SetupGuidanceCollection);
                foreach (var pattern in multiSwath)
                {
                    pattern.SwathGroup = suid;
                }
            }
        }

        private string CreateUniqueSUID(CNHV2SetupGuidanceColl coll)
        {
            string suid = string.Empty;
            do
            {
                // New ids are drawn until none of the collection's SwathGroup values equals the
                // candidate.
                suid = Helper.CreateSUID();
            }
            while (coll.AsEnumerable().Any(g => g.SwathGroup == suid));
            return suid;
        }

        /// <summary>
        /// True only for exactly eight ASCII letters or digits: "Ab12Cd34" passes, while "Ab12Cd3"
        /// and "Ab12-d34" fail.
        /// </summary>
        private bool IsValidSUID(string suid)
        {
            return suid.Length == 8 && Regex.IsMatch(suid, "^[a-zA-Z0-9]+$");
        }

        /// <summary>
        /// An AB line is written as two points, A and then B.
        /// </summary>
        private void ExportABPattern(CNHV2SetupGuidance guidance, IfgABPattern pattern)
        {
            ExportVertex(guidance, pattern.A);
            ExportVertex(guidance, pattern.B);
        }

        /// <summary>
        /// A curve with exactly two vertices gets its midpoint inserted, so three points are
        /// written; longer curves are written vertex by vertex. For example, (0,0) and (10,4) are
        /// written as (0,0), (5,2), (10,4).
        /// </summary>
        private void ExportCurvePattern(CNHV2SetupGuidance guidance, IfgCurvePattern pattern)
        {
            if (pattern.Count == 2)
            {
                ExportVertex(guidance, pattern[0]);
                ExportVertex(guidance, Midpoint(pattern[0], pattern[1]));
                ExportVertex(guidance, pattern[1]);
            }
            else
            {
                foreach (IfgVertex vertex in pattern.AsEnumerable())
                {
                    ExportVertex(guidance, vertex);
                }
            }
        }

        /// <summary>
        /// A plain average of X and Y, with no projection.
        /// </summary>
        private IfgVertex Midpoint(IfgVertex a, IfgVertex b)
        {
            return new fgVertex((a.X + b.X) / 2, (a.Y + b.Y) / 2);
        }

        /// <summary>
        /// When the M and A positions exist in the properties, B is written first (passed through
        /// UnProjectXYtoLL with itself as the origin and a zero offset), then M and A. Otherwise
        /// three points on the pivot circle around Center are written.
        /// </summary>
        private void ExportPivotPattern(CNHV2SetupGuidance guidance, IfgPivotPattern pattern)
        {
            IfgVertex M = ((IfgPattern)pattern).Properties.GetPosition("M");
            IfgVertex A = ((IfgPattern)pattern).Properties.GetPosition("A");
            if (M != null && A != null)
            {
                double lon = 0, lat = 0;
                Helper.Factory.UnProjectXYtoLL(pattern.B.X, pattern.B.Y, 0, 0, ref lon, ref lat);
                guidance.SpatialPointCollection.NewPoint(lat, lon);
                guidance.SpatialPointCollection.NewPoint(M.Y, M.X);
                guidance.SpatialPointCollection.NewPoint(A.Y, A.X);
            }
            else
            {
                // center pivot doesn't have point M since its (0, 0)
                double x = 0, y = 0;
                // B is projected with Center as the origin, and r is the length of the result. For
                // example, x 30 and y 40 give r 50.
                Helper.Factory.ProjectLLtoXY(pattern.Center.X, pattern.Center.Y, pattern.B.X, pattern.B.Y, ref x, ref y);
                double r = Math.Sqrt(x * x + y * y);

                double lon = 0, lat = 0;
                // Points at offsets (-r, 0), (0, r) and (r, 0) from Center are unprojected and
                // written, each as latitude then longitude.
                Helper.Factory.UnProjectXYtoLL(pattern.Center.X, pattern.Center.Y, -r, 0, ref lon, ref lat);
                guidance.SpatialPointCollection.NewPoint(lat, lon);

                Helper.Factory.UnProjectXYtoLL(pattern.Center.X, pattern.Center.Y, 0, r, ref lon, ref lat);
                guidance.SpatialPointCollection.NewPoint(lat, lon);

                Helper.Factory.UnProjectXYtoLL(pattern.Center.X, pattern.Center.Y, r, 0, ref lon, ref lat);
                guidance.SpatialPointCollection.NewPoint(lat, lon);
            }
        }

        /// <summary>
        /// Reads an "x,y" property with the invariant culture, so "12.5,40.1" parses the same in
        /// every locale. The first number is longitude and the second latitude; fewer than two
        /// numbers throw.
        /// </summary>
        public void ExportVertex(CNHV2SetupGuidance guidance, IfoProperty property)
        {
            var numbers = property.Value.Split(',');
            var coords = numbers.Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            guidance.SpatialPointCollection.NewPoint(coords[1], coords[0]);        // lat, lon
        }

        /// <summary>
        /// The vertex's Y is written as latitude and its X as longitude.
        /// </summary>
        private void ExportVertex(CNHV2SetupGuidance guidance, IfgVertex vertex)
        {
            guidance.SpatialPointCollection.NewPoint(vertex.Y, vertex.X);             // lat, lon
        }

        /// <summary>
        /// Lines and paths become line swaths, and pivots become pivot swaths. Curves, open or
        /// closed, use the description prefix: H: gives a field swath, S: a spiral, P:
        /// MultiSwathPlus, and anything else a plain curve. All other pattern types give Undefined.
        /// </summary>
        private CNHV2SwathType GetSwathType(IfgPattern pattern)
        {
            switch (pattern.PatternType)
            {
                case fgPatternTypes.fgLine: // intentional fall thru
                case fgPatternTypes.fgPath:
                    return CNHV2SwathType.CNHV2SwathTypeLine;
                case fgPatternTypes.fgPivot:
                    return CNHV2SwathType.CNHV2SwathTypePivot;
                case fgPatternTypes.fgCurve:
                case fgPatternTypes.fgCurveClosed:
                    if (pattern.Description.StartsWith("H:", true, CultureInfo.InvariantCulture))
                        return CNHV2SwathType.CNHV2SwathTypeFieldSwath;
                    if (pattern.Description.StartsWith("S:", true, CultureInfo.InvariantCulture))
                        return CNHV2SwathType.CNHV2SwathTypeSpiral;
                    if (pattern.Description.StartsWith("P:", true, CultureInfo.InvariantCulture))
                        return CNHV2SwathType.CNHV2SwathTypeMultiSwathPlus;
                    return CNHV2SwathType.CNHV2SwathTypeCurve;
            }
            return CNHV2SwathType.CNHV2SwathTypeUndefined;
        }

        #endregion Domains

        #region Operators

        /// <summary>
        /// Gets or creates each operator on the card by key and renames it. An exception stops the
        /// rest, and the count covers only the operators handled before it.
        /// </summary>
        private void ExportOperators(IfoSummary3 oSummary)
        {
            int numberOfOperators = 0;

            try
            {
                foreach (IfoOperator foOperator in oSummary.Operators.AsEnumerable())
                {
                    ExportOperator(foOperator);
                    numberOfOperators++;
                }
            }
            catch (Exception error)
            {
                AddResponseElement("Warning", error.ToString(), "Exception");
            }
            _response.WriteElementString("Export", string.Format("{0} operators(s) were written to the card", numberOfOperators));
        }

        private void ExportOperator(IfoOperator foOperator)
        {
            var setupOperator = Lookup.GetObject(LookupType.Operator, foOperator.Key,
                suid => _repository.GetOperator(suid),
                _card.SetupOperatorCollection,
                (coll, o) => Helper.Add(coll, o),
                coll => Helper.Create(coll),
                x => x.SUID);
            setupOperator.Name = foOperator.Name;
        }

        #endregion Operators

        #region Products

        /// <summary>
        /// Top-level export skips manufactured products, but one can still reach the card as a mix
        /// component through the recursive call in ExportProduct. The count covers only top-level
        /// exports, not components exported through mixes.
        /// </summary>
        private void ExportProducts(IfoSummary3 oSummary)
        {
            int numberOfProducts = 0;

            try
            {
                foreach (IfoProduct foProduct in oSummary.Products.AsEnumerable())
                {
                    // Be sure to handle manufactured products. Typically these have the same name.
                    if ((foProduct.ProductType != FODM_ProductTypes.ptManufacturedProduct))
                    {
                        ExportProduct(oSummary, foProduct);
                        numberOfProducts++;
                    }
                }
            }
            catch (Exception error)
            {
                AddResponseElement("Warning", error.ToString(), "Exception");
            }
            _response.WriteElementString("Export", string.Format("{0} product(s) were written to the card", numberOfProducts));
        }

        /// <summary>
        /// Builds or updates the card product and caches it. Mix components are exported first
        /// through recursion, so their card objects exist before they are added to the mix. The
        /// cache check means the recursion and the outer loop in ExportProducts export each key
        /// only once.
        /// </summary>
        private void ExportProduct(IfoSummary3 oSummary, IfoProduct foProduct)
        {
            // Check the cache, only export the product if its not been exported yet.
            if (FindProduct(foProduct.Key) != null)
                return;

            var setupProduct = Lookup.GetObject(LookupType.Product, foProduct.Key,
                suid => _repository.GetProduct(suid),
                _card.SetupProductCollection,
                (coll, o) => Helper.Add(coll, o),
                coll => Helper.Create(coll),
                x => x.SUID);
            setupProduct.Name = foProduct.Name;
            setupProduct.Form = GetProductForm(foProduct);
            setupProduct.Usage = GetProductUsage(foProduct);
            setupProduct.IsRestricted = foProduct.IsRestricted;
            setupProduct.IsMix = (foProduct.ProductType == FODM_ProductTypes.ptMix);
            // None is the crop ID for anything that is not seed, and for seed whose crop or variety
            // cannot be found.
            setupProduct.CropID = (int)Crop.CropTypeEnum.None;
            // Only the seed-plant usage, which bulk seed also maps to, looks up a crop.
            if (setupProduct.Usage == CNHV2ProductUsage.CNHV2ProductUsageSeedPlant)
            {
                // The product's SubType is matched against crop keys, and the crop's first
                // commodity product supplies RMA_ID. A missing property becomes int.MinValue,
                // which is passed on to Crop.FindCropType.
                var crop = oSummary.Crops.AsEnumerable().Where(c => c.Key == foProduct.SubType).FirstOrDefault();                      // 'Seed' product.subType = 'Crop' key
                var seed = (crop == null ? null : crop.Commodities.AsEnumerableProducts().FirstOrDefault()); // 'Variety' product
                if (seed != null)
                {
                    int rmaID = seed.Properties.GetInteger("RMA_ID") ?? int.MinValue;
                    setupProduct.CropID = (int)Crop.FindCropType(rmaID);
                }
            }

            // Convert Rx rates. Assume USDry is always present.
            double defaultApplicationRate = foProduct.Properties.GetDouble("DefaultApplicationRate") ?? 0;
            double minimumApplicationRate = foProduct.Properties.GetDouble("MinimumApplicationRate") ?? 0;
            double maximumApplicationRate = foProduct.Properties.GetDouble("MaximumApplicationRate") ?? 0;
            // The card rate unit depends on the form set above. Rate properties that are missing
            // were read as 0 before this conversion.
            var productRate = CNHInfo.GetProductUnits(setupProduct.Form);
            // Supplied rates use a unit built from the product's AppUOM numerator and the US dry
            // gallon per acre unit. Card rates use one built from the form's unit and the US
            // gallon per acre unit. All three rates are converted between these two.
            ImpsUOM suppliedUnits = Helper.UOM.GetUOM(foProduct.AppUOM.Numerator, MPS_UOM_Units.muApplRt_USDryGalPerAc);
            ImpsUOM cardUnits = Helper.UOM.GetUOM(productRate, MPS_UOM_Units.muApplRt_USGalPerAc);
            setupProduct.DefaultApplicationRate = Helper.UOM.Convert(defaultApplicationRate, suppliedUnits, cardUnits);
            setupProduct.MinimumApplicationRate = Helper.UOM.Convert(minimumApplicationRate, suppliedUnits, cardUnits);
            setupProduct.MaximumApplicationRate = Helper.UOM.Convert(maximumApplicationRate, suppliedUnits, cardUnits);

            if (setupProduct.IsMix)
            {
                // IsFormula is true when the mix quantity's unit converts to the form's unit. In
                // that case the total and each component are stored in real units; otherwise the
                // total is 100 and the components are percentages.
                setupProduct.IsFormula = Helper.UOM.CanConvertUnits(foProduct.MixElements.MixQuantity.CloneAsUOM(),
                    Helper.UOM.GetUOM(productRate));
                setupProduct.MixTotalAmount = setupProduct.IsFormula
                    ? foProduct.MixElements.MixQuantity.Convert(productRate)
                    : 100.0;

                if (foProduct.EPARegistration != null)
                {
                    setupProduct.EPANumber = foProduct.EPARegistration;
                }

                // Clearing first keeps components already on a repository product from adding to
                // the ones written here.
                setupProduct.SetupProductMixComponentCollection.RemoveAll();
                foreach (IfoMixElement mixElement in foProduct.MixElements.AsEnumerable())
                {
                    // Recursive call; it returns at once for a component that is already cached,
                    // and then FindProduct supplies its card object.
                    ExportProduct(oSummary, mixElement.Product);
                    var cnhProduct = FindProduct(mixElement.Product.Key);
                    // Percent example: a mix quantity of 50 gal with a 10 gal component gives 10 *
                    // 100 / 50 = 20. In the formula case, the component is instead converted to
                    // the unit of its own card form.
                    double amount = setupProduct.IsFormula
                        ? mixElement.Quantity.Convert(CNHInfo.GetProductUnits(cnhProduct.Form))
                        : ((mixElement.Quantity.Convert(foProduct.MixElements.MixQuantity.Unit) * 100.0) / foProduct.MixElements.MixQuantity.Value);
                    setupProduct.SetupProductMixComponentCollection.AddComponent(cnhProduct, amount);
                }
            }
            else
            {
                if (foProduct.EPARegistration != null)
                {
                    setupProduct.EPANumber = foProduct.EPARegistration;
                }

                IfoProperty prop = foProduct.Properties["Manufacturer"];
                if (prop != null)
                {
                    setupProduct.Manufacturer = prop.Value;
                }
            }

            // Cached only after every field is set, so FindProduct returns the complete object to
            // later mixes, prescriptions and variety zones.
            AddCache(LookupType.Product, foProduct.Key, setupProduct);
        }

        private CNHV2SetupProduct FindProduct(string key)
        {
            return FindCache<CNHV2SetupProduct>(LookupType.Product, key);
        }

        /// <summary>
        /// Dry granular becomes bulk seed only for the bulk-seed product type. Gas is written as
        /// dry granular. Other forms give Undefined.
        /// </summary>
        private CNHV2ProductForm GetProductForm(IfoProduct foProduct)
        {
            switch (foProduct.ProductForm)
            {
                case FODM_ProductForms.pfDryGranular:
                    return (foProduct.ProductType == FODM_ProductTypes.ptSeedBulk)
                        ? CNHV2ProductForm.CNHV2ProductFormBulkSeed
                        : CNHV2ProductForm.CNHV2ProductFormDryGranular;
                case FODM_ProductForms.pfLiquid: return CNHV2ProductForm.CNHV2ProductFormLiquid;
                case FODM_ProductForms.pfGas: return CNHV2ProductForm.CNHV2ProductFormDryGranular;
                case FODM_ProductForms.pfSeed: return CNHV2ProductForm.CNHV2ProductFormSeed;
            }
            return CNHV2ProductForm.CNHV2ProductFormUndefined;
        }

        /// <summary>
        /// Both seed types give SeedPlant, which triggers the crop lookup in ExportProduct. Custom,
        /// mix, manufactured and unspecified types give Generic, and any other type gives
        /// Undefined.
        /// </summary>
        private CNHV2ProductUsage GetProductUsage(IfoProduct foProduct)
        {
            switch (foProduct.ProductType)
            {
                case FODM_ProductTypes.ptCarrier: return CNHV2ProductUsage.CNHV2ProductUsageCarrier;
                case FODM_ProductTypes.ptFertilizer: return CNHV2ProductUsage.CNHV2ProductUsageFertilizer;
                case FODM_ProductTypes.ptFungicide: return CNHV2ProductUsage.CNHV2ProductUsageFungicide;
                case FODM_ProductTypes.ptHerbicide: return CNHV2ProductUsage.CNHV2ProductUsageHerbicide;
                case FODM_ProductTypes.ptInsecticide: return CNHV2ProductUsage.CNHV2ProductUsageInsecticide;
                case FODM_ProductTypes.ptSeedBulk: // intentional fall thru
                case FODM_ProductTypes.ptSeedPlant: return CNHV2ProductUsage.CNHV2ProductUsageSeedPlant;
                case FODM_ProductTypes.ptCustom: // intentional fall thru
                case FODM_ProductTypes.ptMix: // intentional fall thru
                case FODM_ProductTypes.ptManufacturedProduct: // intentional fall thru
                case FODM_ProductTypes.ptUnspecified: return CNHV2ProductUsage.CNHV2ProductUsageGeneric;
            }
            return CNHV2ProductUsage.CNHV2ProductUsageUndefined;
        }

        #endregion

        #region Rxs

        /// <summary>
        /// Wraps all prescription exports in one Prescriptions element. An exception outside
        /// ExportRx's own catch ends the loop for the remaining rxs.
        /// </summary>
        private void ExportRxs(IfoSummary3 oSummary)
        {
            _response.WriteStartElement("Prescriptions");
            try
            {
                foreach (IfoRx rx in oSummary.Rxs.AsEnumerable())
                {
                    ExportRx(oSummary, rx);
                }
            }
            catch (Exception error)
            {
                AddResponseElement("Warning", error.ToString(), "Exception");
            }
            _response.WriteEndElement();
        }

        /// <summary>
        /// Finds the field for the rx's domain and writes each prescription or variety column to
        /// it, adding an Export element for each column. A missing domain, or one with no field in
        /// its ancestry, writes a warning and skips the rx. An error in one column skips only the
        /// remaining columns of that rx.
        /// </summary>
        private void ExportRx(IfoSummary3 summary, IfoRx rx)
        {
            IfoDomain domain = summary.Domains[rx.DomainKey];
            if (domain == null)
            {
                AddResponseElement("Warning", "Domain is missing", domain, rx);
                return;
            }

            IfoDomain field = domain.GetAncestors(true).Where(o => o.DomainType == FODM_DomainTypes.dtField).FirstOrDefault();
            if (field == null)
            {
                AddResponseElement("Warning", "Domain is not a field ancestor", domain, rx);
                return;
            }

            // FindField returns null when the field was not exported, for example when it had no
            // farm. The column exporters then throw, and the catch below records a warning.
            CNHV2SetupField setupField = FindField(field.Key);
            try
            {
                foreach (IfoRxValue column in rx.Values.AsEnumerable())
                {
                    // Column types other than these two are passed over without a response
                    // element.
                    switch (column.RxType)
                    {
                        case FODM_RxTypes.rxPrescription:
                            {
                                ExportPrescription(summary, rx, column, setupField);
                                AddResponseElement("Export", "Prescription exported successfully", domain, rx, column);
                            }
                            break;
                        case FODM_RxTypes.rxVariety:
                            {
                                ExportVarietyZones(summary, rx, column, setupField);
                            AddResponseElement("Export", "Variety locator layer exported successfully", domain, rx, column);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception error)
            {
                AddResponseElement("Warning", error.ToString(), domain, rx);
            }
        }
        
        /// <summary>
        /// Determine if there are any interior rings present in the rx.
        /// </summary>
        private bool HasInteriorRings(IfoRx rx)
        {
            // Walks all records from MoveFirst and returns at the first part that has a hole. The
            // cursor is left wherever the walk stopped, which is why later readers begin again
            // with MoveFirst.
            if(rx.MoveFirst())
            {
                do
                {
                    // Each record is repaired with MakeValid before its parts are inspected, the
                    // same way the polygon export reads it.
                    SqlGeometry geometry = SqlGeometry.Parse(rx.GeometryWKT).MakeValid();
                    // STNumInteriorRing is null for geometries that are not polygons, so each
                    // part of a multipolygon is asked for its holes.
                    for (int i = 1; i <= geometry.STNumGeometries(); i++)
                    {
                        SqlInt32 numInteriorRings = geometry.STGeometryN(i).STNumInteriorRing();
                        if (!numInteriorRings.IsNull && numInteriorRings > 0)
                        {
                            return true;
                        }
                    }
                }
                while (rx.MoveNext());
            }
            return false;
        }

        /// <summary>
        /// Indicate if a given prescription should be rasterized before exporting.
        /// </summary>
        private bool ShouldRasterize(IfoRx rx)
        {
            // && binds tighter than ||, so the three tests are: the option is "Yes", the record
            // count is at or above MaxNumberOfRxPolygons, or some record has a hole. A hole forces
            // the grid path because the polygon path writes only exterior rings.
            return _exportRxAsGrid != null && _exportRxAsGrid.Value == "Yes" ||
                rx.RecordCount >= VelviVia.Properties.Settings.Default.MaxNumberOfRxPolygons ||
                HasInteriorRings(rx);
        }

        /// <summary>
        /// Writes one rate column as a card prescription. The grid path rasterizes the rx (unless
        /// it is already a surface) and sets each cell's value and validity. The polygon path
        /// writes one card polygon per part of each record, holding that record's rate. Values are
        /// converted from the column's target unit to the card unit for the product form.
        /// </summary>
        private void ExportPrescription(IfoSummary3 summary, IfoRx rx, IfoRxValue column, CNHV2SetupField field)
        {
            bool rasterize = ShouldRasterize(rx);

            IfoCallBack callBack = CallBack;
            // The column's ResourceKey is the product key, and that product must already have been
            // exported and cached.
            CNHV2SetupProduct cnhProduct = FindProduct(column.ResourceKey);
            MPS_UOM_Units productUnits = CNHInfo.GetProductUnits(cnhProduct.Form);
            ImpsUOM sourceUnits = Helper.UOM.GetUOM(column.TargetUnit);
            ImpsUOM applUnits = Helper.UOM.GetUOM(productUnits, MPS_UOM_Units.muApplRt_USGalPerAc);

            // A table variable rate prescription holds polygons; a spatial variable rate
            // prescription holds a grid.
            var setupRx = field.SetupPrescriptionCollection.NewTypedPrescription(rasterize ? CNHV2PrescriptionType.CNHV2PrescriptionTypeSpatialVariableRate : CNHV2PrescriptionType.CNHV2PrescriptionTypeTableVariableRate);
            setupRx.Name = rx.Name;
            setupRx.ProductSUID = cnhProduct.SUID;
            setupRx.ProductForm = cnhProduct.Form;
            setupRx.DefaultApplicationRate = Helper.UOM.Convert(column.DefaultValue, sourceUnits, applUnits);

            if (rasterize)
            {
                // A prescription that is already a surface is used as it is. Any other
                // prescription is rasterized at the normalized grid size, which may be larger
                // than GridSize.
                IfoRxSurface surface = rx as IfoRxSurface;
                if (surface == null)
                {
                    surface = Helper.CreateProgID<IfoRxSurface>("FODM.foRxSurface");

                    if (callBack != null) callBack.StartProgress(FODM_ProgressTypes.ptRasterize, 0, 1);
                    var gridSize = GetNormalizedPrescriptionGridSize(rx);
                    surface.Rasterize2(rx, gridSize, callBack);
                    if (callBack != null) callBack.EndProgress();
                }
                // The surface holds the column under the same key as the rx.
                IfoRxValue surfaceColumn = surface.Values[column.Key];

                // Prepare all Voyager objects.
                double minLat = surface.Extent.MinLat;
                double minLon = surface.Extent.MinLon;

                // get cell deltas as degrees
                double cellLon = 0.0;
                double cellLat = 0.0;
                // One cell's offset in meters from the minimum corner is unprojected, and the
                // corner is subtracted, giving the cell size in degrees near that corner. For
                // example, a corner at lon -90, lat 40 and an unprojected point at lon -89.9997,
                // lat 40.0002 give cells of 0.0003 by 0.0002 degrees.
                Helper.Factory.UnProjectXYtoLL(minLon, minLat, surface.XCellMeters, surface.YCellMeters, ref cellLon, ref cellLat);
                cellLon -= minLon;
                cellLat -= minLat;

                int numCellsY = surface.NumYCells;
                int numCellsX = surface.NumXCells;
                // Grid rows follow Y and columns follow X, matching the IndexForCell(yIdx, xIdx)
                // call below.
                var grid = setupRx.NewGrid(surface.Extent.MinLat, surface.Extent.MinLon, cellLon, cellLat, numCellsY, numCellsX);
                if (surface.MoveFirst())
                {
                    do
                    {
                        // Cells outside the field are marked invalid but still receive a value.
                        double value = Helper.UOM.Convert(surfaceColumn.Value, sourceUnits, applUnits);
                        int xIdx = surface.XIdx;
                        int yIdx = surface.YIdx;
                        int idx = grid.IndexForCell(yIdx, xIdx);
                        grid.SetCellValid(idx, !surface.IsOutOfField);
                        setupRx.SetAttributeValue(idx, value);
                    }
                    while (surface.MoveNext());
                }
            }
            else
            {
                if (rx.MoveFirst())
                {
                    do
                    {
                        double value = Helper.UOM.Convert(column.Value, sourceUnits, applUnits);
                        // Each record is repaired and split into parts. Holes are not written, and
                        // ShouldRasterize sends any rx with holes to the grid path instead.
                        SqlGeometry geometry = SqlGeometry.Parse(rx.GeometryWKT).MakeValid();
                        for (int i = 1; i <= geometry.STNumGeometries(); i++)
                        {
                            SqlGeometry geo = geometry.STGeometryN(i);
                            // Every part of a record gets its own polygon carrying the same rate.
                            CNHV2SpatialPolygon cnhPolygon = setupRx.NewPolygon(value);
                            ExportPoints(geo.STExteriorRing(), cnhPolygon);
                        }
                    }
                    while (rx.MoveNext());
                }
            }
        }
        
        /// <summary>
        /// Writes a variety column as a grid of zones. Each cell's rounded value is an index into
        /// the variety list; a cell whose index is out of range gets no product but keeps its
        /// validity flag. The rx is rasterized at the normalized variety grid size unless it is
        /// already a surface.
        /// </summary>
        private void ExportVarietyZones(IfoSummary3 summary, IfoRx rx, IfoRxValue column, CNHV2SetupField field)
        {
            // build mapping from variety index to CNHV2SetupProduct
            var setupProducts = new CNHV2SetupProduct[column.Indices.Count];
            // setupProducts has one slot per index entry; a variety missing from the cache leaves
            // its slot null.
            for (int i = 0; i < column.Indices.Count; i++)
            {
                setupProducts[i] = FindProduct(column.Indices[1 + i].Value);
            }

            // rasterize the surface to make processing it easier.
            IfoRxSurface surface = rx as IfoRxSurface;
            if (surface == null)
            {
                surface = Helper.CreateProgID<IfoRxSurface>("FODM.foRxSurface");

                IfoCallBack callBack = CallBack;
                if (callBack != null) callBack.StartProgress(FODM_ProgressTypes.ptRasterize, 0, 1);
                var gridSize = GetNormalizedVarietyGridSize(rx);
                surface.Rasterize2(rx, gridSize, callBack);
                if (callBack != null) callBack.EndProgress();
            }

            double minLat = surface.Extent.MinLat;
            double minLon = surface.Extent.MinLon;
            int numCellsX = surface.NumXCells;
            int numCellsY = surface.NumYCells;
            // Unlike ExportPrescription, the cell size in degrees here is the extent's span
            // divided by the cell count. For example, an extent 0.003 degrees wide split into 30
            // cells gives 0.0001.
            double cellWidth = (surface.Extent.MaxLon - surface.Extent.MinLon) / surface.NumXCells;
            double cellHeight = (surface.Extent.MaxLat - surface.Extent.MinLat) / surface.NumYCells;

            var rxValue = surface.Values[column.Key];
            var varietyZones = field.CreateVarietyZones(minLat, minLon, cellWidth, cellHeight, numCellsY, numCellsX);
            if (surface.MoveFirst())
            {
                do
                {
                    int x = surface.XIdx;
                    int y = surface.YIdx;
                    // Grid indexes come from the surface's cell position, row Y and column X.
                    int idx = varietyZones.Grid.IndexForCell(y, x);
                    varietyZones.Grid.SetCellValid(idx, !surface.IsOutOfField);
                    // Math.Round rounds halves to even by default: 1.6 becomes 2, 2.5 becomes 2,
                    // and 3.5 becomes 4.
                    int zone = (int)Math.Round(rxValue.Value);
                    if (zone >= 0 && zone < setupProducts.Length)
                    {
                        varietyZones.AssignProduct(idx, setupProducts[zone]);
                    }
                }
                while (surface.MoveNext());
            }
        }

        /// <summary>
        /// Modifies the normalized grid size by increasing the width and height to ensure that the number of cells does not exceed the given maximum.
        /// </summary>
        private ImpsUOMValue GetNormalizedPrescriptionGridSize(IfoRx rx)
        {
            // Cells never exceed MaxNumberOfGridCells: the side is sqrt(area / max), then widened
            // so whole cells tile the extent. Example: 1000 x 500 ft with a max of 2000 cells
            // gives a 15.81 ft side, 63 x 31 cells, actual 15.87 x 16.13, so 16.13 is used. The
            // larger of this size and GridSize is used.
            double width = rx.Extent.Width().Convert(GridSize.Numerator);         
            double height = rx.Extent.Height().Convert(GridSize.Numerator);       
            double reqArea = width * height;        
            // MaxNumberOfGridCells comes from the application settings; dividing the area by it
            // gives the largest area one cell may cover.
            double maxArea = reqArea / VelviVia.Properties.Settings.Default.MaxNumberOfGridCells;

            double cellDimension = Math.Sqrt(maxArea);  
            double numCellsX = Math.Floor(width / cellDimension);
            double numCellsY = Math.Floor(height / cellDimension);
            double actCellWidth = width  / numCellsX;
            double actCellHeight = height / numCellsY;
            cellDimension = Math.Max(actCellWidth, actCellHeight);

            // A copy of GridSize, so raising its Value leaves the grid size of later prescriptions
            // and runs as it was.
            ImpsUOMValue calcGridSize = Helper.UOM.GetUOMValue3(GridSize.Numerator, GridSize.Value);
            // The size is only ever raised; a computed size below GridSize keeps GridSize. For
            // example, the 16.13 ft computed above is below the 25 ft default, so 25 ft is used
            // and _gridChanged is not counted.
            if (calcGridSize.Value < cellDimension)
            {
                DebugLog.Log(String.Format("Old Grid Size = {0}", calcGridSize.Value));
                calcGridSize.Value = cellDimension;
                DebugLog.Log(String.Format("New Calc Grid Size = {0}", cellDimension));
                _gridChanged++;
            }

            return calcGridSize;
        }

        /// <summary>
        /// Same normalization for variety grids, with two differences: the starting side is at
        /// least MinVarietyGridSize (given in meters and converted), and the base size is
        /// VarietyGridSize. Example: 300 x 200 ft with a maximum of 600 cells gives sqrt(100) = 10
        /// ft. A 3 m minimum (9.84 ft) leaves 10 ft; cells are then 30 x 20 with an actual size of
        /// 10 x 10, and the 15 ft default is kept.
        /// </summary>
        private ImpsUOMValue GetNormalizedVarietyGridSize(IfoRx rx)
        {
            double width = rx.Extent.Width().Convert(VarietyGridSize.Numerator);
            double height = rx.Extent.Height().Convert(VarietyGridSize.Numerator);
            double area = width * height;
            double maxArea = area / VelviVia.Properties.Settings.Default.MaxNumberOfVarietyGridCells;
            ImpsUOMValue minSize = Helper.UOM.GetUOMValue3(MPS_UOM_Units.muLen_Meters, VelviVia.Properties.Settings.Default.MinVarietyGridSize);

            double cellDimension = Math.Max(Math.Sqrt(maxArea), minSize.Convert(VarietyGridSize.Numerator));
            double numCellsX = Math.Floor(width / cellDimension);
            double numCellsY = Math.Floor(height / cellDimension);
            double actCellWidth = width / numCellsX;
            double actCellHeight = height / numCellsY;
            cellDimension = Math.Max(actCellWidth, actCellHeight);

            // VarietyGridSize is rebuilt from the property text on each read, so setting Value
            // here leaves the property text unchanged.
            ImpsUOMValue gridSize = VarietyGridSize;
            if (gridSize.Value < cellDimension)
            {
                DebugLog.Log(String.Format("Old Grid Size = {0}", gridSize.Value));
                gridSize.Value = cellDimension;
                DebugLog.Log(String.Format("New Calc Grid Size = {0}", cellDimension));
                _gridChanged++;
            }
            return gridSize;
        }

        /// <summary>
        /// Returns the cached card field for the first field in the rx domain's ancestry, or null
        /// when there is no such field or it is not cached.
        /// </summary>
        private CNHV2SetupField GetRxField(IfoSummary3 summary, IfoRx rx)
        {
            IfoDomain field = summary.Domains[rx.DomainKey].GetAncestors(true)
                .Where(o => o.DomainType == FODM_DomainTypes.dtField).FirstOrDefault();
            if (field == null)
            {
                return null;
            }

            return FindField(field.Key);
        }

        #endregion Rxs

        #region Markers
        
        /// <summary>
        /// When the Markers property has text, markers come from its XML, each with a latched flag.
        /// Otherwise they come from the summary's flag definitions, all unlatched. A missing Name
        /// or IsLatched attribute, or a value that is not an integer, throws and ends the export of
        /// the remaining markers.
        /// </summary>
        private void ExportMarkers(IfoSummary3 oSummary)
        {
            int numberOfFlags = 0;
            try
            {
                IfoProperty prop = oSummary.OtherProperties["Markers"];
                if (prop != null && !String.IsNullOrEmpty(prop.Value))
                {
                    // Parse the Markers property xml to findout if any marker is latched.
                    XDocument document = XDocument.Parse(prop.Value);
                    var markers = document.Root.Elements("Marker");
                    foreach (var marker in markers)
                    {
                        // IsLatched is parsed as an integer, and any non-zero value, such as 1 or
                        // -1, counts as latched.
                        ExportFlagDef(marker.Attribute("Name").Value, int.Parse(marker.Attribute("IsLatched").Value) != 0);
                        numberOfFlags++;
                    }
                }
                else
                {
                    foreach (var foFlagDef in oSummary.FlagDefs.AsEnumerable())
                    {
                        ExportFlagDef(foFlagDef.Name, false);
                        numberOfFlags++;
                    }
                }
            }
            catch (Exception error)
            {
                AddResponseElement("Warning", error.ToString(), "Exception");
            }
            _response.WriteElementString("Export", string.Format("{0} marker(s) were written to the card", numberOfFlags));
        }

        private void ExportFlagDef(string name, bool isLatched)
        {
            // Markers are created directly in the card collection, not looked up by key through
            // Lookup.GetObject as the other resources are.
            var setupMarker = Helper.Create(_card.SetupMarkerCollection);
            setupMarker.Name = name;
            setupMarker.IsLatched = isLatched;
        }

        #endregion

        #region Tags

        /// <summary>
        /// Tags come only from the Tags property XML: each Tag element's Key drives the lookup and
        /// its Name becomes the card name. Without the property no tags are written and the count
        /// is 0. An empty value fails to parse and is reported as a warning.
        /// </summary>
        private void ExportTags(IfoSummary3 oSummary)
        {
            int numberOfTags = 0;

            try
            {
                IfoProperty prop = oSummary.OtherProperties["Tags"];
                if (prop != null)
                {
                    // Parse the Tags property xml to get original names.
                    XDocument document = XDocument.Parse(prop.Value);
                    var tags = document.Root.Elements("Tag");
                    foreach (var tag in tags)
                    {
                        ExportTag(tag.Attribute("Key").Value, tag.Attribute("Name").Value);
                        numberOfTags++;
                    }
                }
            }
            catch (Exception error)
            {
                AddResponseElement("Warning", error.ToString(), "Exception");
            }
            _response.WriteElementString("Export", string.Format("{0} tags(s) were written to the card", numberOfTags));
        }

        /// <summary>
        /// Gets or creates the card tag for this key, then renames it.
        /// </summary>
        private void ExportTag(string key, string name)
        {
            var setupTag = Lookup.GetObject(LookupType.Tag, key,
                suid => _repository.GetTag(suid),
                _card.SetupTagCollection,
                (coll, o) => Helper.Add(coll, o),
                coll => Helper.Create(coll),
                x => x.SUID);
            setupTag.Name = name;
        }

        #endregion
    }
}
