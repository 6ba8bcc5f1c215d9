// Stand-in for Prism.Commands (Prism.Core, not served): DelegateCommand, DelegateCommand<T> and
// CompositeCommand, with property observation and IActiveAware monitoring.
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;

namespace Prism
{
    public interface IActiveAware
    {
        bool IsActive { get; set; }
        event EventHandler IsActiveChanged;
    }
}

namespace Prism.Commands
{
    internal static class CommandEvents
    {
        /// <summary>Raises the event on the context the command was made on, when that is another thread's.</summary>
        public static void Raise(SynchronizationContext context, EventHandler handler, object sender)
        {
            if (handler == null) return;
            if (context != null && context != SynchronizationContext.Current)
                context.Post(_ => handler(sender, EventArgs.Empty), null);
            else
                handler(sender, EventArgs.Empty);
        }
    }

    public abstract class DelegateCommandBase : ICommand, IActiveAware
    {
        private readonly SynchronizationContext _synchronizationContext = SynchronizationContext.Current;
        private readonly HashSet<string> _observedPropertiesExpressions = new();
        private bool _isActive;

        public virtual event EventHandler CanExecuteChanged;
        public event EventHandler IsActiveChanged;

        protected virtual void OnCanExecuteChanged()
        {
            CommandEvents.Raise(_synchronizationContext, CanExecuteChanged, this);
        }

        public void RaiseCanExecuteChanged() => OnCanExecuteChanged();

        void ICommand.Execute(object parameter) => Execute(parameter);
        bool ICommand.CanExecute(object parameter) => CanExecute(parameter);

        protected abstract void Execute(object parameter);
        protected abstract bool CanExecute(object parameter);

        /// <summary>Raises CanExecuteChanged whenever the property that the expression names changes.</summary>
        protected internal void ObservesPropertyInternal<T>(Expression<Func<T>> propertyExpression)
        {
            if (!_observedPropertiesExpressions.Add(propertyExpression.ToString()))
                throw new ArgumentException($"{propertyExpression} is already being observed.", nameof(propertyExpression));
            var chain = new List<MemberExpression>();
            var e = propertyExpression.Body;
            while (e is MemberExpression m) { chain.Insert(0, m); e = m.Expression; }
            if (chain.Count == 0 || e is not ConstantExpression root)
                throw new NotSupportedException("Only property expressions on an object can be observed.");
            // A captured local is a field of the compiler's closure: the observed object is its value.
            object owner = root.Value;
            if (chain[0].Member is System.Reflection.FieldInfo field)
            {
                owner = field.GetValue(root.Value);
                chain.RemoveAt(0);
            }
            Observe(owner, chain, 0);
        }

        private void Observe(object owner, List<MemberExpression> chain, int index)
        {
            if (owner is not INotifyPropertyChanged npc || index >= chain.Count) return;
            var name = chain[index].Member.Name;
            object child = null;
            PropertyChangedEventHandler childHandler = null;
            void Attach()
            {
                if (index + 1 >= chain.Count) return;
                child = (chain[index].Member as System.Reflection.PropertyInfo)?.GetValue(owner);
                Observe(child, chain, index + 1);
            }
            Attach();
            npc.PropertyChanged += (_, args) =>
            {
                if (string.IsNullOrEmpty(args.PropertyName) || args.PropertyName == name)
                {
                    Attach();
                    RaiseCanExecuteChanged();
                }
            };
        }

