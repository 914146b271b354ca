// publish SUMMARY.xml CARD_FOLDER [NAME=VALUE...]: reads the summary a user wrote, hands it to the
// publisher as the host does (publisher properties such as ExportRxAsGrid=Yes set from the command
// line) and prints the publisher's response. The repository is the folder CARD_FOLDER.repository.
// The publisher tells of invalid boundaries and enlarged grids in message boxes (a Form under Mono,
// so this runs under an X display, e.g. xvfb-run): the user here answers each with OK, and its
// caption and text go to standard error.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using MapShots.COM.FODM;

namespace VelviViaHost
{
    static class Publish
    {
        public static int Run(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: VelviViaHost publish SUMMARY.xml CARD_FOLDER [NAME=VALUE...]");
                return 2;
            }
            string card = Path.GetFullPath(args[2]);
            VelviVia.Vyg2Repository.RepositoryPath = card + ".repository";

            var catalogue = (IfoFODDDescriptions)Host.CreateByProgId("VelviVia.Descriptions");
            IfoPublisher publisher = catalogue.InstantiatePublisher("Writer");
            publisher.OutputPath = card;
            foreach (string[] setting in args.Skip(3).Select(a => a.Split('=')))
                publisher.Properties[setting[0]].Value = setting[1];

            bool published;
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().ToList())
                    {
                        Console.Error.WriteLine(box.Text + ": " + box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box));
                        box.Controls.OfType<Button>().First().PerformClick();
                    }
                };
                timer.Start();
                published = publisher.Publish(SummaryFile.Read(XElement.Load(args[1])));
            }
            Console.WriteLine(publisher.ResultXML);
            return published ? 0 : 1;
        }
    }
}
