namespace Torritix.SupportAssist.Client.Plugin.AlertManagement.PhoneHomeServer
{
    using System.ServiceModel;

    /// <summary>Request message of the AlertOperation operation.</summary>
    [MessageContract]
    public partial class AlertOperationRequest
    {
    }

    /// <summary>Reply message of the AlertOperation operation.</summary>
    [MessageContract]
    public partial class AlertOperationResponse
    {
    }

    /// <summary>Request message of the SupportOperation operation.</summary>
    [MessageContract]
    public partial class SupportOperationRequest
    {
    }

    /// <summary>Reply message of the SupportOperation operation.</summary>
    [MessageContract]
    public partial class SupportOperationResponse
    {
    }

    /// <summary>Request message of the QueryCaseOperation operation.</summary>
    [MessageContract]
    public partial class QueryCaseOperationRequest
    {
    }

    /// <summary>Reply message of the QueryCaseOperation operation.</summary>
    [MessageContract]
    public partial class QueryCaseOperationResponse
    {
    }

    /// <summary>Request message of the DeviceOperation operation.</summary>
    [MessageContract]
    public partial class DeviceOperationRequest
    {
    }

    /// <summary>Reply message of the DeviceOperation operation.</summary>
    [MessageContract]
    public partial class DeviceOperationResponse
    {
    }

    /// <summary>Request message of the RegisterForCloudUI operation.</summary>
    [MessageContract]
    public partial class RegisterForCloudUIRequest
    {
    }

    /// <summary>Reply message of the RegisterForCloudUI operation.</summary>
    [MessageContract]
    public partial class RegisterForCloudUIResponse
    {
    }

    /// <summary>Request message of the DeRegisterOperation operation.</summary>
    [MessageContract]
    public partial class DeRegisterOperationRequest
    {
    }

    /// <summary>Reply message of the DeRegisterOperation operation.</summary>
    [MessageContract]
    public partial class DeRegisterOperationResponse
    {
    }

    /// <summary>Request message of the GetWarrantyInfoOperation operation.</summary>
    [MessageContract]
    public partial class GetWarrantyInfoOperationRequest
    {
    }

    /// <summary>Reply message of the GetWarrantyInfoOperation operation.</summary>
    [MessageContract]
    public partial class GetWarrantyInfoOperationResponse
    {
    }

    /// <summary>Request message of the GetRegistrationInfoOperation operation.</summary>
    [MessageContract]
    public partial class GetRegistrationInfoOperationRequest
    {
    }

    /// <summary>Reply message of the GetRegistrationInfoOperation operation.</summary>
    [MessageContract]
    public partial class GetRegistrationInfoOperationResponse
    {
    }

    /// <summary>Request message of the GetDiagRecommendationOperation operation.</summary>
    [MessageContract]
    public partial class GetDiagRecommendationOperationRequest
    {
    }

    /// <summary>Reply message of the GetDiagRecommendationOperation operation.</summary>
    [MessageContract]
    public partial class GetDiagRecommendationOperationResponse
    {
    }

    /// <summary>Request message of the GetRecommendationOperation operation.</summary>
    [MessageContract]
    public partial class GetRecommendationOperationRequest
    {
    }

    /// <summary>Reply message of the GetRecommendationOperation operation.</summary>
    [MessageContract]
    public partial class GetRecommendationOperationResponse
    {
    }

    /// <summary>Request message of the GetSupportRecommendationOperation operation.</summary>
    [MessageContract]
    public partial class GetSupportRecommendationOperationRequest
    {
    }

    /// <summary>Reply message of the GetSupportRecommendationOperation operation.</summary>
    [MessageContract]
    public partial class GetSupportRecommendationOperationResponse
    {
    }

    /// <summary>Request message of the SetTorritixConnectPasscodeOperation operation.</summary>
    [MessageContract]
    public partial class SetTorritixConnectPasscodeOperationRequest
    {
    }

    /// <summary>Reply message of the SetTorritixConnectPasscodeOperation operation.</summary>
    [MessageContract]
    public partial class SetTorritixConnectPasscodeOperationResponse
    {
    }

    /// <summary>Request message of the GetTorritixConnectPasscodeOperation operation.</summary>
    [MessageContract]
    public partial class GetTorritixConnectPasscodeOperationRequest
    {
    }

    /// <summary>Reply message of the GetTorritixConnectPasscodeOperation operation.</summary>
    [MessageContract]
    public partial class GetTorritixConnectPasscodeOperationResponse
    {
    }

    /// <summary>Request message of the AssetOperation operation.</summary>
    [MessageContract]
    public partial class AssetOperationRequest
    {
    }

    /// <summary>Reply message of the AssetOperation operation.</summary>
    [MessageContract]
    public partial class AssetOperationResponse
    {
    }
}
