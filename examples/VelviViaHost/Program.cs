// A console host for the VelviVia plug-in: does what the farm-records host does with it and
// prints what comes back. Each command lives in a file of its own.
using System;

namespace VelviViaHost
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            string command = args.Length > 0 ? args[0] : "";
            switch (command)
            {
                case "catalogue": return Catalogue.Run(args);
                case "publish": return Publish.Run(args);
                case "read": return Read.Run(args);
                case "setup": return Setup.Run(args);
            }
            Console.Error.WriteLine("usage: VelviViaHost catalogue | publish SUMMARY.xml CARD_FOLDER | read FOLDER [CONTEXT] | setup [CONTEXT]");
            return 2;
        }
    }
}
