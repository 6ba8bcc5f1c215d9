// Stand-in for Microsoft.Xaml.Behaviors' EventTrigger, InvokeCommandAction and CallMethodAction
// (Microsoft.Xaml.Behaviors.Wpf, not served): fire on a named event of the element (or of SourceObject),
// run a command, call a method.
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>Fires when the source (SourceObject, else the element) raises the named event.</summary>
    public class EventTrigger : TriggerBase<DependencyObject>
    {
        public static readonly DependencyProperty EventNameProperty =
            DependencyProperty.Register(nameof(EventName), typeof(string), typeof(EventTrigger), new FrameworkPropertyMetadata("Loaded", OnSourceChanged));

        /// <summary>
        /// SourceObject is the only way to pick another event source here, while the library's
        /// EventTrigger also takes a SourceName that names an element; this stub has no such
        /// property.
        /// </summary>
        public static readonly DependencyProperty SourceObjectProperty =
            DependencyProperty.Register(nameof(SourceObject), typeof(object), typeof(EventTrigger), new PropertyMetadata(null, OnSourceChanged));

        private static readonly MethodInfo HandlerMethod = typeof(EventTrigger).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance);
        private object _source;
        private EventInfo _event;
        private Delegate _handler;

        public EventTrigger() { }

        public EventTrigger(string eventName) => EventName = eventName;

        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
        }

        public object SourceObject
        {
            get => GetValue(SourceObjectProperty);
            set => SetValue(SourceObjectProperty, value);
        }

        protected override void OnAttached() => Register();

        protected override void OnDetaching() => Unregister();

        protected virtual void OnEvent(object sender, EventArgs eventArgs) => InvokeActions(eventArgs);

        private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var trigger = (EventTrigger)d;
            if (trigger.AssociatedObject == null) return;
            trigger.Unregister();
            trigger.Register();
        }

        private void Register()
        {
            var source = SourceObject ?? AssociatedObject;
            if (source == null || string.IsNullOrEmpty(EventName)) return;
            var eventInfo = source.GetType().GetEvent(EventName)
                            ?? throw new ArgumentException($"{source.GetType().Name} has no event named '{EventName}'.");
            _handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, HandlerMethod);
            eventInfo.AddEventHandler(source, _handler);
            _source = source;
            _event = eventInfo;
        }

        private void Unregister()
        {
            if (_source == null) return;
            _event.RemoveEventHandler(_source, _handler);
            _source = null;
            _event = null;
            _handler = null;
        }
    }

    /// <summary>Runs a command; its parameter is CommandParameter, else taken from the event arguments when asked.</summary>
    public sealed class InvokeCommandAction : TriggerAction<DependencyObject>
    {
        public static readonly DependencyProperty CommandProperty = Register<ICommand>(nameof(Command));
        public static readonly DependencyProperty CommandParameterProperty = Register<object>(nameof(CommandParameter));
        public static readonly DependencyProperty EventArgsConverterProperty = Register<IValueConverter>(nameof(EventArgsConverter));
        public static readonly DependencyProperty EventArgsConverterParameterProperty = Register<object>(nameof(EventArgsConverterParameter));
        public static readonly DependencyProperty EventArgsParameterPathProperty = Register<string>(nameof(EventArgsParameterPath));
        public static readonly DependencyProperty PassEventArgsToCommandProperty =
            DependencyProperty.Register(nameof(PassEventArgsToCommand), typeof(bool), typeof(InvokeCommandAction), new PropertyMetadata(false));

        /// <summary>The name of an ICommand property of the element, used when Command is not set.</summary>
        public string CommandName { get; set; }

        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
        public IValueConverter EventArgsConverter { get => (IValueConverter)GetValue(EventArgsConverterProperty); set => SetValue(EventArgsConverterProperty, value); }
        public object EventArgsConverterParameter { get => GetValue(EventArgsConverterParameterProperty); set => SetValue(EventArgsConverterParameterProperty, value); }
        public string EventArgsParameterPath { get => (string)GetValue(EventArgsParameterPathProperty); set => SetValue(EventArgsParameterPathProperty, value); }
        public bool PassEventArgsToCommand { get => (bool)GetValue(PassEventArgsToCommandProperty); set => SetValue(PassEventArgsToCommandProperty, value); }

        protected override void Invoke(object parameter)
        {
            if (AssociatedObject == null) return;
            var command = Command ?? FindCommandByName();
            if (command == null) return;

            var commandParameter = CommandParameter;
            if (commandParameter == null && !string.IsNullOrWhiteSpace(EventArgsParameterPath))
                commandParameter = FollowPath(parameter, EventArgsParameterPath);
            if (commandParameter == null && EventArgsConverter != null)
                commandParameter = EventArgsConverter.Convert(parameter, typeof(object), EventArgsConverterParameter, CultureInfo.CurrentCulture);
            if (commandParameter == null && PassEventArgsToCommand)
                commandParameter = parameter;

            if (command.CanExecute(commandParameter)) command.Execute(commandParameter);
        }

        private ICommand FindCommandByName() =>
            string.IsNullOrEmpty(CommandName) ? null
                : AssociatedObject.GetType().GetProperty(CommandName, BindingFlags.Public | BindingFlags.Instance)?.GetValue(AssociatedObject) as ICommand;

        private static object FollowPath(object value, string path)
        {
            foreach (var name in path.Split('.'))
            {
                if (value == null) return null;
                value = value.GetType().GetProperty(name)?.GetValue(value);
            }
            return value;
        }

        private static DependencyProperty Register<T>(string name) =>
            DependencyProperty.Register(name, typeof(T), typeof(InvokeCommandAction), new PropertyMetadata(null));
    }
}

namespace Microsoft.Xaml.Behaviors.Core
{
    /// <summary>Calls a public method of TargetObject (else of the element): one without parameters, or (sender, EventArgs).</summary>
    public class CallMethodAction : TriggerAction<DependencyObject>
    {
        public static readonly DependencyProperty TargetObjectProperty =
            DependencyProperty.Register(nameof(TargetObject), typeof(object), typeof(CallMethodAction), new PropertyMetadata(null));

        public static readonly DependencyProperty MethodNameProperty =
            DependencyProperty.Register(nameof(MethodName), typeof(string), typeof(CallMethodAction), new PropertyMetadata(null));

        public object TargetObject { get => GetValue(TargetObjectProperty); set => SetValue(TargetObjectProperty, value); }

        public string MethodName { get => (string)GetValue(MethodNameProperty); set => SetValue(MethodNameProperty, value); }

        protected override void Invoke(object parameter)
        {
            var target = TargetObject ?? AssociatedObject;
            if (target == null || string.IsNullOrEmpty(MethodName)) return;
            var methods = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.Name == MethodName && m.ReturnType == typeof(void)).ToList();

            var withEventArgs = methods.FirstOrDefault(m => m.GetParameters() is { Length: 2 } p
                                                            && p[0].ParameterType.IsAssignableFrom(typeof(object))
                                                            && typeof(EventArgs).IsAssignableFrom(p[1].ParameterType)
                                                            && (parameter == null || p[1].ParameterType.IsInstanceOfType(parameter)));
            if (withEventArgs != null)
            {
                withEventArgs.Invoke(target, new[] { AssociatedObject, parameter });
                return;
            }
            var plain = methods.FirstOrDefault(m => m.GetParameters().Length == 0)
                        ?? throw new ArgumentException($"{target.GetType().Name} has no method '{MethodName}' that can be called here.");
            plain.Invoke(target, null);
        }
    }
}
