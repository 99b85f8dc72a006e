using System;

namespace ContextSDK.Model.Activities
{
    /// <inheritdoc />
    /// <summary>
    /// Base class for all file activities
    /// </summary>
    public abstract class FileActivityBase : ActivityBase
    {
        /// <summary>
        /// Additional text of the file
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// Flag if the file is deleted
        /// </summary>
        public bool Deleted { get; set; }
        /// <summary>
        /// Timestamp when the file was deleted
        /// </summary>
        public Int64 DeletedTsp { get; set; }
        /// <summary>
        /// Display name of the file
        /// </summary>
        public string DisplayName { get; set; }
        /// <summary>
        /// File name of the file
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// Size of the file
        /// </summary>
        public Int64 Size { get; set; }
        /// <summary>
        /// Checksum of the file
        /// </summary>
        public string CheckSum { get; set; }
        /// <summary>
        /// Timestamp when the file was downloaded for the last time
        /// </summary>
        public Int64 LastDownloadedTsp { get; set; }
        /// <summary>
        /// Number of downloads
        /// </summary>
        public int DownloadedCount { get; set; }
        /// <summary>
        /// Reference to file GUID
        /// </summary>
        public string ReferenceGuId { get; set; }

        /// <inheritdoc />
        protected FileActivityBase()
        {
        }
    }
}
