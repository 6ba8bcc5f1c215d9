namespace LanviTia.WpfHelpers.Services
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using LanviTia.WpfHelpers.Data;
    using Microsoft.Win32;

    /// <summary>
    /// Open and save file dialogs of WPF. The filter list is built from the file types; the
    /// result carries the chosen file and the file type whose filter was selected.
    /// </summary>
    public class FileDialogService : IFileDialogService
    {
        /// <summary>
        /// A null type list gives an empty filter, and a selected type that is not in the list
        /// falls back to the first filter.
        /// </summary>
        public FileDialogResult ShowOpenFileDialog(object ownerViewModel = null, IEnumerable<FileType> types = null, FileType selectedType = null, string initialDirectory = null)
        {
            var fileTypes = types?.ToList() ?? new List<FileType>();
            var dialog = new OpenFileDialog();
            Prepare(dialog, fileTypes, selectedType);
            if (!string.IsNullOrEmpty(initialDirectory))
            {
                dialog.InitialDirectory = initialDirectory;
            }

            return Show(dialog, ownerViewModel, fileTypes);
        }

        public FileDialogResult ShowSaveFileDialog(object ownerViewModel = null, IEnumerable<FileType> enumerableFilters = null, FileType defaultFilter = null, string defaultFileName = null)
        {
            var fileTypes = enumerableFilters?.ToList() ?? new List<FileType>();
            var dialog = new SaveFileDialog();
            Prepare(dialog, fileTypes, defaultFilter);
            if (!string.IsNullOrEmpty(defaultFileName))
            {
                // Only the file name part goes into FileName. A directory part, if given, becomes
                // the starting folder instead.
                var directory = Path.GetDirectoryName(defaultFileName);
                if (!string.IsNullOrEmpty(directory))
                {
                    dialog.InitialDirectory = directory;
                }

                dialog.FileName = Path.GetFileName(defaultFileName);
            }

            // The default extension comes from the default filter, else from the first file type.
            // With no file types, no extension is added.
            var chosenType = defaultFilter ?? fileTypes.FirstOrDefault();
            if (chosenType != null)
            {
                dialog.DefaultExt = chosenType.FileExtension;
                dialog.AddExtension = true;
            }

            return Show(dialog, ownerViewModel, fileTypes);
        }

        private static void Prepare(FileDialog dialog, IList<FileType> fileTypes, FileType selectedType)
        {
            dialog.Filter = string.Join("|", fileTypes.Select(t => t.Filter));
            // IndexOf gives -1 for a type that is not in the list, and Max turns that into the
            // first filter. For example, list index 2 becomes FilterIndex 3.
            var index = selectedType == null ? 0 : fileTypes.IndexOf(selectedType);
            // FilterIndex counts from 1.
            dialog.FilterIndex = Math.Max(index, 0) + 1;
        }

        private static FileDialogResult Show(FileDialog dialog, object owner, IList<FileType> fileTypes)
        {
            var ownerWindow = FindOwnerWindow(owner);
            var result = ownerWindow != null ? dialog.ShowDialog(ownerWindow) : dialog.ShowDialog();
            // Both null and false count as not chosen, so either gives an empty result.
            if (result != true)
            {
                return new FileDialogResult();
            }

            // A FilterIndex outside 1..Count falls back to the first type. It is null when the
            // list is empty.
            var selected = dialog.FilterIndex >= 1 && dialog.FilterIndex <= fileTypes.Count
                ? fileTypes[dialog.FilterIndex - 1]
                : fileTypes.FirstOrDefault();
            return new FileDialogResult(dialog.FileName, selected);
        }

        /// <summary>
        /// The owner is the window itself, or the shown window whose data context is the given
        /// view model.
        /// </summary>
        private static Window FindOwnerWindow(object owner)
        {
            if (owner == null)
            {
                return null;
            }

            if (owner is Window window)
            {
                return window;
            }

            // Without a WPF Application there is no owner and the dialog shows unowned. A window
            // matches on its own DataContext or on that of its root content.
            return Application.Current?.Windows.OfType<Window>().FirstOrDefault(w =>
                ReferenceEquals(w.DataContext, owner) ||
                (w.Content is FrameworkElement content && ReferenceEquals(content.DataContext, owner)));
        }
    }
}
