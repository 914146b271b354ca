namespace Caldavex.Service.CaldaVexService {
    using System.Runtime.Serialization;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class PrecisionAgServiceClient : System.ServiceModel.ClientBase<Caldavex.Service.CaldaVexService.PrecisionAgService>, Caldavex.Service.IFwServiceClient, Caldavex.Service.CaldaVexService.PrecisionAgService {
        
        public Caldavex.Service.IFwCrop[] Query(Caldavex.Service.IFwAccount account, int year) {
            return this.Query(((Caldavex.Service.CaldaVexService.Identity)(account)), year);
        }
        
        protected Caldavex.Service.CaldaVexService.Crop[] Query(Caldavex.Service.CaldaVexService.Identity identity, int year) {
            return this.GetInsuredCrops(identity);
        }
        
        public int Submit(Caldavex.Service.IFwAccount account, Caldavex.Service.IFwPlantingPolygon[] plantingData, out string message) {
            Caldavex.Service.CaldaVexService.PlantingPolygon[] polygons = FwData.CopyValueArray<PlantingPolygon, IFwPlantingPolygon>(plantingData);
            return this.Submit(((Caldavex.Service.CaldaVexService.Identity)(account)), polygons, out message);
        }
        
        protected int Submit(Caldavex.Service.CaldaVexService.Identity identity, Caldavex.Service.CaldaVexService.PlantingPolygon[] plantingPolygons, out string message) {
            return this.SubmitPlantingData(plantingPolygons, identity, out message);
        }
        
        public PrecisionAgServiceClient() {
        }
        
        public PrecisionAgServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public PrecisionAgServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PrecisionAgServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PrecisionAgServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Caldavex.Service.CaldaVexService.GetInsuredCropsResponse Caldavex.Service.CaldaVexService.PrecisionAgService.GetInsuredCrops(Caldavex.Service.CaldaVexService.GetInsuredCropsRequest request) {
            return base.Channel.GetInsuredCrops(request);
        }
        
        public Caldavex.Service.CaldaVexService.Crop[] GetInsuredCrops(Caldavex.Service.CaldaVexService.Identity RequestedIdentity) {
            Caldavex.Service.CaldaVexService.GetInsuredCropsRequest inValue = new Caldavex.Service.CaldaVexService.GetInsuredCropsRequest();
            inValue.RequestedIdentity = RequestedIdentity;
            Caldavex.Service.CaldaVexService.GetInsuredCropsResponse retVal = ((Caldavex.Service.CaldaVexService.PrecisionAgService)(this)).GetInsuredCrops(inValue);
            return retVal.Crops;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Caldavex.Service.CaldaVexService.SubmitPlantingDataResponse Caldavex.Service.CaldaVexService.PrecisionAgService.SubmitPlantingData(Caldavex.Service.CaldaVexService.SubmitPlantingDataRequest request) {
            return base.Channel.SubmitPlantingData(request);
        }
        
        public int SubmitPlantingData(Caldavex.Service.CaldaVexService.PlantingPolygon[] PlantingPolygons, Caldavex.Service.CaldaVexService.Identity RequestedIdentity, out string ResponseMessage) {
            Caldavex.Service.CaldaVexService.SubmitPlantingDataRequest inValue = new Caldavex.Service.CaldaVexService.SubmitPlantingDataRequest();
            inValue.PlantingPolygons = PlantingPolygons;
            inValue.RequestedIdentity = RequestedIdentity;
            Caldavex.Service.CaldaVexService.SubmitPlantingDataResponse retVal = ((Caldavex.Service.CaldaVexService.PrecisionAgService)(this)).SubmitPlantingData(inValue);
            ResponseMessage = retVal.ResponseMessage;
            return retVal.ResponseCode;
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Caldavex.Service.CaldaVexService.Identity))]
    [System.Runtime.Serialization.DataContractAttribute(Name="BaseDataContract", Namespace="http://schemas.datacontract.org/2004/07/CaldaVex.Services.PrecisionAg.Contracts.Data")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Caldavex.Service.CaldaVexService.Crop))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Caldavex.Service.CaldaVexService.PlantingOccurrence))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Caldavex.Service.CaldaVexService.PlantingPolygon))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Caldavex.Service.CaldaVexService.ShareHolder))]
    public partial class BaseDataContract : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler PropertyChangedEventHandler1 = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler PropertyChangedEventHandler2;
                do {
                    PropertyChangedEventHandler2 = PropertyChangedEventHandler1;
                    System.ComponentModel.PropertyChangedEventHandler PropertyChangedEventHandler3 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(PropertyChangedEventHandler2, value)));
                    PropertyChangedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, PropertyChangedEventHandler3, PropertyChangedEventHandler2);
                }
                while ((PropertyChangedEventHandler1 != PropertyChangedEventHandler2));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler PropertyChangedEventHandler1 = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler PropertyChangedEventHandler2;
                do {
                    PropertyChangedEventHandler2 = PropertyChangedEventHandler1;
                    System.ComponentModel.PropertyChangedEventHandler PropertyChangedEventHandler3 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(PropertyChangedEventHandler2, value)));
                    PropertyChangedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, PropertyChangedEventHandler3, PropertyChangedEventHandler2);
                }
                while ((PropertyChangedEventHandler1 != PropertyChangedEventHandler2));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

