namespace Torritix.SupportAssist.Client.Plugin.AlertManagement.DdvAlertProcessor;

using System;
using System.IO;
using System.Runtime.Versioning;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Torritix.SupportAssist.Client.AgentContracts;
using Torritix.SupportAssist.Client.DomainModel;
using Torritix.SupportAssist.Client.Logger;
using Torritix.SupportAssist.Client.ServiceRegistry;
using Torritix.SupportAssist.Client.Utilities;
using Torritix.SupportAssist.Client.XmlSchemaDefinition.Generated;

/// <summary>
/// Provides APIs to process DDV files
/// </summary>
[SupportedOSPlatform("windows")]
public class DdvFileProcessor : IDdvFileProcessor, IDisposable
{
    #region Private Members
    private readonly IDdvDataTransformer _ddvDataTransformer;
    private readonly ILogger _logger = LogManager.GetLogger(typeof(DdvFileProcessor));

    /// <summary>
    /// Provides plug-in resolver support
    /// </summary>
    private readonly IPluginResolver _pluginResolver;
    private readonly IRecommendationProcessor _recommendationProcessor;
    private readonly ICaseProcessor _caseProcessor;
    private const string SearchPattern = "*Alerts*.xml";
    private FileSystemWatcher _fileSystemWatcher;
    #endregion
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="DdvFileProcessor" /> class.
    /// </summary>
    /// <param name="pluginResolver">Instance of <see cref="IPluginResolver"/>.</param>
    /// <param name="recommendationProcessor">Instance of <see cref="IRecommendationProcessor"/>.</param>
    /// <param name="caseProcessor">Instance of <see cref="ICaseProcessor"/>.</param>
    /// <param name="ddvDataTransformer">Instance of <see cref="IDdvDataTransformer"/>.</param>
    public DdvFileProcessor(IPluginResolver pluginResolver, IRecommendationProcessor recommendationProcessor, ICaseProcessor caseProcessor, IDdvDataTransformer ddvDataTransformer)
    {
        _recommendationProcessor = recommendationProcessor;
        _caseProcessor = caseProcessor;
        _pluginResolver = pluginResolver;
        _ddvDataTransformer = ddvDataTransformer;
    }

    #endregion

    #region Properties

    private INotificationManager NotificationManager
    {
        get
        {
            return _pluginResolver.GetInternalPlugin(AlertManagement.Agent,
                typeof(INotificationManager)) as INotificationManager;
        }
    }

