/*
 * Turns each dialog request into a ConfirmationViewModelBase shown in a DialogWindow. The public
 * methods check the view model, move to the UI thread through IExecute and call Open, which builds
 * the view, ties the window's Finished event to a completion action and shows the window. Message,
 * question and input dialogs build a QuestionDialogViewModel or InputDialogViewModel, await that
 * same path and read the answer off the view model once it has closed. View types are looked up
 * once per view model type and kept in a static map shared by every instance.
 */
namespace LanviTia.WpfHelpers.Services
{
    using System;
    using System.Collections.Concurrent;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using LanviTia.WpfHelpers.BaseClasses;
    using LanviTia.WpfHelpers.Data;
    using LanviTia.WpfHelpers.Properties;
    using LanviTia.WpfHelpers.Services.Dialogs;
    using Prism.Ioc;
    using Unity;

    /// <summary>
    /// Shows each dialog view model in its view, inside a dialog window over the owner window.
    /// The owner is the window registered in the container under the name given to the
    /// constructor (else the application's main window). The view of a view model is found by
    /// name: "X.ViewModels.FooViewModel" is shown by "X.Views.FooView" (or a FooView next to the
    /// view model, or any FooView user control of the loaded assemblies).
    /// </summary>
    public class DialogService : IDialogService
    {
        /// <summary>
        /// Shared by all instances and threads; a null lookup result is cached too, so a view model
        /// type without a view throws on every later show without repeating the assembly scan.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, Type> ViewTypes = new ConcurrentDictionary<Type, Type>();

        private readonly IExecute _execute;
        /// <summary>
        /// Null or empty skips the container lookup and goes straight to the main window.
        /// </summary>
        private readonly string _ownerWindowName;

        public DialogService(string ownerWindowName, IExecute execute)
        {
            _ownerWindowName = ownerWindowName;
            _execute = execute;
        }

        /// <summary>
        /// Passed to each window as it is created, so a change affects only dialogs opened
        /// afterwards.
        /// </summary>
        public bool EnableAnimations { get; set; } = true;

        #region View models

        public void ShowDialogFromViewModel<TViewModel>(TViewModel viewModel, Action<TViewModel> callback = null, bool isModal = true)
        {
            // The type check runs on the caller's thread, so a wrong view model throws from this
            // call and not from the dispatcher.
            var confirmation = AsConfirmation(viewModel);
            _execute.OnUIThread(() => Open(confirmation, isModal, CancellationToken.None, () => callback?.Invoke(viewModel)));
        }

        public Task<TViewModel> ShowDialogFromViewModelAsync<TViewModel>(TViewModel viewModel, bool isModal = true, CancellationToken cancellationToken = default)
        {
            var confirmation = AsConfirmation(viewModel);
            // RunContinuationsAsynchronously keeps awaiting code from running inline inside the
            // window's Finished handler.
            var closed = new TaskCompletionSource<TViewModel>(TaskCreationOptions.RunContinuationsAsynchronously);
            // The task is returned before the dialog closes, because Open does not wait for it; a
            // token already cancelled completes the task at once with nothing shown.
            _execute.OnUIThread(() => Open(confirmation, isModal, cancellationToken, () => closed.TrySetResult(viewModel)));
            return closed.Task;
        }

        #endregion

        #region Messages and questions

        public Task ShowErrorAsync(string message)
        {
            return AskAsync(Resources.Error, message, new AnswerOption(Resources.Ok, true));
        }

        public async Task<string> ShowInputQuestionAsync(string title, string question)
        {
            // Input is returned only when the view model reports confirmation, so a dismissed
            // dialog gives null even if text was typed.
            var viewModel = new InputDialogViewModel(title, question, false, true, false);
            await ShowDialogFromViewModelAsync(viewModel).ConfigureAwait(true);
            return viewModel.Confirmed ? viewModel.Input : null;
        }

        public async Task<(string Username, string Password)> ShowLoginDialogAsync(string message, bool shouldHideUsername = false, bool enablePasswordPreview = false)
        {
            var viewModel = new InputDialogViewModel(null, message, true, !shouldHideUsername, enablePasswordPreview);
            await ShowDialogFromViewModelAsync(viewModel).ConfigureAwait(true);
            return viewModel.Confirmed ? (viewModel.Username, viewModel.Password) : (null, null);
        }

        public Task ShowMessageAsync(string message)
        {
            return AskAsync(null, message, new AnswerOption(Resources.Ok, true));
        }

        public void ShowOkCancelQuestionWithCallback(string question, Action<bool> callback)
        {
            // The caller returns at once; the callback runs after the close, with false for Cancel
            // or an escaped dialog.
            _ = AnswerThen(AskAsync(null, question, new AnswerOption(Resources.Ok, true), new AnswerOption(Resources.Cancel, false)), callback);
        }

