/*
 * Process-wide singleton that builds and caches one dependency-injection service provider for the
 * alert management plugin. It also lazily loads configuration from JSON files.
 * InitializeDependencies registers the shared services and asks the central data store for the
 * sub-client type. It then adds that type's implementations and builds the provider. If the store
 * can't be resolved, it returns null and starts over on the next access. GetServerUrl ensures a
 * provider exists, then decrypts a value from endPoints.json with a key from the key provider.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Linq;
using Torritix.SupportAssist.Client.SecurityHelper;
using Torritix.SupportAssist.Client.WebServiceInfrastructure;
using Torritix.SupportAssist.Client.Logger;
using ILogger = Torritix.SupportAssist.Client.Logger.ILogger;
using Torritix.SupportAssist.Client.Plugin.AlertManagement.SupportAssistTechDirectService;
using Torritix.SupportAssist.Client.AgentContracts;
using Torritix.SupportAssist.Client.DomainModel;
using Torritix.SupportAssist.Client.ServiceRegistry;
using System.Runtime.Versioning;
using Torritix.SupportAssist.Client.Plugin.AlertManagement.DdvAlertProcessor;
using Torritix.SupportAssist.Client.RestFramework;
using Torritix.SupportAssist.Client.SystemInformation.RDP;
using Torritix.SupportAssist.Client.Utilities;
using Torritix.SupportAssist.Client.Utilities.Contracts;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement;

[SupportedOSPlatform("windows")]
public class DependencyResolver
{
    #region Private

    /// <summary>
    /// singleton instance of DependencyResolver
    /// </summary>
    private static DependencyResolver _resolver = null;

    /// <summary>
    /// synchronization object for singleton instance
    /// </summary>
    private static readonly object _syncObject = new object();

    /// <summary>
    /// Handle to logger to log alert plugin logs.
    /// </summary>
    private static readonly ILogger logger = LogManager.GetLogger(typeof(DependencyResolver));

    /// <summary>
    /// internal service provider to initialize dependencies
    /// </summary>
    private IServiceProvider _serviceProvider = null;

    /// <summary>
    /// Cached configuration for endPoints.json, built on first request.
    /// </summary>
    private IConfigurationRoot _configuration;

    /// <summary>
    /// Cached configuration shared by every other file name, built from whichever such name is
    /// requested first.
    /// </summary>
    private IConfigurationRoot _applicationSettingsConfiguration;
    /// <summary>
    /// Used only inside InitializeDependencies to find the central data store. It is created on the
    /// first build and kept, so retries reuse it.
    /// </summary>
    private IPluginResolver _pluginResolver;

    /// <summary>
    /// Gets the URLs from the endpoint.json file based on the key
    /// </summary>
    /// <param name="serverName">a key pointing to particular URL from the file</param>
    /// <returns>url pointed by the given key</returns>
    public string GetServerUrl(string serverName)
    {
        //In case if it's called directly.
        if (_serviceProvider == null)
        {
            // Builds the provider on demand when this is called before InitializeDependencies; it
            // can stay null if the central data store fails to load, and then no URL is known.
            _serviceProvider = InitializeDependencies;
            if (_serviceProvider == null)
            {
                return string.Empty;
            }
        }
        // Both services come from the built provider. FirstOrDefault takes the first registration
        // of each.
        SecurityHelper.IEncryptionDecryption decryptionService = _serviceProvider.GetServices<SecurityHelper.IEncryptionDecryption>().FirstOrDefault();
        IEApiKeyProvider eApiKeyProvider = _serviceProvider.GetServices<IEApiKeyProvider>().FirstOrDefault();

        // Looks up serverName in endPoints.json and decrypts it with the access-provider key. A
        // null decryption result becomes an empty string.
        return decryptionService.DecryptString(GetConfig("endPoints.json")[serverName], eApiKeyProvider.GetAccessProviderKey(), null) ?? string.Empty;
    }

    /// <summary>
    /// Gets the configuration from the desired file.
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public IConfigurationRoot GetConfig(string fileName)
    {
        // string.Equals is ordinal and case-sensitive, so "EndPoints.json" would use the other
        // cache.
        if (fileName.Equals("endPoints.json"))
        {
            if (_configuration == null)
            {
                 // AddJsonFile is non-optional by default, so a missing file makes Build throw
                 // FileNotFoundException.
                 _configuration = new ConfigurationBuilder().AddJsonFile(fileName).Build();
            }
            return _configuration;
        }
        else
        {
            if (_applicationSettingsConfiguration == null)
            {
                // For example, GetConfig("a.json") followed by GetConfig("b.json") returns the
                // configuration loaded from a.json both times.
                _applicationSettingsConfiguration = new ConfigurationBuilder().AddJsonFile(fileName).Build();
            }
            return _applicationSettingsConfiguration; 
        }
    }
    #endregion Private

    #region Constructor

    /// <summary>
    /// Singletone class constructor, to initialize varaibles
    /// </summary>
    private DependencyResolver()
    {
    }

    #endregion Constructor

    #region Public

    /// <summary>
    /// Get DependencyResolver instance.
    /// </summary>
    /// <returns></returns>
    public static DependencyResolver GetInstance()
    {
        // The lock ensures concurrent first calls create exactly one instance. The same lock
        // object also guards the provider build.
        lock (_syncObject)
        {
            if (_resolver == null)
            {
                _resolver = new DependencyResolver();
            }
        }

        return _resolver;
    }

    /// <summary>
    /// Reading this property has side effects: the first successful read builds and stores the
    /// provider.
    /// </summary>
    public IServiceProvider InitializeDependencies
    {
        get
        {
            // Returns the cached provider without taking the lock, and checks again inside it, so
            // services are registered only once after a successful build.
            if (_serviceProvider != null)
            {
                return _serviceProvider;
            }
            var serviceCollection = new ServiceCollection();

            lock (_syncObject)
            {
                if (_serviceProvider != null)
                {
                    return _serviceProvider;
                }
                // Both values register as IConfigurationRoot. A single IConfigurationRoot
                // resolution gets endPoints.json, the last registration, while GetServices returns
                // both.
                serviceCollection.AddSingleton(GetConfig("applicationSettings.json"));
                serviceCollection.AddSingleton(GetConfig("endPoints.json"));
                if (_pluginResolver is null)
                {
                    _pluginResolver = new PluginResolver();
                }
                // The container constructs its own PluginResolver singleton instead of reusing
                // _pluginResolver.
                serviceCollection.AddSingleton<IPluginResolver, PluginResolver>();
                serviceCollection.AddSingleton<SecurityHelper.IEncryptionDecryption, SecurityHelper.EncryptionDecryption>();
                serviceCollection.AddSingleton<ICertificateUtility, CertificateUtility>();
                serviceCollection.AddSingleton<IAgentCertificateValidator, AgentCertificateValidator>();
                serviceCollection.AddSingleton<IDataAccess, DataAccess>();
                serviceCollection.AddRestClient();
                serviceCollection.AddSingleton<IEApiKeyProvider, EApiKeyProvider>();
                serviceCollection.AddSingleton<IAlertManagementKeyProvider, AlertManagementKeyProvider>();
                // The sub-client type must be known before registration finishes, so the store is
                // fetched straight from the resolver rather than through the container.
                var centralDataStore = _pluginResolver.GetInternalPlugin(AlertManagement.Agent, typeof(ICentralDataStore)) as ICentralDataStore;
                if (centralDataStore is null)
                {
                    logger.Error("Central Data Store plugin could not be loaded.");
                    // _serviceProvider stays null, so the next access builds a fresh service
                    // collection and tries again.
                    return null;
                }
                var subClientType = centralDataStore.GetSubClientTypeAsync().GetAsyncResult();
                logger.Info($"Resolving the dependencies of the SubClientType: {subClientType}");
                // AgentBasedProject gets only ServerApi as IApiHelper. ConnectedProject adds the
                // RDP, case-creation and recommendation services with TechDirectRestApi.
                // PcProject, or any other value, leaves IApiHelper unregistered.
                switch (subClientType)
                {
                    case EProjectType.AgentBasedProject:
                        serviceCollection.AddSingleton<IApiHelper, ServerApi>();
                        break;
                    case EProjectType.ConnectedProject:
                        serviceCollection.AddSingleton<IServiceWindowLauncher, ServiceWindowLauncher>();
                        serviceCollection.AddSingleton<IDllImports, DllImports>();
                        serviceCollection.AddSingleton<IRdpSessionUtility, RdpSessionUtility>();
                        serviceCollection.AddSingleton<IAlertUtility, AlertUtility>();
                        serviceCollection.AddSingleton<ICaseCreation, CaseCreationService>();
                        serviceCollection.AddSingleton<IRecommendation, RecommendationService>();
                        serviceCollection.AddSingleton<IApiHelper, TechDirectRestApi>();
                        break;
                    case EProjectType.PcProject:
                        break;
                }

                // These processors and helpers are registered for every sub-client type.
                serviceCollection.AddSingleton<IAlertProcessor, AlertProcessor>();
                serviceCollection.AddSingleton<ICaseProcessor, CaseProcessor>();
                serviceCollection.AddSingleton<IRecommendationProcessor, RecommendationProcessor>();
                serviceCollection.AddSingleton<IDdvDataTransformer, DdvDataTransformer>();
                serviceCollection.AddSingleton<IDdvFileProcessor, DdvFileProcessor>();
                serviceCollection.AddSingleton<IAesGcmEncryptionDecryption, AesGcmEncryptionDecryption>();

                // Built once inside the lock. Assigning it here lets the unlocked check at the top
                // return it on later reads.
                _serviceProvider = serviceCollection.BuildServiceProvider();
                return _serviceProvider;
            }

        }
    }

    #endregion Public
}