        public bool IsActive
        {
            get => _isActive;
            set
            {
                if (_isActive == value) return;
                _isActive = value;
                IsActiveChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public class DelegateCommand : DelegateCommandBase
    {
        private readonly Action _executeMethod;
        private Func<bool> _canExecuteMethod;

        public DelegateCommand(Action executeMethod) : this(executeMethod, () => true) { }

        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
        {
            _executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
            _canExecuteMethod = canExecuteMethod ?? throw new ArgumentNullException(nameof(canExecuteMethod));
        }

        public void Execute() => _executeMethod();
        public bool CanExecute() => _canExecuteMethod();

        protected override void Execute(object parameter) => Execute();
        protected override bool CanExecute(object parameter) => CanExecute();

        public DelegateCommand ObservesProperty<T>(Expression<Func<T>> propertyExpression)
        {
            ObservesPropertyInternal(propertyExpression);
            return this;
        }

        public DelegateCommand ObservesCanExecute(Expression<Func<bool>> canExecuteExpression)
        {
            _canExecuteMethod = canExecuteExpression.Compile();
            ObservesPropertyInternal(canExecuteExpression);
            return this;
        }
    }

    public class DelegateCommand<T> : DelegateCommandBase
    {
        private readonly Action<T> _executeMethod;
        private Func<T, bool> _canExecuteMethod;

        public DelegateCommand(Action<T> executeMethod) : this(executeMethod, _ => true) { }

        /// <summary>
        /// This stub accepts a non-nullable value type for T. A null parameter then turns into
        /// default(T) in the object overloads below. Prism's constructor throws
        /// InvalidCastException for such a T.
        /// </summary>
        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            _executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
            _canExecuteMethod = canExecuteMethod ?? throw new ArgumentNullException(nameof(canExecuteMethod));
        }

        public void Execute(T parameter) => _executeMethod(parameter);
        public bool CanExecute(T parameter) => _canExecuteMethod(parameter);

        protected override void Execute(object parameter) => Execute(parameter == null ? default : (T)parameter);
        protected override bool CanExecute(object parameter) => CanExecute(parameter == null ? default : (T)parameter);

        public DelegateCommand<T> ObservesProperty<TType>(Expression<Func<TType>> propertyExpression)
        {
            ObservesPropertyInternal(propertyExpression);
            return this;
        }

        public DelegateCommand<T> ObservesCanExecute(Expression<Func<bool>> canExecuteExpression)
        {
            var compiled = canExecuteExpression.Compile();
            _canExecuteMethod = _ => compiled();
            ObservesPropertyInternal(canExecuteExpression);
            return this;
        }
    }

    /// <summary>A command that runs every registered command; it can run only when all of them can.</summary>
    public class CompositeCommand : ICommand
    {
        private readonly List<ICommand> _registeredCommands = new();
        private readonly bool _monitorCommandActivity;
        private readonly SynchronizationContext _synchronizationContext = SynchronizationContext.Current;

        public CompositeCommand() { }
        public CompositeCommand(bool monitorCommandActivity) => _monitorCommandActivity = monitorCommandActivity;

        public virtual event EventHandler CanExecuteChanged;

        public IList<ICommand> RegisteredCommands
        {
            get { lock (_registeredCommands) return _registeredCommands.ToList(); }
        }

        public virtual void RegisterCommand(ICommand command)
        {
            if (command == null) throw new ArgumentNullException(nameof(command));
            if (command == this) throw new ArgumentException("Cannot register a CompositeCommand in itself.");
            lock (_registeredCommands)
            {
                if (_registeredCommands.Contains(command))
                    throw new InvalidOperationException("Cannot register the same command twice in the same CompositeCommand.");
                _registeredCommands.Add(command);
            }
            command.CanExecuteChanged += OnRegisteredCommandCanExecuteChanged;
            OnCanExecuteChanged();
            if (_monitorCommandActivity && command is IActiveAware activeAware)
                activeAware.IsActiveChanged += OnRegisteredCommandCanExecuteChanged;
        }

        public virtual void UnregisterCommand(ICommand command)
        {
            bool removed;
            lock (_registeredCommands) removed = _registeredCommands.Remove(command);
            if (!removed) return;
            command.CanExecuteChanged -= OnRegisteredCommandCanExecuteChanged;
            if (_monitorCommandActivity && command is IActiveAware activeAware)
                activeAware.IsActiveChanged -= OnRegisteredCommandCanExecuteChanged;
            OnCanExecuteChanged();
        }

        private void OnRegisteredCommandCanExecuteChanged(object sender, EventArgs e) => OnCanExecuteChanged();

        public virtual bool CanExecute(object parameter)
        {
            var hasEnabled = false;
            foreach (var command in RegisteredCommands)
            {
                if (!ShouldExecute(command)) continue;
                if (!command.CanExecute(parameter)) return false;
                hasEnabled = true;
            }
            return hasEnabled;
        }

        public virtual void Execute(object parameter)
        {
            foreach (var command in RegisteredCommands)
                if (ShouldExecute(command)) command.Execute(parameter);
        }

        protected virtual bool ShouldExecute(ICommand command)
            => !_monitorCommandActivity || command is not IActiveAware activeAware || activeAware.IsActive;

        protected virtual void OnCanExecuteChanged()
        {
            CommandEvents.Raise(_synchronizationContext, CanExecuteChanged, this);
        }
    }
}
