namespace LanviTia.WpfHelpers.Services.Dialogs
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;
    using LanviTia.WpfHelpers.BaseClasses;
    using LanviTia.WpfHelpers.Data.Commands;

    /// <summary>
    /// A message with one button per answer. Choosing an answer records its value in Result and
    /// confirms the dialog; escaping it leaves Result null.
    /// </summary>
    internal sealed class QuestionDialogViewModel : ConfirmationViewModelBase
    {
        private bool? _result;

        public QuestionDialogViewModel(string title, string message, IEnumerable<AnswerOption> answers)
        {
            Title = title;
            Message = message;
            Answers = answers.Select(a => new AnswerButton(a.Text, new DebouncedDelegateCommand(() => Answer(a.Value)))).ToList();
        }

        public IReadOnlyList<AnswerButton> Answers { get; }

        public string Message { get; }

        public bool? Result
        {
            get => _result;
            private set => SetProperty(ref _result, value);
        }

        protected override void Cancel()
        {
            Result = null;
            base.Cancel();
        }

        private void Answer(bool? value)
        {
            Result = value;
            Ok(null);
        }
    }

    /// <summary>
    /// The caption of an answer and the value it stands for.
    /// </summary>
    internal sealed record AnswerOption(string Text, bool? Value);

    internal sealed record AnswerButton(string Text, ICommand Command);
}
