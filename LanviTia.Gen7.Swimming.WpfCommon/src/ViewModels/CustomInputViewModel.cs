/*
 * Holds the title, question and optional prefilled answer for a prompt; the constructor sets all
 * three through the property setters, so Input starts null unless one is given.
 */
using LanviTia.WpfHelpers.BaseClasses;

namespace LanviTia.Gen7.Swimming.WpfCommon.ViewModels;

public class CustomInputViewModel : ConfirmationViewModelBase
{
    private string _input;
    private string _question;

    public CustomInputViewModel(string title, string question, string input = null) {
        Title = title;
        Question = question;
        Input = input;
    }

    public string Input {
        get => _input;
        set => SetProperty(ref _input, value);
    }

    public string Question {
        get => _question;
        set => SetProperty(ref _question, value);
    }
    
}
