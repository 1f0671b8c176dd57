// Stand-in for the program's analytics services: writes what it is given to the trace log.
namespace IXVEVO.Valvara.Core.Analytics
{
    using System.Diagnostics;

    /// <summary>
    /// Custom dimensions of the analytics.
    /// </summary>
    public enum CustomDimension
    {
        /// <summary>The setting that a page shows.</summary>
        AshSetting,
    }

    /// <summary>
    /// The program's usage analytics.
    /// </summary>
    public static class Analytics
    {
        /// <summary>
        /// Records that the module of <paramref name="feature"/> has loaded.
        /// </summary>
        public static void AddToLoadedModules(string feature)
        {
            Trace.TraceInformation($"Analytics: module loaded {feature}");
        }

        /// <summary>
        /// Sets a custom dimension for the hits of <paramref name="id"/>.
        /// </summary>
        public static void SetCustomDimension(string id, CustomDimension dimension, string value, bool isSession)
        {
            Trace.TraceInformation($"Analytics [{id}]: {dimension}={value} (session {isSession})");
        }

        /// <summary>
        /// Records a page view.
        /// </summary>
        public static void TrackView(string id, string page)
        {
            Trace.TraceInformation($"Analytics [{id}]: view {page}");
        }

        /// <summary>
        /// Records an event.
        /// </summary>
        public static void TrackEvent(string id, string category, string action, string label, long value)
        {
            Trace.TraceInformation($"Analytics [{id}]: {category}/{action}/{label}={value}");
        }
    }

    /// <summary>
    /// The program's activity log service.
    /// </summary>
    public class VSAppCenterLogger
    {
        /// <summary>
        /// Gets the one instance.
        /// </summary>
        public static VSAppCenterLogger Instance { get; } = new VSAppCenterLogger();

        /// <summary>
        /// Records an activity event.
        /// </summary>
        public void SendEvent(string eventTypeString, string Source)
        {
            Trace.TraceInformation($"Activity: {eventTypeString}: {Source}");
        }
    }
}
