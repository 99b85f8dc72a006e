using System;

namespace ContextSDK.Model.Activities
{
    /// <summary>
    /// Progress of a chunked download, raised after each downloaded chunk.
    /// </summary>
    public class FileDownloadProgress
    {
        public Guid FileResourceGuid { get; set; }
        public int CountDownloadedChunks { get; set; }
        public int CountFileChunks { get; set; }
    }
}
