namespace Torritix.SupportAssist.Client.Plugin.AlertManagement.PhoneHomeServer
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.ServiceModel;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    #region sdk-generated-code
    /// <remarks/>
    [GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace = "http://ph.services.example/Server/")]
    public partial class SourceHeaderType
    {
        
        private string clientIdField;
        
        private string clientTypeField;
        
        private string clientHostNameField;
        
        private string clientIPAddressField;
        
        private PropertyType[] propertiesField;
        
        private string gUIdField;
        
        private string clientVersionField;
        
        private string requestIdField;
        
        private string subClientTypeField;
        
        /// <remarks/>
        [XmlElementAttribute(Order=0, Form=XmlSchemaForm.Unqualified)]
        public string ClientId
        {
            get
            {
                return this.clientIdField;
            }
            set
            {
                this.clientIdField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=1, Form=XmlSchemaForm.Unqualified)]
        public string ClientType
        {
            get
            {
                return this.clientTypeField;
            }
            set
            {
                this.clientTypeField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=2, Form=XmlSchemaForm.Unqualified)]
        public string ClientHostName
        {
            get
            {
                return this.clientHostNameField;
            }
            set
            {
                this.clientHostNameField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=3, Form=XmlSchemaForm.Unqualified)]
        public string ClientIPAddress
        {
            get
            {
                return this.clientIPAddressField;
            }
            set
            {
                this.clientIPAddressField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute("Properties", Order=4, Form=XmlSchemaForm.Unqualified, IsNullable=true)]
        public PropertyType[] Properties
        {
            get
            {
                return this.propertiesField;
            }
            set
            {
                this.propertiesField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=5, Form=XmlSchemaForm.Unqualified)]
        public string GuId
        {
            get
            {
                return this.gUIdField;
            }
            set
            {
                this.gUIdField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=6, Form=XmlSchemaForm.Unqualified)]
        public string ClientVersion
        {
            get
            {
                return this.clientVersionField;
            }
            set
            {
                this.clientVersionField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=7, Form=XmlSchemaForm.Unqualified)]
        public string RequestId
        {
            get
            {
                return this.requestIdField;
            }
            set
            {
                this.requestIdField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=8, Form=XmlSchemaForm.Unqualified)]
        public string SubClientType
        {
            get
            {
                return this.subClientTypeField;
            }
            set
            {
                this.subClientTypeField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://ph.services.example/Server/")]
    public partial class PropertyType
    {
        
        private string nameField;
        
        private string valueField;
        
        /// <remarks/>
        [XmlElementAttribute(Order=0, Form=XmlSchemaForm.Unqualified)]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=1, Form=XmlSchemaForm.Unqualified)]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://ph.services.example/Server/")]
    public partial class AssetResponseDataType
    {
        
        private string gUIDField;
        
        private string statusCodeField;
        
        private string statusMessageField;
        
        /// <remarks/>
        [XmlElementAttribute(Order=0, Form=XmlSchemaForm.Unqualified)]
        public string GUID
        {
            get
            {
                return this.gUIDField;
            }
            set
            {
                this.gUIDField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=1, Form=XmlSchemaForm.Unqualified)]
        public string StatusCode
        {
            get
            {
                return this.statusCodeField;
            }
            set
            {
                this.statusCodeField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=2, Form=XmlSchemaForm.Unqualified)]
        public string StatusMessage
        {
            get
            {
                return this.statusMessageField;
            }
            set
            {
                this.statusMessageField = value;
            }
        }
    }
    #endregion
}
