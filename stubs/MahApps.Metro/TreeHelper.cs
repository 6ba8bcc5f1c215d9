// Stand-in for MahApps.Metro.Controls.TreeHelper (MahApps.Metro, not served): finding the nearest ancestor
// of a type, through the visual tree and, where an element has no visual parent, the logical tree.
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace MahApps.Metro.Controls
{
    public static class TreeHelper
    {
        /// <summary>The nearest ancestor of type T, or null.</summary>
        public static T TryFindParent<T>(this DependencyObject child) where T : DependencyObject
        {
            var parent = GetParentObject(child);
            while (parent != null)
            {
                if (parent is T found)
                    return found;
                parent = GetParentObject(parent);
            }

            return null;
        }

        /// <summary>The visual parent, else the logical parent (content elements have only the latter).</summary>
        public static DependencyObject GetParentObject(this DependencyObject child)
        {
            if (child == null)
                return null;

            if (child is ContentElement contentElement)
            {
                return ContentOperations.GetParent(contentElement)
                       ?? (contentElement as FrameworkContentElement)?.Parent;
            }

            var visualParent = child is Visual or Visual3D ? VisualTreeHelper.GetParent(child) : null;
            return visualParent ?? LogicalTreeHelper.GetParent(child);
        }
    }
}
