namespace LanviTia.WpfHelpers.Data.Commands
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq.Expressions;
    using Prism.Commands;

    /// <summary>
    /// A DelegateCommand that ignores a repeat execution arriving within a short interval of the
    /// last one it ran, so a double click, a bouncing touch or a key repeat runs the action once.
    /// </summary>
    public class DebouncedDelegateCommand : DelegateCommand
    {
        private readonly ExecutionDebouncer _debouncer = new ExecutionDebouncer();

        public DebouncedDelegateCommand(Action executeMethod) : base(executeMethod)
        {
        }

        public DebouncedDelegateCommand(Action executeMethod, Func<bool> canExecuteMethod) : base(executeMethod, canExecuteMethod)
        {
        }

        public new void Execute()
        {
            if (_debouncer.TryEnter(null))
            {
                base.Execute();
            }
        }

        public new DebouncedDelegateCommand ObservesCanExecute(Expression<Func<bool>> canExecuteExpression)
        {
            base.ObservesCanExecute(canExecuteExpression);
            return this;
        }

        public new DebouncedDelegateCommand ObservesProperty<T>(Expression<Func<T>> propertyExpression)
        {
            base.ObservesProperty(propertyExpression);
            return this;
        }

        protected override void Execute(object parameter)
        {
            Execute();
        }
    }

    /// <summary>
    /// The typed form: a repeat is an execution with an equal parameter within the interval, so
    /// different parameters in quick succession (for example successive key presses) all run.
    /// </summary>
    public class DebouncedDelegateCommand<T> : DelegateCommand<T>
    {
        private readonly ExecutionDebouncer _debouncer = new ExecutionDebouncer();

        public DebouncedDelegateCommand(Action<T> executeMethod) : base(executeMethod)
        {
        }

        public DebouncedDelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod) : base(executeMethod, canExecuteMethod)
        {
        }

        public new void Execute(T parameter)
        {
            if (_debouncer.TryEnter(parameter))
            {
                base.Execute(parameter);
            }
        }

        public new DebouncedDelegateCommand<T> ObservesCanExecute(Expression<Func<bool>> canExecuteExpression)
        {
            base.ObservesCanExecute(canExecuteExpression);
            return this;
        }

        public new DebouncedDelegateCommand<T> ObservesProperty<TType>(Expression<Func<TType>> propertyExpression)
        {
            base.ObservesProperty(propertyExpression);
            return this;
        }

        protected override void Execute(object parameter)
        {
            Execute(parameter == null ? default : (T)parameter);
        }
    }

    /// <summary>
    /// Remembers when an execution last ran and with which parameter.
    /// </summary>
    internal sealed class ExecutionDebouncer
    {
        /// <summary>
        /// Repeats closer than this to the last execution are dropped; half a second covers a
        /// double click at the Windows default speed.
        /// </summary>
        internal static readonly TimeSpan Interval = TimeSpan.FromMilliseconds(500);

        private readonly object _lock = new object();
        private bool _hasRun;
        private object _lastParameter;
        private long _lastRunTimestamp;

        internal bool TryEnter(object parameter)
        {
            lock (_lock)
            {
                var now = Stopwatch.GetTimestamp();
                if (_hasRun && EqualityComparer<object>.Default.Equals(_lastParameter, parameter) &&
                    Stopwatch.GetElapsedTime(_lastRunTimestamp, now) < Interval)
                {
                    return false;
                }

                _hasRun = true;
                _lastParameter = parameter;
                _lastRunTimestamp = now;
                return true;
            }
        }
    }
}
