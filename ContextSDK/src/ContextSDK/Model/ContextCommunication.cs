using System;

namespace ContextSDK.Model
{
    /// <summary>
    /// A communication as the service lists it; Title and Text are encrypted with the
    /// communication key.
    /// </summary>
    [Serializable]
    public class ContextCommunication
    {
        public DateTime Created { get; set; }
        public Guid CommunicationGuId { get; set; }
        public Guid ParticipantGuId { get; set; }
        public Guid ParentGuId { get; set; }
        public Guid ResourceGuId { get; set; }
        public string ParticipantName { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public bool ReadOnly { get; set; }
        public int Lifetime { get; set; }
        public CommunicationInvitationRole AllowedToInvite { get; set; }
        public bool Deleted { get; set; }
        public long DeletedTsp { get; set; }
        public long EndOfLifeTimeTsp { get; set; }
    }
}
