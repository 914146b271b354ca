// Stand-in for the two crop-insurance web services the client library calls: CaldaVex
// (PrecisionAgService) and ValtaVel (ValtaVelService). One WCF ServiceHost on 127.0.0.1 serves both
// contracts over BasicHttpBinding at /CaldaVex and /ValtaVel. Accounts and their insured crops come
// from crops.xml beside the program; submitted polygons are checked against them and kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml.Linq;
using Caldavex.Service;
using Caldavex.Service.FileExport;
using CV = Caldavex.Service.CaldaVexService;
using VV = Caldavex.Service.ValtaVelService;

namespace CaldavexServices
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class InsuranceServices : CV.PrecisionAgService, VV.ValtaVelService
    {
        public class Account
        {
            public string AIPCode, PolicyNumber, Username, Password;
            public List<FileExport.Crop> Crops;
            public List<IFwPlantingPolygon> Polygons = new List<IFwPlantingPolygon>();
        }

        public readonly List<Account> Accounts;
        private ServiceHost host;

        public InsuranceServices(string cropsFile)
        {
            Accounts = XDocument.Load(cropsFile).Root.Elements("account").Select(a => new Account
            {
                AIPCode = (string)a.Attribute("aip"), PolicyNumber = (string)a.Attribute("policy"),
                Username = (string)a.Attribute("user"), Password = (string)a.Attribute("password"),
                Crops = a.Elements("crop").Select(c => new FileExport.Crop
                {
                    IntendedHarvestYear = (int)c.Attribute("year"), FIPSStateCode = (string)c.Attribute("state"),
                    FIPSCountyCode = (string)c.Attribute("county"), RMACropCode = (string)c.Attribute("code")
                }).ToList()
            }).ToList();
        }

        public static InsuranceServices Start(int port)
        {
            var services = new InsuranceServices(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "crops.xml"));
            services.host = new ServiceHost(services, new Uri("http://127.0.0.1:" + port + "/"));
            services.host.AddServiceEndpoint(typeof(CV.PrecisionAgService), new BasicHttpBinding(), "CaldaVex");
            services.host.AddServiceEndpoint(typeof(VV.ValtaVelService), new BasicHttpBinding(), "ValtaVel");
            services.host.Description.Behaviors.Add(new FaultsWithoutAction());
            services.host.Open();
            return services;
        }

        public void Stop()
        {
            host.Close();
        }

        /// <summary>
        /// Sends typed faults without an action, as a service that writes no SOAPAction on its
        /// replies does: ValtaVel gives both its faults one action, and Mono's client takes the first
        /// fault contract whose action matches instead of the one the detail element names.
        /// </summary>
        private class FaultsWithoutAction : IServiceBehavior, IErrorHandler
        {
            public void AddBindingParameters(ServiceDescription description, ServiceHostBase host, Collection<ServiceEndpoint> endpoints, BindingParameterCollection parameters) { }
            public void ApplyDispatchBehavior(ServiceDescription description, ServiceHostBase host)
            {
                foreach (ChannelDispatcher dispatcher in host.ChannelDispatchers)
                    dispatcher.ErrorHandlers.Add(this);
            }
            public void Validate(ServiceDescription description, ServiceHostBase host) { }
            public bool HandleError(Exception error) { return false; }
            public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
            {
                if (error is FaultException typed && typed.GetType().IsGenericType)
                    fault = Message.CreateMessage(version, typed.CreateMessageFault(), "");
            }
        }

        CV.GetInsuredCropsResponse CV.PrecisionAgService.GetInsuredCrops(CV.GetInsuredCropsRequest request)
        {
            var account = CaldaVexAccount(request.RequestedIdentity);
            return new CV.GetInsuredCropsResponse(CropsOf(account, request.RequestedIdentity.IntendedHarvestYear).Select(c => c.CopyValues<CV.Crop>()).ToArray());
        }

        CV.SubmitPlantingDataResponse CV.PrecisionAgService.SubmitPlantingData(CV.SubmitPlantingDataRequest request)
        {
            var account = CaldaVexAccount(request.RequestedIdentity);
            var details = Check(account, request.PlantingPolygons);
            if (details.Any())
                throw new FaultException<CV.ValidationFault>(new CV.ValidationFault { Details = details.Select(d => new CV.ValidationDetail { Key = d.Key, Message = d.Message, Tag = d.Tag }).ToArray() }, Reason(details));
            return new CV.SubmitPlantingDataResponse(Keep(account, request.PlantingPolygons, out string message), message);
        }

        VV.GetInsuredCropsResponse1 VV.ValtaVelService.GetInsuredCrops(VV.GetInsuredCropsRequest1 request)
        {
            var account = ValtaVelAccount(request.GetInsuredCropsRequest.Credentials);
            return new VV.GetInsuredCropsResponse1(new VV.GetInsuredCropsResponse { Crops = CropsOf(account, request.GetInsuredCropsRequest.HarvestYear).Select(c => c.CopyValues<VV.Crop>()).ToArray() });
        }

        VV.SubmitPlantingDataResponse1 VV.ValtaVelService.SubmitPlantingData(VV.SubmitPlantingDataRequest1 request)
        {
            var account = ValtaVelAccount(request.SubmitPlantingDataRequest.Credentials);
            var details = Check(account, request.SubmitPlantingDataRequest.PlantingPolygons);
            if (details.Any())
                throw new FaultException<VV.ValidationFault>(new VV.ValidationFault { Details = details.ToArray() }, Reason(details));
            var response = new VV.SubmitPlantingDataResponse { ResponseCode = Keep(account, request.SubmitPlantingDataRequest.PlantingPolygons, out string message), ResponseMessage = message };
            return new VV.SubmitPlantingDataResponse1(response);
        }

        private Account CaldaVexAccount(CV.Identity identity)
        {
            var account = Accounts.FirstOrDefault(a => identity != null && a.AIPCode == identity.AIPCode && a.PolicyNumber == identity.PolicyNumber);
            if (account == null)
                throw new FaultException<CV.SystemFault>(new CV.SystemFault { Id = Guid.NewGuid().ToString(), Message = "Unknown identity " + identity?.AIPCode + "/" + identity?.PolicyNumber }, "Unknown identity");
            return account;
        }

        private Account ValtaVelAccount(VV.Credentials credentials)
        {
            var account = Accounts.FirstOrDefault(a => credentials != null && a.Username == credentials.Username && a.Password == credentials.Password);
            if (account == null)
                throw new FaultException<VV.SystemFault>(new VV.SystemFault { Id = Guid.NewGuid().ToString(), Message = "Unknown credentials for " + credentials?.Username }, "Unknown credentials");
            return account;
        }

        private static IEnumerable<IFwCrop> CropsOf(Account account, int year)
        {
            return account.Crops.Where(c => year == 0 || c.IntendedHarvestYear == year);
        }

        private static List<VV.ValidationDetail> Check(Account account, IFwPlantingPolygon[] polygons)
        {
            var details = new List<VV.ValidationDetail>();
            foreach (var p in polygons ?? new IFwPlantingPolygon[0])
            {
                if (!account.Crops.Any(c => c.RMACropCode == p.RMACropCode && c.FIPSStateCode == p.FIPSStateCode && c.FIPSCountyCode == p.FIPSCountyCode && c.IntendedHarvestYear == p.IntendedHarvestYear))
                    details.Add(new VV.ValidationDetail { Key = "RMACropCode", Tag = p.CommonName, Message = "crop " + p.RMACropCode + " in county " + p.FIPSStateCode + p.FIPSCountyCode + " for " + p.IntendedHarvestYear + " is not insured" });
                if (string.IsNullOrWhiteSpace(p.WKTPolygon))
                    details.Add(new VV.ValidationDetail { Key = "WKTPolygon", Tag = p.CommonName, Message = "no polygon" });
            }
            return details;
        }

        private static string Reason(List<VV.ValidationDetail> details)
        {
            return "Planting data not valid: " + string.Join("; ", details.Select(d => d.Tag + " " + d.Key + ": " + d.Message));
        }

        private static int Keep(Account account, IFwPlantingPolygon[] polygons, out string message)
        {
            polygons = polygons ?? new IFwPlantingPolygon[0];
            account.Polygons.AddRange(polygons);
            decimal acres = polygons.Sum(p => (p.PlantingOccurrences ?? new IFwPlantingOccurrence[0]).Sum(o => o.PlantedAcres));
            message = "Accepted " + polygons.Length + " polygon(s), " + acres + " planted acres; " + account.Polygons.Count + " held for " + account.PolicyNumber;
            return polygons.Length;
        }
    }
}
