using System;

namespace ContextSDK.Model.Activities
{
    /// <summary>
    /// Progress of a chunked upload, raised after each accepted chunk.
    /// </summary>
    public class FileUploadedProgress
    {
        public Guid FileResourceGuid { get; set; }
        public int CountUploadedChunks { get; set; }
        public int CountFileChunks { get; set; }
        public long BytesUploaded { get; set; }
        public long BytesTotal { get; set; }
    }
}
