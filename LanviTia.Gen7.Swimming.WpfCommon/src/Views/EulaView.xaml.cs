/*
 * Shows a rich-text agreement and sets the view model's IsOk once the reader has scrolled to the
 * end. On load, a half-second timer starts and one of two embedded RTF resources, picked by
 * ShowPrivacyPolicy, is loaded into the box; each tick checks the scroll position until IsOk is
 * true, and unloading stops the timer.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;
using System.Windows.Threading;
using LanviTia.Gen7.Swimming.WpfCommon.ViewModels;

namespace LanviTia.Gen7.Swimming.WpfCommon.Views;

/// <summary>
/// Interaction logic for EulaView.xaml
/// </summary>
public partial class EulaView
{
    private DispatcherTimer _dispatcherTimer;

    public EulaView()
    {
        InitializeComponent();
        Loaded += OnLoaded;
        Unloaded += OnUnloaded;
    }

    private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
    {
        // The timer runs on the current dispatcher, so each tick runs on the UI thread and can
        // read the box's scroll values directly.
        _dispatcherTimer = new DispatcherTimer(
            TimeSpan.FromSeconds(0.5), 
            DispatcherPriority.DataBind,
            ScrollChecker,
            Dispatcher.CurrentDispatcher);

        _dispatcherTimer.Start();

        if (DataContext is EulaViewModel viewModel)
        {
            StreamResourceInfo rtfData;
            
            if (viewModel.ShowPrivacyPolicy)
            {
                rtfData = Application.GetResourceStream(new Uri("pack://application:,,,/LanviTia.Gen7.Swimming.WpfCommon;component/Resources/WELVANIX_Privacy_Policy_202012.rtf", UriKind.Absolute));
            }
            else
            {
                rtfData = Application.GetResourceStream(new Uri("pack://application:,,,/LanviTia.Gen7.Swimming.WpfCommon;component/Resources/WELVANIX_Authorized_User_Terms_of_Use_201706.rtf", UriKind.Absolute));
            }

            using (Stream stream = rtfData?.Stream)
            {
                if (stream != null)
                {
                    rtfBox.Selection.Load(stream, DataFormats.Rtf);
                }
            
                rtfBox.UpdateLayout();
            }
        }
    }

    private void OnUnloaded(object sender, RoutedEventArgs routedEventArgs)
    {
        // A later Loaded event creates a new timer, so none is reused.
        _dispatcherTimer.Stop();
        _dispatcherTimer = null;
    }

    private void ScrollChecker(object sender, EventArgs e)
    {
        if ((DataContext as EulaViewModel).IsOk == false)
        {
            // The end is reached when the offset equals the extent minus the viewport; with an
            // extent of 1000 and a viewport of 400, IsOk is set once the offset reaches 600.
            if (rtfBox.VerticalOffset >= rtfBox.ExtentHeight - rtfBox.ViewportHeight)
            {
                (DataContext as EulaViewModel).IsOk = true;
            }
        }
    }
}
