/*
 * Outcome of creating a participant: success, or already existing.
 */
using System;

namespace ContextSDK.Model
{
    [Serializable]
    public enum CreateParticipantResultType
    {
        Success = 0,

        ParticipantAlreadyExists = 1,
    }
}
