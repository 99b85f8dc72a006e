/*
 * Outcome of a participant search: one hit, several, or none.
 */
using System;

namespace ContextSDK.Model
{
    [Serializable]
    public enum FindParticipantResultType
    {
        UniqueHit = 0,

        MultipleHits = 1,

        NotFound = 2
    }
}
