using System;

namespace ContextSDK.Model
{
    [Serializable]
    public class ContextCommunicationUpdateModel
    {
        public string Subject { get; set; }
        public string Text { get; set; }
        public bool ReadOnly { get; set; }
        public int Lifetime { get; set; }
        public CommunicationInvitationRole AllowedToInvite { get; set; }
    }
}