namespace Caldavex.Service.ValtaVelService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ValtaVelServiceClient : System.ServiceModel.ClientBase<Caldavex.Service.ValtaVelService.ValtaVelService>, Caldavex.Service.IFwServiceClient, Caldavex.Service.ValtaVelService.ValtaVelService {
        
        public Caldavex.Service.IFwCrop[] Query(Caldavex.Service.IFwAccount account, int year) {
            return this.Query(((Caldavex.Service.ValtaVelService.Credentials)(account)), year);
        }
        
        protected Caldavex.Service.ValtaVelService.Crop[] Query(Caldavex.Service.ValtaVelService.Credentials credentials, int year) {
            Caldavex.Service.ValtaVelService.Crop[] crops = null;
            GetInsuredCropsRequest passedRequest = new GetInsuredCropsRequest();
            passedRequest.Credentials = credentials;
            passedRequest.HarvestYear = year;


            try {
                Caldavex.Service.ValtaVelService.GetInsuredCropsResponse response = this.GetInsuredCrops(passedRequest);
                crops = response.Crops;
            }
            catch (System.ServiceModel.FaultException<Caldavex.Service.ValtaVelService.ValidationFault> ex)
            {
                System.Diagnostics.Debugger.Log(0, "[Cis.ValtaVel.Query]", ex.ToString());
                FwValidationFault fault = ex.Detail.CopyValues<FwValidationFault>();
                throw new System.ServiceModel.FaultException<FwValidationFault>(fault, ex.Reason, ex.Code, ex.Action);
            }
            catch (System.ServiceModel.FaultException<Caldavex.Service.ValtaVelService.SystemFault> ex)
            {
                System.Diagnostics.Debugger.Log(0, "[Cis.ValtaVel.Query]", ex.ToString());
                FwSystemFault fault = ex.Detail.CopyValues<FwSystemFault>();
                throw new System.ServiceModel.FaultException<FwSystemFault>(fault, ex.Reason, ex.Code, ex.Action);
            }
            return crops;
        }
        
        public int Submit(Caldavex.Service.IFwAccount account, Caldavex.Service.IFwPlantingPolygon[] plantingPolygons, out string responseMessage) {
            Caldavex.Service.ValtaVelService.PlantingPolygon[] polygons = FwData.CopyValueArray<PlantingPolygon, IFwPlantingPolygon>(plantingPolygons);
            return this.Submit(((Caldavex.Service.ValtaVelService.Credentials)(account)), polygons, out responseMessage);
        }
        
