namespace LanviTia.WpfHelpers.Data
{
    /// <summary>
    /// One entry of a file dialog's filter list. The extension keeps its dot and may list more
    /// patterns after ';', e.g. ".txt;*.dat".
    /// </summary>
    public class FileType
    {
        public FileType(string description, string fileExtension)
        {
            Description = description;
            FileExtension = fileExtension;
        }

        public string Description { get; }

        public string FileExtension { get; }

        /// <summary>
        /// The filter text of this entry, e.g. "CSV File|*.csv".
        /// </summary>
        public string Filter => Description + "|*" + FileExtension;
    }
}
