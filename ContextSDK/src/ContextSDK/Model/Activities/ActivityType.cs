/*
 * Names the kinds of activity; no explicit values are set, so they number from zero in declaration
 * order, with Log as 0.
 */
using System.ComponentModel.DataAnnotations;

namespace ContextSDK.Model.Activities
{
    public enum ActivityType
    {
        Log,
        CommunicationCreated,
        CommunicationChanged,
        CommunicationDeleted,
        ParticipantUpdated,
        ParticipantJoined,
        ParticipantLeft,
        SmsNotificationSent,
        EmailNotificationSent,
        MessageCreated,
        MessageDeleted,
        FileCreated,
        FileUploaded,
        FileDownloaded,
        FileDeleted,
    }
}
