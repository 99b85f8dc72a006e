using System;

namespace ContextSDK.Model
{
    /// <summary>
    /// Plain title and description; the SDK encrypts both before they are sent.
    /// </summary>
    [Serializable]
    public class CreateCommunicationModel
    {
        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Lifetime in days.
        /// </summary>
        public int LifeTime { get; set; }
        public bool ReadOnly { get; set; }
        public CommunicationInvitationRole InvitationsAllowed { get; set; }
    }
}
