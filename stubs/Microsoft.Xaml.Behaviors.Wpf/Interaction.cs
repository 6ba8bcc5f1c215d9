// Stand-in for Microsoft.Xaml.Behaviors (Microsoft.Xaml.Behaviors.Wpf, not served): the attached collections
// Interaction.Triggers and Interaction.Behaviors, and the triggers, actions and behaviours they attach to an
// element. The objects are Freezables, so bindings inside them reach the element's DataContext.
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media.Animation;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/xaml/behaviors", "Microsoft.Xaml.Behaviors")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/xaml/behaviors", "Microsoft.Xaml.Behaviors.Core")]
[assembly: XmlnsPrefix("http://schemas.microsoft.com/xaml/behaviors", "b")]

namespace Microsoft.Xaml.Behaviors
{
    public interface IAttachedObject
    {
        DependencyObject AssociatedObject { get; }
        void Attach(DependencyObject dependencyObject);
        void Detach();
    }

    public static class Interaction
    {
        // Registered under other names than "Triggers"/"Behaviors", so XAML adds to the collection that the
        // getters make instead of setting a new one.
        private static readonly DependencyProperty TriggersProperty =
            DependencyProperty.RegisterAttached("ShadowTriggers", typeof(TriggerCollection), typeof(Interaction), new FrameworkPropertyMetadata(OnCollectionChanged));

