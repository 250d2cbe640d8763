// Stand-in for the agent maker's DomainModel library: the enums the AlertManagement plug-in uses.
namespace Torritix.SupportAssist.Client.DomainModel
{
    /// <summary>Outcome of an alert step.</summary>
    public enum EAlertStatus
    {
        Success,
        Failure,
        Go,
        GetRecommendationStatusSuccess,
        AlertRecommendataionIsNotAvailable,
        ShowPurchaseOption,
        AnonymousRegistration,
        AccessTokenIsInvalid,
        CustomerContactInformationNotAvailable,
        CaseCreationFailed,
        CaseCreated
    }

    /// <summary>What to do with recommended alerts.</summary>
    public enum ECaseRecommendationStatus
    {
        Unused,
        AutoCase,
        CustomerAction,
        ShowCaseCreationOption,
        AutoCaseCreation
    }

    /// <summary>Recommendation status sent by the server.</summary>
    public enum ERecommendationStatus
    {
        Undefined,
        Unavailable,
        Pass,
        Fail,
        COMPLETED,
        Recommended
    }

    /// <summary>Where an alert came from.</summary>
    public enum EEventSource
    {
        Undefined,
        DataDrivenVallidation,
        EnhancedPreBootSystemAssessment,
        PTAgent,
        InternalHardwareSchedule,
        InternalHardwareMonitoring,
        InternalSoftwareSchedule,
        Schedule,
        Monitor,
        System,
        LocalHardwareScan,
        HealthMonitor,
        HealthScanResult
    }

    /// <summary>Which scan raised an alert.</summary>
    public enum EScanSource
    {
        None,
        Schedule,
        ScheduledScan,
        HardwareHealthSchedule
    }

    /// <summary>Alert severity.</summary>
    public enum ESeverity
    {
        Informational,
        Recommended,
        Warning,
        Critical
    }

    /// <summary>Severity of the case an alert opens.</summary>
    public enum ECaseSeverity
    {
        Default,
        ProactiveSilent
    }

    /// <summary>How a policy resolves its alert.</summary>
    public enum EAlertResolutionType
    {
        Undefined,
        Case,
        Dispatch,
        Notification
    }

    /// <summary>Service types of a recommendation.</summary>
    public enum EAlertServiceType
    {
        Undefined,
        Dispatch,
        PartsOnly,
        PartsAndLabor,
        MailIn,
        CarryIn,
        CollectAndReturn,
        LaborOnly,
        ReturnToBase
    }

    /// <summary>What a recommendation replaces.</summary>
    public enum EReplacebleUnitType
    {
        Undefined,
        Part,
        Device
    }

    /// <summary>Support case status.</summary>
    public enum ECaseStatus
    {
        Open,
        Closed
    }

    /// <summary>Application settings held by the central data store.</summary>
    public enum EAppSetting
    {
        SASystemInMaintenanceMode,
        DDVLastProcessedTime,
        IsManualCaseGenerationTriggered,
        DiagReportLocation,
        PolicyVersion,
        ProductLanguage,
        EnableTorritixProUserFlag,
        PrivacySetting
    }

    /// <summary>Features switched by policy.</summary>
    public enum EFeatureName
    {
        ManualCaseCreation,
        PERMIT_DPU_ACCESS
    }

    /// <summary>Context a feature state is asked for.</summary>
    public enum ELaunchContext
    {
        None,
        TorritixSupportAssist
    }

    /// <summary>Notifications the agent can raise.</summary>
    public enum ENotificationName
    {
        HardwareFailure,
        ProactiveCollectionSilent,
        PushNotification,
        HighMemoryPagingTrigger,
        HeartbeatNotification
    }

    /// <summary>Installation kind of the agent.</summary>
    public enum EProjectType
    {
        AgentBasedProject,
        ConnectedProject,
        PcProject
    }

    /// <summary>Kinds of collection upload.</summary>
    public enum EUploadType
    {
        AlertCollection
    }

    /// <summary>Kind of customer contact.</summary>
    public enum EContactType
    {
        Other,
        TorritixUs
    }

    /// <summary>Server environments.</summary>
    public enum EEnvironmentType
    {
        Prod,
        UAT,
        SIT
    }

    /// <summary>Script and configuration files the policy manager validates.</summary>
    public enum EScriptFile
    {
        AELogConfigFile
    }

    /// <summary>Feature folders under the program data directory.</summary>
    public enum EFeaurePath
    {
        Main
    }

    /// <summary>Services the agent's plug-ins offer.</summary>
    public enum EServiceType
    {
        AlertManagement
    }

    /// <summary>Events the central data store raises.</summary>
    public enum ECentralDataStoreEvents
    {
        AlertManagementDataUpdated
    }

    /// <summary>Sub client types sent to the TechDirect services.</summary>
    public enum ClientSubType
    {
        Agent,
        SDD
    }

    /// <summary>What triggers a scheduled event.</summary>
    public enum PrimaryTriggerCondition
    {
        TimeIntervalBased,
        EventLogBased
    }
}
