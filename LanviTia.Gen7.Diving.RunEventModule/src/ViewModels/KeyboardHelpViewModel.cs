/*
 * Confirmation dialog model that only sets a fixed title for keyboard help.
 */
using LanviTia.WpfHelpers.BaseClasses;

namespace LanviTia.Gen7.Diving.RunEventModule.ViewModels;

internal class KeyboardHelpViewModel : ConfirmationViewModelBase
{
    public KeyboardHelpViewModel()
    {
        Title = "Manual Judges' Award Entry";
    }
}
