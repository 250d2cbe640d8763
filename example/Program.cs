// The host's part: starts the server and agent stand-ins, loads the AlertManagement plug-in as the agent
// does, and runs one command a line from standard input.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using Torritix.SupportAssist.Client.DomainModel;
using Torritix.SupportAssist.Client.Plugin.AlertManagement;
using Torritix.SupportAssist.Client.SecurityHelper;
using Torritix.SupportAssist.Client.StandIns;
using Torritix.SupportAssist.Client.Utilities.KeyCodeConverters;

if (args.Length != 1)
{
    Console.Error.WriteLine("usage: dotnet run --project example -- <seed.json>");
    return 2;
}

var output = new object();
void Print(string line)
{
    lock (output)
    {
        Console.Out.WriteLine(line);
    }
}

var seed = HostSeed.Load(args[0]);
// The plug-in works on a copy of the seed's program data folder, so each run starts from the seed's files.
string seedDataDir = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(args[0])), seed.Install.ProgramDataDir ?? string.Empty);
// A new folder for each run, under the system temp folder with the prefix alertmanagement-; with
// ProgramDataDir null, the whole folder holding the seed file is what gets copied.
string workDir = Directory.CreateTempSubdirectory("alertmanagement-").FullName;
foreach (string file in Directory.GetFiles(seedDataDir, "*", SearchOption.AllDirectories))
{
    string copy = Path.Combine(workDir, Path.GetRelativePath(seedDataDir, file));
    // File.Copy does not create folders, so each file's subfolder is made first, keeping the
    // seed's layout under the working folder.
    Directory.CreateDirectory(Path.GetDirectoryName(copy));
    File.Copy(file, copy);
}
seed.Install.ProgramDataDir = workDir;
seed.Install.ProgramDataDDVDir = Path.Combine(workDir, seed.Install.ProgramDataDDVDir ?? "DDV");
Directory.CreateDirectory(seed.Install.ProgramDataDDVDir);

// The server stand-in listens on the port that the plug-in's endPoints.json names.
using var endPoints = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "endPoints.json")));
// Only the port of the decrypted URL is used; a URL without a port gives the scheme's default, 80
// or 443.
string recommendationUrl = new EncryptionDecryption().DecryptString(endPoints.RootElement.GetProperty("RecommendationUrl").GetString(), TorritixServerAccessProvider.AccessProviderKey);
using var server = new SupportServerStandIn(new Uri(recommendationUrl).Port, seed.Server);
server.Start();

var agent = new AgentStandIn(seed, Print);
var plugin = new AlertManagement(agent);
Print($"ddv folder: {seed.Install.ProgramDataDDVDir}");
plugin.OnStartPlugin();
// Start counts as done once the agent lists a handler named after AlertManagementDataUpdated;
// after 60 seconds without it the run goes on anyway.
bool started = WaitUntil(() => agent.EventNames.Contains(ECentralDataStoreEvents.AlertManagementDataUpdated.ToString()), 60);
Print(started ? "started" : "start incomplete: see the log");

string line;
// ReadLine gives null at end of input, which ends the loop as quit does.
while ((line = Console.In.ReadLine()) != null)
{
    // Runs of spaces give no empty words, so a blank line is skipped.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    if (words[0] == "quit")
    {
        break;
    }
    // A failing command, including one missing a required word, only prints its message; done is
    // printed either way, so every command ends with exactly one done line.
    try
    {
        Run(words);
    }
    catch (Exception ex)
    {
        Print($"error: {ex.Message}");
    }
    Print($"done: {words[0]}");
}

plugin.OnStopPlugin();
// Stop is complete only when the agent has no event names and its scheduler no schedules left.
Print(WaitUntil(() => agent.EventNames.Count == 0 && agent.Scheduler.Schedules.Count == 0, 10) ? "stopped" : "stop incomplete: see the log");
Directory.Delete(workDir, true);
return 0;

