namespace IXVEVO.Valvara.Core.Common.Extensions
{
    using System.Diagnostics;

    /// <summary>
    /// Writes to the trace log, naming the class that writes.
    /// </summary>
    public static class LogExtensions
    {
        /// <summary>
        /// Writes <paramref name="message"/> as information.
        /// </summary>
        public static void LogInfo(this object source, string message)
        {
            Trace.TraceInformation(source.GetType().Name + ":" + message);
        }

        /// <summary>
        /// Writes <paramref name="message"/> as an error.
        /// </summary>
        public static void LogError(this object source, string message)
        {
            Trace.TraceError(source.GetType().Name + ":" + message);
        }
    }
}
