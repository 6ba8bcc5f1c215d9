// Stand-in for Prism.Events (Prism.Core, not served): a working publish/subscribe event aggregator with
// thread options, filters, strong and weak subscriber references and subscription tokens.
using System.Reflection;

namespace Prism.Events
{
    public enum ThreadOption { PublisherThread, UIThread, BackgroundThread }

    public sealed class SubscriptionToken : IEquatable<SubscriptionToken>, IDisposable
    {
        private readonly Guid _token = Guid.NewGuid();
        private Action<SubscriptionToken> _unsubscribe;

        public SubscriptionToken(Action<SubscriptionToken> unsubscribeAction) => _unsubscribe = unsubscribeAction;

        public bool Equals(SubscriptionToken other) => other != null && _token == other._token;
        public override bool Equals(object obj) => ReferenceEquals(this, obj) || Equals(obj as SubscriptionToken);
        public override int GetHashCode() => _token.GetHashCode();

        public void Dispose()
        {
            _unsubscribe?.Invoke(this);
            _unsubscribe = null;
        }
    }

    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new();
        // Captured where the aggregator is built, so UIThread subscribers run on that thread.
        private readonly SynchronizationContext _syncContext = SynchronizationContext.Current;

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEventType), out var existing))
                {
                    existing = new TEventType { SynchronizationContext = _syncContext };
                    _events[typeof(TEventType)] = existing;
                }
                return (TEventType)existing;
            }
        }
    }

    /// <summary>Holds a delegate strongly, or its target weakly so a subscriber can be collected.</summary>
    internal sealed class DelegateReference
    {
        private readonly Delegate _strong;
        private readonly WeakReference _weakTarget;
        private readonly MethodInfo _method;
        private readonly Type _delegateType;

        public DelegateReference(Delegate @delegate, bool keepReferenceAlive)
        {
            if (keepReferenceAlive || @delegate.Target == null)
            {
                _strong = @delegate;
            }
            else
            {
                _weakTarget = new WeakReference(@delegate.Target);
                _method = @delegate.GetMethodInfo();
                _delegateType = @delegate.GetType();
            }
        }

        public Delegate Target
        {
            get
            {
                if (_strong != null) return _strong;
                var target = _weakTarget.Target;
                return target == null ? null : _method.CreateDelegate(_delegateType, target);
            }
        }

        public bool TargetEquals(Delegate other)
        {
            if (_strong != null) return _strong.Equals(other);
            if (other == null) return false;
            return _weakTarget.Target == other.Target && _method.Equals(other.GetMethodInfo());
        }
    }

    public abstract class EventBase
    {
        private readonly List<Subscription> _subscriptions = new();

        public SynchronizationContext SynchronizationContext { get; set; }

        private protected sealed class Subscription
        {
            public SubscriptionToken Token;
            public DelegateReference Action;
            public DelegateReference Filter;
            public ThreadOption ThreadOption;
        }

        private protected SubscriptionToken InternalSubscribe(Delegate action, Delegate filter, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            if (action == null) throw new ArgumentNullException(nameof(action));
            if (threadOption == ThreadOption.UIThread && SynchronizationContext == null)
                throw new InvalidOperationException("To use the UIThread option for subscribing, the EventAggregator must be constructed on the UI thread.");
            // The filter is always held strongly here, whatever keepSubscriberReferenceAlive says.
            // Prism holds it weakly when that flag is false.
            var subscription = new Subscription
            {
                Action = new DelegateReference(action, keepSubscriberReferenceAlive),
                Filter = filter == null ? null : new DelegateReference(filter, true),
                ThreadOption = threadOption,
                Token = new SubscriptionToken(Unsubscribe)
            };
            lock (_subscriptions) _subscriptions.Add(subscription);
            return subscription.Token;
        }

        private protected void InternalPublish(object[] arguments)
        {
            List<Subscription> live;
            lock (_subscriptions)
            {
                _subscriptions.RemoveAll(s => s.Action.Target == null);
                live = _subscriptions.ToList();
            }
            foreach (var s in live)
            {
                var action = s.Action.Target;
                if (action == null) continue;
                var filter = s.Filter?.Target;
                void Invoke()
                {
                    // The filter runs inside Invoke, so for BackgroundThread and UIThread
                    // subscriptions it runs on that thread. Prism tests the filter on the
                    // publishing thread before dispatching.
                    if (filter != null && !(bool)filter.DynamicInvoke(arguments)) return;
                    try { action.DynamicInvoke(arguments); }
                    catch (TargetInvocationException ex) when (ex.InnerException != null)
                    {
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                    }
                }
                switch (s.ThreadOption)
                {
                    case ThreadOption.BackgroundThread:
                        Task.Run(Invoke);
                        break;
                    // When Publish already runs on the captured context, a UIThread subscriber is
                    // called at once, inside Publish. Prism always posts UIThread subscribers to
                    // the context, so they run later.
                    case ThreadOption.UIThread when SynchronizationContext != SynchronizationContext.Current:
                        SynchronizationContext.Post(_ => Invoke(), null);
                        break;
                    default:
                        Invoke();
                        break;
                }
            }
        }

        public virtual void Unsubscribe(SubscriptionToken token)
        {
            lock (_subscriptions) _subscriptions.RemoveAll(s => s.Token.Equals(token));
        }

        public virtual bool Contains(SubscriptionToken token)
        {
            lock (_subscriptions) return _subscriptions.Any(s => s.Token.Equals(token));
        }

        private protected void InternalUnsubscribe(Delegate action)
        {
            // Every subscription made with an equal delegate is removed. Prism's
            // Unsubscribe(Action) removes only the first one it finds.
            lock (_subscriptions) _subscriptions.RemoveAll(s => s.Action.TargetEquals(action));
        }

        private protected bool InternalContains(Delegate action)
        {
            lock (_subscriptions) return _subscriptions.Any(s => s.Action.TargetEquals(action));
        }
    }

    public class PubSubEvent : EventBase
    {
        public SubscriptionToken Subscribe(Action action) => Subscribe(action, ThreadOption.PublisherThread, false);
        public SubscriptionToken Subscribe(Action action, ThreadOption threadOption) => Subscribe(action, threadOption, false);
        public SubscriptionToken Subscribe(Action action, bool keepSubscriberReferenceAlive) => Subscribe(action, ThreadOption.PublisherThread, keepSubscriberReferenceAlive);
        public virtual SubscriptionToken Subscribe(Action action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
            => InternalSubscribe(action, null, threadOption, keepSubscriberReferenceAlive);

        public virtual void Publish() => InternalPublish(Array.Empty<object>());
        public virtual void Unsubscribe(Action subscriber) => InternalUnsubscribe(subscriber);
        public virtual bool Contains(Action subscriber) => InternalContains(subscriber);
    }

    public class PubSubEvent<TPayload> : EventBase
    {
        public SubscriptionToken Subscribe(Action<TPayload> action) => Subscribe(action, ThreadOption.PublisherThread, false, null);
        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption) => Subscribe(action, threadOption, false, null);
        public SubscriptionToken Subscribe(Action<TPayload> action, bool keepSubscriberReferenceAlive) => Subscribe(action, ThreadOption.PublisherThread, keepSubscriberReferenceAlive, null);
        public SubscriptionToken Subscribe(Action<TPayload> action, Predicate<TPayload> filter) => Subscribe(action, ThreadOption.PublisherThread, false, filter);
        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
            => Subscribe(action, threadOption, keepSubscriberReferenceAlive, null);
        public virtual SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
            => InternalSubscribe(action, filter, threadOption, keepSubscriberReferenceAlive);

        public virtual void Publish(TPayload payload) => InternalPublish(new object[] { payload });
        public virtual void Unsubscribe(Action<TPayload> subscriber) => InternalUnsubscribe(subscriber);
        public virtual bool Contains(Action<TPayload> subscriber) => InternalContains(subscriber);
    }
}
