/*
 * Tests that read XML task cards through the Reader plug-in into the host's summary objects, then
 * check the resulting regions, products, sensors and sites. Each test works in its own temporary
 * folder, and the repository path points inside it. The constructor sets three settings in memory
 * only; Dispose discards them with a reload and deletes the folder. A card is either the example
 * card from the source tree or one built from the string helpers below. Read must run before
 * anything that uses _files.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using FODM;
using MapShots.COM.FODM;
using Xunit;

namespace VelviVia.Tests
{
    // Reads work tasks as the host does: Reader.ValidateFolder lists the card's tasks, ReadFiles loads
    // them into the host stand-in's summary loader, one region per task.
    public class TaskTests : IDisposable
    {
        private static readonly Type SettingsType = typeof(Reader).Assembly.GetType("VelviVia.Properties.Settings");
        private static readonly object Settings = SettingsType.GetProperty("Default").GetValue(null);
        /// <summary>
        /// A fresh GUID per instance keeps tests from sharing card or repository files.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "TaskTests", Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Set by Read; after ValidateFolder its device file list holds the tasks the reader chose
        /// to list.
        /// </summary>
        private foDeviceLoader _files;

        public TaskTests()
        {
            // A static path, set again by every test so each test's repository sits inside its own
            // folder.
            Vyg2Repository.RepositoryPath = Path.Combine(_folder, "repository");
            // These values are never saved, so Reload in Dispose brings the stored values back.
            Set("AreaFilter", 1000.0);
            Set("ImportAdvancedPlanting", true);
            Set("NoSynchronize", false);
        }

        public void Dispose()
        {
            // The recursive delete removes both the card and the repository folders.
            SettingsType.GetMethod("Reload").Invoke(Settings, null);
            Directory.Delete(_folder, true);
        }

        private static void Set(string name, object value) => SettingsType.GetProperty(name).SetValue(Settings, value);

        /// <summary>
        /// CallerFilePath fills in this source file's path at compile time, so the example card is
        /// found relative to the source tree, two folders up, rather than to the build output.
        /// </summary>
        private static string ExampleCard([CallerFilePath] string me = "") =>
            File.ReadAllText(Path.Combine(Path.GetDirectoryName(me), "..", "..", "examples", "VelviViaHost", "data", "cards", "tasks", "shared", "card.xml"));

        // A card with one grower, farm and field holding the given tasks, and a liquid product P1.
        private static string Card(params string[] tasks) =>
            "<Card><Grower SUID='G1' Name='Grower'/><Farm SUID='F1' Name='Farm' GrowerSUID='G1'><Field SUID='D1' Name='Field'>"
            + string.Concat(tasks) + "</Field></Farm><Product SUID='P1' Name='Herbicide' Form='Liquid' Usage='Herbicide' CropID='54'/></Card>";

        /// <summary>
        /// The acres value becomes AreaSummary, which the area filter is compared against; all
        /// times and the operation type are fixed.
        /// </summary>
        private static string Task(string suid, double acres, string datasets) =>
            $"<Task SUID='{suid}' Name='{suid}' TaskStartTime='2024-06-01T10:00:00' OperationType='Spray' CropID='1' InWorkTime='300' OutOfWorkTime='60' AreaSummary='{acres}'>{datasets}</Task>";

        /// <summary>
        /// The id is also the second of the timestamp, so ids must be single digits for the
        /// timestamp to be well formed. Distance 7 and width 30 give the swath used by the
        /// productivity figure.
        /// </summary>
        private static string Sample(int id, double lat, string attributes = "") =>
            $"<Sample ID='{id}' Timestamp='2024-06-01T10:01:0{id}' Latitude='{lat}' Longitude='-88.2' SamplingInterval='1' Distance='7' Width='30' WorkStatus='InWork' GPSFixStatus='RtkFix'>{attributes}</Sample>";

        private static string Attribute(string type, double value) => $"<Attribute Type='{type}' Value='{value}'/>";

        /// <summary>
        /// Follows the host's sequence: write card/shared/card.xml, load the device properties into
        /// a fresh loader, have ValidateFolder list the tasks into it, then pass that file list to
        /// ReadFiles.
        /// </summary>
        private foSummary Read(string cardXml)
        {
            string card = Path.Combine(_folder, "card");
            Directory.CreateDirectory(Path.Combine(card, "shared"));
            File.WriteAllText(Path.Combine(card, "shared", "card.xml"), cardXml);
            IfoFODD reader = new FODDDescriptions().InstantiateFODD("Reader");
            _files = new foDeviceLoader();
            reader.LoadDeviceProperties(_files);
            Assert.True(reader.ValidateFolder(_files, card, new foCallBack()));
            var loader = new foSummaryLoader();
            Assert.True(reader.ReadFiles(loader, _files.Device.Files, new foCallBack()));
            return loader.Summary;
        }

        /// <summary>
        /// Single throws if no region has the name, or if more than one does.
        /// </summary>
        private static foRegion Region(foSummary summary, string name) => summary.Regions.Single(r => r.Name == name);

        /// <summary>
        /// Keys are slash-separated paths under a machine or component; a missing key makes the
        /// cast fail or the indexer throw.
        /// </summary>
        private static foSensorUse Sensor(foRegion region, string key) => (foSensorUse)region.SensorUses[key];

        [Fact]
        public void GrainHarvestGivesYieldMoistureAndFlowPerSite()
        {
            foRegion region = Region(Read(ExampleCard()), "Corn Harvest 2024");

            Assert.Equal(6000, region.Extent.MaxUTC - region.Extent.MinUTC);
            Assert.Equal("Dana Hartmann", region.OperatorUses.Single().Operator.Name);
            // The head's machine use has the combine's machine use as its parent.
            Assert.Equal("Combine 1", ((foMachineUse)region.MachineUses.Single(m => m.Machine.Name == "Corn Head 12R30").Parent).Machine.Name);
            Assert.Equal("Load 14", region.DeviceProperties["Load"]);
            foProductUse corn = region.ContainerLinks.Single();
            Assert.Equal("Corn", corn.Product.Name);
            Assert.Equal(420990, corn.QuantityTotals.Reported.Value);
            // The rate is the quantity over 38.5 area units: 420990 / 38.5 ≈ 10934.805.
            Assert.Equal(420990 / 38.5, corn.RateTotals.Reported.Value, 6);
            Assert.Equal(17.1, Sensor(region, "Harvester/Moisture").ValueTotals().Reported.Value);
            Assert.Equal(17.1, Sensor(region, "Harvester/Moisture").Average, 6);
            Assert.Equal(54.975, Sensor(region, "Harvester/Flow").Average, 6);
            // Fuel per sample over 30 ft x 7.3 ft, in gallons per acre (43560 ft²).
            Assert.Equal(1.188452, Sensor(region, "VehiclePerformance/FuelEconomy").Average, 6);
            Assert.Equal(4, region.Sites.Count);
            Assert.Equal("34.3", region.UserProperties["TotalFuel"].Value);
            Assert.Contains("Some down corn on the east end", region.Notes);
        }

        [Fact]
        public void SeedPlantingGivesPlanterSectionsAndRowSubSections()
        {
            foSummary summary = Read(ExampleCard());
            foRegion region = Region(summary, "Corn Planting 2024");

            IfoComponent planter = summary.Components["T1000002/SeedApplication"];
            // The planter has two sections, each with two row sub-components.
            Assert.Equal(new[] { 2, 2 }, planter.Components.Select(section => section.Components.Count));
            Assert.Equal(1309000, region.ContainerLinks.Single(l => l.Product.Name == "Hybrid 6208").QuantityTotals.Reported.Value);
            // Each average is over three samples of the same row.
            Assert.Equal((34.2 + 34.0 + 33.8) / 3, Sensor(region, "T1000002/1/1/SeedAppliedRate_VM").Average, 6);
            Assert.Equal((98.9 + 99.1 + 98.2) / 3, Sensor(region, "T1000002/1/1/1/Singulation").Average, 6);
            Assert.Equal(3, Sensor(region, "T1000002/1/2/2/DownForce").Count);
            Assert.Equal(420, Sensor(region, "MachineIdleEvents/IdleDuration").Average);
            Assert.Equal(4, region.Sites.Count);
        }

        [Fact]
        public void LiquidApplicationGivesProductTotalsAndRates()
        {
            foRegion region = Region(Read(ExampleCard()), "Sidedress UAN");

            foProductUse uan = region.ContainerLinks.Single();
            Assert.Equal("UAN 28%", uan.Product.Name);
            Assert.Equal(1154.6, uan.QuantityTotals.Reported.Value);
            Assert.Equal(38.2, uan.AreaTotals.Reported.Value);
            Assert.Equal(30.225, Sensor(region, "T1000003/1/Rate").Average, 6);
            Assert.Equal(30, Sensor(region, "T1000003/1/TargetRate").Average);
            Assert.Equal(4, region.Sites.Count);
        }

        [Fact]
        public void TaskWithoutSpatialDataGivesStartAndEndSites()
        {
            foRegion region = Region(Read(ExampleCard()), "Fall Chisel");

            // With no spatial samples, the region gets exactly two sites, one at its start and one
            // 8100 later.
            Assert.Equal(new[] { region.Extent.MinUTC, region.Extent.MinUTC + 8100 }, region.Sites.Select(s => s.UTC));
            Assert.DoesNotContain(region.MachineUses, m => m.Machine.Name == "MachineGpsData");
            Assert.Equal("44.7", region.UserProperties["TotalFuel"].Value);
        }

        [Fact]
        public void ProductivityIsAcresPerHour()
        {
            string engine = "<Dataset ID='1' Type='VehiclePerformance'>" + Sample(1, 40.1) + Sample(2, 40.2) + "</Dataset>";
            string extended = "<Dataset ID='2' Type='ExtendedVehiclePerformance'>" + Sample(1, 40.1) + Sample(2, 40.2) + "</Dataset>";
            foRegion region = Read(Card(Task("T1", 10, engine + extended))).Regions.Single();

            // 30 ft x 7 ft each second: 210 / 43560 acres x 3600.
            Assert.Equal(17.355372, Sensor(region, "ExtendedVehiclePerformance/Productivity").Average, 6);
        }

        [Fact]
        public void FirstDatasetKindWins()
        {
            string application = "<Dataset ID='1' Type='AppRate'><Property Type='ProductSUID' Value='P1'/>" + Sample(1, 40.1) + "</Dataset>";
            string harvest = "<Dataset ID='2' Type='GrainHarvest'>" + Sample(1, 40.1, Attribute("SampleCropFlow", 50)) + "</Dataset>";
            foRegion region = Read(Card(Task("T1", 10, application + harvest))).Regions.Single();

            // The AppRate dataset comes first, yet the region gets the Harvester and no
            // Applicator, so the task is read as a harvest.
            Assert.Contains(region.MachineUses, m => m.Machine.Name == "Harvester");
            Assert.DoesNotContain(region.MachineUses, m => m.Machine.Name == "Applicator");
            Assert.Equal(50, Sensor(region, "Harvester/Flow").Average);
        }

        [Fact]
        public void SamplesAreGroupedByIdAcrossDatasets()
        {
            string harvest = "<Dataset ID='1' Type='GrainHarvest'>" + Sample(1, 40.1, Attribute("SampleCropFlow", 50)).Replace("RtkFix", "HPConv") + Sample(2, 40.2, Attribute("SampleCropFlow", 60)) + "</Dataset>";
            string engine = "<Dataset ID='2' Type='VehiclePerformance'>" + Sample(2, 40.2, Attribute("EngineLoad", 80)) + Sample(3, 40.3, Attribute("EngineLoad", 70)) + "</Dataset>";
            foRegion region = Read(Card(Task("T1", 10, harvest + engine))).Regions.Single();

            // Sites follow the sample id, not the dataset: id 2 appears in both datasets but
            // yields one site, and id 3 appears only in the engine dataset.
            Assert.Equal(new[] { 40.1, 40.2, 40.3 }, region.Sites.Select(s => s.Lat));
            // The site for id 2 carries flow from the harvest dataset and engine load from the
            // engine dataset.
            Assert.Equal(new[] { 60.0, 80.0 }, new[] { "Harvester/Flow", "VehiclePerformance/EngineLoad" }.Select(k => region.Sites[1].Values[k]));
            // The HPConv fix on sample 1 maps to quality 3, and RtkFix maps to 4; sample 3 has
            // only its engine copy, which is RtkFix.
            Assert.Equal(new[] { 3.0, 4.0, 4.0 }, region.Sites.Select(s => s.Values["MachineGpsData/GPSQuality"]));
        }

        [Fact]
        public void TaskIsListedByAreaOrIdleEvents()
        {
            // The filter is in square metres. At 4046.86 m² per acre, "Large" (4046.86) passes
            // 4000 and "Small" (about 3642) does not, while "SmallIdle" is listed anyway because
            // it has an idle event.
            Set("AreaFilter", 4000.0);
            string idle = "<Dataset ID='1' Type='IdleEventLog'>" + Sample(1, 40.1, Attribute("Duration", 300)) + "</Dataset>";
            Read(Card(Task("Small", 0.9, ""), Task("Large", 1.0, ""), Task("SmallIdle", 0.9, idle)));

            Assert.Equal(new[] { "Large", "SmallIdle" }, _files.Device.Files.Select(f => f.Name));
        }

        [Fact]
        public void AdvancedPlantingOffLeavesOutSeedSenseAndDownForce()
        {
            Set("ImportAdvancedPlanting", false);
            foRegion region = Region(Read(ExampleCard()), "Corn Planting 2024");

            // With advanced planting off, the plain seed rate is still read.
            Assert.NotNull(region.SensorUses["T1000002/1/1/1/SeedAppliedRate"]);
            // No sensor key may end in any of the advanced planting suffixes.
            Assert.DoesNotContain(region.SensorUses, s => new[] { "/Singulation", "/Skips", "/Doubles", "/SpacingCV", "/DownForce", "/NetAppForce", "/GroundContact", "/RowUnitRide" }.Any(s.Key.EndsWith));
        }
    }
}
