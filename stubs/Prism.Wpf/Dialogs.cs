// Stand-in for Prism.Services.Dialogs (Prism.Wpf, not served): the dialog contract types. The product
// imports the namespace but shows its dialogs through its own dialog service, so no implementation is
// registered here.
using Prism.Common;

namespace Prism.Services.Dialogs
{
    public enum ButtonResult
    {
        Abort = 3,
        Cancel = 2,
        Ignore = 5,
        No = 7,
        None = 0,
        OK = 1,
        Retry = 4,
        Yes = 6
    }

    /// <summary>
    /// This stub's contract has no GetValues&lt;T&gt;, which Prism's dialog parameters offer for
    /// reading every value stored under one key.
    /// </summary>
    public interface IDialogParameters : IEnumerable<KeyValuePair<string, object>>
    {
        int Count { get; }
        IEnumerable<string> Keys { get; }
        void Add(string key, object value);
        bool ContainsKey(string key);
        T GetValue<T>(string key);
        bool TryGetValue<T>(string key, out T value);
    }

    public class DialogParameters : ParametersBase, IDialogParameters
    {
        public DialogParameters() { }

        public DialogParameters(string query) : base(query) { }
    }

    public interface IDialogResult
    {
        IDialogParameters Parameters { get; }
        ButtonResult Result { get; }
    }

    public class DialogResult : IDialogResult
    {
        public DialogResult() { }

        public DialogResult(ButtonResult result) => Result = result;

        public DialogResult(ButtonResult result, IDialogParameters parameters) : this(result) => Parameters = parameters;

        public IDialogParameters Parameters { get; private set; } = new DialogParameters();

        public ButtonResult Result { get; private set; }
    }

    public interface IDialogAware
    {
        string Title { get; }
        event Action<IDialogResult> RequestClose;
        bool CanCloseDialog();
        void OnDialogClosed();
        void OnDialogOpened(IDialogParameters parameters);
    }

    public interface IDialogService
    {
        void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback);
        void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback);
    }
}