        public Task<bool?> ShowQuestionWithAnswersAsync(string question, string firstAnswer, string secondAnswer, string thirdAnswer = null)
        {
            // Without a third answer only two buttons are shown; escaping still yields null
            // through AskAsync.
            return thirdAnswer == null
                ? AskAsync(null, question, new AnswerOption(firstAnswer, true), new AnswerOption(secondAnswer, false))
                : AskAsync(null, question, new AnswerOption(firstAnswer, true), new AnswerOption(secondAnswer, false), new AnswerOption(thirdAnswer, null));
        }

        public void ShowWarning(string message)
        {
            // Nothing waits for the warning to close.
            _ = AskAsync(Resources.Warning, message, new AnswerOption(Resources.Ok, true));
        }

        public async Task<bool> ShowYesNoQuestionAsync(string question)
        {
            // Only the first answer gives true; No and an escaped dialog (null) both give false.
            return await AskAsync(null, question, new AnswerOption(Resources.Yes, true), new AnswerOption(Resources.No, false)).ConfigureAwait(true) == true;
        }

        public void ShowYesNoQuestionWithCallback(string question, Action<bool> callback)
        {
            _ = AnswerThen(AskAsync(null, question, new AnswerOption(Resources.Yes, true), new AnswerOption(Resources.No, false)), callback);
        }

        private static async Task AnswerThen(Task<bool?> answer, Action<bool> callback)
        {
            // ConfigureAwait(true) resumes on the captured context, so the callback runs there.
            var result = await answer.ConfigureAwait(true);
            // A null callback is allowed; the dialog is still shown.
            callback?.Invoke(result == true);
        }

        /// <summary>
        /// Shows the message with one button per answer; the task gives the value of the answer
        /// chosen, or null when the dialog was escaped.
        /// </summary>
        private async Task<bool?> AskAsync(string title, string message, params AnswerOption[] answers)
        {
            var viewModel = new QuestionDialogViewModel(title, message, answers);
            await ShowDialogFromViewModelAsync(viewModel).ConfigureAwait(true);
            // Read only after the window has finished, so it reflects the button pressed.
            return viewModel.Result;
        }

        #endregion

        #region Windows and views

        /// <summary>
        /// Builds the view and its window on the UI thread and shows it; a modal dialog is opened
        /// from the dispatcher queue, so the caller does not wait for it to close. onClosed runs
        /// once the dialog is over.
        /// </summary>
        private void Open(ConfirmationViewModelBase viewModel, bool isModal, CancellationToken cancellationToken, Action onClosed)
        {
            // Running onClosed here lets an awaiting task finish with the unshown view model
            // instead of hanging.
            if (cancellationToken.IsCancellationRequested)
            {
                onClosed();
                return;
            }

            var view = CreateView(viewModel);
            var window = new DialogWindow(viewModel, view, FindOwnerWindow(), EnableAnimations);
            // Cancellation can fire on any thread, so the close is sent back to the UI thread.
            var registration = cancellationToken.Register(() => _execute.OnUIThread(window.CloseFromViewModel));

            // A named local function gives one delegate that can later be unsubscribed; two
            // identical lambdas would not match.
            void Finish() => window.CloseFromViewModel();

            viewModel.FinishInteraction += Finish;
            window.Finished += (sender, args) =>
            {
                // Unhooking and disposing stop a later FinishInteraction or cancellation from
                // acting on a closed window and drop the view model's reference to it.
                viewModel.FinishInteraction -= Finish;
                registration.Dispose();
                onClosed();
            };

            if (isModal)
            {
                // Queuing ShowDialog lets Open and the caller's OnUIThread return before the
                // nested message loop starts; the queued call may run after a cancellation has
                // already closed the window.
                window.Dispatcher.BeginInvoke(new Action(window.ShowDialogUnlessClosed));
            }
            else
            {
                window.ShowUnlessClosed();
            }
        }

        private static FrameworkElement CreateView(ConfirmationViewModelBase viewModel)
        {
            var viewModelType = viewModel.GetType();
            // GetOrAdd may run FindViewType more than once when two threads ask for a new type
            // together; one result is kept.
            var viewType = ViewTypes.GetOrAdd(viewModelType, FindViewType)
                           ?? throw new InvalidOperationException($"No view found for {viewModelType.FullName}.");
            var view = (FrameworkElement)Activator.CreateInstance(viewType);
            view.DataContext = viewModel;
            return view;
        }

