// read FOLDER [CONTEXT [REPOSITORY]]: validates a card folder (CONTEXT "" or "Repository Import") or a
// vault of *.cn1 card folders ("Vault Import") as the host does, prints the file list, selects every
// file, reads them and prints what the summary loader received. The repository (with the lookup
// table of host keys) is REPOSITORY, by default VelviViaHost/Repository in the temp folder.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using FODM;
using MapShots.COM.FODM;
using VelviVia;

namespace VelviViaHost
{
    /// <summary>
    /// Runs the reader plug-in on one folder from the command line and writes to standard output
    /// what it reports at each step, ending with a dump of the summary it produced.
    /// </summary>
    static class Read
    {
        /// <summary>
        /// args[0] is the command word, so FOLDER is args[1]. Returns 2 only on a usage error and 0
        /// otherwise: the results of ValidateFolder and ReadFiles are printed but never change the
        /// exit code.
        /// </summary>
        public static int Run(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: VelviViaHost read FOLDER [\"\" | \"Repository Import\" | \"Vault Import\" [REPOSITORY]]");
                return 2;
            }
            // Repository path is a static setting, assigned before the catalogue is asked for the
            // reader; without a fourth argument it is e.g. /tmp/VelviViaHost/Repository on Linux.
            Vyg2Repository.RepositoryPath = args.Length > 3 ? Path.GetFullPath(args[3]) : Path.Combine(Path.GetTempPath(), "VelviViaHost", "Repository");
            var catalogue = (IfoFODDDescriptions)Host.CreateByProgId("VelviVia.Descriptions");
            IfoFODD reader = catalogue.InstantiateFODD("Reader");
            reader.Context = args.Length > 2 ? args[2] : "";
            Console.WriteLine($"context \"{reader.Context}\", repository {Vyg2Repository.RepositoryPath}");

            // The same device loader goes to LoadDeviceProperties and ValidateFolder, and the
            // listing below reads its FilesProperties and Device.Files afterwards.
            var deviceLoader = new foDeviceLoader();
            reader.LoadDeviceProperties(deviceLoader);
            var callBack = new foCallBack();
            // A false result is only printed; the listing and the read still go ahead.
            Console.WriteLine("ValidateFolder: " + reader.ValidateFolder(deviceLoader, args[1], callBack));
            // Header columns follow FilesProperties in order, and each file row below uses the
            // same order, so the columns line up.
            Console.WriteLine("  Key | " + string.Join(" | ", deviceLoader.FilesProperties.Select(c => c.Caption)));
            foreach (IfoFile file in deviceLoader.Device.Files)
            {
                // The ?. prints an empty cell for a file that has no value under that property
                // name.
                Console.WriteLine($"  {file.Key} | " + string.Join(" | ", deviceLoader.FilesProperties.Select(c => file.Properties[c.Name]?.Value)));
                file.Selected = true;
            }

            var summaryLoader = new foSummaryLoader();
            Console.WriteLine("ReadFiles: " + reader.ReadFiles(summaryLoader, deviceLoader.Device.Files, callBack));
            Print(summaryLoader.Summary);
            return 0;
        }

