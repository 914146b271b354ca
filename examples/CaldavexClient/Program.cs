/*
 * Reads an XML file of account elements that hold polygon elements. For each account, it queries
 * insured crops and submits the polygons to two service endpoints built from the base URL in
 * args[0]. CaldaVex is addressed with an identity made of the AIP code, policy number and year,
 * and ValtaVel with credentials. Both calls go through the shared IFwServiceClient interface in
 * Run, which prints the results and reports a FaultException without stopping the loop over
 * accounts. The same polygon array, built once per account, is passed to both services.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Xml.Linq;
using Caldavex.Service;
using Caldavex.Service.FileExport;
using CV = Caldavex.Service.CaldaVexService;
using VV = Caldavex.Service.ValtaVelService;

namespace CaldavexClient
{
    /// <summary>
    /// Queries insured crops and submits the planting polygons of each account in the input file
    /// through both service clients. Usage: CaldavexClient.exe http://127.0.0.1:PORT/ polygons.xml
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var url = args[0].TrimEnd('/') + "/";
            IFwServiceClient caldaVex = new CV.PrecisionAgServiceClient(new BasicHttpBinding(), new EndpointAddress(url + "CaldaVex"));
            IFwServiceClient valtaVel = new VV.ValtaVelServiceClient(new BasicHttpBinding(), new EndpointAddress(url + "ValtaVel"));
            foreach (var a in XDocument.Load(args[1]).Root.Elements("account"))
            {
                // An explicit int, decimal or DateTime cast of a missing or malformed attribute
                // throws and ends the whole run, while a string cast of a missing attribute gives
                // null.
                int year = (int)a.Attribute("year");
                var polygons = a.Elements("polygon").Select(Polygon).ToArray();
                Console.WriteLine("== policy {0} / user {1}, {2} polygon(s)", (string)a.Attribute("policy"), (string)a.Attribute("user"), polygons.Length);
                var identity = new CV.Identity { AIPCode = (string)a.Attribute("aip"), PolicyNumber = (string)a.Attribute("policy"), IntendedHarvestYear = year };
                // The credentials are built as the FileExport type and converted to the ValtaVel
                // credentials type with CopyValues.
                var credentials = new FileExport.Credentials { Username = (string)a.Attribute("user"), Password = (string)a.Attribute("password") }.CopyValues<VV.Credentials>();
                Run("CaldaVex", caldaVex, identity, year, polygons);
                Run("ValtaVel", valtaVel, credentials, year, polygons);
            }
        }

        private static void Run(string name, IFwServiceClient client, IFwAccount account, int year, IFwPlantingPolygon[] polygons)
        {
            try
            {
                var crops = client.Query(account, year);
                Console.WriteLine("{0} query: {1} crop(s)", name, crops.Length);
                foreach (var c in crops)
                    Console.WriteLine("  crop {0} in {1}{2} for {3}", c.RMACropCode, c.FIPSStateCode, c.FIPSCountyCode, c.IntendedHarvestYear);
                // Submit is reached only if Query did not fault, and the returned code and message
                // are printed as received.
                int code = client.Submit(account, polygons, out string message);
                Console.WriteLine("{0} submit: {1} {2}", name, code, message);
            }
            catch (FaultException ex)
            {
                // For a FaultException<X>, the generic argument name X is printed. A plain
                // FaultException has no generic arguments, so FirstOrDefault yields null and the
                // name prints empty.
                Console.WriteLine("{0} fault {1}: {2}", name, ex.GetType().GetGenericArguments().Select(t => t.Name).FirstOrDefault(), ex.Message);
            }
        }

        /// <summary>
        /// Each planting child becomes one occurrence and each holder child becomes one share
        /// holder, so a polygon without such children gets empty arrays.
        /// </summary>
        private static IFwPlantingPolygon Polygon(XElement p)
        {
            return new FileExport.PlantingPolygon
            {
                CommonName = (string)p.Attribute("name"), FarmName = (string)p.Attribute("farm"),
                FIPSStateCode = (string)p.Attribute("state"), FIPSCountyCode = (string)p.Attribute("county"),
                RMACropCode = (string)p.Attribute("crop"), RMAPracticeCode = (string)p.Attribute("practice"),
                RMATypeCode = (string)p.Attribute("type"), IntendedHarvestYear = (int)p.Attribute("year"),
                InsuredSharePercent = (decimal)p.Attribute("share"), WKTPolygon = (string)p.Attribute("wkt"),
                PlantingOccurrences = p.Elements("planting").Select(o => new FileExport.PlantingOccurrence { PlantingDate = (DateTime)o.Attribute("date"), PlantedAcres = (decimal)o.Attribute("acres") }).ToArray(),
                ShareHolders = p.Elements("holder").Select(h => new FileExport.ShareHolder { ShareHolderName = (string)h.Attribute("name"), SharePercent = (decimal)h.Attribute("percent") }).ToArray()
            };
        }
    }
}