        /// <summary>
        /// The view of a view model type, or of its nearest base type that has one.
        /// </summary>
        private static Type FindViewType(Type viewModelType)
        {
            // Walks up from the concrete type and stops before ConfirmationViewModelBase, so e.g.
            // a FooEditViewModel deriving from FooViewModel with no FooEditView reuses FooView.
            for (var type = viewModelType; type != null && type != typeof(ConfirmationViewModelBase); type = type.BaseType)
            {
                var viewType = FindViewTypeByName(type);
                if (viewType != null)
                {
                    return viewType;
                }
            }

            return null;
        }

        private static Type FindViewTypeByName(Type viewModelType)
        {
            const string suffix = "ViewModel";
            var name = viewModelType.Name;
            if (!name.EndsWith(suffix, StringComparison.Ordinal))
            {
                // The walk then moves on to the base type.
                return null;
            }

            // FooViewModel -> FooView
            var viewName = name.Substring(0, name.Length - "Model".Length);
            // A type in the global namespace has no prefix, leaving the bare view name as the only
            // candidate.
            var ns = viewModelType.Namespace ?? string.Empty;
            var prefix = ns.Length == 0 ? string.Empty : ns + ".";
            // For App.ViewModels.FooViewModel the first two candidates are both App.Views.FooView
            // and the third App.ViewModels.FooView; Distinct leaves two. For
            // App.ViewModels.Sub.BarViewModel the first is null and the second gives
            // App.Views.Sub.BarView.
            var candidates = new[]
            {
                ns.EndsWith(".ViewModels", StringComparison.Ordinal) ? ns.Substring(0, ns.Length - "ViewModels".Length) + "Views." + viewName : null,
                prefix.Replace(".ViewModels.", ".Views.") + viewName,
                prefix + viewName
            }.Where(c => c != null).Distinct().ToList();

            // The view model's own assembly is tried first; dynamic assemblies are left out.
            var assemblies = new[] { viewModelType.Assembly }
                .Concat(AppDomain.CurrentDomain.GetAssemblies().Where(a => a != viewModelType.Assembly && !a.IsDynamic))
                .ToList();

            // Candidate order comes before assembly order: an earlier candidate found in any
            // assembly wins over a later candidate in the view model's assembly.
            foreach (var candidate in candidates)
            {
                foreach (var assembly in assemblies)
                {
                    var type = assembly.GetType(candidate, false);
                    if (IsView(type))
                    {
                        return type;
                    }
                }
            }

            // Last resort: a view of that name in any namespace, preferring the view model's assembly.
            foreach (var assembly in assemblies)
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (System.Reflection.ReflectionTypeLoadException e)
                {
                    // When some types fail to load, the ones that did load are still searched.
                    types = e.Types.Where(t => t != null).ToArray();
                }

                // Matches by short name only, so if several namespaces define it the first found
                // is used.
                var type = types.FirstOrDefault(t => t.Name == viewName && IsView(t));
                if (type != null)
                {
                    return type;
                }
            }

            return null;
        }

        private static bool IsView(Type type)
        {
            // Windows are rejected since the view goes inside a DialogWindow, and a public
            // parameterless constructor is required for Activator.CreateInstance.
            return type != null && !type.IsAbstract && typeof(FrameworkElement).IsAssignableFrom(type) &&
                   !typeof(Window).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null;
        }

        /// <summary>
        /// The window registered under the owner name, if it is shown; else the shown main window.
        /// </summary>
        private Window FindOwnerWindow()
        {
            Window owner = null;
            try
            {
                // Only a Unity-backed Prism container is searched; any other falls through to the
                // main window.
                if (!string.IsNullOrEmpty(_ownerWindowName) && ContainerLocator.Container is IContainerExtension<IUnityContainer> extension)
                {
                    var container = extension.Instance;
                    // The first registration matching both the name and a Window registered type
                    // is used.
                    var registration = container.Registrations.FirstOrDefault(r =>
                        r.Name == _ownerWindowName && typeof(Window).IsAssignableFrom(r.RegisteredType));
                    if (registration != null)
                    {
                        owner = container.Resolve(registration.RegisteredType, _ownerWindowName) as Window;
                    }
                }
            }
            catch (ResolutionFailedException)
            {
                owner = null;
            }

            owner ??= Application.Current?.MainWindow;
            // An owner not yet shown gives null, so the dialog opens without an owner.
            return owner != null && owner.IsVisible ? owner : null;
        }

        private static ConfirmationViewModelBase AsConfirmation(object viewModel)
        {
            // A null view model also throws, with null named in the message.
            return viewModel as ConfirmationViewModelBase
                   ?? throw new ArgumentException($"{viewModel?.GetType().FullName ?? "null"} is not a {nameof(ConfirmationViewModelBase)}.", nameof(viewModel));
        }

        #endregion
    }
}
