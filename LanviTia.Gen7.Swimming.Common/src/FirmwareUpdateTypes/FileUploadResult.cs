/*
 * Plain result of a file upload: file name, length in bytes and local file path.
 */
namespace LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes
{
    public class FileUploadResult
    {

        #region Properties

        public long FileLength { get; set; }

        public string FileName { get; set; }

        public string LocalFilePath { get; set; }

        #endregion Properties

    }
}
