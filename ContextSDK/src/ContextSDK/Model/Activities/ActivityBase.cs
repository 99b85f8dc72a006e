using System;
using ContextSDK.Utils;

namespace ContextSDK.Model.Activities
{
    /// <summary>
    /// Base class for all activities of the activity feed
    /// </summary>
    public abstract class ActivityBase
    {
        /// <summary>
        /// Guid of the activity
        /// </summary>
        public Guid Guid { get; set; }
        /// <summary>
        /// Time of the activity in Unix milliseconds
        /// </summary>
        public long TimestampUnix { get; set; }
        /// <summary>
        /// Time of the activity as ISO string
        /// </summary>
        public string TimestampIso { get; set; }
        /// <summary>
        /// Time of the activity in local time
        /// </summary>
        public DateTime Timestamp => ModelMapper.MapUnixTimestamp(TimestampUnix);
        public Guid CommunicationGuId { get; set; }
        public Guid ParticipantGuId { get; set; }
        public Guid ParentGuId { get; set; }
        public Guid ResourceGuId { get; set; }
        public string ParticipantName { get; set; }

        /// <summary>
        /// The kind of the activity
        /// </summary>
        public abstract ActivityType ActivityType { get; }
    }
}
