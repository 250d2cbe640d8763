namespace Torritix.SupportAssist.Client.Plugin.AlertManagement.PhoneHomeServer {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ph.services.example/Server/")]
    public enum AgentSourceType {
        SAAGENT,
        SAWEB,
        OME,
        ESUPPORT_DIAGNOSTIC,
        COMMERCIAL,
        CONSUMER,
        SCOM,
        ENTERPRISE,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ph.services.example/Server/")]
    public enum AlertTypes {
        Scheduled,
        OnDemand,
        RealTime,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ph.services.example/Server/")]
    public enum CaseStatusType {
        CaseServiceUnavailable,
        CaseAccessException,
        NoCaseUpdated,
        NoCaseDiagnosticsOnly,
        CaseCreated,
        CaseAppended,
        CaseAppendedDispatchAddressUpdateFailed,
        CaseExists,
        NoCaseExists,
        CaseInvalidData,
        InProgress,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ph.services.example/Server/")]
    public enum CaseType {
        Dispatch,
        Create,
        Case,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ph.services.example/Server/")]
    public enum ConnectionStatus {
        UP,
        DOWN,
        UNKNOWN,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ph.services.example/Server/")]
    public enum PhomeCustomRecommendationStatusType {
        NO,
        DP,
        CA,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ph.services.example/Server/")]
    public enum RatingType {
        HighlyUnsatisfied,
        Unsatisfied,
        Ok,
        Satisfied,
        HighlySatisfied,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ph.services.example/Server/")]
    public enum RecommendationActionType {
        None,
        Dispatch,
        Case,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ph.services.example/Server/")]
    public enum RecommendationSubActionType {
        Auto,
        Manual,
        Case,
        SpecialCase,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ph.services.example/Server/")]
    public enum ReplacebleUnitType {
        CRU,
        FRU,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ph.services.example/Server/")]
    public enum ServiceType {
        [System.Xml.Serialization.XmlEnumAttribute("Parts Only")]
        PartsOnly,
        [System.Xml.Serialization.XmlEnumAttribute("Parts and Labor")]
        PartsandLabor,
        [System.Xml.Serialization.XmlEnumAttribute("Mail-In")]
        MailIn,
        [System.Xml.Serialization.XmlEnumAttribute("Carry-In")]
        CarryIn,
        [System.Xml.Serialization.XmlEnumAttribute("Collect and Return")]
        CollectandReturn,
        [System.Xml.Serialization.XmlEnumAttribute("Labor Only")]
        LaborOnly,
        Other,
        [System.Xml.Serialization.XmlEnumAttribute("Return To Base")]
        ReturnToBase,
        Depot,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ph.services.example/Server/")]
    public enum SubCaseType {
        Auto,
        Manual,
        Case,
        SpecialCase,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ph.services.example/Server/")]
    public enum WarrantyStatusType {
        UnknownWarranty,
        WarrantyAccessException,
        InvalidServiceTag,
        NoWarranty,
        ExpiredWarranty,
        DiagnosticWarranty,
        CaseWarranty,
    }
}
