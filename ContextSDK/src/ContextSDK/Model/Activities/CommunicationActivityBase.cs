using System;

namespace ContextSDK.Model.Activities
{
    /// <inheritdoc />
    /// <summary>
    /// Base class for all communication activities
    /// </summary>
    public abstract class CommunicationActivityBase : ActivityBase
    {
        /// <summary>
        /// Title of the communication
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Text of the communication
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// Flag if the communication is read-only
        /// </summary>
        public bool ReadOnly { get; set; }
        /// <summary>
        /// The lifetime of the communication
        /// </summary>
        public int Lifetime { get; set; }
        /// <summary>
        /// The allowance to invite new participants to the communication
        /// </summary>
        public CommunicationInvitationRole AllowedToInvite { get; set; }
        /// <summary>
        /// Flag if the communication was deleted
        /// </summary>
        public bool Deleted { get; set; }
        /// <summary>
        /// Timestamp when this communication was deleted
        /// </summary>
        public Int64 DeletedTsp { get; set; }
        /// <summary>
        /// Timestamp when this communication is end of its life
        /// </summary>
        public Int64 EndOfLifeTimeTsp { get; set; }

        /// <inheritdoc />
        protected CommunicationActivityBase()
        {
        }
    }
}
