/*
 * Holds a created participant's Guid together with its CreateParticipantResultType outcome.
 */
using System;

namespace ContextSDK.Model
{
    [Serializable]
    public class CreateParticipantResultModel
    {
        public Guid ParticipantGuid { get; set; }
        public CreateParticipantResultType Result { get; set; }
    }
}
