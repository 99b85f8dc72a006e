/*
 * Converts activity records from the Context API layer into SDK activity classes, and converts
 * participant and communication data between the two layers. The list mapper takes the Activity
 * from each container and passes it to a private dispatcher, which tries the known API activity
 * types in turn with an as cast and hands the first match to that type's Map overload. The typed
 * overloads build new objects with object initializers, mostly copying property by property,
 * renaming GuId, Timestamp and TimestampISO, and sending AllowedToInvite, Language, Country and
 * Role through ModelMapper.Map. The class has no fields, so calls share no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ContextSDK.Model.Activities;
using ContextSDK.Api.Activities;

namespace ContextSDK.Utils
{
    /// <summary>
    /// Every Map overload is picked at compile time from the static type of its argument, so the
    /// dispatcher casts to the concrete API type first in order to reach the right overload.
    /// </summary>
    internal static class ActivityMapper
    {
        /// <summary>
        /// Returns null for any activity type not tested below. Callers of the list mapper must
        /// expect null entries.
        /// </summary>
        private static ActivityBase RetrieveActivityFromApiIBaseActivity(IBaseActivity baseActivity)
        {
            // Tests run top to bottom and the first successful cast returns, so the order matters
            // only if one API type here derives from another in this list; an API activity type
            // with no test of its own maps to null.
            var communicationCreatedActivity = baseActivity as Context.Api.CommunicationCreatedActivity;
            if (communicationCreatedActivity != null) return Map(communicationCreatedActivity);

            var communicationChangedActivity = baseActivity as Context.Api.CommunicationChangedActivity;
            if (communicationChangedActivity != null) return Map(communicationChangedActivity);

            var communicationDeletedActivity = baseActivity as Context.Api.CommunicationDeletedActivity;
            if (communicationDeletedActivity != null) return Map(communicationDeletedActivity);

            // Participant updated, joined and left activities map to SDK types of the same name,
            // and all three copy the same eleven fields.
            var participantUpdatedActivity = baseActivity as Context.Api.ParticipantUpdatedActivity;
            if (participantUpdatedActivity != null) return Map(participantUpdatedActivity);

            var participantJoinedActivity = baseActivity as Context.Api.ParticipantJoinedActivity;
            if (participantJoinedActivity != null) return Map(participantJoinedActivity);

            var participantLeftActivity = baseActivity as Context.Api.ParticipantLeftActivity;
            if (participantLeftActivity != null) return Map(participantLeftActivity);

            // Message activities keep their API names in the SDK, so each cast here reaches the
            // overload of the same name.
            var messageCreatedActivity = baseActivity as Context.Api.MessageCreatedActivity;
            if (messageCreatedActivity != null) return Map(messageCreatedActivity);

            var messageDeletedActivity = baseActivity as Context.Api.MessageDeletedActivity;
            if (messageDeletedActivity != null) return Map(messageDeletedActivity);

            // The four file types share one field set, so the tests below differ only in the
            // concrete SDK type each returns.
            var fileUploadedActivity = baseActivity as Context.Api.FileUploadedActivity;
            if (fileUploadedActivity != null) return Map(fileUploadedActivity);

            var fileCreatedActivity = baseActivity as Context.Api.FileCreatedActivity;
            if (fileCreatedActivity != null) return Map(fileCreatedActivity);

            var fileDeletedActivity = baseActivity as Context.Api.FileDeletedActivity;
            if (fileDeletedActivity != null) return Map(fileDeletedActivity);

            var fileDownloadedActivity = baseActivity as Context.Api.FileDownloadedActivity;
            if (fileDownloadedActivity != null) return Map(fileDownloadedActivity);

            // A log activity is matched only after all communication, participant, message and
            // file tests have failed.
            var logActivity = baseActivity as Context.Api.LogActivity;
            if (logActivity != null) return Map(logActivity);

            // Notification activities change name on the way: NotificationMailActivity becomes
            // EmailNotificationSentActivity and NotificationSmsActivity becomes
            // SmsNotificationSentActivity, as set by the return types of the two overloads.
            var notificationMailActivity = baseActivity as Context.Api.NotificationMailActivity;
            if (notificationMailActivity != null) return Map(notificationMailActivity);

            var notificationSmsActivity = baseActivity as Context.Api.NotificationSmsActivity;
            if (notificationSmsActivity != null) return Map(notificationSmsActivity);

            // Also reached when a container's Activity is null, because an as cast on a null
            // reference yields null and every test above fails.
            return null;
        }
        
        /// <summary>
        /// The result has one entry per container, in input order, and an empty input gives an
        /// empty list. Example: containers holding a MessageCreatedActivity, a type the dispatcher
        /// does not test, and a LogActivity give a three-entry list of MessageCreatedActivity,
        /// null, LogActivity. A null container makes the Activity lookup throw
        /// NullReferenceException, and a null sequence makes Select throw ArgumentNullException.
        /// </summary>
        internal static List<ActivityBase> Map(IEnumerable<Context.Api.ActivityContainer> apiActivity)
        {
            // ToList runs the whole pipeline at once, so the dispatcher and every typed Map run
            // before this method returns, and any exception they raise surfaces here rather than
            // at a later enumeration.
            return apiActivity
                .Select(activityContainer => activityContainer.Activity)
                .Select(RetrieveActivityFromApiIBaseActivity)
                .ToList();
        }

        /// <summary>
        /// The three communication overloads copy the same sixteen properties; only the SDK type
        /// they create differs.
        /// </summary>
        internal static CommunicationChangedActivity Map(Context.Api.CommunicationChangedActivity activity)
        {
            // Three common fields change name: GuId goes to Guid, Timestamp to TimestampUnix and
            // TimestampISO to TimestampIso. AllowedToInvite is the only field converted through
            // ModelMapper rather than copied. A null activity throws NullReferenceException on the
            // first property read.
            return new CommunicationChangedActivity
            {
                Guid = activity.GuId,
                TimestampUnix = activity.Timestamp,
                TimestampIso = activity.TimestampISO,
                CommunicationGuId = activity.CommunicationGuId,
                ParticipantGuId = activity.ParticipantGuId,
                ParentGuId = activity.ParentGuId,
                ResourceGuId = activity.ResourceGuId,
                ParticipantName = activity.ParticipantName,
                Title = activity.Title,
                Text = activity.Text,
                ReadOnly = activity.ReadOnly,
                Lifetime = activity.Lifetime,
                AllowedToInvite = ModelMapper.Map(activity.AllowedToInvite),
                Deleted = activity.Deleted,
                DeletedTsp = activity.DeletedTsp,
                EndOfLifeTimeTsp = activity.EndOfLifeTimeTsp
            };
        }

        /// <summary>
        /// Its result can be passed on to the overload that takes the SDK
        /// CommunicationCreatedActivity to obtain a ContextCommunication.
        /// </summary>
        internal static CommunicationCreatedActivity Map(Context.Api.CommunicationCreatedActivity activity)
        {
            return new CommunicationCreatedActivity
            {
                Guid = activity.GuId,
                TimestampUnix = activity.Timestamp,
                TimestampIso = activity.TimestampISO,
                CommunicationGuId = activity.CommunicationGuId,
                ParticipantGuId = activity.ParticipantGuId,
                ParentGuId = activity.ParentGuId,
                ResourceGuId = activity.ResourceGuId,
                ParticipantName = activity.ParticipantName,
                Title = activity.Title,
                Text = activity.Text,
                ReadOnly = activity.ReadOnly,
                Lifetime = activity.Lifetime,
                AllowedToInvite = ModelMapper.Map(activity.AllowedToInvite),
                Deleted = activity.Deleted,
                DeletedTsp = activity.DeletedTsp,
                EndOfLifeTimeTsp = activity.EndOfLifeTimeTsp
            };
        }

        /// <summary>
        /// Builds a CommunicationDeletedActivity; the Deleted flag and DeletedTsp are copied as
        /// received and are not set by this method.
        /// </summary>
        internal static CommunicationDeletedActivity Map(Context.Api.CommunicationDeletedActivity activity)
        {
            return new CommunicationDeletedActivity
            {
                Guid = activity.GuId,
                TimestampUnix = activity.Timestamp,
                TimestampIso = activity.TimestampISO,
                CommunicationGuId = activity.CommunicationGuId,
                ParticipantGuId = activity.ParticipantGuId,
                ParentGuId = activity.ParentGuId,
                ResourceGuId = activity.ResourceGuId,
                ParticipantName = activity.ParticipantName,
                Title = activity.Title,
                Text = activity.Text,
                ReadOnly = activity.ReadOnly,
                Lifetime = activity.Lifetime,
                AllowedToInvite = ModelMapper.Map(activity.AllowedToInvite),
                Deleted = activity.Deleted,
                DeletedTsp = activity.DeletedTsp,
                EndOfLifeTimeTsp = activity.EndOfLifeTimeTsp
            };
        }

        /// <summary>
        /// Unlike the overloads above, this one reads an SDK CommunicationCreatedActivity, not the
        /// API type, and builds a ContextCommunication from it.
        /// </summary>
        internal static Model.ContextCommunication Map(CommunicationCreatedActivity activity)
        {
            // Created comes from the activity's Timestamp property, and AllowedToInvite is
            // assigned with no ModelMapper call, as the source is already an SDK object. Guid,
            // TimestampUnix and TimestampIso are not carried over.
            return new Model.ContextCommunication
            {
                Created = activity.Timestamp,
                CommunicationGuId = activity.CommunicationGuId,
                ParticipantGuId = activity.ParticipantGuId,
                ParentGuId = activity.ParentGuId,
                ResourceGuId = activity.ResourceGuId,
                ParticipantName = activity.ParticipantName,
                Title = activity.Title,
                Text = activity.Text,
                ReadOnly = activity.ReadOnly,
                Lifetime = activity.Lifetime,
                AllowedToInvite = activity.AllowedToInvite,
                Deleted = activity.Deleted,
                DeletedTsp = activity.DeletedTsp,
                EndOfLifeTimeTsp = activity.EndOfLifeTimeTsp
            };
        }

        /// <summary>
        /// Converts an API participant response into the SDK ParticipantModel; property names match
        /// one to one, and only Language, Country and Role pass through ModelMapper.Map.
        /// </summary>
        internal static Model.ParticipantModel Map(Context.Api.ResponseParticipantModel participant)
        {
            // All other properties, including CreatedTsp and ChangedTsp, are copied without
            // conversion; a null participant throws NullReferenceException on the first read.
            return new Model.ParticipantModel
            {
                ParticipantGuId = participant.ParticipantGuId,
                Username = participant.Username,
                Salutation = participant.Salutation,
                PreTitle = participant.PreTitle,
                Firstname = participant.Firstname,
                Lastname = participant.Lastname,
                PostTitle = participant.PostTitle,
                DisplayName = participant.DisplayName,
                Initials = participant.Initials,
                Email = participant.Email,
                MobilePhone = participant.MobilePhone,
                Street = participant.Street,
                Zipcode = participant.Zipcode,
                Location = participant.Location,
                VatId = participant.VatId,
                ContactName = participant.ContactName,
                Language = ModelMapper.Map(participant.Language),
                Country = ModelMapper.Map(participant.Country),
                Role = ModelMapper.Map(participant.Role),
                LegalEntity = participant.LegalEntity,
                CreatedTsp = participant.CreatedTsp,
                ChangedTsp = participant.ChangedTsp,
                MailSignature = participant.MailSignature
            };
        }

        /// <summary>
        /// Runs in the reverse direction from the other overloads, building the API
        /// ParticipantUpdateModel from the SDK model of the same name.
        /// </summary>
        internal static Context.Api.ParticipantUpdateModel Map(Model.ParticipantUpdateModel model)
        {
            // Two names change here: PreTitle goes to TitlePrepended and PostTitle goes to
            // TitleFollowed. Language and Country go through the ModelMapper.Map overloads that
            // return the API form. Any API property not listed here keeps its default value.
            return new Context.Api.ParticipantUpdateModel
            {
                Salutation = model.Salutation,
                TitlePrepended = model.PreTitle,
                Firstname = model.Firstname,
                Lastname = model.Lastname,
                TitleFollowed = model.PostTitle,
                DisplayName = model.DisplayName,
                Initials = model.Initials,
                Email = model.Email,
                Street = model.Street,
                Zipcode = model.Zipcode,
                Location = model.Location,
                VatId = model.VatId,
                ContactName = model.ContactName,
                Language = ModelMapper.Map(model.Language),
                Country = ModelMapper.Map(model.Country),
                LegalEntity = model.LegalEntity,
                MailSignature = model.MailSignature
            };
        }

        /// <summary>
        /// Besides the eight common fields, only NotifiedParticipantGuId, Text and Status are
        /// copied, all without conversion.
        /// </summary>
        internal static EmailNotificationSentActivity Map(Context.Api.NotificationMailActivity activity)
        {
            return new EmailNotificationSentActivity
            {
                Guid = activity.GuId,
                TimestampUnix = activity.Timestamp,
                TimestampIso = activity.TimestampISO,
                CommunicationGuId = activity.CommunicationGuId,
                ParticipantGuId = activity.ParticipantGuId,
                ParentGuId = activity.ParentGuId,
                ResourceGuId = activity.ResourceGuId,
                ParticipantName = activity.ParticipantName,
                NotifiedParticipantGuId = activity.NotifiedParticipantGuId,
                Text = activity.Text,
                Status = activity.Status
            };
        }

        /// <summary>
        /// Mirrors the mail overload field for field; only the SDK type it creates differs.
        /// </summary>
        internal static SmsNotificationSentActivity Map(Context.Api.NotificationSmsActivity activity)
        {
            return new SmsNotificationSentActivity
            {
                Guid = activity.GuId,
                TimestampUnix = activity.Timestamp,
                TimestampIso = activity.TimestampISO,
                CommunicationGuId = activity.CommunicationGuId,
                ParticipantGuId = activity.ParticipantGuId,
                ParentGuId = activity.ParentGuId,
                ResourceGuId = activity.ResourceGuId,
                ParticipantName = activity.ParticipantName,
                NotifiedParticipantGuId = activity.NotifiedParticipantGuId,
                Text = activity.Text,
                Status = activity.Status
            };
        }

        /// <summary>
        /// Copies the eight common fields plus Mail, MobilePhone and DisplayName; the joined and
        /// left overloads below copy exactly the same set.
        /// </summary>
        internal static ParticipantUpdatedActivity Map(Context.Api.ParticipantUpdatedActivity activity)
        {
            return new ParticipantUpdatedActivity
            {
                Guid = activity.GuId,
                TimestampUnix = activity.Timestamp,
                TimestampIso = activity.TimestampISO,
                CommunicationGuId = activity.CommunicationGuId,
                ParticipantGuId = activity.ParticipantGuId,
                ParentGuId = activity.ParentGuId,
                ResourceGuId = activity.ResourceGuId,
                ParticipantName = activity.ParticipantName,
                Mail = activity.Mail,
                MobilePhone = activity.MobilePhone,
                DisplayName = activity.DisplayName
            };
        }

        /// <summary>
        /// Same eleven fields as ParticipantUpdatedActivity; only the result type differs.
        /// </summary>
        internal static ParticipantJoinedActivity Map(Context.Api.ParticipantJoinedActivity activity)
        {
            return new ParticipantJoinedActivity
            {
                Guid = activity.GuId,
                TimestampUnix = activity.Timestamp,
                TimestampIso = activity.TimestampISO,
                CommunicationGuId = activity.CommunicationGuId,
                ParticipantGuId = activity.ParticipantGuId,
                ParentGuId = activity.ParentGuId,
                ResourceGuId = activity.ResourceGuId,
                ParticipantName = activity.ParticipantName,
                Mail = activity.Mail,
                MobilePhone = activity.MobilePhone,
                DisplayName = activity.DisplayName
            };
        }

        /// <summary>
        /// Same mapping again, producing ParticipantLeftActivity; a field added to one participant
        /// overload has to be added to the other two to keep them alike.
        /// </summary>
        internal static ParticipantLeftActivity Map(Context.Api.ParticipantLeftActivity activity)
        {
            return new ParticipantLeftActivity
            {
                Guid = activity.GuId,
                TimestampUnix = activity.Timestamp,
                TimestampIso = activity.TimestampISO,
                CommunicationGuId = activity.CommunicationGuId,
                ParticipantGuId = activity.ParticipantGuId,
                ParentGuId = activity.ParentGuId,
                ResourceGuId = activity.ResourceGuId,
                ParticipantName = activity.ParticipantName,
                Mail = activity.Mail,
                MobilePhone = activity.MobilePhone,
                DisplayName = activity.DisplayName
            };
        }

        /// <summary>
        /// Copies the eight common fields plus Text, Deleted and DeletedTsp; the message-deleted
        /// overload below copies the same set.
        /// </summary>
        internal static MessageCreatedActivity Map(Context.Api.MessageCreatedActivity activity)
        {
            return new MessageCreatedActivity
            {
                Guid = activity.GuId,
                TimestampUnix = activity.Timestamp,
                TimestampIso = activity.TimestampISO,
                CommunicationGuId = activity.CommunicationGuId,
                ParticipantGuId = activity.ParticipantGuId,
                ParentGuId = activity.ParentGuId,
                ResourceGuId = activity.ResourceGuId,
                ParticipantName = activity.ParticipantName,
                Text = activity.Text,
                Deleted = activity.Deleted,
                DeletedTsp = activity.DeletedTsp
            };
        }

        /// <summary>
        /// Deletion state comes only from the Deleted and DeletedTsp values in the API record; this
        /// method does not set them itself.
        /// </summary>
        internal static MessageDeletedActivity Map(Context.Api.MessageDeletedActivity activity)
        {
            return new MessageDeletedActivity
            {
                Guid = activity.GuId,
                TimestampUnix = activity.Timestamp,
                TimestampIso = activity.TimestampISO,
                CommunicationGuId = activity.CommunicationGuId,
                ParticipantGuId = activity.ParticipantGuId,
                ParentGuId = activity.ParentGuId,
                ResourceGuId = activity.ResourceGuId,
                ParticipantName = activity.ParticipantName,
                Text = activity.Text,
                Deleted = activity.Deleted,
                DeletedTsp = activity.DeletedTsp
            };
        }

        /// <summary>
        /// The four file overloads copy the same eighteen properties: the eight common fields plus
        /// DisplayName, Text, Deleted, DeletedTsp, FileName, Size, CheckSum, LastDownloadedTsp,
        /// DownloadedCount and ReferenceGuId.
        /// </summary>
        internal static FileCreatedActivity Map(Context.Api.FileCreatedActivity activity)
        {
            return new FileCreatedActivity
            {
                Guid = activity.GuId,
                TimestampUnix = activity.Timestamp,
                TimestampIso = activity.TimestampISO,
                CommunicationGuId = activity.CommunicationGuId,
                ParticipantGuId = activity.ParticipantGuId,
                ParentGuId = activity.ParentGuId,
                ResourceGuId = activity.ResourceGuId,
                ParticipantName = activity.ParticipantName,
                DisplayName = activity.DisplayName,
                Text = activity.Text,
                Deleted = activity.Deleted,
                DeletedTsp = activity.DeletedTsp,
                FileName = activity.FileName,
                Size = activity.Size,
                CheckSum = activity.CheckSum,
                LastDownloadedTsp = activity.LastDownloadedTsp,
                DownloadedCount = activity.DownloadedCount,
                ReferenceGuId = activity.ReferenceGuId
            };
        }

        /// <summary>
        /// DownloadedCount and LastDownloadedTsp are copied as received; this method neither counts
        /// nor stamps the download.
        /// </summary>
        internal static FileDownloadedActivity Map(Context.Api.FileDownloadedActivity activity)
        {
            return new FileDownloadedActivity
            {
                Guid = activity.GuId,
                TimestampUnix = activity.Timestamp,
                TimestampIso = activity.TimestampISO,
                CommunicationGuId = activity.CommunicationGuId,
                ParticipantGuId = activity.ParticipantGuId,
                ParentGuId = activity.ParentGuId,
                ResourceGuId = activity.ResourceGuId,
                ParticipantName = activity.ParticipantName,
                DisplayName = activity.DisplayName,
                Text = activity.Text,
                Deleted = activity.Deleted,
                DeletedTsp = activity.DeletedTsp,
                FileName = activity.FileName,
                Size = activity.Size,
                CheckSum = activity.CheckSum,
                LastDownloadedTsp = activity.LastDownloadedTsp,
                DownloadedCount = activity.DownloadedCount,
                ReferenceGuId = activity.ReferenceGuId
            };
        }

        /// <summary>
        /// Same eighteen-property copy as the other file overloads; nothing here checks Size or
        /// CheckSum against any file content.
        /// </summary>
        internal static FileUploadedActivity Map(Context.Api.FileUploadedActivity activity)
        {
            return new FileUploadedActivity
            {
                Guid = activity.GuId,
                TimestampUnix = activity.Timestamp,
                TimestampIso = activity.TimestampISO,
                CommunicationGuId = activity.CommunicationGuId,
                ParticipantGuId = activity.ParticipantGuId,
                ParentGuId = activity.ParentGuId,
                ResourceGuId = activity.ResourceGuId,
                ParticipantName = activity.ParticipantName,
                DisplayName = activity.DisplayName,
                Text = activity.Text,
                Deleted = activity.Deleted,
                DeletedTsp = activity.DeletedTsp,
                FileName = activity.FileName,
                Size = activity.Size,
                CheckSum = activity.CheckSum,
                LastDownloadedTsp = activity.LastDownloadedTsp,
                DownloadedCount = activity.DownloadedCount,
                ReferenceGuId = activity.ReferenceGuId
            };
        }

        /// <summary>
        /// Same copy again for a deleted file; Deleted and DeletedTsp come straight from the API
        /// record.
        /// </summary>
        internal static FileDeletedActivity Map(Context.Api.FileDeletedActivity activity)
        {
            return new FileDeletedActivity
            {
                Guid = activity.GuId,
                TimestampUnix = activity.Timestamp,
                TimestampIso = activity.TimestampISO,
                CommunicationGuId = activity.CommunicationGuId,
                ParticipantGuId = activity.ParticipantGuId,
                ParentGuId = activity.ParentGuId,
                ResourceGuId = activity.ResourceGuId,
                ParticipantName = activity.ParticipantName,
                DisplayName = activity.DisplayName,
                Text = activity.Text,
                Deleted = activity.Deleted,
                DeletedTsp = activity.DeletedTsp,
                FileName = activity.FileName,
                Size = activity.Size,
                CheckSum = activity.CheckSum,
                LastDownloadedTsp = activity.LastDownloadedTsp,
                DownloadedCount = activity.DownloadedCount,
                ReferenceGuId = activity.ReferenceGuId
            };
        }

        /// <summary>
        /// Log activities carry only the eight common fields plus MsgCode and MsgText, and neither
        /// value is parsed or translated here.
        /// </summary>
        internal static LogActivity Map(Context.Api.LogActivity activity)
        {
            // As with every typed overload, a null argument would throw NullReferenceException
            // here; the dispatcher calls it only after a successful cast, so from there it never
            // receives null.
            return new LogActivity
            {
                Guid = activity.GuId,
                TimestampUnix = activity.Timestamp,
                TimestampIso = activity.TimestampISO,
                CommunicationGuId = activity.CommunicationGuId,
                ParticipantGuId = activity.ParticipantGuId,
                ParentGuId = activity.ParentGuId,
                ResourceGuId = activity.ResourceGuId,
                ParticipantName = activity.ParticipantName,
                MsgCode = activity.MsgCode,
                MsgText = activity.MsgText
            };
        }
    }
}
