using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Xml.Serialization;

namespace Caldavex.Service.CaldaVexService
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace = "http://schemas.caldavex.com/PrecisionAg/2010/09", ConfigurationName = "CaldaVexService.PrecisionAgService")]
    public interface PrecisionAgService
    {
        [OperationContract(Action = "http://schemas.caldavex.com/PrecisionAg/2010/09/PrecisionAgService/GetInsuredCrops", ReplyAction = "http://schemas.caldavex.com/PrecisionAg/2010/09/PrecisionAgService/GetInsuredCropsResponse")]
        [FaultContract(typeof(ValidationFault), Action = "http://schemas.caldavex.com/PrecisionAg/2010/09/PrecisionAgService/GetInsuredCropsValidationFaultFault", Name = "ValidationFault", Namespace = "http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [FaultContract(typeof(SystemFault), Action = "http://schemas.caldavex.com/PrecisionAg/2010/09/PrecisionAgService/GetInsuredCropsSystemFaultFault", Name = "SystemFault")]
        GetInsuredCropsResponse GetInsuredCrops(GetInsuredCropsRequest request);

        [FaultContract(typeof(ValidationFault), Action = "http://schemas.caldavex.com/PrecisionAg/2010/09/PrecisionAgService/SubmitPlantingDataValidationFaultFault", Name = "ValidationFault", Namespace = "http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [FaultContract(typeof(SystemFault), Action = "http://schemas.caldavex.com/PrecisionAg/2010/09/PrecisionAgService/SubmitPlantingDataSystemFaultFault", Name = "SystemFault")]
        [OperationContract(Action = "http://schemas.caldavex.com/PrecisionAg/2010/09/PrecisionAgService/SubmitPlantingData", ReplyAction = "http://schemas.caldavex.com/PrecisionAg/2010/09/PrecisionAgService/SubmitPlantingDataResponse")]
        SubmitPlantingDataResponse SubmitPlantingData(SubmitPlantingDataRequest request);
    }
}