        /// <summary>
        /// Sections print in a fixed order: domains, products, crops, operators, flags,
        /// prescriptions, then regions.
        /// </summary>
        static void Print(foSummary summary)
        {
            foreach (IfoDomain domain in summary.Domains)
            {
                // A nested domain names its parent, e.g. a field under farm F1 ends in " in F1"; a
                // top-level one has nothing appended.
                Console.WriteLine($"domain {domain.DomainType} {domain.Key} \"{domain.Name}\"" + (domain.Parent == null ? "" : $" in {domain.Parent.Key}"));
                if (!string.IsNullOrEmpty(domain.BoundaryWKT))
                    Console.WriteLine("  BoundaryWKT " + domain.BoundaryWKT);
                foreach (IfoProperty property in domain.Properties)
                    Console.WriteLine($"  {property.Name} " + Regex.Replace(property.Value, @">\s+<", "><"));
            }
            foreach (foProduct product in summary.Products)
                Console.WriteLine($"product {product.Key} \"{product.Name}\" {product.ProductType} {product.ProductForm} {product.AppUOM}");
            foreach (IfoCrop crop in summary.Crops)
                Console.WriteLine($"crop {crop.Key} \"{crop.Name}\" commodities: " + string.Join(", ", crop.Commodities.Select(c => c.Name)));
            foreach (IfoOperator op in summary.Operators)
                Console.WriteLine($"operator {op.Key} \"{op.Name}\"");
            foreach (IfoFlagDef flag in summary.FlagDefs)
                Console.WriteLine($"flag {flag.Key} \"{flag.Name}\"");
            foreach (foRx rx in summary.Rxs)
            {
                var surface = rx as foRxSurface;
                // Only grid prescriptions (foRxSurface) print their dimensions; cell sizes use one
                // decimal, so 10.04 m prints as 10.0.
                Console.WriteLine($"prescription {rx.Key} \"{rx.Name}\" {(surface == null ? "zones" : $"grid {surface.NumXCells}x{surface.NumYCells} cells of {surface.XCellMeters:F1}x{surface.YCellMeters:F1} m")} on {rx.DomainKey}, {rx.Extent}");
                foreach (IfoRxValue value in rx.Values)
                    Console.WriteLine($"  value {value.Key} \"{value.Name}\" {value.RxType} product \"{summary.Products[value.ResourceKey]?.Name}\" {value.TargetUnit} default {value.DefaultValue} set points {value.MinSetPoint}..{value.MaxSetPoint}");
                if (surface != null)
                    Console.WriteLine($"  {rx.Records.Count(r => !r.IsOutOfField)} of {rx.Records.Count} cells in field, values (count): "
                        + string.Join(", ", rx.Records.Where(r => !r.IsOutOfField).GroupBy(r => string.Join("/", r.Values.Values)).Select(g => $"{g.Key} ({g.Count()})")));
                else
                    foreach (foRxRecord record in rx.Records)
                        Console.WriteLine($"  {record.GeometryWKT}: " + string.Join(", ", record.Values.Values));
            }
            foreach (foRegion region in summary.Regions)
                PrintRegion(region);
        }

        static void PrintRegion(foRegion region)
        {
            // ?. leaves the domain key empty for a region without a domain.
            Console.WriteLine($"region {region.Key} \"{region.Name}\" {region.Operation} #{region.Instance} on {region.Domain?.Key}, area {region.AreaTotals.Reported}, {region.Extent}");
            foreach (foOperatorUse use in region.OperatorUses)
                Console.WriteLine($"  operator \"{use.Operator?.Name}\" {use.Duration}");
            foreach (foMachineUse use in region.MachineUses)
                Console.WriteLine($"  machine \"{use.Machine.Name}\"" + (use.Parent == null ? "" : $" on \"{((foMachineUse)use.Parent).Machine.Name}\"") + $", area {use.AreaTotals.Reported}, time {use.TimeTotals.Reported}");
            // Product uses and container links print in one list; the container and share appear
            // only when ContainerUse is set.
            foreach (foProductUse use in region.ProductUses.Concat(region.ContainerLinks))
                Console.WriteLine($"  product \"{use.Product.Name}\"" + (use.ContainerUse == null ? "" : $" in {use.ContainerUse.Key} share {use.Share}") + $": quantity {use.QuantityTotals.Reported}, area {use.AreaTotals.Reported}, rate {use.RateTotals.Reported}");
            foreach (foSensorUse use in region.SensorUses)
                Console.WriteLine($"  sensor {use.Key} \"{use.Sensor.Name}\" {((foSensor)use.Sensor).UOM?.CloneAsUOM()}: {use.Count} values, average {use.Average:0.###}, total {use.Totals.Reported}");
            // Flags from all sites are grouped by key; the value shown is the first occurrence's,
            // with the number of sites carrying that key.
            foreach (var flag in region.Sites.SelectMany(s => s.Flags).GroupBy(f => f.Key))
                Console.WriteLine($"  flag {flag.Key} \"{flag.First().Value}\" at {flag.Count()} sites");
            Console.WriteLine($"  {region.Sites.Count} sites, {region.Sites.Count(s => s.Engaged)} engaged");
        }
    }
}
