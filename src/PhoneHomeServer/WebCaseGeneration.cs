namespace Torritix.SupportAssist.Client.Plugin.AlertManagement.PhoneHomeServer {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ph.services.example/Server/", ConfigurationName="Torritix.SupportAssist.Client.Plugin.AlertManagement.PhoneHomeServer.WebCaseGeneration")]
    public interface WebCaseGeneration {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ph.services.example/Server/AlertOperation", ReplyAction="http://ph.services.example/Server/WebCaseGeneration/AlertOperationResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<AlertOperationResponse> AlertOperationAsync(AlertOperationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ph.services.example/Server/SupportOperation", ReplyAction="http://ph.services.example/Server/WebCaseGeneration/SupportOperationResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<SupportOperationResponse> SupportOperationAsync(SupportOperationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ph.services.example/Server/QueryCaseOperation", ReplyAction="http://ph.services.example/Server/WebCaseGeneration/QueryCaseOperationResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<QueryCaseOperationResponse> QueryCaseOperationAsync(QueryCaseOperationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ph.services.example/Server/DeviceOperation", ReplyAction="http://ph.services.example/Server/WebCaseGeneration/DeviceOperationResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<DeviceOperationResponse> DeviceOperationAsync(DeviceOperationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ph.services.example/Server/RegisterForCloudUI", ReplyAction="http://ph.services.example/Server/WebCaseGeneration/RegisterForCloudUIResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<RegisterForCloudUIResponse> RegisterForCloudUIAsync(RegisterForCloudUIRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ph.services.example/Server/DeRegisterOperation", ReplyAction="http://ph.services.example/Server/WebCaseGeneration/DeRegisterOperationResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<DeRegisterOperationResponse> DeRegisterOperationAsync(DeRegisterOperationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ph.services.example/Server/GetWarrantyInfoOperation", ReplyAction="http://ph.services.example/Server/WebCaseGeneration/GetWarrantyInfoOperationResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<GetWarrantyInfoOperationResponse> GetWarrantyInfoOperationAsync(GetWarrantyInfoOperationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ph.services.example/Server/GetRegistrationInfoOperation", ReplyAction="http://ph.services.example/Server/WebCaseGeneration/GetRegistrationInfoOperationResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<GetRegistrationInfoOperationResponse> GetRegistrationInfoOperationAsync(GetRegistrationInfoOperationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ph.services.example/Server/GetDiagRecommendationOperation", ReplyAction="http://ph.services.example/Server/WebCaseGeneration/GetDiagRecommendationOperationResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<GetDiagRecommendationOperationResponse> GetDiagRecommendationOperationAsync(GetDiagRecommendationOperationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ph.services.example/Server/GetRecommendationOperation", ReplyAction="http://ph.services.example/Server/WebCaseGeneration/GetRecommendationOperationResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<GetRecommendationOperationResponse> GetRecommendationOperationAsync(GetRecommendationOperationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ph.services.example/Server/GetSupportRecommendationOperation", ReplyAction="http://ph.services.example/Server/WebCaseGeneration/GetSupportRecommendationOperationResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<GetSupportRecommendationOperationResponse> GetSupportRecommendationOperationAsync(GetSupportRecommendationOperationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ph.services.example/Server/SetTorritixConnectPasscodeOperation", ReplyAction="http://ph.services.example/Server/WebCaseGeneration/SetTorritixConnectPasscodeOperationResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<SetTorritixConnectPasscodeOperationResponse> SetTorritixConnectPasscodeOperationAsync(SetTorritixConnectPasscodeOperationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ph.services.example/Server/GetTorritixConnectPasscodeOperation", ReplyAction="http://ph.services.example/Server/WebCaseGeneration/GetTorritixConnectPasscodeOperationResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<GetTorritixConnectPasscodeOperationResponse> GetTorritixConnectPasscodeOperationAsync(GetTorritixConnectPasscodeOperationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ph.services.example/Server/AssetOperation", ReplyAction="http://ph.services.example/Server/WebCaseGeneration/AssetOperationResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<AssetOperationResponse> AssetOperationAsync(AssetOperationRequest request);
    }
}
