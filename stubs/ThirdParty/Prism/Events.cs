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
    /// The thread on which a subscriber is called (only <see cref="PublisherThread"/> is used here).
    /// </summary>
    public enum ThreadOption
    {
        /// <summary>The publisher's thread.</summary>
        PublisherThread,

        /// <summary>The UI thread.</summary>
        UIThread,

        /// <summary>A background thread.</summary>
        BackgroundThread
    }

    /// <summary>
    /// Identifies one subscription.
    /// </summary>
    public class SubscriptionToken
    {
    }

    /// <summary>
    /// An event with a payload of type <typeparamref name="TPayload"/>.
    /// </summary>
    public class CompositePresentationEvent<TPayload> : EventBase
    {
        #region Fields

        private readonly List<KeyValuePair<SubscriptionToken, Action<TPayload>>> _subscribers =
            new List<KeyValuePair<SubscriptionToken, Action<TPayload>>>();

        #endregion

        #region Methods

        /// <summary>
        /// Subscribes <paramref name="action"/>; it is called on the publisher's thread.
        /// </summary>
        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            var token = new SubscriptionToken();
            lock (_subscribers)
            {
                _subscribers.Add(new KeyValuePair<SubscriptionToken, Action<TPayload>>(token, action));
            }

            return token;
        }

        /// <summary>
        /// Removes the first subscription made with a delegate equal to <paramref name="subscriber"/>.
        /// </summary>
        public void Unsubscribe(Action<TPayload> subscriber)
        {
            lock (_subscribers)
            {
                int index = _subscribers.FindIndex(s => s.Value == subscriber);
                if (index >= 0)
                {
                    _subscribers.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// Calls every subscriber with <paramref name="payload"/>, in subscription order, on this thread.
        /// </summary>
        public void Publish(TPayload payload)
        {
            List<KeyValuePair<SubscriptionToken, Action<TPayload>>> snapshot;
            lock (_subscribers)
            {
                snapshot = new List<KeyValuePair<SubscriptionToken, Action<TPayload>>>(_subscribers);
            }

            foreach (var subscriber in snapshot)
            {
                subscriber.Value(payload);
            }
        }

        #endregion
    }
}
