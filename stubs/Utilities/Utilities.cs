// Stand-in for the agent maker's Utilities library: time, task, enum, validation, file and culture helpers.
namespace Torritix.SupportAssist.Client.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using Torritix.SupportAssist.Client.DomainModel;

    /// <summary>Extension helpers used across the agent.</summary>
    public static class UtilityExtensions
    {
        /// <summary>Unix time in seconds; a local or unspecified time is taken as local.</summary>
        public static long ToUnixTimeStamp(this DateTime dateTime)
        {
            DateTime utc = dateTime.Kind == DateTimeKind.Utc ? dateTime : dateTime.ToUniversalTime();
            return (long)Math.Floor((utc - DateTime.UnixEpoch).TotalSeconds);
        }

        /// <summary>Local time of a Unix time in seconds.</summary>
        public static DateTime ConvertToSystemDateTimeFromUnixTimeStamp(this long unixTimeStamp)
        {
            return DateTime.UnixEpoch.AddSeconds(unixTimeStamp).ToLocalTime();
        }

        /// <summary>Drops the fraction of a second.</summary>
        public static DateTime TrimMilliseconds(this DateTime dateTime)
        {
            return new DateTime(dateTime.Ticks - dateTime.Ticks % TimeSpan.TicksPerSecond, dateTime.Kind);
        }

        /// <summary>Waits for a task and returns its result.</summary>
        public static T GetAsyncResult<T>(this Task<T> task)
        {
            return task.ConfigureAwait(false).GetAwaiter().GetResult();
        }

        /// <summary>Parses "true" or "false", ignoring case; anything else gives the default.</summary>
        public static bool GetBoolValueFromString(this string value, bool defaultValue)
        {
            return bool.TryParse(value?.Trim(), out bool result) ? result : defaultValue;
        }

        /// <summary>Copies the public properties of the source onto a target of the same type.</summary>
        public static void CopyTo<T>(this T source, T target)
        {
            foreach (var property in typeof(T).GetProperties().Where(p => p.CanRead && p.CanWrite))
            {
                property.SetValue(target, property.GetValue(source));
            }
        }

        /// <summary>The host name to send, or the "TOKEN" placeholder when identification is turned off.</summary>
        public static string GetHostNameByPii(this DeviceDetails deviceDetails, string hostName)
        {
            return string.Equals(deviceDetails?.IdentificationInformation, "FALSE", StringComparison.OrdinalIgnoreCase) ? "TOKEN" : hostName;
        }
    }

    /// <summary>Parses enum names.</summary>
    public static class EnumUtility<T> where T : struct, Enum
    {
        /// <summary>The member with the given name, ignoring case; the default member when unknown.</summary>
        public static T Parse(string value)
        {
            return Enum.TryParse(value?.Trim(), true, out T result) && Enum.IsDefined(result) ? result : default;
        }
    }

    /// <summary>Validation rules.</summary>
    public static class ValidationUtility
    {
        /// <summary>True when event source, event id and trap id of an alert match those of an answer, ignoring case.</summary>
        public static bool IsValidAlert(this string eventSource, string eventId, string trapId, string responseEventSource, string responseEventId, string responseTrapId)
        {
            return Same(eventSource, responseEventSource) && Same(eventId, responseEventId) && Same(trapId, responseTrapId);
        }

        /// <summary>True when the maintenance mode setting's value is "true".</summary>
        public static bool IsSystemInMaintenanceMode(string settingValue)
        {
            return settingValue.GetBoolValueFromString(false);
        }

        private static bool Same(string left, string right)
        {
            return string.Equals(left ?? string.Empty, right ?? string.Empty, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>Directory helpers.</summary>
    public static class DirectoryUtility
    {
        /// <summary>The files of a directory that match a pattern.</summary>
        public static IEnumerable<FileInfo> GetFileInfos(string directory, string searchPattern)
        {
            return new DirectoryInfo(directory).GetFiles(searchPattern);
        }
    }

    /// <summary>Feature folders of the installation.</summary>
    public static class FolderPath
    {
        /// <summary>The folder of a feature under the program data directory.</summary>
        public static string GetFolderPath(EFeaurePath featurePath, string programDataDir)
        {
            return Path.Combine(programDataDir, featurePath.ToString());
        }
    }

    /// <summary>Application wide constants.</summary>
    public static class ApplicationConstants
    {
        /// <summary>Cultures of each language; the first entry of a language is its default.</summary>
        public static readonly IReadOnlyList<LanguageDetails> DefaultCultureLookup = new[]
        {
            ("en", "US"), ("en", "GB"), ("en", "CA"), ("en", "AU"), ("en", "IN"), ("en", "IE"), ("en", "NZ"),
            ("fr", "FR"), ("fr", "CA"), ("fr", "BE"), ("fr", "CH"), ("de", "DE"), ("de", "AT"), ("de", "CH"),
            ("es", "ES"), ("es", "MX"), ("it", "IT"), ("pt", "PT"), ("pt", "BR"), ("nl", "NL"), ("nl", "BE"),
            ("sv", "SE"), ("da", "DK"), ("fi", "FI"), ("nb", "NO"), ("pl", "PL"), ("cs", "CZ"), ("sk", "SK"),
            ("hu", "HU"), ("ro", "RO"), ("el", "GR"), ("tr", "TR"), ("ru", "RU"), ("uk", "UA"), ("he", "IL"),
            ("ar", "SA"), ("ja", "JP"), ("ko", "KR"), ("zh", "CN"), ("zh", "TW"), ("zh", "HK")
        }.Select(pair => new LanguageDetails { Language = pair.Item1, Culture = pair.Item2 }).ToArray();
    }

    /// <summary>Launches the agent's service window.</summary>
    public class ServiceWindowLauncher : Contracts.IServiceWindowLauncher
    {
    }

    /// <summary>Native calls of the agent.</summary>
    public class DllImports : Contracts.IDllImports
    {
    }
}

namespace Torritix.SupportAssist.Client.Utilities.Contracts
{
    /// <summary>Launches the agent's service window; the plug-in only registers it.</summary>
    public interface IServiceWindowLauncher
    {
    }

    /// <summary>Native calls of the agent; the plug-in only registers them.</summary>
    public interface IDllImports
    {
    }
}
