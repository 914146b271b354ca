/*
 * Checks the plug-in's catalogue: its two entries, how readers and publishers are instantiated by
 * key or by index, the COM registration hooks, and the device and file columns the reader offers
 * in each context.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using FODM;
using MapShots.COM.FODM;
using Microsoft.Win32;
using Xunit;

namespace VelviVia.Tests
{
    public class CatalogueTests
    {
        private readonly FODDDescriptions catalogue = new FODDDescriptions();

        [Fact]
        public void ListsTheReaderAndThePublisher()
        {
            // The entries are sorted as strings before the comparison, so the catalogue's own
            // order does not affect this test.
            Assert.Equal(new[] { "Reader|Voyager Files|Voyager Data|True|False", "Writer|Voyager 2 Publisher (JaldaVik)|Voyager 2 Publisher|False|True" },
                catalogue.Cast<IfoFODDDescription>().Select(e => $"{e.Key}|{e.Name}|{e.Description}|{e.IsFODD}|{e.IsPublisher}").OrderBy(s => s));
        }

        [Fact]
        public void InstantiatesByKeyAndIndexAndGivesNullForTheWrongKind()
        {
            // With exactly two entries, 1 - reader is the writer's index; for example, a reader at
            // 0 makes the writer 1.
            int reader = catalogue.Cast<IfoFODDDescription>().ToList().FindIndex(e => e.Key == "Reader");
            Assert.IsType<Reader>(catalogue.InstantiateFODD("Reader"));
            Assert.IsType<Reader>(catalogue.InstantiateFODD(reader));
            Assert.IsType<Writer>(catalogue.InstantiatePublisher("Writer"));
            Assert.IsType<Writer>(catalogue.InstantiatePublisher(1 - reader));
            // Asking for the wrong kind gives null rather than throwing.
            Assert.Null(catalogue.InstantiateFODD("Writer"));
            Assert.Null(catalogue.InstantiatePublisher("Reader"));
            Assert.Null(catalogue.InstantiatePublisher(reader));
        }

        [Fact]
        public void RegisterWritesTheHostsKeyAndUnregisterRemovesIt()
        {
            const string key = "SOFTWARE\\FODM\\Drivers\\VelviVia";
            // Registration is expected to store the catalogue's ProgID under the host's driver
            // key, and unregistration to delete the whole key.
            Call<ComRegisterFunctionAttribute>();
            Assert.Equal("VelviVia.Descriptions", Registry.LocalMachine.OpenSubKey(key).GetValue("ProgID"));
            Call<ComUnregisterFunctionAttribute>();
            Assert.Null(Registry.LocalMachine.OpenSubKey(key));
            // Counting distinct values against the number of classes catches any duplicate GUID or
            // ProgID among the classes that carry a ProgID.
            Type[] classes = typeof(Reader).Assembly.GetTypes().Where(t => t.IsDefined(typeof(ProgIdAttribute))).ToArray();
            Assert.Equal(classes.Length, classes.Select(t => t.GUID).Distinct().Count());
            Assert.Equal(classes.Length, classes.Select(t => t.GetCustomAttribute<ProgIdAttribute>().Value).Distinct().Count());
        }

        // As regasm does: the catalogue's static method carrying the attribute, given its type.
        private static void Call<T>() where T : Attribute
        {
            // Single throws unless exactly one static non-public method carries the attribute, so
            // a second hook would fail the test.
            typeof(FODDDescriptions).GetMethods(BindingFlags.Static | BindingFlags.NonPublic)
                .Single(m => m.IsDefined(typeof(T))).Invoke(null, new object[] { typeof(FODDDescriptions) });
        }

        [Theory]
        [InlineData("", "Type,Grower,Farm,Field,Crop,Status,StartTime")]
        [InlineData("Vault Import", "Path")]
        public void LoadDevicePropertiesGivesTheContextsColumns(string context, string columns)
        {
            IfoFODD reader = catalogue.InstantiateFODD("Reader");
            // The context changes only the file columns; the device properties are the same in
            // both cases.
            reader.Context = context;
            var loader = new foDeviceLoader();
            Assert.True(reader.LoadDeviceProperties(loader));
            Assert.Equal("Grower,Task,Commodity,Farm,Field,Load,Operator,SerialNumber", string.Join(",", loader.DeviceProperties.Select(p => p.Name)));
            Assert.Equal(columns, string.Join(",", loader.FilesProperties.Select(c => c.Name)));
        }
    }
}