void Run(string[] words)
{
    switch (words[0])
    {
        case "recommend":
            Print($"recommendation: {plugin.GetRecommendationAsync(ReadAlerts(words[1])).GetAwaiter().GetResult()}");
            break;
        case "process-recommendation":
            Print($"case recommendation: {plugin.ProcessRecommendationResultAsync().GetAwaiter().GetResult()}");
            break;
        case "create-case":
            // Onsite support is asked for only when the second word is exactly onsite; with no
            // second word ElementAtOrDefault gives null, so false.
            var cases = plugin.CreateCaseAsync(words.ElementAtOrDefault(1) == "onsite").GetAwaiter().GetResult();
            foreach (var created in cases)
            {
                // A returned case with no id is printed as refused, together with its error
                // description.
                Print(string.IsNullOrEmpty(created.CaseId) ? $"case refused: {created.ErrorDescription}" : $"case created: {created.CaseId}");
            }
            break;
        case "manual-case":
            // The description is every word after the issue type joined by single spaces, so extra
            // spaces collapse and a missing description becomes an empty string.
            string caseId = plugin.ManualCaseCreationAsync(words[1], string.Join(' ', words.Skip(2))).GetAwaiter().GetResult();
            Print($"manual case: {(string.IsNullOrEmpty(caseId) ? "none" : caseId)}");
            break;
        case "update-case-status":
            plugin.UpdateCaseStatusAsync().GetAwaiter().GetResult();
            break;
        case "process-enqueued":
            plugin.ProcessEnqueuedAlertsAsync().GetAwaiter().GetResult();
            break;
        case "open-cases":
            Print($"open cases: {plugin.IsOpenCasesExistsAsync().GetAwaiter().GetResult()}");
            break;
        case "fire":
            // The optional third word is an alerts file passed along with the event; no handler is
            // printed whenever RaiseEvent returns false.
            var tag = words.Length > 2 ? ReadAlerts(words[2]) : null;
            Print(agent.RaiseEvent(words[1], tag) ? $"fired: {words[1]}" : $"no handler: {words[1]}");
            break;
        case "store":
            PrintStore();
            break;
        case "info":
            PrintInfo();
            break;
        default:
            Print("commands: recommend <alerts.json> | process-recommendation | create-case [onsite] | manual-case <issueType> <description> | " +
                  "update-case-status | process-enqueued | open-cases | fire <event> [alerts.json] | store | info | quit");
            break;
    }
}

// Reads an alerts file with the seed's JSON options; a file holding only null gives null.
List<AlertDetails> ReadAlerts(string path) => JsonSerializer.Deserialize<List<AlertDetails>>(File.ReadAllText(path), HostSeed.JsonOptions);

void PrintStore()
{
    foreach (var alert in agent.CentralDataStore.GetAlertDetailsAsync().GetAwaiter().GetResult())
    {
        Print($"alert: batch={alert.BatchId} trap={alert.TrapId} event={alert.EventId} source={alert.EventSource} status={alert.AlertStatus} " +
              $"recommendation={alert.AlertRecommendations?.RecommendationStatus} enqueued={alert.IsEnqueued} case={alert.CaseId}");
    }
    foreach (var stored in agent.CentralDataStore.GetCaseDetailsAsync().GetAwaiter().GetResult())
    {
        Print($"case: {stored.CaseId} status={stored.Status} lastUpdatedOn={stored.LastUpdatedOn} title={stored.Title}");
    }
    Print($"last seven days cases: {string.Join(",", agent.CentralDataStore.LastSevenDaysCaseIds)}");
    // Every setting is listed; one the store does not hold prints with nothing after the equals
    // sign.
    foreach (EAppSetting setting in Enum.GetValues<EAppSetting>())
    {
        Print($"setting: {setting}={agent.CentralDataStore.GetAppSettingsValueAsync(setting).GetAwaiter().GetResult()}");
    }
}

void PrintInfo()
{
    var info = plugin.GetAgentPluginInfo();
    Print($"plugin: {info.PluginName} {info.PluginVersion} {info.PluginGuid} api {info.PluginApiVersion} - {info.PluginDescription}");
    Print($"service type: {plugin.GetServiceTypeAsync().GetAwaiter().GetResult()}");
    // Sorted by key so the listing comes in the same order every run; interval schedules show
    // their minutes, all others their event source and id.
    foreach (var schedule in agent.Scheduler.Schedules.OrderBy(schedule => schedule.Key))
    {
        Print(schedule.Value.PrimaryTriggerCondition == PrimaryTriggerCondition.TimeIntervalBased
            ? $"schedule: {schedule.Key} every {schedule.Value.TimeIntervalInMinutes} min"
            : $"schedule: {schedule.Key} on event {schedule.Value.EventSource} {schedule.Value.EventId}");
    }
    // ToList takes a copy of the names at this moment, and the loop walks that copy.
    agent.EventNames.ToList().ForEach(name => Print($"event handler: {name}"));
}

// Polls every 100 ms. The condition is tested before the clock, so one that already holds returns
// true at once, and false comes only after more than the given seconds have passed, for example
// just over 10 s when seconds is 10.
static bool WaitUntil(Func<bool> condition, int seconds)
{
    var watch = Stopwatch.StartNew();
    while (!condition())
    {
        if (watch.Elapsed.TotalSeconds > seconds)
        {
            return false;
        }
        Thread.Sleep(100);
    }
    return true;
}
