using System;
using System.Linq;
using System.Windows;
using System.Windows.Navigation;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.WpfHelpers;
using LanviTia.WpfHelpers.Data;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Microsoft.Extensions.Logging;
using Prism.Regions;
using Unity;
using LanviTia.Gen7.Swimming.Common.Properties;
using static LanviTia.Gen7.Swimming.Common.Helpers.SwimmingConstants;

namespace LanviTia.Gen7.Swimming.PaceClockW32.SettingsModule.ViewModels;

/// <summary>
/// SettingsToolBarViewModel.
/// </summary>
public class SettingsToolBarViewModel : ModelBase, INavigationAware
{
    private readonly IDialogService _dialogService;
    private readonly IRegionManager _regionManager;
    private string? _fromView;
    private DelegateCommand? _goBackCommand;
    private IRegionNavigationService? _navigationService;
    private DelegateCommand? _saveAndGoBackCommand;

    /// <summary>
    /// Initializes a new instance of the <see cref="SettingsToolBarViewModel" /> class.
    /// </summary>
    /// <param name="regionManager">Regions Manager.</param>
    /// <param name="dialogService">IDialogService.</param>
    public SettingsToolBarViewModel(IRegionManager regionManager, IDialogService dialogService)
    {
        _regionManager = regionManager;
        _dialogService = dialogService;
    }

    /// <summary>
    /// Goes back.
    /// </summary>
    public DelegateCommand GoBackCommand => _goBackCommand ??= new DelegateCommand(GoBack);

    /// <summary>
    /// Saves and goes back.
    /// </summary>
    public DelegateCommand SaveAndGoBackCommand => _saveAndGoBackCommand ??= new DelegateCommand(SaveAndGoBack);
    /// <summary>
    /// async void because DelegateCommand takes a synchronous action; an exception after the await
    /// goes to the dispatcher instead of the command.
    /// </summary>
    private async void GoBack()
    {
        bool? result =
            await _dialogService.ShowQuestionWithAnswersAsync(Resources.ReallyGoBackFromSettings, Resources.Save,
                Resources.DontSave, Resources.Cancel);

        // Only true and false navigate back; any other result leaves the settings view shown. Both
        // branches return to the view named in "from" and differ only in the "save" flag.
        if (result == true)
        {
            Prism.Regions.NavigationParameters saveTrue = new()
            {
                { "save", true }
            };
            // The target comes from _fromView as a relative URI, so OnNavigatedTo must have run
            // with a "from" parameter before this command is used.
            ContainerLocator.Current.Resolve<IRegionManager>()
                .RequestNavigate(RegionNames.MainRegion, new Uri(_fromView, UriKind.Relative), saveTrue);
        }
        else if (result == false)
        {
            Prism.Regions.NavigationParameters saveFalse = new()
            {
                { "save", false }
            };
            ContainerLocator.Current.Resolve<IRegionManager>()
                .RequestNavigate(RegionNames.MainRegion, new Uri(_fromView, UriKind.Relative), saveFalse);
        }
    }
    /// <summary>
    /// Skips the question and always returns with "save" set to true.
    /// </summary>
    private void SaveAndGoBack()
    {
        Prism.Regions.NavigationParameters saveTrue = new()
        {
            { "save", true }
        };
        ContainerLocator.Current.Resolve<IRegionManager>()
            .RequestNavigate(RegionNames.MainRegion, new Uri(_fromView, UriKind.Relative), saveTrue);
    }

    #region INavigationAware Members

    /// <summary>
    /// Determines whether this instance is navigation target.
    /// </summary>
    /// <param name="navigationContext">The navigation context.</param>
    /// <returns>
    /// 	<c>true</c> if this instance is navigation target; otherwise, <c>false</c>.
    /// </returns>
    public bool IsNavigationTarget(NavigationContext navigationContext) => true;

    /// <summary>
    /// Called when [navigated from].
    /// </summary>
    /// <param name="navigationContext">The navigation context.</param>
    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
    }

    /// <summary>
    /// Called when [navigated to].
    /// </summary>
    /// <param name="navigationContext">The navigation context.</param>
    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        _navigationService = navigationContext.NavigationService;
        // Callers must pass "from" with the name of the view to return to, because both back
        // commands build their target URI from it.
        _fromView = (string)navigationContext.Parameters["from"];
    }

    #endregion
}
