/*
 * Three invitation roles with explicit values 0 to 2, serializable.
 */
using System;

namespace ContextSDK.Model
{
    // ReSharper disable once InconsistentNaming
    [Serializable]
    public enum CommunicationInvitationRole
    {
        None = 0,
        Moderator = 1,
        All = 2
    }
}
