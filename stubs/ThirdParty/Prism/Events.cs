// Stand-in for Prism 4 (Microsoft.Practices.Prism.Events): the event aggregator and its composite events.
// Subscriptions are kept as strong references and delivered on the publisher's thread. No WPF types.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Prism.Events
{
    /// <summary>
    /// Hands out one event instance per event type.
    /// </summary>
    public interface IEventAggregator
    {
        /// <summary>
        /// Gets the single instance of the event type <typeparamref name="TEventType"/>.
        /// </summary>
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    /// <summary>
    /// Keeps one instance per event type, created on first request.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        #region Fields

        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

        #endregion

        #region Methods

        /// <inheritdoc />
        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                EventBase existing;
                if (!_events.TryGetValue(typeof(TEventType), out existing))
                {
                    existing = new TEventType();
                    _events.Add(typeof(TEventType), existing);
                }

                return (TEventType)existing;
            }
        }

        #endregion
    }

    /// <summary>
    /// Base of all events the aggregator hands out.
    /// </summary>
    public abstract class EventBase
    {
    }

    /// <summary>
    /// An event with a payload of type <typeparamref name="TPayload"/>.
    /// </summary>
    public class CompositePresentationEvent<TPayload> : EventBase
    {
        #region Fields

        private readonly List<Action<TPayload>> _subscribers = new List<Action<TPayload>>();

        #endregion

        #region Methods

        /// <summary>
        /// Subscribes <paramref name="action"/>; it is called on the publisher's thread.
        /// </summary>
        public void Subscribe(Action<TPayload> action)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            lock (_subscribers)
            {
                _subscribers.Add(action);
            }
        }

        /// <summary>
        /// Calls every subscriber with <paramref name="payload"/>, in subscription order, on this thread.
        /// </summary>
        public void Publish(TPayload payload)
        {
            List<Action<TPayload>> snapshot;
            lock (_subscribers)
            {
                snapshot = new List<Action<TPayload>>(_subscribers);
            }

            foreach (var subscriber in snapshot)
            {
                subscriber(payload);
            }
        }

        #endregion
    }
}
