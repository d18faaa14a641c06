// Stand-in for the VALRELIO platform logging (VALRELIO.Runtime.Common.Logging), which no registry serves.
// Writes to System.Diagnostics.Trace, from the level named by the app setting "VALRELIO.LogLevel" (default Info) up.
using System;
using System.Configuration;
using System.Diagnostics;
using System.Threading;

namespace VALRELIO.Runtime.Common.Logging
{
    public static class VALRELIOLogManager
    {
        public static IGTPLog GetLogger<T>()
        {
            return GetLogger(typeof(T));
        }

        public static IGTPLog GetLogger(Type type)
        {
            return new TraceLog(type.FullName);
        }

        private sealed class TraceLog : IGTPLog
        {
            private static long lastOperationId;
            private static readonly LogLevel minLevel = ReadMinLevel();
            private readonly string name;

            public TraceLog(string name)
            {
                this.name = name;
            }

            private static LogLevel ReadMinLevel()
            {
                LogLevel level;
                return Enum.TryParse(ConfigurationManager.AppSettings["VALRELIO.LogLevel"], true, out level) ? level : LogLevel.Info;
            }

            public long BeginWriteTraceLog(LogLevel level, string message)
            {
                long id = Interlocked.Increment(ref lastOperationId);
                this.WriteTraceLog(level, "[" + id + "] " + message);
                return id;
            }

            public void EndWriteTraceLog(long operationId, LogLevel level, string message)
            {
                this.WriteTraceLog(level, "[" + operationId + "] " + message);
            }

            public void WriteTraceLog(LogLevel level, string message)
            {
                if (level >= minLevel)
                {
                    Trace.WriteLine(level + " " + this.name + ": " + message);
                }
            }

            public void WriteExceptionLog(Exception exception)
            {
                this.WriteExceptionLog(exception, null);
            }

            public void WriteExceptionLog(Exception exception, string message)
            {
                this.WriteTraceLog(LogLevel.Error, (message == null ? "" : message + ": ") + exception);
            }
        }
    }
}
