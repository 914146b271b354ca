using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;

namespace Caldavex.Service.ValtaVelService
{
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    [MessageContract(IsWrapped = false)]
    public class GetInsuredCropsResponse1
    {
        [MessageBodyMember(Namespace = "http://schemas.valtavel.com/ValtaVel/2010/09", Order = 0)]
        public GetInsuredCropsResponse GetInsuredCropsResponse;

        public GetInsuredCropsResponse1()
        {
        }

        public GetInsuredCropsResponse1(GetInsuredCropsResponse GetInsuredCropsResponse)
        {
            this.GetInsuredCropsResponse = GetInsuredCropsResponse;
        }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public class SubmitPlantingDataRequest1
    {
        [MessageBodyMember(Namespace = "http://schemas.valtavel.com/ValtaVel/2010/09", Order = 0)]
        public SubmitPlantingDataRequest SubmitPlantingDataRequest;

        public SubmitPlantingDataRequest1()
        {
        }

        public SubmitPlantingDataRequest1(SubmitPlantingDataRequest SubmitPlantingDataRequest)
        {
            this.SubmitPlantingDataRequest = SubmitPlantingDataRequest;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    [MessageContract(IsWrapped = false)]
    public class SubmitPlantingDataResponse1
    {
        [MessageBodyMember(Namespace = "http://schemas.valtavel.com/ValtaVel/2010/09", Order = 0)]
        public SubmitPlantingDataResponse SubmitPlantingDataResponse;

        public SubmitPlantingDataResponse1()
        {
        }

        public SubmitPlantingDataResponse1(SubmitPlantingDataResponse SubmitPlantingDataResponse)
        {
            this.SubmitPlantingDataResponse = SubmitPlantingDataResponse;
        }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(ConfigurationName = "ValtaVelService.ValtaVelService")]
    public interface ValtaVelService
    {
        [OperationContract(Action = "http://schemas.valtavel.com/ValtaVel/2010/09/ValtaVelService/GetInsuredCrops", ReplyAction = "*")]
        [FaultContract(typeof(ValidationFault), Action = "http://schemas.valtavel.com/ValtaVel/2010/09/ValtaVelService/GetInsuredCrops", Name = "ValidationFault", Namespace = "http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [FaultContract(typeof(SystemFault), Action = "http://schemas.valtavel.com/ValtaVel/2010/09/ValtaVelService/GetInsuredCrops", Name = "SystemFault", Namespace = "http://schemas.valtavel.com/ValtaVel/2010/09")]
        [ServiceKnownType(typeof(BaseDataContract))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        GetInsuredCropsResponse1 GetInsuredCrops(GetInsuredCropsRequest1 request);

        [OperationContract(Action = "http://schemas.valtavel.com/ValtaVel/2010/09/ValtaVelService/SubmitPlantingData", ReplyAction = "*")]
        [ServiceKnownType(typeof(BaseDataContract))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [FaultContract(typeof(ValidationFault), Action = "http://schemas.valtavel.com/ValtaVel/2010/09/ValtaVelService/SubmitPlantingData", Name = "ValidationFault", Namespace = "http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [FaultContract(typeof(SystemFault), Action = "http://schemas.valtavel.com/ValtaVel/2010/09/ValtaVelService/SubmitPlantingData", Name = "SystemFault", Namespace = "http://schemas.valtavel.com/ValtaVel/2010/09")]
        SubmitPlantingDataResponse1 SubmitPlantingData(SubmitPlantingDataRequest1 request);
    }
}