    public ICentralDataStore CentralDataStore
    {
        get
        {
            return _pluginResolver.GetInternalPlugin(AlertManagement.Agent, typeof(ICentralDataStore)) as ICentralDataStore;
        }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// This method is used to start the event monitor logic.
    /// </summary>
    /// <param name="ddvDataDirectory">DDV Data Directory path.</param>
    public void Start(string ddvDataDirectory)
    {
        _logger.Debug($"DDV Data Directory is {ddvDataDirectory}");
        // The filter matches only names containing "Alerts" with the .xml extension, the same
        // pattern used for the start-up scan.
        _fileSystemWatcher = new FileSystemWatcher(ddvDataDirectory, SearchPattern);
        // Removing the handler before adding it keeps it from being attached twice to this
        // instance.
        _fileSystemWatcher.Created -= new FileSystemEventHandler(DDVFileCreated);
        _fileSystemWatcher.Created += new FileSystemEventHandler(DDVFileCreated);
        _fileSystemWatcher.EnableRaisingEvents = true;
        GC.KeepAlive(_fileSystemWatcher);
        // The watcher is enabled before the backlog scan, so a file created during the scan can be
        // handled by both the event and the scan.
        ProcessExistingDdvFiles(ddvDataDirectory);
    }

    /// <summary>
    /// This method is used to Stop the event monitor logic.
    /// </summary>
    public void Stop()
    {
        _logger.Debug("File watcher stoped");
        if (_fileSystemWatcher != null)
        {
            _fileSystemWatcher.EnableRaisingEvents = false;
            _fileSystemWatcher.Created -= new FileSystemEventHandler(DDVFileCreated);
        }
        Dispose();
    }

    /// <summary>
    /// Gets the collection of recent DDV alert file(s).
    /// </summary>
    /// <param name="ddvLastTimeStamp">The DDV last modified time stamp.</param>
    /// <param name="ddvDataDirectory"> DDV Data Directory path.</param>
    /// <returns> The queue of file path alert with ddv last alert time.</returns>
    public Queue<string> GetFilesFromTimeStamp(DateTime ddvLastTimeStamp, string ddvDataDirectory)
    {
        try
        {
            Queue<string> ddvAlerts = new Queue<string>();
            var files = DirectoryUtility.GetFileInfos(ddvDataDirectory, SearchPattern);
            // Creation times are compared with milliseconds trimmed, and only strictly newer files
            // are taken, oldest first. A file created in the same second as the stored stamp is
            // skipped.
            var fileList = files.Where(f => f.CreationTime.TrimMilliseconds().
                               CompareTo(ddvLastTimeStamp.TrimMilliseconds()) > 0)
                                         .OrderBy(f => f.CreationTime);

            foreach (var file in fileList)
            {
                ddvAlerts.Enqueue(file.FullName);
            }

            return ddvAlerts;
        }
        catch (Exception ex)
        {
            // On failure the error is logged and an empty queue is returned, so start-up goes on
            // without processing any backlog.
            _logger.Error("Error occurred while reading file list from DDV Archive Path - " + ex.Message);
            return new Queue<string>();
        }
    }

    /// <summary>
    /// Processes the DDV alert file.
    /// </summary>
    /// <param name="filePath">The file path of the DDV alert file.</param>
    public void ProcessDdvAlertFile(string filePath)
    {
        _logger.Info($"> Processing the DDV Alert file - {filePath} ");
        if(string.IsNullOrEmpty(filePath))
        {
            _logger.Error("< DDV Alert File path is null or empty, hence not processing the file");
            return;
        }
        // The maintenance check comes before the processed-time update, so files skipped here are
        // still newer than the stored stamp and get picked up by the next start-up scan.
        if(ValidationUtility.IsSystemInMaintenanceMode(CentralDataStore.GetAppSettingsValueAsync(EAppSetting.SASystemInMaintenanceMode).ConfigureAwait(false).GetAwaiter().GetResult()))
        {
            _logger.Warning("< SupportAssist is in Maintenance Mode, hence not processing DDV alerts now");
            return;
        }
        try
        {
            var file = new FileInfo(filePath);
            // New files may still be in the middle of being written. This waits until an exclusive
            // open succeeds.
            if (!IsFileAccessible(filePath))
            {
                _logger.Info("< The DDV alert file ("+file.Name+") is not accessible.");
                return;
            }
            _logger.Info($"DDV File ({file.Name}) is fully copied.");
            IEnumerable<AlertDetails> alerts = _ddvDataTransformer.GetAlerts(filePath);
            // The transformer's sequence is lazy, so Count() parses the alert objects here, and
            // later enumerations rebuild them.
            _logger.Info($"ProcessDdvAlertFile - Incoming Alerts Count: {alerts.Count()}");
            // The processed time is saved only once the file is read and parsed, so a file that is
            // locked or fails to parse stays newer than the stamp for the next start-up scan.
            CentralDataStore.SaveAppSettingValueAsync(EAppSetting.DDVLastProcessedTime, DateTime.Now.ToString()).ConfigureAwait(false).GetAwaiter().GetResult();

            // The policy filter may replace the alerts sequence through the ref parameter.
            var policyFilterstatus = _recommendationProcessor.ApplyPolicyToFilterAlerts(ref alerts);

            if (!alerts.Any() || policyFilterstatus != EAlertStatus.Success)
            {
                _logger.Info($"< ProcessDdvAlertFile: policy file status[{policyFilterstatus}] or no alerts are present after ApplyPolicyToFilterAlerts: {file.Name}.");
                return; //exit since the file has faults which should be filtered out by policy file.
            }

            _logger.Info($"ProcessDdvAlertFile - After applying policies - alert count: {alerts.Count()}");

            // set ddvFilePath for future use
            alerts = alerts.Select(a =>
            {
                a.DiagFilePath = filePath;
                return a;
            });

            // check for recommendations and save recommendation.
            var result = _recommendationProcessor.GetRecommendation(alerts);

            if (result == EAlertStatus.GetRecommendationStatusSuccess)
            {
                // Process the alerts to process the notifications and create case
                var recommendationStatus = _recommendationProcessor.ProcessAlertsBasedOnRecommendation();
                ProcessRecommendationsReceivedForAlerts(recommendationStatus);
            }
            /* If Device is out of warranty, don't create the case. Show the new option to
            buy warranty & to view details the suspected faults and process the hardware failure notification.
            */
            else if (result == EAlertStatus.ShowPurchaseOption)
            {
                _logger.Debug("Push HardwareFailureNotification for ShowPurchaseOption of DDV Alert.");
                NotificationManager.ProcessNotificationAsync(ENotificationName.HardwareFailure).ConfigureAwait(false).GetAwaiter().GetResult();
            }
        }
        catch (Exception ex)
        {
            _logger.Error("Exception occurred, unable to process DDV Alert file " + filePath + " - error message: " + ex.Message);
        }
        _logger.Info($"< Processed the DDV Alert file - {filePath} ");
    }

    /// <summary>
    /// Processes the recommendation received for ddv alerts.
    /// </summary>
    /// <param name="status">The status of case recommendation process.</param>
    public void ProcessRecommendationsReceivedForAlerts(ECaseRecommendationStatus status)
    {
        // For AutoCase without a case ID, nothing is notified. Other statuses are ignored.
        if (status == ECaseRecommendationStatus.AutoCase)
        {
            var caseDetails = _caseProcessor.CreateCase();
            string caseId = caseDetails.FirstOrDefault()?.CaseId;
            if (caseDetails.Any() && !string.IsNullOrWhiteSpace(caseId))
            {
                NotificationManager.ProcessNotificationAsync(ENotificationName.ProactiveCollectionSilent, caseId).ConfigureAwait(false).GetAwaiter().GetResult();
                return;
            }
        }
        else if (status == ECaseRecommendationStatus.CustomerAction)
        {
            _logger.Info($"Show case creation option to user.");
            NotificationManager.ProcessNotificationAsync(ENotificationName.HardwareFailure).ConfigureAwait(false).GetAwaiter().GetResult();
        }
    }

    #endregion
    #region Private Methods
    /// <summary>
    /// Perform Action on DDV file create event.
    /// The case is generated for alerts from DDV file.
    /// </summary>
    /// <param name="sender">sender of the Event.</param>
    /// <param name="e">file event arguments.</param>
    private void DDVFileCreated(object sender, FileSystemEventArgs e)
    {
        string filename = e.Name;
        // Repeat Created events for the same file name are suppressed. The check and the update
        // are not synchronized between concurrent events.
        if (!filename.Equals(AlertManagement.DdvLastProcessedFile))
        {
            _logger.Info($"New alert file is added in DDV Archive folder : {e.FullPath}, Last: {AlertManagement.DdvLastProcessedFile}, New: {filename} ");
            AlertManagement.DdvLastProcessedFile = filename;
            ProcessDdvAlertFile(e.FullPath);
        }

    }
    /// <summary>
    /// Processes the DDV alert files created after the DDV last processed time stamp.
    /// </summary>
    private void ProcessExistingDdvFiles(string ddvDataDirectory)
    {
        DateTime ddvLastTimeStamp = GetDdvLastTimeStamp();
        _logger.Info($"Last DDV Time stamp is {ddvLastTimeStamp}");
        Queue<string> ddvAlerts = GetFilesFromTimeStamp(ddvLastTimeStamp, ddvDataDirectory);

        if (ddvAlerts is { Count: > 0 })
        {
            _logger.Info("DDV Alert Files are available to process");
            foreach (var alert in ddvAlerts)
            {
                // Processes the alerts received from DDV file.
                ProcessDdvAlertFile(alert);
            }
        }
    }
    private DateTime GetDdvLastTimeStamp()
    {

        var timeStamp = CentralDataStore.GetAppSettingsValueAsync(EAppSetting.DDVLastProcessedTime).ConfigureAwait(false).GetAwaiter().GetResult();
        if (string.IsNullOrEmpty(timeStamp))
        {
            // Without a stored time, MaxValue makes the start-up scan match no files. Existing
            // files are therefore processed only after a time has been recorded.
            return DateTime.MaxValue;
        }

        return DateTime.Parse(timeStamp) != DateTime.MinValue ? DateTime.Parse(timeStamp) : DateTime.MaxValue;
    }
    private static bool CheckIfFileCanBeOpened(string filePath)
    {
        try
        {
            if (File.Exists(filePath))
            {
                // Opening with ReadWrite and FileShare.None succeeds only if no other handle is
                // open. A missing or locked file returns false.
                using (File.Open(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) return true;
            }

            return false;
        }
        catch (Exception)
        {
            return false;
        }
    }

    private bool IsFileAccessible(string filePath)
    {
        _logger.Debug("Checking if DDV File is Fully generated Before Proceeding - " +  filePath);
        // Up to 10 attempts with 1 second between them, about 9 seconds in all.
        int retryCounter = 1;
        bool fileAccessible = false;
        do
        {
            if (retryCounter > 1)
            {
                Thread.Sleep(1000);
            }

            _logger.Info("Check if DDV File can be opened.. Attempt :" + retryCounter);
            fileAccessible = CheckIfFileCanBeOpened(filePath);
            // The counter is checked after a failed open attempt, so a success on the last try
            // still counts.
            if (!fileAccessible && retryCounter++ > 9)
            {
                _logger.Warning("DDV File  Cannot Be opened " + filePath + "... Cannot process alerts now");
                return false;
            }
        } while (!fileAccessible);
        return fileAccessible;
    }
    #endregion
    #region IDispose Implementation

    /// <summary>
    /// Dispose unmanaged and managaed resources.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            _logger.Debug("DdvFileWatcher - Dispose");
            if (_fileSystemWatcher != null)
            {
                _fileSystemWatcher.Dispose();
                _fileSystemWatcher = null;
            }
        }
    }

    /// <summary>
    /// Perform tasks defined by application for freeing, releasing or for resetting of unmanaged resources.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion IDispose Implementation
}
