namespace LanviTia.WpfHelpers.Data
{
    /// <summary>
    /// The file chosen in a file dialog and the filter entry it was chosen under.
    /// </summary>
    public class FileDialogResult
    {
        /// <summary>
        /// The result of a cancelled dialog.
        /// </summary>
        public FileDialogResult()
        {
        }

        public FileDialogResult(string fileName, FileType selectedFileType)
        {
            FileName = fileName;
            SelectedFileType = selectedFileType;
        }

        public string FileName { get; }

        public bool IsValid => FileName != null && SelectedFileType != null;

        public FileType SelectedFileType { get; }
    }
}
