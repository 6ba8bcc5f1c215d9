// Stand-in for gong-wpf-dragdrop (GongSolutions.Wpf.DragDrop, not served): IDropTarget, IDropInfo, the
// drop-target adorner types and the DragDrop attached properties. The attached properties only store
// their values; no drag is started or routed here.
using System;
using System.Collections;
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("urn:gong-wpf-dragdrop", "GongSolutions.Wpf.DragDrop")]
[assembly: XmlnsPrefix("urn:gong-wpf-dragdrop", "dd")]

namespace GongSolutions.Wpf.DragDrop
{
    /// <summary>What a drop target is told about a drag over it or a drop on it.</summary>
    public interface IDropInfo
    {
        /// <summary>The dragged item.</summary>
        object Data { get; }

        /// <summary>The index in the target collection the item would be inserted at.</summary>
        int InsertIndex { get; }

        /// <summary>The collection of the items control under the drop.</summary>
        IEnumerable TargetCollection { get; }

        /// <summary>The item under the mouse.</summary>
        object TargetItem { get; }

        /// <summary>Set by DragOver: which drop is allowed.</summary>
        DragDropEffects Effects { get; set; }

        /// <summary>Set by DragOver: the adorner type shown (DropTargetAdorners.Insert, .Highlight).</summary>
        Type DropTargetAdorner { get; set; }
    }

    /// <summary>A handler for drags over and drops on an items control.</summary>
    public interface IDropTarget
    {
        void DragOver(IDropInfo dropInfo);

        void Drop(IDropInfo dropInfo);
    }

    /// <summary>The adorner types a drop target can ask for.</summary>
    public static class DropTargetAdorners
    {
        public static Type Insert { get; } = typeof(DropTargetInsertionAdorner);

        public static Type Highlight { get; } = typeof(DropTargetHighlightAdorner);
    }

    public class DropTargetInsertionAdorner
    {
    }

    public class DropTargetHighlightAdorner
    {
    }

    /// <summary>The attached properties that make an items control a drag source or drop target.</summary>
    public static class DragDrop
    {
        public static readonly DependencyProperty IsDragSourceProperty =
            DependencyProperty.RegisterAttached("IsDragSource", typeof(bool), typeof(DragDrop), new PropertyMetadata(false));

        public static readonly DependencyProperty IsDropTargetProperty =
            DependencyProperty.RegisterAttached("IsDropTarget", typeof(bool), typeof(DragDrop), new PropertyMetadata(false));

        public static readonly DependencyProperty DropHandlerProperty =
            DependencyProperty.RegisterAttached("DropHandler", typeof(IDropTarget), typeof(DragDrop));

        public static bool GetIsDragSource(UIElement target) => (bool)target.GetValue(IsDragSourceProperty);

        public static void SetIsDragSource(UIElement target, bool value) => target.SetValue(IsDragSourceProperty, value);

        public static bool GetIsDropTarget(UIElement target) => (bool)target.GetValue(IsDropTargetProperty);

        public static void SetIsDropTarget(UIElement target, bool value) => target.SetValue(IsDropTargetProperty, value);

        public static IDropTarget GetDropHandler(UIElement target) => (IDropTarget)target.GetValue(DropHandlerProperty);

        public static void SetDropHandler(UIElement target, IDropTarget value) => target.SetValue(DropHandlerProperty, value);
    }
}
