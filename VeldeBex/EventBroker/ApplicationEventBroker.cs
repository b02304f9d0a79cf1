/*
 * Routes named application events from publishers to subscribers. RegisterPublisher uses
 * reflection to attach a Forwarder to an ordinary event on the publisher object, and when that
 * event fires the forwarder calls Publish under the broker-wide name; code can also call Publish
 * itself. Subscribers are kept per name in a dictionary, publisher attachments in a list so they
 * can be detached later, and one lock guards both.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using VeldeBex.EventBroker;

namespace VeldeBex.EventBroker
{
    /// <summary>
    /// Arguments of the application-wide events: one piece of event data.
    /// </summary>
    public class GlobalEventArgs : EventArgs
    {
        public GlobalEventArgs()
        {
        }

        public GlobalEventArgs(object eventData)
        {
            EventData = eventData;
        }

        /// <summary>
        /// Tag carries a second value beside EventData; the broker itself never reads either, and
        /// only sets EventData when it wraps other event arguments.
        /// </summary>
        public GlobalEventArgs(object eventData, object tag)
        {
            EventData = eventData;
            Tag = tag;
        }

        public object EventData { get; set; }

        public object Tag { get; set; }
    }
}

namespace VeldeBex
{
    /// <summary>
    /// Connects the publishers of named application events with their subscribers: a
    /// publisher's event (EventHandler&lt;GlobalEventArgs&gt;) is forwarded to every handler
    /// subscribed to the event name.
    /// </summary>
    public class ApplicationEventBroker
    {
        private static readonly ApplicationEventBroker _instance = new ApplicationEventBroker();

        /// <summary>
        /// Ordinal keys make names case-sensitive: "OrderSaved" and "ordersaved" are different
        /// events.
        /// </summary>
        private readonly Dictionary<string, List<EventHandler<GlobalEventArgs>>> _subscribers = new Dictionary<string, List<EventHandler<GlobalEventArgs>>>(StringComparer.Ordinal);
        /// <summary>
        /// Each entry keeps the exact delegate attached to a publisher's event so
        /// UnregisterPublisher can remove that delegate, and holds the publisher by reference until
        /// then.
        /// </summary>
        private readonly List<Publication> _publications = new List<Publication>();
        private readonly object _sync = new object();

        private class Publication
        {
            public string EventName;
            public object Publisher;
            public EventInfo Event;
            public Delegate Handler;
        }

        public static ApplicationEventBroker Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Forwards the publisher's event <paramref name="publisherEventName"/> to the subscribers
        /// of <paramref name="eventName"/>.
        /// </summary>
        public void RegisterPublisher(string eventName, object publisher, string publisherEventName)
        {
            if (publisher == null)
                throw new ArgumentNullException("publisher");
            // Public and non-public instance events of the publisher's runtime type are found.
            EventInfo eventInfo = publisher.GetType().GetEvent(publisherEventName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (eventInfo == null)
            {
                // A publisher without the named event publishes nothing; the slip is logged.
                Logger.LogError(string.Format("ApplicationEventBroker: {0} has no event {1}.", publisher.GetType().FullName, publisherEventName));
                return;
            }

            lock (_sync)
            {
                // The same publisher event under the same name is attached once, so one raise is
                // never forwarded twice.
                if (_publications.Exists(p => p.EventName == eventName && ReferenceEquals(p.Publisher, publisher) && p.Event.Name == eventInfo.Name))
                    return;
                // If the event's handler type cannot bind to Handle(object, EventArgs),
                // CreateDelegate throws here and nothing is attached or recorded.
                Delegate handler = CreateForwarder(eventInfo.EventHandlerType, eventName);
                eventInfo.AddEventHandler(publisher, handler);
                _publications.Add(new Publication { EventName = eventName, Publisher = publisher, Event = eventInfo, Handler = handler });
            }
        }

        public void UnregisterPublisher(string eventName, object publisher, string publisherEventName)
        {
            lock (_sync)
            {
                // FindAll returns a separate list, so entries can be removed from _publications
                // inside the loop; no match does nothing.
                foreach (Publication publication in _publications.FindAll(p => p.EventName == eventName && ReferenceEquals(p.Publisher, publisher) && p.Event.Name == publisherEventName))
                {
                    publication.Event.RemoveEventHandler(publication.Publisher, publication.Handler);
                    _publications.Remove(publication);
                }
            }
        }

        public void RegisterSubscriber(string eventName, EventHandler<GlobalEventArgs> handler)
        {
            // A null handler is ignored, and one already listed (same method and target) is not
            // added twice.
            if (handler == null)
                return;
            lock (_sync)
            {
                List<EventHandler<GlobalEventArgs>> handlers;
                if (!_subscribers.TryGetValue(eventName, out handlers))
                    _subscribers[eventName] = handlers = new List<EventHandler<GlobalEventArgs>>();
                if (!handlers.Contains(handler))
                    handlers.Add(handler);
            }
        }

        public void UnregisterSubscriber(string eventName, EventHandler<GlobalEventArgs> handler)
        {
            lock (_sync)
            {
                List<EventHandler<GlobalEventArgs>> handlers;
                // An unknown name or handler has no effect; an emptied list stays in the
                // dictionary.
                if (_subscribers.TryGetValue(eventName, out handlers))
                    handlers.Remove(handler);
            }
        }

        /// <summary>
        /// Raises the named event to its subscribers directly.
        /// </summary>
        public void Publish(string eventName, object sender, GlobalEventArgs e)
        {
            EventHandler<GlobalEventArgs>[] handlers;
            lock (_sync)
            {
                List<EventHandler<GlobalEventArgs>> list;
                if (!_subscribers.TryGetValue(eventName, out list))
                    return;
                // Handlers are copied under the lock and called outside it, so one may subscribe,
                // unsubscribe or publish again without changing the list being walked. They run on
                // the caller's thread in subscription order, and an exception from one stops the
                // rest and reaches the caller.
                handlers = list.ToArray();
            }
            foreach (EventHandler<GlobalEventArgs> handler in handlers)
                handler(sender, e);
        }

        private Delegate CreateForwarder(Type handlerType, string eventName)
        {
            Forwarder forwarder = new Forwarder(this, eventName);
            MethodInfo method = typeof(Forwarder).GetMethod("Handle");
            return Delegate.CreateDelegate(handlerType, forwarder, method);
        }

        private class Forwarder
        {
            private readonly ApplicationEventBroker _broker;
            private readonly string _eventName;

            public Forwarder(ApplicationEventBroker broker, string eventName)
            {
                _broker = broker;
                _eventName = eventName;
            }

            public void Handle(object sender, EventArgs e)
            {
                // Arguments that are already GlobalEventArgs pass through unchanged; any others
                // are wrapped, e.g. EventArgs.Empty becomes the EventData of a new
                // GlobalEventArgs, and the publisher's sender is kept.
                GlobalEventArgs args = e as GlobalEventArgs ?? new GlobalEventArgs(e);
                _broker.Publish(_eventName, sender, args);
            }
        }
    }
}
