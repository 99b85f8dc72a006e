using System;

namespace ContextSDK.Model
{
    /// <summary>
    /// File record of a communication; FileName, DisplayName and Text are encrypted, timestamps
    /// are Unix milliseconds.
    /// </summary>
    [Serializable]
    public class FileMetaData
    {
        public Guid FileGuId { get; set; }
        public long CreatedTsp { get; set; }
        public string DisplayName { get; set; }
        public string FileName { get; set; }
        public long Size { get; set; }
        public string CheckSum { get; set; }
        public string Text { get; set; }
        public int DownloadCount { get; set; }
        public long LastDownloadTsp { get; set; }
        public bool Deleted { get; set; }
        public long DeletedTsp { get; set; }
    }
}
