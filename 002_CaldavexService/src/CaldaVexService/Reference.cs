namespace Caldavex.Service.CaldaVexService {
    using System.ServiceModel;
    
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="GetInsuredCropsRequest", WrapperNamespace="http://schemas.caldavex.example/PrecisionAg/2010/09", IsWrapped=true)]
    public class GetInsuredCropsRequest {
        
        [MessageBodyMemberAttribute(Namespace="http://schemas.caldavex.example/PrecisionAg/2010/09", Order=0)]
        public Caldavex.Service.CaldaVexService.Identity RequestedIdentity;
        
        public GetInsuredCropsRequest() {
        }
        
        public GetInsuredCropsRequest(Caldavex.Service.CaldaVexService.Identity RequestedIdentity) {
            this.RequestedIdentity = RequestedIdentity;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="GetInsuredCropsResponse", WrapperNamespace="http://schemas.caldavex.example/PrecisionAg/2010/09", IsWrapped=true)]
    public class GetInsuredCropsResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://schemas.caldavex.example/PrecisionAg/2010/09", Order=0)]
        public Caldavex.Service.CaldaVexService.Crop[] Crops;
        
        public GetInsuredCropsResponse() {
        }
        
        public GetInsuredCropsResponse(Caldavex.Service.CaldaVexService.Crop[] Crops) {
            this.Crops = Crops;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="SubmitPlantingDataRequest", WrapperNamespace="http://schemas.caldavex.example/PrecisionAg/2010/09", IsWrapped=true)]
    public class SubmitPlantingDataRequest {
        
        [MessageBodyMemberAttribute(Namespace="http://schemas.caldavex.example/PrecisionAg/2010/09", Order=0)]
        public Caldavex.Service.CaldaVexService.PlantingPolygon[] PlantingPolygons;
        
        [MessageBodyMemberAttribute(Namespace="http://schemas.caldavex.example/PrecisionAg/2010/09", Order=1)]
        public Caldavex.Service.CaldaVexService.Identity RequestedIdentity;
        
        public SubmitPlantingDataRequest() {
        }
        
        public SubmitPlantingDataRequest(Caldavex.Service.CaldaVexService.PlantingPolygon[] PlantingPolygons, Caldavex.Service.CaldaVexService.Identity RequestedIdentity) {
            this.PlantingPolygons = PlantingPolygons;
            this.RequestedIdentity = RequestedIdentity;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="SubmitPlantingDataResponse", WrapperNamespace="http://schemas.caldavex.example/PrecisionAg/2010/09", IsWrapped=true)]
    public class SubmitPlantingDataResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://schemas.caldavex.example/PrecisionAg/2010/09", Order=0)]
        public int ResponseCode;
        
        [MessageBodyMemberAttribute(Namespace="http://schemas.caldavex.example/PrecisionAg/2010/09", Order=1)]
        public string ResponseMessage;
        
        public SubmitPlantingDataResponse() {
        }
        
        public SubmitPlantingDataResponse(int ResponseCode, string ResponseMessage) {
            this.ResponseCode = ResponseCode;
            this.ResponseMessage = ResponseMessage;
        }
    }
}
namespace Caldavex.Service.ValtaVelService {
    using System.ServiceModel;
    
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(IsWrapped=false)]
    public class GetInsuredCropsRequest1 {
        
        [MessageBodyMemberAttribute(Namespace="http://schemas.valtavel.example/ValtaVel/2010/09", Order=0)]
        public Caldavex.Service.ValtaVelService.GetInsuredCropsRequest GetInsuredCropsRequest;
        
        public GetInsuredCropsRequest1() {
        }
        
        public GetInsuredCropsRequest1(Caldavex.Service.ValtaVelService.GetInsuredCropsRequest GetInsuredCropsRequest) {
            this.GetInsuredCropsRequest = GetInsuredCropsRequest;
        }
    }
}
