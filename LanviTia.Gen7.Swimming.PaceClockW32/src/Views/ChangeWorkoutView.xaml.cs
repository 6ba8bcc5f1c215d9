/*
 * Code-behind for the workout-change view, which the container builds with its
 * ChangeWorkoutViewModel through the navigation pairing registered in MainModule.
 */
using System.Windows;
using System.Windows.Controls;
using LanviTia.Gen7.Swimming.PaceClockCommon.Models;
using LanviTia.Gen7.Swimming.PaceClockW32.ViewModels;
using LanviTia.Gen7.Swimming.PaceClockW32.ValueConverters;
using LanviTia.Gen7.Swimming.PaceClockW32.Views;
using LanviTia.Gen7.Swimming.PaceClockW32.Services;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Messages;
using LanviTia.Gen7.Swimming.Common.Models;
using LanviTia.Gen7.Swimming.Common.PubSubEvents;
using LanviTia.Gen7.Swimming.Common.Utilities;
using LanviTia.WpfHelpers;
using LanviTia.WpfHelpers.Controls;
using Prism.Events;
using Prism.Ioc;
using Microsoft.Extensions.Logging;
using Unity;

namespace LanviTia.Gen7.Swimming.PaceClockW32.Views;

/// <summary>
/// ChangeWorkoutView.xaml code behind.
/// </summary>
public partial class ChangeWorkoutView
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ChangeWorkoutView" /> class.
    /// </summary>
    /// <param name="vm">The <see cref="ChangeWorkoutViewModel" /> object.</param>
    public ChangeWorkoutView(ChangeWorkoutViewModel vm)
    {
        // The XAML has to be loaded before the data context is set, so the bindings it declares
        // exist when they pick up the view model.
        InitializeComponent();
        // The only constructor takes the view model, so this view cannot be created without one.
        DataContext = vm;
    }
}
