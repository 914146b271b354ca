/*
 * Tests two SOAP client proxies, CaldaVex and ValtaVel, against in-process services that the
 * StandIn fixture starts on a loopback port. Each test calls Query or Submit through the shared
 * IFwServiceClient interface. It then checks either the reply or the polygon the services kept,
 * which it reads back through the fixture's Services.Accounts. xUnit builds one StandIn for the
 * whole class, so the services' state is shared by every test, and each test gives its polygons a
 * name of its own for Kept to find. Faults are checked by their detail types, and these differ
 * between the two proxies for both validation and system faults.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using Caldavex.Service;
using Caldavex.Service.FileExport;
using CaldavexServices;
using Xunit;
using CV = Caldavex.Service.CaldaVexService;
using VV = Caldavex.Service.ValtaVelService;

namespace Caldavex.Tests
{
    public class StandIn : IDisposable
    {
        public readonly InsuranceServices Services;
        public readonly string Url;

        public StandIn()
        {
            // Binding to port 0 lets the operating system pick a free port, and the listener is
            // stopped so the services can take that port next.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Services = InsuranceServices.Start(port);
            Url = "http://127.0.0.1:" + port + "/";
        }

        public void Dispose()
        {
            Services.Stop();
        }
    }

    public class ClientTests : IClassFixture<StandIn>
    {
        private readonly StandIn standIn;
        private readonly IFwServiceClient caldaVex, valtaVel;
        private readonly CV.Identity ann = new CV.Identity { AIPCode = "AIP07", PolicyNumber = "PX-1001", IntendedHarvestYear = 2024 };
        /// <summary>
        /// Built as the export-side credentials and converted with CopyValues into the ValtaVel
        /// proxy type, so every ValtaVel call with it also depends on that copy.
        /// </summary>
        private readonly VV.Credentials bob = new FileExport.Credentials { Username = "bob", Password = "river-bend" }.CopyValues<VV.Credentials>();

        public ClientTests(StandIn standIn)
        {
            this.standIn = standIn;
            // Both proxies use the plain HTTP binding on the fixture's base address plus a service
            // name, so one port serves both.
            caldaVex = new CV.PrecisionAgServiceClient(new BasicHttpBinding(), new EndpointAddress(standIn.Url + "CaldaVex"));
            valtaVel = new VV.ValtaVelServiceClient(new BasicHttpBinding(), new EndpointAddress(standIn.Url + "ValtaVel"));
        }

        /// <summary>
        /// Every field is filled so that AssertValues can check a round trip in full. The default
        /// WKT is the triangle that AssertValues expects, and passing "" for wkt gives the empty
        /// polygon that the validation test expects to be rejected.
        /// </summary>
        private static FileExport.PlantingPolygon Polygon(string name, string state, string county, string crop, string wkt = "POLYGON((0 0, 1 0, 1 1, 0 0))")
        {
            return new FileExport.PlantingPolygon
            {
                CommonName = name, FarmName = "Home", FSAFarm = "F12", LegalRange = "R4W", FIPSStateCode = state, FIPSCountyCode = county,
                RMACropCode = crop, RMAPracticeCode = "003", RMATypeCode = "016", IntendedHarvestYear = 2024, InsuredSharePercent = 0.5m, WKTPolygon = wkt,
                PlantingOccurrences = new[] { new FileExport.PlantingOccurrence { PlantingDate = new DateTime(2024, 5, 2), PlantedAcres = 40.25m } },
                ShareHolders = new[] { new FileExport.ShareHolder { ShareHolderName = "Carl", SharePercent = 0.25m } }
            };
        }

        private IFwPlantingPolygon Kept(string name)
        {
            // Searches the polygons of every account. Last throws when no polygon has the name,
            // and when a name repeats it returns the final match in account-then-polygon order.
            return standIn.Services.Accounts.SelectMany(a => a.Polygons).Last(p => p.CommonName == name);
        }

        /// <summary>
        /// Expects the values that Polygon builds for state 19, county 169 and crop 0041, compared
        /// as one array so a failure shows every field at once.
        /// </summary>
        private static void AssertValues(IFwPlantingPolygon kept)
        {
            Assert.Equal(new object[] { "19", "169", "0041", "003", "016", 2024, 0.5m, "POLYGON((0 0, 1 0, 1 1, 0 0))" },
                new object[] { kept.FIPSStateCode, kept.FIPSCountyCode, kept.RMACropCode, kept.RMAPracticeCode, kept.RMATypeCode, kept.IntendedHarvestYear, kept.InsuredSharePercent, kept.WKTPolygon });
            Assert.Equal(new DateTime(2024, 5, 2), kept.PlantingOccurrences.Single().PlantingDate);
            Assert.Equal(40.25m, kept.PlantingOccurrences.Single().PlantedAcres);
            Assert.Equal("Carl", kept.ShareHolders.Single().ShareHolderName);
            Assert.Equal(0.25m, kept.ShareHolders.Single().SharePercent);
        }

        [Fact]
        public void CaldaVexQueriesAndSubmitsForTheIdentity()
        {
            // Expects the identity's query for 2024 to list crop codes 0041 and 0081 in that
            // order.
            Assert.Equal(new[] { "0041", "0081" }, caldaVex.Query(ann, 2024).Select(c => c.RMACropCode));
            // Acceptance is a return code of 1 and a message that starts with the count and the
            // acreage; 40.25 is the single planting's acres from Polygon.
            int code = caldaVex.Submit(ann, new IFwPlantingPolygon[] { Polygon("CV North", "19", "169", "0041") }, out string message);
            Assert.Equal(1, code);
            Assert.StartsWith("Accepted 1 polygon(s), 40.25 planted acres", message);
            AssertValues(Kept("CV North"));
        }

        [Fact]
        public void ValtaVelQueriesAndSubmitsForTheCredentials()
        {
            // The query year here is 0, yet the single crop returned is expected to carry harvest
            // year 2024.
            var crop = valtaVel.Query(bob, 0).Single();
            Assert.Equal(new object[] { "31", "109", "0011", 2024 }, new object[] { crop.FIPSStateCode, crop.FIPSCountyCode, crop.RMACropCode, crop.IntendedHarvestYear });
            var valtaVelAnn = new VV.Credentials { Username = "ann", Password = "north-field" };
            Assert.Single(valtaVel.Query(valtaVelAnn, 2025));
            int code = valtaVel.Submit(valtaVelAnn, new IFwPlantingPolygon[] { Polygon("VV North", "19", "169", "0041") }, out string message);
            Assert.Equal(1, code);
            Assert.StartsWith("Accepted 1 polygon(s), 40.25 planted acres", message);
            // The cast expects the kept polygon to be of the ValtaVel proxy type, and its farm
            // fields are then compared as well.
            var kept = (VV.PlantingPolygon)Kept("VV North");
            AssertValues(kept);
            Assert.Equal(new object[] { "Home", "F12", "R4W" }, new object[] { kept.FarmName, kept.FSAFarm, kept.LegalRange });
        }

        [Fact]
        public void BadPolygonsGiveTheValidationFault()
        {
            // Creek is expected to pass. Bottom fails twice, once for crop 0041 in state 31,
            // county 109 and once for its empty WKT, and both services must report the same two
            // details in that order.
            var polygons = new IFwPlantingPolygon[] { Polygon("Creek", "31", "109", "0011"), Polygon("Bottom", "31", "109", "0041", "") };
            var valtaVelFault = Assert.Throws<FaultException<FwValidationFault>>(() => valtaVel.Submit(bob, polygons, out string message));
            Assert.Equal(new[] { "RMACropCode Bottom", "WKTPolygon Bottom" }, valtaVelFault.Detail.Details.Select(d => d.Key + " " + d.Tag));
            // This identity has no harvest year set and uses a different policy number from the
            // one queried elsewhere.
            var caldaVexFault = Assert.Throws<FaultException<CV.ValidationFault>>(() => caldaVex.Submit(new CV.Identity { AIPCode = "AIP07", PolicyNumber = "PX-2002" }, polygons, out string message));
            Assert.Equal(new[] { "RMACropCode Bottom", "WKTPolygon Bottom" }, caldaVexFault.Detail.Details.Select(d => d.Key + " " + d.Tag));
        }

        [Fact]
        public void UnknownAccountsGiveTheSystemFault()
        {
            // A known user name with the wrong password.
            var stranger = new VV.Credentials { Username = "ann", Password = "wrong" };
            // The system fault's message is expected to include the user name.
            Assert.Contains("ann", Assert.Throws<FaultException<FwSystemFault>>(() => valtaVel.Query(stranger, 2024)).Detail.Message);
            // Even an empty submission faults, so rejecting the account does not depend on having
            // polygons to check.
            Assert.Throws<FaultException<FwSystemFault>>(() => valtaVel.Submit(stranger, new IFwPlantingPolygon[0], out string message));
            Assert.Throws<FaultException<CV.SystemFault>>(() => caldaVex.Query(new CV.Identity { AIPCode = "AIP07", PolicyNumber = "PX-0" }, 2024));
        }

        [Fact]
        public void CopyMatchesByNameAndTypeAndLeavesOutThrowingMembers()
        {
            // Matching members are expected to carry over, while FarmName and FSAFarm are expected
            // to stay null.
            var back = new CV.PlantingPolygon { CommonName = "Copy", InsuredSharePercent = 0.5m }.CopyValues<FileExport.PlantingPolygon>();
            Assert.Equal(new object[] { "Copy", 0.5m, null, null }, new object[] { back.CommonName, back.InsuredSharePercent, back.FarmName, back.FSAFarm });
            // The copy is also expected to turn an array of detail objects into the target's
            // detail type, keeping Key, Message and Tag.
            var fault = new VV.ValidationFault { Details = new IFwValidationDetail[] { new VV.ValidationDetail { Key = "K", Message = "M", Tag = "T" } } }.CopyValues<FwValidationFault>();
            Assert.Equal("K M T", string.Join(" ", fault.Details.Select(d => d.Key + " " + d.Message + " " + d.Tag)));
            // A null source array gives null rather than an empty array.
            Assert.Null(FwData.CopyValueArray<VV.ShareHolder, IFwShareHolder>(null));
        }
    }
}
