using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.WpfHelpers;
using LanviTia.WpfHelpers.Data;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Microsoft.Extensions.Logging;
using Prism.Modularity;
using System.Windows;
using LanviTia.Gen7.Swimming.Common.Properties;
using static LanviTia.Gen7.Swimming.Common.Helpers.SwimmingConstants;
using LanviTia.WpfHelpers.Helpers;

namespace LanviTia.Gen7.Swimming.PaceClockW32.SettingsModule.ViewModels;

/// <summary>
/// SettingsViewModel.
/// </summary>
public class SettingsViewModel : BindableBase
{
}
