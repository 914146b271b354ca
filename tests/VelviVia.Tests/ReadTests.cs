/*
 * Builds card folders by writing card.xml by hand, then drives the reader through two steps.
 * Validate fills the device loader's file list, and ReadAll marks files as selected and reads them
 * into the summary loader. Validate must run before ReadAll, because ReadAll uses the reader and
 * the file list that Validate left behind. The tests check which entries are listed, what each
 * becomes in the summary, the repository copy governed by NoSynchronize and the context, and the
 * error path. The plug-in's settings and its static repository path are reset for each test,
 * because both outlive a test instance.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using FODM;
using MapShots.COM.FODM;
using Xunit;

namespace VelviVia.Tests
{
    // Reading cards as the host does: the reader from the catalogue validates a folder into the host
    // stand-in's device loader, then reads the selected files into its summary loader.
    public class ReadTests : IDisposable
    {
        /// <summary>
        /// The Settings type is found by name in the plug-in assembly, and its Default instance is
        /// read by reflection.
        /// </summary>
        private static readonly Type SettingsType = typeof(Reader).Assembly.GetType("VelviVia.Properties.Settings");
        private static readonly object Settings = SettingsType.GetProperty("Default").GetValue(null);
        private readonly string temp = Path.Combine(Path.GetTempPath(), "ReadTests" + Guid.NewGuid().ToString("N"));
        private readonly foDeviceLoader files = new foDeviceLoader();
        private readonly foSummaryLoader loaded = new foSummaryLoader();
        private IfoFODD reader;

        /// <summary>
        /// The four corners of a square 0.01 degrees on a side; the ring does not repeat its first
        /// point.
        /// </summary>
        private const string Ring = "<Point Latitude='40.10' Longitude='-88.20'/><Point Latitude='40.10' Longitude='-88.19'/><Point Latitude='40.11' Longitude='-88.19'/><Point Latitude='40.11' Longitude='-88.20'/>";
        private const string Boundary = "<Boundary><Polygon Type='PolygonOuter'>" + Ring + "</Polygon></Boundary>";
        /// <summary>
        /// One row of three cells, each 0.005 wide and 0.004 high; the third cell is marked invalid
        /// and has value 0.
        /// </summary>
        private const string Grid = "<Prescription SUID='R1' Name='Grid' PrescriptionType='Raster' ProductSUID='P1' ProductForm='Liquid' DefaultApplicationRate='30'>"
            + "<Grid Latitude='40.10' Longitude='-88.20' CellWidth='0.005' CellHeight='0.004' NumRows='1' NumColumns='3'/>"
            + "<Attribute Type='TargetRate' Value='25'/><Attribute Type='TargetRate' Value='35'/><Attribute Type='TargetRate' Value='0' IsValid='false'/></Prescription>";
        /// <summary>
        /// Two polygons on the same ring, with rates 10 and 20 in polygon order.
        /// </summary>
        private const string Zones = "<Prescription SUID='R2' Name='Zones' PrescriptionType='Polygon' ProductSUID='P1' ProductForm='Liquid'>"
            + "<Polygon Type='PolygonOuter'>" + Ring + "</Polygon><Polygon Type='PolygonOuter'>" + Ring + "</Polygon>"
            + "<Attribute Type='TargetRate' Value='10'/><Attribute Type='TargetRate' Value='20'/></Prescription>";
        /// <summary>
        /// A marker sample from a scouting task, which Fields places in the Creek field.
        /// </summary>
        private const string Marks = "<Task SUID='T1' Name='Scout' TaskStartTime='2024-06-12T14:00:00' CropID='54' OutOfWorkTime='60'><Dataset ID='1' Type='MarkerLog'>"
            + "<Sample ID='1' Latitude='40.105' Longitude='-88.195' WorkStatus='OutofWork'><Attribute Type='MarkerSUID' Value='M1'/><Attribute Type='MarkerName' Value='Rock'/></Sample>"
            + "</Dataset></Task>";
        /// <summary>
        /// North has a boundary, an AB line, a pond obstacle, both prescriptions and one
        /// prescription without an SUID; Creek has only the task.
        /// </summary>
        private const string Fields = "<Field SUID='D1' Name='North'>" + Boundary + "<Guidance SUID='L1' Name='AB' SwathType='Line' SwathWidth='12'>"
            + "<Point Latitude='40.10' Longitude='-88.20'/><Point Latitude='40.11' Longitude='-88.20'/></Guidance>"
            + "<Obstacle Name='Pond' Type='PolygonOuter' ObstacleType='NotPossible' ObstacleSubType='Pond'>" + Ring + "</Obstacle>" + Grid + Zones
            + "<Prescription Name='No SUID' PrescriptionType='Polygon'/></Field><Field SUID='D2' Name='Creek'>" + Marks + "</Field>";

        public ReadTests()
        {
            // Reset clears any setting that an earlier test changed, such as NoSynchronize.
            SettingsType.GetMethod("Reset").Invoke(Settings, null);
            Vyg2Repository.RepositoryPath = Path.Combine(temp, "repository");
        }

        public void Dispose()
        {
            SettingsType.GetMethod("Reset").Invoke(Settings, null);
            Directory.Delete(temp, true);
        }

        // A card folder below the temp folder holding one farm with these fields.
        private string Card(string name, string farm, string fields)
        {
            string folder = Path.Combine(temp, name);
            Directory.CreateDirectory(Path.Combine(folder, "shared"));
            // The grower's SUID is "G" followed by the farm's SUID, which links each card's farm
            // to its grower. Every card also holds the liquid product P1 that the prescriptions
            // refer to.
            File.WriteAllText(Path.Combine(folder, "shared", "card.xml"), $"<Card><Grower SUID='G{farm}' Name='Smith'/><Farm SUID='{farm}' Name='Farm {farm}' GrowerSUID='G{farm}'>"
                + fields + "</Farm><Product SUID='P1' Name='UAN' Form='Liquid' Usage='Fertilizer'/></Card>");
            return folder;
        }

        private string[] Validate(string folder, string context = "")
        {
            // A new reader is made on each call, and ReadAll uses this one.
            reader = new FODDDescriptions().InstantiateFODD("Reader");
            reader.Context = context;
            reader.LoadDeviceProperties(files);
            Assert.True(reader.ValidateFolder(files, folder, new foCallBack()));
            // Gives each entry as its key plus one column: the file's Type, or its Path in the
            // vault context.
            return files.Device.Files.Select(f => $"{f.Key} {f.Properties[context == "Vault Import" ? "Path" : "Type"].Value}").ToArray();
        }

        private bool ReadAll(params string[] deselected)
        {
            // Selected is set on every file, so the choices made by an earlier ReadAll do not
            // carry over.
            foreach (IfoFile file in files.Device.Files)
                file.Selected = !deselected.Contains(file.Key);
            return reader.ReadFiles(loaded, files.Device.Files, new foCallBack());
        }

        /// <summary>
        /// True when the repository card exists and its text contains the SUID.
        /// </summary>
        private bool Synchronized(string suid) => File.Exists(Path.Combine(temp, "repository", "shared", "card.xml"))
            && File.ReadAllText(Path.Combine(temp, "repository", "shared", "card.xml")).Contains(suid);

        [Fact]
        public void ValidateListsFieldsPrescriptionsWithSUIDAndFieldMarks()
        {
            // The prescription without an SUID is left out. Creek appears only through its mark,
            // keyed "mark:" plus the task's SUID, and both prescriptions are listed as Planned.
            Assert.Equal(new[] { "D1 Field", "R1 Planned", "R2 Planned", "mark:T1 Scouting" }, Validate(Card("card", "F1", Fields)));
        }

        [Fact]
        public void FieldWithoutBoundaryGuidanceOrObstaclesIsLeftOut()
        {
            string guidance = "<Guidance SUID='L1' SwathType='Line'><Point/><Point/></Guidance>";
            string obstacle = "<Obstacle Type='PolygonOuter'>" + Ring + "</Obstacle>";
            // A boundary, guidance or an obstacle is enough to keep a field, even guidance with
            // empty points; D4, which has only an empty boundary, is left out.
            Assert.Equal(new[] { "D1 Field", "D2 Field", "D3 Field" }, Validate(Card("card", "F1",
                $"<Field SUID='D1'>{Boundary}</Field><Field SUID='D2'>{guidance}</Field><Field SUID='D3'>{obstacle}</Field><Field SUID='D4'><Boundary/></Field>")));
        }

        [Fact]
        public void ReadGivesFieldsRatesAndFieldMarks()
        {
            Validate(Card("card", "F1", Fields));
            Assert.True(ReadAll());

            foDomain field = loaded.Summary.Domains.OfType<foDomain>().Single(d => d.Name == "North");
            // The four-point ring comes back closed, as five points inside a MULTIPOLYGON.
            Assert.Equal("MULTIPOLYGON (((-88.2 40.1, -88.19 40.1, -88.19 40.11, -88.2 40.11, -88.2 40.1)))", field.BoundaryWKT);
            // Guidance and obstacles are carried as XML text in the field's GUIDANCE and FEATURES
            // properties.
            Assert.Contains("<Pattern Type=\"fgLine\" Name=\"AB\"", field.Properties["GUIDANCE"].Value);
            Assert.Contains("<Obstacle Name=\"Pond\" Type=\"pond\" IsPassable=\"false\"", field.Properties["FEATURES"].Value);
            Assert.Equal("North / Farm F1 / Smith", string.Join(" / ", field.GetAncestors(true).Select(d => d.Name)));

            var grid = (foRxSurface)loaded.Summary.Rxs["R1"];
            // The invalid cell is read as out of field with value 0, which sets the minimum set
            // point to 0.
            Assert.Equal(new[] { "25 False", "35 False", "0 True" }, grid.Records.Select(r => $"{r.Values["R1"]} {r.IsOutOfField}"));
            Assert.Equal((0.0, 35.0), (grid.Values["R1"].MinSetPoint, grid.Values["R1"].MaxSetPoint));
            // The extent's top is the grid's latitude plus one row: 40.10 + 0.004 = 40.104.
            Assert.Equal((field.Key, 40.104), (grid.DomainKey, Math.Round(grid.Extent.MaxLat, 6)));
            var zones = (foRxPoly)loaded.Summary.Rxs["R2"];
            Assert.Equal(new[] { 10.0, 20.0 }, zones.Records.Select(r => r.Values["R2"]));
            Assert.StartsWith("POLYGON ((-88.2 40.1, -88.19 40.1,", zones.Records[0].GeometryWKT);
            IfoRxValue rates = zones.Values["R2"];
            // ResourceKey links the rates to product P1, which the card names UAN.
            Assert.Equal("UAN", loaded.Summary.Products[rates.ResourceKey].Name);
            Assert.Equal((10.0, 20.0), (rates.MinSetPoint, rates.MaxSetPoint));

            foRegion marks = loaded.Summary.Regions.Single();
            // The task's markers become a region for the Creek field, with each site flagged by
            // the marker's SUID and name.
            Assert.Equal(("Scouting", "Creek"), (marks.Operation, marks.Domain.Name));
            Assert.Equal("Rock", marks.Sites[0].Flags["M1"]);
        }

        [Fact]
        public void PrescriptionsWithoutFiniteRatesAreReadToo()
        {
            // Every integer Value attribute becomes NaN, so no rate is finite, yet both
            // prescriptions must still be read.
            Validate(Card("card", "F1", $"<Field SUID='D1' Name='North'>{Boundary}{Regex.Replace(Grid + Zones, "Value='[0-9]+'", "Value='NaN'")}</Field>"));
            Assert.True(ReadAll());
            Assert.Equal(new[] { "R1", "R2" }, loaded.Summary.Rxs.Select(r => r.Key));
        }

        [Fact]
        public void DeselectedEntryIsNotRead()
        {
            Validate(Card("card", "F1", Fields));
            // D1 stays selected, so the field is read while R2 and the task's marks are not.
            Assert.True(ReadAll("R2", "mark:T1"));
            Assert.Equal(new[] { "R1" }, loaded.Summary.Rxs.Select(r => r.Key));
            Assert.Empty(loaded.Summary.Regions);
        }

        [Theory]
        [InlineData("", false, true)]
        [InlineData("", true, false)]
        [InlineData("Repository Import", false, false)]
        public void CardIsSynchronizedIntoTheRepositoryUnlessNoSynchronizeOrRepositoryImport(string context, bool noSynchronize, bool synchronized)
        {
            // Set through reflection; the constructor and Dispose reset it.
            SettingsType.GetProperty("NoSynchronize").SetValue(Settings, noSynchronize);
            Validate(Card("card", "F1", Fields), context);
            Assert.True(ReadAll());
            // Only the default context without NoSynchronize copies the card into the repository,
            // while the field itself is read in every case.
            Assert.Equal(synchronized, Synchronized("D1"));
            Assert.NotEmpty(loaded.Summary.Domains.Single(d => d.Name == "North").BoundaryWKT);
        }

        [Fact]
        public void VaultImportListsEveryCardBelowAndReadsEachThroughTheRepository()
        {
            // Folders whose names end in .cn1 are listed as cards, including one nested under
            // 2025; folder c has no such extension and is expected to be left out.
            Card(Path.Combine("vault", "a.cn1"), "F1", $"<Field SUID='D1' Name='North'>{Boundary}</Field>");
            Card(Path.Combine("vault", "2025", "b.cn1"), "F2", $"<Field SUID='D2' Name='South'>{Boundary}{Zones}</Field>");
            Card(Path.Combine("vault", "c"), "F3", $"<Field SUID='D3' Name='West'>{Boundary}</Field>");
            // Vault keys are "crd:" plus the card folder's name, sorted before the comparison.
            Assert.Equal(new[] { "crd:a.cn1", "crd:b.cn1" }, Validate(Path.Combine(temp, "vault"), "Vault Import").Select(f => f.Split(' ')[0]).OrderBy(k => k));

            Assert.True(ReadAll());
            // Each vault card is expected to be copied into the repository and read from there.
            Assert.True(Synchronized("D1") && Synchronized("D2"));
            Assert.Equal(new[] { "North", "South" }, loaded.Summary.Domains.Where(d => d.DomainType == FODM_DomainTypes.dtField).Select(d => d.Name).OrderBy(n => n));
            Assert.Equal(new[] { 10.0, 20.0 }, ((foRxPoly)loaded.Summary.Rxs["R2"]).Records.Select(r => r.Values["R2"]));
        }

        [Fact]
        public void ReadFilesLogsTheCardLibrarysErrorAndGivesFalse()
        {
            string card = Card("card", "F1", Fields);
            Validate(card);
            // The card is overwritten after Validate, so listing succeeds but reading meets
            // invalid XML.
            File.WriteAllText(Path.Combine(card, "shared", "card.xml"), "not a card");
            // The reader's message box goes to standard error (the user32 stand-in); its log has the same text.
            string log = Path.Combine(Path.GetTempPath(), "VelviVia.log");
            // The log file is shared across runs, so only the text added after this length is
            // searched.
            int logged = File.Exists(log) ? File.ReadAllText(log).Length : 0;
            Assert.False(ReadAll());
            Assert.Contains("System.Xml.XmlException", File.ReadAllText(log).Substring(logged));
        }
    }
}
