// Stand-in for Prism.Mvvm (Prism.Core, not served): BindableBase and ErrorsContainer.
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Prism.Mvvm
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value)) return false;
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected virtual bool SetProperty<T>(ref T storage, T value, Action onChanged, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value)) return false;
            storage = value;
            onChanged?.Invoke();
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
            => OnPropertyChanged(new PropertyChangedEventArgs(propertyName));

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args) => PropertyChanged?.Invoke(this, args);
    }

    /// <summary>Keeps validation errors per property and reports changes through a callback.</summary>
    public class ErrorsContainer<T>
    {
        private static readonly T[] NoErrors = Array.Empty<T>();
        private readonly Action<string> _raiseErrorsChanged;
        private readonly Dictionary<string, List<T>> _validationResults = new();

        public ErrorsContainer(Action<string> raiseErrorsChanged)
            => _raiseErrorsChanged = raiseErrorsChanged ?? throw new ArgumentNullException(nameof(raiseErrorsChanged));

        public bool HasErrors => _validationResults.Count != 0;

        public IEnumerable<T> GetErrors(string propertyName = null)
        {
            var key = propertyName ?? string.Empty;
            return _validationResults.TryGetValue(key, out var errors) ? errors : NoErrors;
        }

        public Dictionary<string, List<T>> GetErrors() => _validationResults;

        public void ClearErrors(string propertyName = null) => SetErrors(propertyName, Array.Empty<T>());

        public void SetErrors(string propertyName, IEnumerable<T> newValidationResults)
        {
            var key = propertyName ?? string.Empty;
            var list = newValidationResults?.ToList() ?? new List<T>();
            var had = _validationResults.ContainsKey(key);
            if (list.Count == 0)
            {
                if (!had) return;
                _validationResults.Remove(key);
            }
            else
            {
                _validationResults[key] = list;
            }
            _raiseErrorsChanged(key);
        }
    }
}