        protected int Submit(Caldavex.Service.ValtaVelService.Credentials credentials, Caldavex.Service.ValtaVelService.PlantingPolygon[] plantingPolygons, out string responseMessage) {
            int responseCode = 0;
            responseMessage = string.Empty;
            SubmitPlantingDataRequest passedRequest = new SubmitPlantingDataRequest();
            passedRequest.Credentials = credentials;
            passedRequest.PlantingPolygons = plantingPolygons;

            try {
                Caldavex.Service.ValtaVelService.SubmitPlantingDataResponse response = this.SubmitPlantingData(passedRequest);
                 responseCode = response.responseCode;
                 responseMessage = response.ResponseMessage;
            }
            catch (System.ServiceModel.FaultException<Caldavex.Service.ValtaVelService.ValidationFault> ex)
            {
                System.Diagnostics.Debugger.Log(0, "[Cis.ValtaVel.Submit]", ex.ToString());
                FwValidationFault fault = ex.Detail.CopyValues<FwValidationFault>();
                throw new System.ServiceModel.FaultException<FwValidationFault>(fault, ex.Reason, ex.Code, ex.Action);
            }
            catch (System.ServiceModel.FaultException<Caldavex.Service.ValtaVelService.SystemFault> ex)
            {
                System.Diagnostics.Debugger.Log(0, "[Cis.ValtaVel.Submit]", ex.ToString());
                FwSystemFault fault = ex.Detail.CopyValues<FwSystemFault>();
                throw new System.ServiceModel.FaultException<FwSystemFault>(fault, ex.Reason, ex.Code, ex.Action);
            }
            return responseCode;
        }
        
        public ValtaVelServiceClient() {
        }
        
        public ValtaVelServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ValtaVelServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ValtaVelServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ValtaVelServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Caldavex.Service.ValtaVelService.GetInsuredCropsResponse1 Caldavex.Service.ValtaVelService.ValtaVelService.GetInsuredCrops(Caldavex.Service.ValtaVelService.GetInsuredCropsRequest1 request) {
            return base.Channel.GetInsuredCrops(request);
        }
        
        public Caldavex.Service.ValtaVelService.GetInsuredCropsResponse GetInsuredCrops(Caldavex.Service.ValtaVelService.GetInsuredCropsRequest GetInsuredCropsRequest) {
            Caldavex.Service.ValtaVelService.GetInsuredCropsRequest1 inValue = new Caldavex.Service.ValtaVelService.GetInsuredCropsRequest1();
            inValue.GetInsuredCropsRequest = GetInsuredCropsRequest;
            Caldavex.Service.ValtaVelService.GetInsuredCropsResponse1 retVal = ((Caldavex.Service.ValtaVelService.ValtaVelService)(this)).GetInsuredCrops(inValue);
            return retVal.GetInsuredCropsResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Caldavex.Service.ValtaVelService.SubmitPlantingDataResponse1 Caldavex.Service.ValtaVelService.ValtaVelService.SubmitPlantingData(Caldavex.Service.ValtaVelService.SubmitPlantingDataRequest1 request) {
            return base.Channel.SubmitPlantingData(request);
        }
        
        public Caldavex.Service.ValtaVelService.SubmitPlantingDataResponse SubmitPlantingData(Caldavex.Service.ValtaVelService.SubmitPlantingDataRequest SubmitPlantingDataRequest) {
            Caldavex.Service.ValtaVelService.SubmitPlantingDataRequest1 inValue = new Caldavex.Service.ValtaVelService.SubmitPlantingDataRequest1();
            inValue.SubmitPlantingDataRequest = SubmitPlantingDataRequest;
            Caldavex.Service.ValtaVelService.SubmitPlantingDataResponse1 retVal = ((Caldavex.Service.ValtaVelService.ValtaVelService)(this)).SubmitPlantingData(inValue);
            return retVal.SubmitPlantingDataResponse;
        }
    }
}
