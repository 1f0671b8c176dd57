// Stand-in for Prism's event aggregator, written from its callers.
namespace Prism.Events
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The base of every event that the aggregator holds.
    /// </summary>
    public abstract class EventBase
    {
    }

    /// <summary>
    /// An event with a payload: subscribers are called on the publisher's thread, in the order
    /// they subscribed.
    /// </summary>
    public class PubSubEvent<TPayload> : EventBase
    {
        private readonly List<Action<TPayload>> _subscribers = new List<Action<TPayload>>();

        /// <summary>
        /// Adds <paramref name="action"/> to the subscribers.
        /// </summary>
        public void Subscribe(Action<TPayload> action)
        {
            lock (_subscribers)
            {
                _subscribers.Add(action);
            }
        }

        /// <summary>
        /// Calls every subscriber with <paramref name="payload"/>.
        /// </summary>
        public void Publish(TPayload payload)
        {
            Action<TPayload>[] subscribers;
            lock (_subscribers)
            {
                subscribers = _subscribers.ToArray();
            }
            foreach (var subscriber in subscribers)
                subscriber(payload);
        }
    }

    /// <summary>
    /// Hands out one instance of each event type.
    /// </summary>
    public interface IEventAggregator
    {
        /// <summary>
        /// Gives the one instance of <typeparamref name="TEvent"/>.
        /// </summary>
        TEvent GetEvent<TEvent>() where TEvent : EventBase, new();
    }

    /// <summary>
    /// Keeps one instance of each event type that is asked for.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

        /// <inheritdoc/>
        public TEvent GetEvent<TEvent>() where TEvent : EventBase, new()
        {
            lock (_events)
            {
                EventBase existing;
                if (!_events.TryGetValue(typeof(TEvent), out existing))
                {
                    existing = new TEvent();
                    _events[typeof(TEvent)] = existing;
                }
                return (TEvent)existing;
            }
        }
    }
}
