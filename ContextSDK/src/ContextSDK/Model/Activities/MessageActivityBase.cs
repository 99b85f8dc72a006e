using System;

namespace ContextSDK.Model.Activities
{
    /// <inheritdoc />
    /// <summary>
    /// Base class for all message activities
    /// </summary>
    public abstract class MessageActivityBase : ActivityBase
    {
        /// <summary>
        /// Text of the message
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// Flag if the message was deleted
        /// </summary>
        public bool Deleted { get; set; }
        /// <summary>
        /// Timestamp when the message was deleted
        /// </summary>
        public Int64 DeletedTsp { get; set; }

        /// <inheritdoc />
        protected MessageActivityBase()
        {
        }
    }
}
