using ContextSDK.Model;
using ContextSDK.Model.Persistence;
using System;
using System.Collections.Generic;

namespace WelleVo.Context
{
    /// <summary>
    /// Example entity implementation
    /// </summary>
    public class MyCommunication
        : BaseEntity, ContextSDK.Model.Persistence.IContextCommunication
    {
        /* You can add any other logical property the communication can have */
        /* but keep in mind you can always implement more Properties */
        /* if you don't let this be depended on a specific architecture */
        public string Title { get; set; }
        /// <summary>
        /// Both collections below start empty, so Add works on a new instance without setup; their
        /// setters still allow null.
        /// </summary>
        public string Description { get; set; }
        public bool ReadOnly { get; set; }
        public bool Deleted { get; set; }
        public int LifeTime { get; set; }
        /// <summary>
        /// Not nullable: an end-of-life value of zero becomes the epoch in local time rather than
        /// null.
        /// </summary>
        public DateTime EndOfLifeTimeTimestamp { get; set; }
        public CommunicationInvitationRole InvitationsAllowedBy { get; set; }
        public DateTime? DeletedTimestamp { get; set; }
        public List<MyUser> Participants { get; set; } = new List<MyUser>();
        public List<MyMessage> Messages { get; set; } = new List<MyMessage>();
        public MyUser Creator { get; set; }

        public override string ToString()
        {
            // List properties print their type name, not their items, because List<T> does not
            // override ToString.
            return base.ToString() +
            $"{nameof(Title)}: {Title}, " +
            $"{nameof(Description)}: {Description}, " +
            $"{nameof(ReadOnly)}: {ReadOnly}, " +
            $"{nameof(Deleted)}: {Deleted}, " +
            $"{nameof(LifeTime)}: {LifeTime}, " +
            $"{nameof(EndOfLifeTimeTimestamp)}: {EndOfLifeTimeTimestamp}, " +
            $"{nameof(InvitationsAllowedBy)}: {InvitationsAllowedBy}, " +
            $"{nameof(DeletedTimestamp)}: {DeletedTimestamp}, " +
            $"{nameof(Creator)}: {Creator}, " +
            $"{nameof(Participants)}: {Participants}, " +
            $"{nameof(Messages)}: {Messages}";
        }
    }
}
