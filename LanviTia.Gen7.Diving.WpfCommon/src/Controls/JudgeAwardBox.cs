using System.Windows;
using System.Windows.Controls;

namespace LanviTia.Gen7.Diving.WpfCommon.Controls;

/// <summary>
/// The text box that holds one judge's award on the scoring screen. JudgeNumber ties the box to
/// its judge, so the screen can focus the box of a selected judge and tell the view model which
/// judge a focused box belongs to.
/// </summary>
public class JudgeAwardBox : TextBox
{
    public static readonly DependencyProperty JudgeNumberProperty =
        DependencyProperty.Register(nameof(JudgeNumber), typeof(int), typeof(JudgeAwardBox), new PropertyMetadata(0));

    public int JudgeNumber
    {
        get => (int)GetValue(JudgeNumberProperty);
        set => SetValue(JudgeNumberProperty, value);
    }
}
