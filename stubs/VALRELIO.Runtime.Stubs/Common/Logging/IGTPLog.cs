// Stand-in for the VALRELIO platform logging (VALRELIO.Runtime.Common.Logging), which no registry serves.
using System;

namespace VALRELIO.Runtime.Common.Logging
{
    public interface IGTPLog
    {
        long BeginWriteTraceLog(LogLevel level, string message);

        void EndWriteTraceLog(long operationId, LogLevel level, string message);

        void WriteTraceLog(LogLevel level, string message);

        void WriteExceptionLog(Exception exception);

        void WriteExceptionLog(Exception exception, string message);
    }
}
