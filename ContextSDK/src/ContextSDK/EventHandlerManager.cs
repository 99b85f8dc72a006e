using System;
using ContextSDK.Model.Activities;

namespace ContextSDK
{
    /// <summary>
    /// The events of a <see cref="ContextApi"/>: one event per activity kind and for upload and
    /// download progress, raised after the registered event sinks.
    /// </summary>
    public class EventHandlerManager : IDisposable
    {
        public event EventHandler<CommunicationCreatedActivity> CommunicationCreated;
        public event EventHandler<CommunicationDeletedActivity> CommunicationDeleted;
        public event EventHandler<CommunicationChangedActivity> CommunicationChanged;
        public event EventHandler<SmsNotificationSentActivity> SmsNotificationSent;
        public event EventHandler<EmailNotificationSentActivity> EmailNotificationSent;
        public event EventHandler<ParticipantJoinedActivity> ParticipantJoined;
        public event EventHandler<ParticipantLeftActivity> ParticipantLeft;
        public event EventHandler<ParticipantUpdatedActivity> ParticipantUpdated;
        public event EventHandler<MessageCreatedActivity> MessageCreated;
        public event EventHandler<MessageDeletedActivity> MessageDeleted;
        public event EventHandler<FileCreatedActivity> FileCreated;
        public event EventHandler<FileDeletedActivity> FileDeleted;
        public event EventHandler<FileUploadedActivity> FileUploaded;
        public event EventHandler<FileDownloadedActivity> FileDownloaded;
        public event EventHandler<LogActivity> LogCreated;
        public event EventHandler<FileUploadedProgress> FileUploadProgress;
        public event EventHandler<FileDownloadProgress> FileDownloadProgress;

        internal void OnCommunicationCreated(CommunicationCreatedActivity a) => CommunicationCreated?.Invoke(this, a);
        internal void OnCommunicationDeleted(CommunicationDeletedActivity a) => CommunicationDeleted?.Invoke(this, a);
        internal void OnCommunicationChanged(CommunicationChangedActivity a) => CommunicationChanged?.Invoke(this, a);
        internal void OnSmsNotificationSent(SmsNotificationSentActivity a) => SmsNotificationSent?.Invoke(this, a);
        internal void OnEmailNotificationSent(EmailNotificationSentActivity a) => EmailNotificationSent?.Invoke(this, a);
        internal void OnParticipantJoined(ParticipantJoinedActivity a) => ParticipantJoined?.Invoke(this, a);
        internal void OnParticipantLeft(ParticipantLeftActivity a) => ParticipantLeft?.Invoke(this, a);
        internal void OnParticipantUpdated(ParticipantUpdatedActivity a) => ParticipantUpdated?.Invoke(this, a);
        internal void OnMessageCreated(MessageCreatedActivity a) => MessageCreated?.Invoke(this, a);
        internal void OnMessageDeleted(MessageDeletedActivity a) => MessageDeleted?.Invoke(this, a);
        internal void OnFileCreated(FileCreatedActivity a) => FileCreated?.Invoke(this, a);
        internal void OnFileDeleted(FileDeletedActivity a) => FileDeleted?.Invoke(this, a);
        internal void OnFileUploaded(FileUploadedActivity a) => FileUploaded?.Invoke(this, a);
        internal void OnFileDownloaded(FileDownloadedActivity a) => FileDownloaded?.Invoke(this, a);
        internal void OnLogCreated(LogActivity a) => LogCreated?.Invoke(this, a);
        internal void OnFileUploadProgress(FileUploadedProgress a) => FileUploadProgress?.Invoke(this, a);
        internal void OnFileDownloadProgress(FileDownloadProgress a) => FileDownloadProgress?.Invoke(this, a);

        /// <summary>
        /// Drops every subscriber.
        /// </summary>
        public void Dispose()
        {
            CommunicationCreated = null; CommunicationDeleted = null; CommunicationChanged = null;
            SmsNotificationSent = null; EmailNotificationSent = null;
            ParticipantJoined = null; ParticipantLeft = null; ParticipantUpdated = null;
            MessageCreated = null; MessageDeleted = null;
            FileCreated = null; FileDeleted = null; FileUploaded = null; FileDownloaded = null;
            LogCreated = null; FileUploadProgress = null; FileDownloadProgress = null;
        }
    }
}
