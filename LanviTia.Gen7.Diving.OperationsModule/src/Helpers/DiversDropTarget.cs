using System;
using System.Collections;
using System.Linq;
using System.Windows;
using GongSolutions.Wpf.DragDrop;
using LanviTia.Gen7.Diving.Common.Models;

namespace LanviTia.Gen7.Diving.OperationsModule.Helpers;

/// <summary>
/// Raised once a drop has renumbered the divers; Data is the diver that was dropped.
/// </summary>
public class DropCompleteEventArgs : EventArgs
{
    public DropCompleteEventArgs(object data)
    {
        Data = data;
    }

    public object Data { get; }
}

/// <summary>
/// Drag reordering of the diver list: a diver dropped between two others takes that place, and the
/// divers that have a dive order are numbered 1, 2, 3 … in the list's new sequence (divers without
/// one keep none). Only Order on the in-memory divers changes; DropComplete lets the screen store it.
/// </summary>
public class DiversDropTarget : IDropTarget
{
    public event EventHandler<DropCompleteEventArgs> DropComplete;

    public void DragOver(IDropInfo dropInfo)
    {
        if (dropInfo.Data is Diver && dropInfo.TargetCollection != null)
        {
            dropInfo.DropTargetAdorner = DropTargetAdorners.Insert;
            dropInfo.Effects = DragDropEffects.Move;
        }
        else
        {
            dropInfo.Effects = DragDropEffects.None;
        }
    }

    public void Drop(IDropInfo dropInfo)
    {
        if (dropInfo.Data is not Diver dropped || dropInfo.TargetCollection == null)
        {
            return;
        }

        var divers = dropInfo.TargetCollection.Cast<object>().OfType<Diver>().ToList();
        var oldIndex = divers.IndexOf(dropped);
        var insertIndex = Math.Clamp(dropInfo.InsertIndex, 0, divers.Count);
        if (oldIndex >= 0)
        {
            divers.RemoveAt(oldIndex);
            // Taking the diver out first moves every later position up by one.
            if (oldIndex < insertIndex)
            {
                insertIndex--;
            }
        }

        divers.Insert(insertIndex, dropped);

        var order = 1;
        foreach (var diver in divers.Where(d => d.Order != null))
        {
            diver.Order = order++;
        }

        DropComplete?.Invoke(this, new DropCompleteEventArgs(dropped));
    }
}
