// Stand-in for the agent maker's Logger library: writes level, type and message to the console (standard error).
namespace Torritix.SupportAssist.Client.Logger
{
    using System;

    /// <summary>A logger for one type.</summary>
    public interface ILogger
    {
        void Debug(string message);
        void Info(string message);
        void Warning(string message);
        void Error(string message);
    }

    /// <summary>Hands out loggers.</summary>
    public static class LogManager
    {
        /// <summary>Returns a logger that names the given type.</summary>
        public static ILogger GetLogger(Type type) => new ConsoleLogger(type.Name);

        private sealed class ConsoleLogger : ILogger
        {
            private readonly string _typeName;

            public ConsoleLogger(string typeName)
            {
                _typeName = typeName;
            }

            public void Debug(string message) => Write("DEBUG", message);
            public void Info(string message) => Write("INFO", message);
            public void Warning(string message) => Write("WARN", message);
            public void Error(string message) => Write("ERROR", message);

            private void Write(string level, string message) => Console.Error.WriteLine($"{level} [{_typeName}] {message}");
        }
    }
}
