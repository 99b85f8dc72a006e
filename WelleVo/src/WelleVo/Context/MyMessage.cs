using ContextSDK.Model.Persistence;
using System;
using System.Collections.Generic;

namespace WelleVo.Context
{
    /// <summary>
    /// Example entity implementation
    /// </summary>
    public class MyMessage
        : BaseEntity, ContextSDK.Model.Persistence.IContextMessage
    {
        /* You can add any other logical property the message can have */
        /* but keep in mind you can always implement more Properties */
        /* if you don't let this be depended on a specific architecture */
        public Guid CreatedActivityGuid { get; set; }
        /// <summary>
        /// Set true for join notices built by the persistence class; the mappers set it false.
        /// </summary>
        public bool SystemMessage { get; set; }
        public string Content { get; set; }
        public DateTime? DeletedTimestamp { get; set; }
        public MyUser Creator { get; set; }
        public MyCommunication CommunicationModel { get; set; }
        public MyMessage ParentMessage { get; set; }
        public DateTime? ReadTimestamp { get; set; }
        public string FileDisplayName { get; set; }
        /// <summary>
        /// Null for text messages. For files it holds the size taken from the upload activity.
        /// </summary>
        public long? Size { get; set; }
        public bool IsFile { get; set; }

        /// <summary>
        /// Starts empty. Each download event appends to it, duplicates included.
        /// </summary>
        public List<MyUser> DownloadedBy { get; set; } = new List<MyUser>();

        public override string ToString()
        {
            // Creator, CommunicationModel and DownloadedBy are not printed.
            return base.ToString() +
            $"{nameof(Content)}: {Content}, " +
            $"{nameof(FileDisplayName)}: {FileDisplayName}, " +
            $"{nameof(DeletedTimestamp)}: {DeletedTimestamp}, " +
            $"{nameof(SystemMessage)}: {SystemMessage}, " +
            $"{nameof(Size)}: {Size}, " +
            $"{nameof(IsFile)}: {IsFile}, " +
            $"{nameof(ReadTimestamp)}: {ReadTimestamp}";
        }
    }
}
