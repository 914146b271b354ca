// catalogue: registers the plug-in as regasm would, finds its catalogue as the host does
// (registry key, then ProgID), lists the entries and creates the reader and the publisher.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using FODM;
using MapShots.COM.FODM;
using Microsoft.Win32;

namespace VelviViaHost
{
    static class Catalogue
    {
        public static int Run(string[] args)
        {
            // Every type in the plug-in, public or not, is searched for static methods marked
            // ComRegisterFunction, and each one found is invoked with its declaring type as the
            // argument.
            Assembly plugIn = typeof(VelviVia.FODDDescriptions).Assembly;
            foreach (Type type in plugIn.GetTypes())
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(m => m.IsDefined(typeof(ComRegisterFunctionAttribute))))
                    method.Invoke(null, new object[] { type });

            // OpenSubKey returns null when the key is absent, so a registration that did not
            // create it ends here with a NullReferenceException.
            string progId = (string)Registry.LocalMachine.OpenSubKey("SOFTWARE\\FODM\\Drivers\\VelviVia").GetValue("ProgID");
            // Host.CreateByProgId resolves the ProgID by scanning loaded assemblies and the DLLs
            // beside the program for a matching ProgIdAttribute.
            var catalogue = (IfoFODDDescriptions)Host.CreateByProgId(progId);
            Console.WriteLine($"HKLM\\SOFTWARE\\FODM\\Drivers\\VelviVia ProgID = {progId}: {catalogue.Name} {catalogue.Version}, {catalogue.Count} entries");
            foreach (IfoFODDDescription entry in catalogue)
                Console.WriteLine($"  {entry.Key}: \"{entry.Name}\", \"{entry.Description}\", IsFODD {entry.IsFODD}, IsPublisher {entry.IsPublisher}");

            IfoFODD reader = catalogue.InstantiateFODD("Reader");
            Console.WriteLine($"reader: {reader.Name} {reader.Version}");
            // Each context is loaded into a fresh foDeviceLoader, so the properties and columns of
            // one context do not carry into the other's listing.
            foreach (string context in new[] { "", "Vault Import" })
            {
                reader.Context = context;
                var loader = new foDeviceLoader();
                reader.LoadDeviceProperties(loader);
                Console.WriteLine($"  context \"{context}\"");
                Console.WriteLine("    device properties: " + string.Join(", ", loader.DeviceProperties.Select(p => p.Name)));
                Console.WriteLine("    file columns: " + string.Join(", ", loader.FilesProperties.Select(c => $"{c.Name} ({c.Caption}, {c.Width})")));
            }

            // The reader and the publisher are requested by the keys "Reader" and "Writer", which
            // are compared with the entry keys printed above.
            IfoPublisher publisher = catalogue.InstantiatePublisher("Writer");
            Console.WriteLine($"publisher: {publisher.Name} {publisher.Version}");
            return 0;
        }
    }
}
