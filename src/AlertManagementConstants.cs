namespace Torritix.SupportAssist.Client.Plugin.AlertManagement
{
    /// <summary>
    /// Defines the constants which are used in alert management
    /// </summary>
    public static class AlertManagementConstants
    {
        /// <summary>
        /// Client type
        /// </summary>
        public const string ClientType = "SAAGENT";

        /// <summary>
        /// Tpm parameters error
        /// </summary>
        public const int TpmParameterMissing = 3006;

        /// <summary>
        /// Tpm timestamp invalid error
        /// </summary>
        public const int TpmTimestampInvalid = 3007;

        /// <summary>
        /// Tpm signature validation error
        /// </summary>
        public const int TpmErrorWhileSignatureValidation = 3008;

        /// <summary>
        /// Tpm invalid request
        /// </summary>
        public const int TpmInvalidRequest = 3009;

        /// <summary>
        /// Tpm encryption failed
        /// </summary>
        public const int TpmEncryptionFailed = 3010;
    }
}
