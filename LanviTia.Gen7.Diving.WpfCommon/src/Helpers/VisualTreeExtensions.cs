using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace LanviTia.Gen7.Diving.WpfCommon.Helpers;

public static class VisualTreeExtensions
{
    /// <summary>
    /// Every descendant of type T in the visual tree, depth first. A null root yields nothing.
    /// </summary>
    public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject depObj) where T : DependencyObject
    {
        if (depObj == null)
        {
            yield break;
        }

        for (var i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
        {
            var child = VisualTreeHelper.GetChild(depObj, i);
            if (child is T match)
            {
                yield return match;
            }

            foreach (var childOfChild in child.FindVisualChildren<T>())
            {
                yield return childOfChild;
            }
        }
    }
}