        private static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction), new FrameworkPropertyMetadata(OnCollectionChanged));

        public static TriggerCollection GetTriggers(DependencyObject obj)
        {
            var triggers = (TriggerCollection)obj.GetValue(TriggersProperty);
            if (triggers == null)
            {
                triggers = new TriggerCollection();
                obj.SetValue(TriggersProperty, triggers);
            }
            return triggers;
        }

        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            var behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection();
                obj.SetValue(BehaviorsProperty, behaviors);
            }
            return behaviors;
        }

        private static void OnCollectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (e.OldValue as IAttachedObject)?.Detach();
            if (e.NewValue is IAttachedObject collection)
            {
                if (collection.AssociatedObject != null)
                    throw new InvalidOperationException("The collection is already attached to another element.");
                collection.Attach(d);
            }
        }
    }

    /// <summary>A collection whose items are attached to the element the collection is attached to.</summary>
    public abstract class AttachableCollection<T> : FreezableCollection<T>, IAttachedObject where T : DependencyObject, IAttachedObject
    {
        private readonly List<T> _attached = new();
        private DependencyObject _associatedObject;

        internal AttachableCollection()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
        }

        public DependencyObject AssociatedObject
        {
            get
            {
                ReadPreamble();
                return _associatedObject;
            }
        }

        public void Attach(DependencyObject dependencyObject)
        {
            if (ReferenceEquals(dependencyObject, _associatedObject)) return;
            if (_associatedObject != null) throw new InvalidOperationException("The collection is already attached.");
            WritePreamble();
            _associatedObject = dependencyObject;
            WritePostscript();
            foreach (var item in this) AttachItem(item);
        }

        public void Detach()
        {
            foreach (var item in _attached.ToList()) DetachItem(item);
            WritePreamble();
            _associatedObject = null;
            WritePostscript();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                foreach (var item in _attached.ToList()) DetachItem(item);
                foreach (var item in this) AttachItem(item);
                return;
            }
            if (e.OldItems != null)
                foreach (T item in e.OldItems) DetachItem(item);
            if (e.NewItems != null)
                foreach (T item in e.NewItems) AttachItem(item);
        }

        private void AttachItem(T item)
        {
            if (_associatedObject == null || _attached.Contains(item)) return;
            item.Attach(_associatedObject);
            _attached.Add(item);
        }

        private void DetachItem(T item)
        {
            if (!_attached.Remove(item)) return;
            item.Detach();
        }
    }

    public sealed class TriggerCollection : AttachableCollection<TriggerBase>
    {
        internal TriggerCollection() { }

        protected override Freezable CreateInstanceCore() => new TriggerCollection();
    }

    public sealed class TriggerActionCollection : AttachableCollection<TriggerAction>
    {
        internal TriggerActionCollection() { }

        protected override Freezable CreateInstanceCore() => new TriggerActionCollection();
    }

    public sealed class BehaviorCollection : AttachableCollection<Behavior>
    {
        internal BehaviorCollection() { }

        protected override Freezable CreateInstanceCore() => new BehaviorCollection();
    }

    /// <summary>The common part of triggers, actions and behaviours: one element they are attached to, of a given type.</summary>
    public abstract class AttachedObjectBase : Animatable, IAttachedObject
    {
        private readonly Type _associatedType;
        private DependencyObject _associatedObject;

        internal AttachedObjectBase(Type associatedType) => _associatedType = associatedType;

        protected DependencyObject AssociatedObject
        {
            get
            {
                ReadPreamble();
                return _associatedObject;
            }
        }

        protected virtual Type AssociatedObjectTypeConstraint => _associatedType;

        DependencyObject IAttachedObject.AssociatedObject => AssociatedObject;

        public void Attach(DependencyObject dependencyObject)
        {
            if (ReferenceEquals(dependencyObject, _associatedObject)) return;
            if (_associatedObject != null) throw new InvalidOperationException($"{GetType().Name} is already attached to an element.");
            if (dependencyObject != null && !AssociatedObjectTypeConstraint.IsInstanceOfType(dependencyObject))
                throw new InvalidOperationException($"{GetType().Name} attaches only to {AssociatedObjectTypeConstraint.Name}.");
            WritePreamble();
            _associatedObject = dependencyObject;
            WritePostscript();
            OnAttachedCore();
        }

        public void Detach()
        {
            OnDetachingCore();
            WritePreamble();
            _associatedObject = null;
            WritePostscript();
        }

        internal abstract void OnAttachedCore();

        internal abstract void OnDetachingCore();

        // Objects of derived types need not make their own copies.
        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    /// <summary>Runs its actions when it fires.</summary>
    [ContentProperty("Actions")]
    public abstract class TriggerBase : AttachedObjectBase
    {
        private static readonly DependencyPropertyKey ActionsPropertyKey =
            DependencyProperty.RegisterReadOnly("Actions", typeof(TriggerActionCollection), typeof(TriggerBase), new FrameworkPropertyMetadata());

        public static readonly DependencyProperty ActionsProperty = ActionsPropertyKey.DependencyProperty;

        internal TriggerBase(Type associatedObjectTypeConstraint) : base(associatedObjectTypeConstraint)
        {
            SetValue(ActionsPropertyKey, new TriggerActionCollection());
        }

        public TriggerActionCollection Actions => (TriggerActionCollection)GetValue(ActionsProperty);

        /// <summary>
        /// In this stub, actions run straight away; the library's TriggerBase first raises
        /// PreviewInvoke and skips its actions when a handler cancels.
        /// </summary>
        protected void InvokeActions(object parameter)
        {
            foreach (var action in Actions) action.CallInvoke(parameter);
        }

        protected virtual void OnAttached() { }

        protected virtual void OnDetaching() { }

        internal override void OnAttachedCore()
        {
            Actions.Attach(AssociatedObject);
            OnAttached();
        }

        internal override void OnDetachingCore()
        {
            OnDetaching();
            Actions.Detach();
        }
    }

    public abstract class TriggerBase<T> : TriggerBase where T : DependencyObject
    {
        protected TriggerBase() : base(typeof(T)) { }

        protected new T AssociatedObject => (T)base.AssociatedObject;
    }

    /// <summary>Something done when a trigger fires.</summary>
    public abstract class TriggerAction : AttachedObjectBase
    {
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.Register(nameof(IsEnabled), typeof(bool), typeof(TriggerAction), new FrameworkPropertyMetadata(true));

        internal TriggerAction(Type associatedObjectTypeConstraint) : base(associatedObjectTypeConstraint) { }

        public bool IsEnabled
        {
            get => (bool)GetValue(IsEnabledProperty);
            set => SetValue(IsEnabledProperty, value);
        }

        internal void CallInvoke(object parameter)
        {
            if (IsEnabled) Invoke(parameter);
        }

        protected abstract void Invoke(object parameter);

        protected virtual void OnAttached() { }

        protected virtual void OnDetaching() { }

        internal override void OnAttachedCore() => OnAttached();

        internal override void OnDetachingCore() => OnDetaching();
    }

    public abstract class TriggerAction<T> : TriggerAction where T : DependencyObject
    {
        protected TriggerAction() : base(typeof(T)) { }

        protected new T AssociatedObject => (T)base.AssociatedObject;
    }

    /// <summary>Adds behaviour to the element it is attached to.</summary>
    public abstract class Behavior : AttachedObjectBase
    {
        internal Behavior(Type associatedType) : base(associatedType) { }

        protected Type AssociatedType => AssociatedObjectTypeConstraint;

        protected virtual void OnAttached() { }

        protected virtual void OnDetaching() { }

        internal override void OnAttachedCore() => OnAttached();

        internal override void OnDetachingCore() => OnDetaching();
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected Behavior() : base(typeof(T)) { }

        protected new T AssociatedObject => (T)base.AssociatedObject;
    }
}
