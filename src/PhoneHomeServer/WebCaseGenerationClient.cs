namespace Torritix.SupportAssist.Client.Plugin.AlertManagement.PhoneHomeServer {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class WebCaseGenerationClient : System.ServiceModel.ClientBase<WebCaseGeneration>, WebCaseGeneration {
        public enum EndpointConfiguration {
            WebCaseGenerationPort
        }

        public WebCaseGenerationClient() : 
                base(WebCaseGenerationClient.GetDefaultBinding(), WebCaseGenerationClient.GetDefaultEndpointAddress()) {
            this.Endpoint.Name = WebCaseGenerationClient.EndpointConfiguration.WebCaseGenerationPort.ToString();
        }
        
        public WebCaseGenerationClient(WebCaseGenerationClient.EndpointConfiguration endpointConfiguration) : 
                base(WebCaseGenerationClient.GetBindingForEndpoint(endpointConfiguration), WebCaseGenerationClient.GetEndpointAddress(endpointConfiguration)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public WebCaseGenerationClient(WebCaseGenerationClient.EndpointConfiguration endpointConfiguration, string remoteAddress) : 
                base(WebCaseGenerationClient.GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public WebCaseGenerationClient(WebCaseGenerationClient.EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(WebCaseGenerationClient.GetBindingForEndpoint(endpointConfiguration), remoteAddress) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public WebCaseGenerationClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Threading.Tasks.Task<AlertOperationResponse> AlertOperationAsync(AlertOperationRequest request) {
            return base.Channel.AlertOperationAsync(request);
        }
        
        public System.Threading.Tasks.Task<SupportOperationResponse> SupportOperationAsync(SupportOperationRequest request) {
            return base.Channel.SupportOperationAsync(request);
        }
        
        public System.Threading.Tasks.Task<QueryCaseOperationResponse> QueryCaseOperationAsync(QueryCaseOperationRequest request) {
            return base.Channel.QueryCaseOperationAsync(request);
        }
        
        public System.Threading.Tasks.Task<DeviceOperationResponse> DeviceOperationAsync(DeviceOperationRequest request) {
            return base.Channel.DeviceOperationAsync(request);
        }
        
        public System.Threading.Tasks.Task<RegisterForCloudUIResponse> RegisterForCloudUIAsync(RegisterForCloudUIRequest request) {
            return base.Channel.RegisterForCloudUIAsync(request);
        }
        
        public System.Threading.Tasks.Task<DeRegisterOperationResponse> DeRegisterOperationAsync(DeRegisterOperationRequest request) {
            return base.Channel.DeRegisterOperationAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetWarrantyInfoOperationResponse> GetWarrantyInfoOperationAsync(GetWarrantyInfoOperationRequest request) {
            return base.Channel.GetWarrantyInfoOperationAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetRegistrationInfoOperationResponse> GetRegistrationInfoOperationAsync(GetRegistrationInfoOperationRequest request) {
            return base.Channel.GetRegistrationInfoOperationAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetDiagRecommendationOperationResponse> GetDiagRecommendationOperationAsync(GetDiagRecommendationOperationRequest request) {
            return base.Channel.GetDiagRecommendationOperationAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetRecommendationOperationResponse> GetRecommendationOperationAsync(GetRecommendationOperationRequest request) {
            return base.Channel.GetRecommendationOperationAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetSupportRecommendationOperationResponse> GetSupportRecommendationOperationAsync(GetSupportRecommendationOperationRequest request) {
            return base.Channel.GetSupportRecommendationOperationAsync(request);
        }
        
        public System.Threading.Tasks.Task<SetTorritixConnectPasscodeOperationResponse> SetTorritixConnectPasscodeOperationAsync(SetTorritixConnectPasscodeOperationRequest request) {
            return base.Channel.SetTorritixConnectPasscodeOperationAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetTorritixConnectPasscodeOperationResponse> GetTorritixConnectPasscodeOperationAsync(GetTorritixConnectPasscodeOperationRequest request) {
            return base.Channel.GetTorritixConnectPasscodeOperationAsync(request);
        }
        
        public System.Threading.Tasks.Task<AssetOperationResponse> AssetOperationAsync(AssetOperationRequest request) {
            return base.Channel.AssetOperationAsync(request);
        }
        
        public virtual System.Threading.Tasks.Task OpenAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndOpen));
        }
        
        public virtual System.Threading.Tasks.Task CloseAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginClose(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndClose));
        }
        
        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.WebCaseGenerationPort)) {
                System.ServiceModel.BasicHttpBinding result = new System.ServiceModel.BasicHttpBinding();
                result.MaxBufferSize = int.MaxValue;
                result.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
                result.MaxReceivedMessageSize = 2147483647;
                result.AllowCookies = true;
                result.Security.Mode = System.ServiceModel.BasicHttpSecurityMode.Transport;
                return result;
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.WebCaseGenerationPort)) {
                return new System.ServiceModel.EndpointAddress("https://phome.example/webcase/WebCase/1_0");
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.Channels.Binding GetDefaultBinding() {
            return WebCaseGenerationClient.GetBindingForEndpoint(EndpointConfiguration.WebCaseGenerationPort);
        }
        
        private static System.ServiceModel.EndpointAddress GetDefaultEndpointAddress() {
            return WebCaseGenerationClient.GetEndpointAddress(EndpointConfiguration.WebCaseGenerationPort);
        }
    }
}
