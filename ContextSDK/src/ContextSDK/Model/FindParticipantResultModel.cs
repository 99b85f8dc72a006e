using System;

namespace ContextSDK.Model
{
    /// <summary>
    /// Both members are value types, so neither can be null.
    /// </summary>
    [Serializable]
    public class FindParticipantResultModel
    {
        public Guid ParticipantGuId { get; set; }
        public FindParticipantResultType Result { get; set; }
    }
}
