namespace LanviTia.WpfHelpers.Data
{
    using System.Collections.Generic;

    /// <summary>
    /// Open and save file dialogs. The owner is a window or the view model of a shown window; a
    /// cancelled dialog gives a result whose IsValid is false.
    /// </summary>
    public interface IFileDialogService
    {
        FileDialogResult ShowOpenFileDialog(object ownerViewModel = null, IEnumerable<FileType> types = null, FileType selectedType = null, string initialDirectory = null);

        /// <summary>
        /// A defaultFileName with a directory opens the dialog in that directory.
        /// </summary>
        FileDialogResult ShowSaveFileDialog(object ownerViewModel = null, IEnumerable<FileType> enumerableFilters = null, FileType defaultFilter = null, string defaultFileName = null);
    }
}
