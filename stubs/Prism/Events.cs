// Stands in for Prism 4 (no package registry serves it): only the members this project calls.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    /// <summary>
    /// Holds one instance of each event type.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            EventBase existing;
            if (!this.events.TryGetValue(typeof(TEventType), out existing))
            {
                existing = new TEventType();
                this.events.Add(typeof(TEventType), existing);
            }
            return (TEventType)existing;
        }
    }

    public abstract class EventBase
    {
    }

    /// <summary>
    /// An event whose subscribers are called, in order, on the publisher's thread.
    /// </summary>
    public class CompositePresentationEvent<TPayload> : EventBase
    {
        private readonly List<Action<TPayload>> subscribers = new List<Action<TPayload>>();

        public void Subscribe(Action<TPayload> action)
        {
            this.subscribers.Add(action);
        }

        public void Publish(TPayload payload)
        {
            foreach (var subscriber in this.subscribers.ToArray())
            {
                subscriber(payload);
            }
        }
    }
}
