using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace Torritix.SupportAssist.Client.Plugin.AlertManagement.Tests
{
    /// <summary>
    /// Host runs share the server stand-in's port, so their tests run one after the other.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class HostCollection
    {
        public const string Name = "host";
    }

    /// <summary>
    /// The example host as a child process, started on a copy of the shipped seed that a test may
    /// change; commands go to its standard input and its output lines come back.
    /// </summary>
    internal sealed class HostRun : IDisposable
    {
        public static readonly string RepoRoot = FindRepoRoot();
        private readonly string _folder = Directory.CreateTempSubdirectory("host-run").FullName;
        private readonly BlockingCollection<string> _lines = new BlockingCollection<string>();
        private readonly BlockingCollection<string> _log = new BlockingCollection<string>();
        private readonly Process _process;

        private HostRun(Action<JsonNode> changeSeed, string language)
        {
            // The host works on its own copy of the shipped program data folder.
            JsonNode seed = JsonNode.Parse(File.ReadAllText(Path.Combine(RepoRoot, "example", "seed.json")));
            seed["install"]["programDataDir"] = Path.Combine(RepoRoot, "example", "data");
            changeSeed?.Invoke(seed);
            string seedFile = WriteFile("seed.json", seed.ToJsonString());

            string configuration = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar)).Parent.Name;
            var start = new ProcessStartInfo("dotnet")
            {
                ArgumentList = { Path.Combine(RepoRoot, "example", "bin", configuration, "net10.0", "AlertManagement.Example.dll"), seedFile },
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                Environment = { ["LANG"] = language }
            };
            _process = Process.Start(start);
            _process.OutputDataReceived += (_, e) =>
            {
                if (e.Data != null)
                {
                    _lines.Add(e.Data);
                }
                else
                {
                    _lines.CompleteAdding();
                }
            };
            _process.ErrorDataReceived += (_, e) =>
            {
                if (e.Data != null)
                {
                    _log.Add(e.Data);
                }
            };
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
            StartLines = ReadUntil(line => line == "started" || line.StartsWith("start incomplete"), 90);
            DdvFolder = StartLines.First(line => line.StartsWith("ddv folder: ")).Substring("ddv folder: ".Length);
        }

        /// <summary>What the host printed until the plug-in had started.</summary>
        public List<string> StartLines { get; }

        public string DdvFolder { get; }

        /// <summary>Starts the host on the shipped seed as changed by the test, under the given LANG.</summary>
        public static HostRun Start(Action<JsonNode> changeSeed = null, string language = "en_US.UTF-8") => new HostRun(changeSeed, language);

        /// <summary>Runs a command and returns what it printed, up to its "done" line.</summary>
        public List<string> Send(string command)
        {
            _process.StandardInput.WriteLine(command);
            return ReadUntil(line => line == "done: " + command.Split(' ')[0]);
        }

        /// <summary>Moves a file of example/ddv, or the given text, into the DDV folder as a whole file.</summary>
        public void DropDdvFile(string name, string content = null)
        {
            string staged = content == null ? Path.Combine(RepoRoot, "example", "ddv", name) : WriteFile(name, content);
            string temporary = Path.Combine(_folder, "staged-" + name);
            File.Copy(staged, temporary, true);
            File.Move(temporary, Path.Combine(DdvFolder, name));
        }

        /// <summary>Writes a file to the run's folder and returns its path.</summary>
        public string WriteFile(string name, string content)
        {
            string path = Path.Combine(_folder, name);
            File.WriteAllText(path, content);
            return path;
        }

        /// <summary>Collects output lines, or log lines, until one matches; fails the test when none comes in time.</summary>
        public List<string> ReadUntil(Func<string, bool> isLast, int seconds = 30, bool fromLog = false)
        {
            var lines = new List<string>();
            var deadline = DateTime.UtcNow.AddSeconds(seconds);
            while ((fromLog ? _log : _lines).TryTake(out string line, Math.Max(0, (int)(deadline - DateTime.UtcNow).TotalMilliseconds)))
            {
                lines.Add(line);
                if (isLast(line))
                {
                    return lines;
                }
            }
            throw new TimeoutException("No awaited line in: " + string.Join(" | ", lines));
        }

        /// <summary>Quits the host and returns what it printed.</summary>
        public List<string> Quit()
        {
            _process.StandardInput.WriteLine("quit");
            return ReadUntil(line => line == "stopped" || line.StartsWith("stop incomplete"));
        }

        public void Dispose()
        {
            if (!_process.HasExited)
            {
                _process.StandardInput.Close();
                if (!_process.WaitForExit(15000))
                {
                    _process.Kill(true);
                }
            }
            _process.WaitForExit();
            _process.Dispose();
            Directory.Delete(_folder, true);
        }

        private static string FindRepoRoot()
        {
            var folder = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(folder.FullName, "AlertManagement.slnx")))
            {
                folder = folder.Parent;
            }
            return folder.FullName;
        }
    }
}
