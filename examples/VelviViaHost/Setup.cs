// setup [CONTEXT]: opens the reader's advanced setup dialog as the host does and prints the
// result and the plug-in's settings after it closes.
using System;
using System.Reflection;
using MapShots.COM.FODM;

namespace VelviViaHost
{
    static class Setup
    {
        public static int Run(string[] args)
        {
            var catalogue = (IfoFODDDescriptions)Host.CreateByProgId("VelviVia.Descriptions");
            IfoFODD reader = catalogue.InstantiateFODD("Reader");
            reader.Context = args.Length > 1 ? args[1] : "";
            Console.WriteLine("ShowAdvanced: " + reader.ShowAdvanced());

            // The settings class is internal to the plug-in.
            Type settings = reader.GetType().Assembly.GetType("VelviVia.Properties.Settings");
            object current = settings.GetProperty("Default").GetValue(null);
            foreach (PropertyInfo property in settings.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                Console.WriteLine($"  {property.Name} = {property.GetValue(current)}");
            return 0;
        }
    }
}
