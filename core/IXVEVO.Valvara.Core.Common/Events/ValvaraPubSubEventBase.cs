namespace IXVEVO.Valvara.Core.Common.Events
{
    using Prism.Events;

    /// <summary>
    /// A pub-sub event whose one instance, held by <see cref="Mediator.EventAggregator"/>, is
    /// <see cref="Instance"/>.
    /// </summary>
    public class ValvaraPubSubEventBase<TEvent, TPayload> : PubSubEvent<TPayload>
        where TEvent : PubSubEvent<TPayload>, new()
    {
        /// <summary>
        /// Gets the one instance of <typeparamref name="TEvent"/>.
        /// </summary>
        public static TEvent Instance => Mediator.EventAggregator.GetEvent<TEvent>();
    }
}
