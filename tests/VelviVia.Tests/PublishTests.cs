/*
 * Each test publishes one summary into a new card folder and repository under a unique temp
 * folder, then checks what the card holds. The checks cover boundaries with holes, guidance
 * patterns, obstacles, product units, zone and grid prescriptions, variety zones, the result XML,
 * and reuse of objects across publishes. Message boxes raised during Publish are answered by a
 * timer, and their text is collected in _messages, which two tests compare. Tests that change the
 * plug-in's grid limits do so through reflection on its Settings.Default and restore the saved
 * value in a finally block, because that object outlives the test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using CNHVoyager2;
using CNHVoyager2Card;
using Xunit;

namespace VelviVia.Tests
{
    // Publishes summaries written in the example's input format (SummaryFile) through Writer.Publish
    // and reads the card back through the card library's interfaces.
    public class PublishTests : IDisposable
    {
        /// <summary>
        /// Square stops one closing parenthesis short. Summary's default boundary appends ", " +
        /// Hole + ")" to make a polygon with a hole, and the response test appends only ")" to make
        /// one without.
        /// </summary>
        private const string Square = "POLYGON ((-93.61 42.03, -93.6052 42.03, -93.6052 42.0336, -93.61 42.0336, -93.61 42.03)";
        /// <summary>
        /// A ring inside West, from longitude -93.6085 to -93.6075 and latitude 42.0312 to 42.032;
        /// it serves both as the hole and as a polygon on its own.
        /// </summary>
        private const string Hole = "(-93.6085 42.0312, -93.6075 42.0312, -93.6075 42.032, -93.6085 42.032, -93.6085 42.0312)";
        /// <summary>
        /// West and East split the square at longitude -93.607, so a test point at -93.6095 falls
        /// in West and one at -93.606 in East.
        /// </summary>
        private const string West = "POLYGON ((-93.61 42.03, -93.607 42.03, -93.607 42.0336, -93.61 42.0336, -93.61 42.03))";
        private const string East = "POLYGON ((-93.607 42.03, -93.6052 42.03, -93.6052 42.0336, -93.607 42.0336, -93.607 42.03))";
        /// <summary>
        /// A liquid product in liters per acre with a default rate of 1.5; its key 0x00000501 is
        /// the product that every Rx refers to.
        /// </summary>
        private const string Liquid = "<Product Key='0x00000501' Name='Glyphosate' Type='ptHerbicide' Form='pfLiquid' AppUnit='MPS_UOM_l/U_ACRES'><Property Name='DefaultApplicationRate' Value='1.5'/></Product>";

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder, which
        /// Dispose removes recursively.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "PublishTests", Guid.NewGuid().ToString("N"));
        private readonly List<string> _messages = new List<string>();

        public PublishTests()
        {
            // The repository path is static, so it is pointed inside this test's folder and gets
            // deleted along with it.
            Vyg2Repository.RepositoryPath = Path.Combine(_folder, "repository");
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        // One grower, farm and field (the square with the hole unless a boundary is given) around the
        // field's children, then the rest of the summary.
        private static string Summary(string fieldChildren, string rest = "", string boundary = Square + ", " + Hole + ")")
        {
            return "<Summary><Grower Key='0x00000401' Name='Smith'><Farm Key='0x00000402' Name='Home'>" +
                $"<Field Key='0x00000403' Name='North' Boundary='{boundary}'>{fieldChildren}</Field></Farm></Grower>{rest}</Summary>";
        }

        // Publishes as the host does; a timer on this thread answers each message box (a Form under
        // Mono) with OK and keeps its text.
        private Writer Publish(string summary, string card = "card", string exportRxAsGrid = "No")
        {
            var writer = new Writer { OutputPath = Path.Combine(_folder, card) };
            // With "No", zones stay polygons unless a hole or the polygon limit forces a grid, as
            // the theory test checks.
            writer.Properties["ExportRxAsGrid"].Value = exportRxAsGrid;
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // The open forms are copied to a list first, because clicking a box closes it
                    // and changes Application.OpenForms during the loop.
                    foreach (Form box in Application.OpenForms.Cast<Form>().ToList())
                    {
                        // The box's text is read from its non-public msgbox_text field, and its
                        // first button is then clicked as OK.
                        _messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        box.Controls.OfType<Button>().First().PerformClick();
                    }
                };
                timer.Start();
                // ResultXML is passed as the assertion's message, so a failed publish shows the
                // writer's result.
                Assert.True(writer.Publish(VelviViaHost.SummaryFile.Read(XElement.Parse(summary))), writer.ResultXML);
            }
            return writer;
        }

        private CNHV2Card Card(string card = "card")
        {
            CNHV2Card result = new CNHV2CardClass();
            // Opens the folder that Publish wrote, through the card library's COM class.
            result.OpenCard(Path.Combine(_folder, card));
            return result;
        }

        private ICNHV2Field Field(string card = "card")
        {
            // Single checks that the summary's one farm and one field each produced exactly one
            // card object.
            return Card(card).FarmCollection.Cast<ICNHV2Farm>().Single().FieldCollection.Cast<ICNHV2Field>().Single();
        }

        private static List<(double, double)> Points(CNHV2SpatialPointColl points)
        {
            // Rounding to 6 places lets the points be compared with literals. Each pair is
            // (latitude, longitude), the reverse of WKT order, so "-93.6085 42.0312" reads back as
            // (42.0312, -93.6085).
            return points.Cast<ICNHV2SpatialPoint>().Select(p => (Math.Round(p.Latitude, 6), Math.Round(p.Longitude, 6))).ToList();
        }

        // A prescription of the liquid product on the field.
        private static string Rx(string key, string name, string zones, string unit = "MPS_UOM_l/MPS_UOM_ha")
        {
            // Domain is the key of the field North, and the rate value R refers to the Liquid
            // product. Its unit defaults to liters per hectare, with a default rate of 100.
            return $"<Rx Key='{key}' Name='{name}' Domain='0x00000403'><Value Key='R' Name='Rate' Product='0x00000501' Unit='{unit}' Default='100'/>{zones}</Rx>";
        }

        private ICNHV2Prescription Prescription(string zones, string unit = "MPS_UOM_l/MPS_UOM_ha", string exportRxAsGrid = "No")
        {
            // Liquid is included so that the Rx's product key has a product to refer to.
            Publish(Summary("", Liquid + Rx("0x00000601", "Rx", zones, unit)), exportRxAsGrid: exportRxAsGrid);
            return Field().PrescriptionCollection.Cast<ICNHV2Prescription>().Single();
        }

        [Fact]
        public void BoundaryKeepsItsHoleInTheCardAndTheRepository()
        {
            Publish(Summary(""));
            // The published field must match in both places: the card written to OutputPath and
            // the repository.
            foreach (string card in new[] { "card", "repository" })
            {
                var polygons = Field(card).Boundary.BoundaryPolygonCollection.Cast<ICNHV2BoundaryPolygon>().Select(p => p.SpatialPolygon).ToList();
                // Expects the outer ring first, then the hole.
                Assert.Equal(new List<CNHV2PolygonType> { CNHV2PolygonType.CNHV2PolygonTypePolygonOuter, CNHV2PolygonType.CNHV2PolygonTypePolygonInner }, polygons.Select(p => p.Type).ToList());
                Assert.Equal((42.0312, -93.6085), Points(polygons[1].SpatialPointCollection)[0]);
                // Five points means the ring keeps its closing point, which repeats the first.
                Assert.Equal(5, polygons[0].SpatialPointCollection.Cast<object>().Count());
            }
        }

        [Fact]
        public void GuidanceWritesLinesCurvesAndPivotCircles()
        {
            Publish(Summary("<Guidance>" +
                "<Pattern Type='fgLine' Name='AB' Width='9.144'><Property Name='SwathNumber' Value='2'/><Vertex X='-93.6095' Y='42.0302'/><Vertex X='-93.6095' Y='42.0334'/></Pattern>" +
                "<Pattern Type='fgCurve' Name='Headland' Description='H:' Width='6'><Vertex X='-93.61' Y='42.03'/><Vertex X='-93.608' Y='42.032'/></Pattern>" +
                "<Pattern Type='fgPivot' Name='Pivot' Width='30'><Vertex X='-93.608' Y='42.0318'/><Vertex X='-93.608' Y='42.0328'/></Pattern></Guidance>"));
            var lines = Field().GuidanceCollection.Cast<ICNHV2Guidance>().ToList();
            // The types follow the patterns' order: fgLine gives a line, fgCurve a field swath,
            // and fgPivot a pivot.
            Assert.Equal(new List<CNHV2SwathType> { CNHV2SwathType.CNHV2SwathTypeLine, CNHV2SwathType.CNHV2SwathTypeFieldSwath, CNHV2SwathType.CNHV2SwathTypePivot }, lines.Select(g => g.SwathType).ToList());
            Assert.Equal(new[] { (42.0302, -93.6095), (42.0334, -93.6095) }, Points(lines[0].SpatialPointCollection));
            Assert.Equal(9.144, lines[0].SwathWidth);
            // A two-point curve gets its midpoint; a field swath has 3 headlands unless told.
            Assert.Equal(new[] { (42.03, -93.61), (42.031, -93.609), (42.032, -93.608) }, Points(lines[1].SpatialPointCollection));
            Assert.Equal(3, lines[1].NumberOfHeadlands);
            // The pivot: west, north and east of the centre, at B's radius.
            var pivot = Points(lines[2].SpatialPointCollection);
            Assert.Equal((42.0328, -93.608), pivot[1]);
            // The west and east points keep the centre's latitude, and their longitudes average to
            // the centre's longitude.
            Assert.Equal(new[] { 42.0318, 42.0318 }, new[] { pivot[0].Item1, pivot[2].Item1 });
            Assert.Equal(-93.608, (pivot[0].Item2 + pivot[2].Item2) / 2, 6);
        }

        [Fact]
        public void FeaturesBecomeObstacles()
        {
            Publish(Summary("<Features><Obstacle Name='Pond' Type='Pond' IsPassable='false' GeometryWKT='POLYGON (" + Hole + ")'/>" +
                "<Obstacle Name='Fence' Type='fence' IsPassable='true' GeometryWKT='LINESTRING (-93.61 42.03, -93.6052 42.03)'/></Features>"));
            // Obstacles are read through an additional interface of the field rather than through
            // a collection property.
            var obstacles = ((ICNHV2ObstacleColl)Field().GetAdditionalInterface(CNHV2DAdditionalInterface.CNHV2AdditionalInterfaceObstacle)).Cast<ICNHV2Obstacle>().ToList();
            Assert.Equal(new[] { "Pond", "Fence" }, obstacles.Select(o => o.Name));
            Assert.Equal(CNHV2PolygonType.CNHV2PolygonTypePolygonOuter, obstacles[0].SpatialPolygon.Type);
            // IsPassable false maps to NotPossible and true to Possible; a polygon becomes an
            // outer polygon and a LINESTRING becomes an obstacle polyline.
            Assert.Equal(CNHV2ObstacleType.CNHV2ObstacleTypeNotPossible, obstacles[0].ObstacleType);
            Assert.Equal(CNHV2BoundaryObstacleType.CNHV2BoundaryObstacleTypePond, obstacles[0].ObstacleSubType);
            Assert.Equal(5, obstacles[0].SpatialPolygon.SpatialPointCollection.Cast<object>().Count());
            Assert.Equal(CNHV2PolygonType.CNHV2PolygonTypeObstaclePolyline, obstacles[1].SpatialPolygon.Type);
            Assert.Equal(CNHV2ObstacleType.CNHV2ObstacleTypePossible, obstacles[1].ObstacleType);
            Assert.Equal(new[] { (42.03, -93.61), (42.03, -93.6052) }, Points(obstacles[1].SpatialPolygon.SpatialPointCollection));
        }

        [Fact]
        public void ProductsAndMixesGetTheCardsUnits()
        {
            Publish(Summary("", Liquid +
                "<Product Key='0x00000502' Name='Urea' Type='ptFertilizer' Form='pfDryGranular' AppUnit='Kg/U_ACRES'><Property Name='DefaultApplicationRate' Value='100'/></Product>" +
                "<Product Key='0x00000503' Name='Water' Type='ptCarrier' Form='pfLiquid' AppUnit='U_GALLON/U_ACRES'/>" +
                "<Product Key='0x00000504' Name='Mix' Type='ptMix' Form='pfLiquid' AppUnit='U_GALLON/U_ACRES'>" +
                "<Element Product='0x00000501' Quantity='2' Unit='MPS_UOM_l'/><Element Product='0x00000503' Quantity='38' Unit='MPS_UOM_l'/></Product>"));
            var products = Card().ProductCollection.Cast<ICNHV2Product>().ToDictionary(p => p.Name);
            // 1.5 liters per acre divided by 3.785411784 liters per gallon is about 0.396 gallons
            // per acre.
            Assert.Equal(1.5 / 3.785411784, products["Glyphosate"].DefaultApplicationRate, 6);           // l/ac -> gal/ac
            // 100 kg divided by 0.45359237 kg per pound is about 220.46 pounds per acre.
            Assert.Equal(100 / 0.45359237, products["Urea"].DefaultApplicationRate, 6);                   // kg/ac -> lb/ac
            Assert.Equal(CNHV2ProductForm.CNHV2ProductFormDryGranular, products["Urea"].Form);
            ICNHV2Product mix = products["Mix"];
            Assert.True(mix.IsMix);
            // The mix total is the sum of its elements, 2 + 38 = 40 liters, which is about 10.567
            // gallons.
            Assert.Equal(40 / 3.785411784, mix.MixTotalAmount, 6);
            var parts = mix.ProductMixComponentCollection.Cast<ICNHV2ProductComp>().ToList();
            // The components refer to their products by SUID, in element order.
            Assert.Equal(new[] { products["Glyphosate"].SUID, products["Water"].SUID }, parts.Select(c => c.SUID));
            Assert.Equal(2 / 3.785411784, parts[0].Amount, 6);
        }

        [Fact]
        public void ZonesBecomeAZoneTableWithConvertedRates()
        {
            // Two zones within the default polygon limit stay a polygon prescription.
            ICNHV2Prescription rx = Prescription($"<Zone R='100' Geometry='{West}'/><Zone R='200' Geometry='{East}'/>");
            Assert.Equal(CNHV2PrescriptionType.CNHV2PrescriptionTypePolygon, rx.PrescriptionType);
            Assert.Equal(Card().ProductCollection.Cast<ICNHV2Product>().Single().SUID, rx.ProductSUID);
            Assert.Equal(2, rx.SpatialPolygonCollection.Cast<object>().Count());
            // 100 l/ha is 100 / 3.785411784 gallons spread over 2.4710538 acres, about 10.69
            // gal/ac; 200 l/ha gives 21.38.
            Assert.Equal(new[] { 10.69, 21.38 }, rx.AttributeCollection.Cast<ICNHV2Attribute>().Select(a => Math.Round((double)a.Value, 2)));  // l/ha -> gal/ac
            // The Rx's Default of 100 l/ha converts to the same 10.69.
            Assert.Equal(10.69, rx.DefaultApplicationRate, 2);
        }

        /// <summary>
        /// Cases: "Yes" asks for a grid; a hole forces one, whether in a POLYGON or a MULTIPOLYGON;
        /// a limit of 1 polygon forces one for the two zones.
        /// </summary>
        [Theory]
        [InlineData("Yes", false, 1000, false)]
        [InlineData("No", true, 1000, false)]
        [InlineData("No", true, 1000, true)]
        [InlineData("No", false, 1, false)]
        public void ZonesBecomeAGridWhenAskedWithAHoleOrTooManyPolygons(string exportRxAsGrid, bool hole, double maxPolygons, bool multi)
        {
            // The setting is found by name through reflection on the plug-in assembly's Settings
            // class, whose default instance every test shares.
            PropertyInfo max = typeof(Writer).Assembly.GetType("VelviVia.Properties.Settings").GetProperty("MaxNumberOfRxPolygons");
            object settings = max.DeclaringType.GetProperty("Default").GetValue(null);
            double saved = (double)max.GetValue(settings);
            max.SetValue(settings, maxPolygons);
            try
            {
                // TrimEnd drops both of West's closing parentheses, so appending "), " + Hole +
                // ")" gives a polygon whose second ring is the hole.
                string west = hole ? West.TrimEnd(')') + "), " + Hole + ")" : West;
                // Substring keeps the "((...))" part after "POLYGON "; wrapping it in
                // "MULTIPOLYGON (" and ")" gives a multipolygon holding one polygon.
                west = multi ? "MULTIPOLYGON (" + west.Substring("POLYGON ".Length) + ")" : west;
                ICNHV2Prescription rx = Prescription($"<Zone R='100' Geometry='{west}'/><Zone R='200' Geometry='{East}'/>", exportRxAsGrid: exportRxAsGrid);
                Assert.Equal(CNHV2PrescriptionType.CNHV2PrescriptionTypeRaster, rx.PrescriptionType);
                ICNHV2SpatialGrid grid = rx.SpatialGrid;
                var cells = rx.AttributeCollection.Cast<ICNHV2Attribute>().ToList();
                Assert.Equal(grid.NumRows * grid.NumColumns, cells.Count);
                // Maps a point to its cell. The row is the latitude offset divided by the cell
                // height and the column is the longitude offset divided by the cell width, both
                // truncated, and IndexForCell turns them into the attribute's position.
                Func<double, double, ICNHV2Attribute> at = (lat, lon) =>
                    cells[grid.IndexForCell((int)((lat - grid.Latitude) / grid.CellHeight), (int)((lon - grid.Longitude) / grid.CellWidth))];
                // (42.0305, -93.6095) lies in West outside the hole, so 100 l/ha, which is 10.69
                // gal/ac.
                Assert.Equal(10.69, Math.Round((double)at(42.0305, -93.6095).Value, 2));
                Assert.Equal(21.38, Math.Round((double)at(42.0305, -93.606).Value, 2));
                // (42.0316, -93.608) lies inside the hole, whose cells are expected to be invalid;
                // when there is no hole, it lies in West and stays valid.
                Assert.Equal(!hole, at(42.0316, -93.608).IsValid);
            }
            finally
            {
                // Restored in finally so that a failed case does not leave the limit changed for
                // later tests.
                max.SetValue(settings, saved);
            }
        }

        [Fact]
        public void ALargeFieldsCoarserGridLeavesTheNextPrescriptionsGridAsItWas()
        {
            PropertyInfo max = typeof(Writer).Assembly.GetType("VelviVia.Properties.Settings").GetProperty("MaxNumberOfGridCells");
            object settings = max.DeclaringType.GetProperty("Default").GetValue(null);
            double saved = (double)max.GetValue(settings);
            // A limit of 100 cells makes the large prescription's grid coarser; the test checks
            // that this does not carry over to Small.
            max.SetValue(settings, 100.0);
            try
            {
                // The whole square needs cells of about 131 ft, the hole alone of about 30 ft.
                Publish(Summary("", Liquid + Rx("0x00000601", "Large", $"<Zone R='100' Geometry='{West}'/><Zone R='200' Geometry='{East}'/>") +
                    Rx("0x00000604", "Small", $"<Zone R='50' Geometry='POLYGON ({Hole})'/>")), exportRxAsGrid: "Yes");
            }
            finally
            {
                max.SetValue(settings, saved);
            }
            // Read after the limit is restored; the card was already written under the lowered
            // limit.
            ICNHV2SpatialGrid small = Field().PrescriptionCollection.Cast<ICNHV2Prescription>().Single(p => p.Name == "Small").SpatialGrid;
            // Small is expected to keep 10 columns over the hole alone.
            Assert.Equal(10, small.NumColumns);
            // The too-small warning is expected exactly once.
            Assert.Equal(new[] { "The specified grid size was too small for 2 field(s). These fields were exported with the minimal allowed size." }, _messages);
        }

        [Fact]
        public void VarietyZonesAssignAVarietyToEachCell()
        {
            Publish(Summary("",
                "<Product Key='0x00000505' Name='Early' Type='ptSeedPlant' Form='pfSeed' AppUnit='U_THOUSAND/U_ACRES'/>" +
                "<Product Key='0x00000506' Name='Late' Type='ptSeedPlant' Form='pfSeed' AppUnit='U_THOUSAND/U_ACRES'/>" +
                "<Rx Key='0x00000602' Name='Hybrids' Domain='0x00000403'><Value Key='V' Name='Variety' Type='rxVariety'><Index Product='0x00000505'/><Index Product='0x00000506'/></Value>" +
                $"<Zone V='0' Geometry='{West}'/><Zone V='1' Geometry='{East}'/></Rx>"));
            var suids = Card().ProductCollection.Cast<ICNHV2Product>().ToDictionary(p => p.Name, p => p.SUID);
            // The card library has no reading interface for variety zones: its file holds them.
            XElement zones = XElement.Load(Path.Combine(_folder, "card", "shared", "card.xml")).Descendants("VarietyZones").Single();
            Func<string, double> grid = name => (double)zones.Element("Grid").Attribute(name);
            var cells = zones.Elements("Attribute").ToList();
            Assert.Equal(grid("NumRows") * grid("NumColumns"), cells.Count);
            // Cells are stored row by row, at row * NumColumns + column, where the row and column
            // come from the point's offsets divided by the cell sizes.
            Func<double, double, XElement> at = (lat, lon) =>
                cells[(int)((lat - grid("Latitude")) / grid("CellHeight")) * (int)grid("NumColumns") + (int)((lon - grid("Longitude")) / grid("CellWidth"))];
            // Index 0 names Early, and zone V='0' covers West, so a point in West gets Early's
            // SUID; index 1, Late, covers East.
            Assert.Equal(suids["Early"], (string)at(42.0305, -93.6095).Attribute("ProductSUID"));
            Assert.Equal(suids["Late"], (string)at(42.0305, -93.606).Attribute("ProductSUID"));
            Assert.True((bool)at(42.0305, -93.606).Attribute("IsValid"));
        }

        [Fact]
        public void ResponseCountsWhatWasWrittenAndWarnsOfBadItems()
        {
            // The boundary here is Square closed with ")", with no hole. The Replace adds a second
            // field, Creek, whose three-point ring does not end on its first point.
            string summary = Summary("", boundary: Square + ")", rest:
                "<Operator Key='0x00000801' Name='Sam'/>" + Liquid +
                "<Markers><Marker Name='Rock' IsLatched='1'/></Markers><Tags><Tag Key='0x00000701' Name='Spring'/><Tag Key='0x00000702' Name='Fall'/></Tags>" +
                "<Rx Key='0x00000603' Name='Lost' Domain='0x00000999'><Value Key='R' Product='0x00000501' Unit='U_GALLON/U_ACRES'/></Rx>")
                .Replace("</Farm>", "<Field Key='0x00000404' Name='Creek' Boundary='POLYGON ((-93.6 42.03, -93.598 42.03, -93.598 42.032))'/></Farm>");
            // The Rx named Lost has Domain 0x00000999, which names no field, and the response
            // reports it as "Domain is missing".
            XElement response = XElement.Parse(Publish(summary).ResultXML);
            // Only the first two words of each export line are compared, the count and the kind;
            // for example, "2 field(s)" counts North and Creek.
            Assert.Equal(new[] { "1 grower(s)", "1 farm(s)", "2 field(s)", "1 operators(s)", "1 product(s)", "1 marker(s)", "2 tags(s)" },
                response.Element("Resources").Elements("Export").Select(e => string.Join(" ", e.Value.Split(' ').Take(2))));
            // Creek's bad boundary is reported with its grower, farm and field names, and a
            // message box says it will not be written.
            Assert.Equal("Boundary Error: Smith / Home / Creek", (string)response.Element("Resources").Element("Warning").Attribute("AdditionalInfo"));
            XElement lost = response.Element("Prescriptions").Elements().Single();
            Assert.Equal(("Warning", "0x00000603", "Domain is missing"), (lost.Name.LocalName, (string)lost.Attribute("RxKey"), lost.Value));
            Assert.Equal(new[] { "Invalid boundaries were detected on 1 field(s) and will not be written out." }, _messages);
        }

        [Fact]
        public void PublishingAgainReusesTheSameCardObjects()
        {
            string summary = Summary("", "<Operator Key='0x00000801' Name='Sam'/>" + Liquid + "<Tags><Tag Key='0x00000701' Name='Spring'/></Tags>");
            Publish(summary, "first");
            // The first publish writes Lookup.tbl into the repository.
            string table = Path.Combine(Vyg2Repository.RepositoryPath, "Lookup.tbl");
            // Another program holding the saved table open while it is saved again does not lose it.
            using (File.Open(table, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                // The second publish goes to another card while the table is held open with
                // FileShare.None.
                Publish(summary, "second");
            }
            Func<string, string[]> suids = card =>
            {
                CNHV2Card c = Card(card);
                ICNHV2Farm farm = c.FarmCollection.Cast<ICNHV2Farm>().Single();
                return new[] { farm.GrowerSUID, farm.SUID, farm.FieldCollection.Cast<ICNHV2Field>().Single().SUID,
                    c.OperatorCollection.Cast<ICNHV2Operator>().Single().SUID, c.ProductCollection.Cast<ICNHV2Product>().Single().SUID,
                    c.TagCollection.Cast<ICNHV2Tag>().Single().SUID };
            };
            // Identical SUIDs mean the second publish reused the grower, farm, field, operator,
            // product and tag that the first one saved.
            Assert.Equal(suids("first"), suids("second"));
            // The table must still exist after the save that was made while it was locked.
            Assert.True(File.Exists(table));
        }
    }
}
