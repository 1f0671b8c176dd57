namespace IXVEVO.Valvara.Core.Common
{
    using Prism.Events;

    /// <summary>
    /// Holds the program's one event aggregator.
    /// </summary>
    public static class Mediator
    {
        /// <summary>
        /// Gets the program's one event aggregator.
        /// </summary>
        public static IEventAggregator EventAggregator { get; } = new Prism.Events.EventAggregator();
    }
}
