using System;
using System.Collections.Generic;

namespace ContextSDK.Model
{
    [Serializable]
    public class FileChunksMetaData
    {
        public Guid FileGuId { get; set; }
        public int CountProcessedChunks { get; set; }
        /// <summary>
        /// FileChunks has no initializer, so it stays null until it is set or deserialized.
        /// </summary>
        public List<FileChunk> FileChunks { get; set; }
    }
}
