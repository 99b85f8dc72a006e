/*
 * Holds one file chunk's identifier, upload timestamp, sequence number, size and checksum as
 * settable properties.
 */
namespace ContextSDK.Model
{
    using System;

    [Serializable]
    public class FileChunk
    {
        public Guid GuId { get; set; }
        public Int64 UploadedTsp { get; set; }
        public int SequenceNumber { get; set; }
        public Int64 Size { get; set; }
        public string CheckSum { get; set; }
    }
}
