/*
 * Receives one callback for each kind of Context activity: communication, participant, message,
 * file and log activities, plus upload and download progress. Every handler body is empty, so each
 * notification is accepted and discarded without changing any state. The class has no access
 * modifier, so it is internal to its assembly.
 */
namespace WelleVo.Context
{
    /// <summary>
    /// Example implementation of <see cref="ContextSDK.ICompleteContextEventSink"/>
    /// </summary>
    class ExampleEventSink : ContextSDK.ICompleteContextEventSink
    {

        #region Communication Actions
        /// <summary>
        /// Creation, deletion and change of a communication each get their own callback, and none
        /// of them reads its activity argument.
        /// </summary>
        public void HandleCommunicationCreated(ContextSDK.Model.Activities.CommunicationCreatedActivity communicationCreatedActivity)
        {
        }

        public void HandleCommunicationDeleted(ContextSDK.Model.Activities.CommunicationDeletedActivity communicationDeletedActivity)
        {
        }
        public void HandleCommunicationChanged(ContextSDK.Model.Activities.CommunicationChangedActivity communicationChangedActivity)
        {
        }

        /// <summary>
        /// The SMS and e-mail notification callbacks sit with the communication events and likewise
        /// return without acting.
        /// </summary>
        public void HandleSmsNotificationSent(ContextSDK.Model.Activities.SmsNotificationSentActivity smsNotificationSentActivity)
        {
        }

        public void HandleEmailNotificationSent(ContextSDK.Model.Activities.EmailNotificationSentActivity emailNotificationSentActivity)
        {
        }
        #endregion

        #region Participant Actions
        /// <summary>
        /// Participant join, leave and update arrive as separate activity types, each ignored here.
        /// </summary>
        public void HandleParticipantJoined(ContextSDK.Model.Activities.ParticipantJoinedActivity participantJoinedActivity)
        {
        }

        public void HandleParticipantLeft(ContextSDK.Model.Activities.ParticipantLeftActivity participantLeftActivity)
        {
        }

        public void HandleParticipantUpdated(ContextSDK.Model.Activities.ParticipantUpdatedActivity participantUpdatedActivity)
        {
        }
        #endregion

        #region Message Actions
        /// <summary>
        /// Message creation and deletion are reported separately, and neither touches the message
        /// store.
        /// </summary>
        public void HandleMessageCreated(ContextSDK.Model.Activities.MessageCreatedActivity messageCreatedActivity)
        {
        }

        public void HandleMessageDeleted(ContextSDK.Model.Activities.MessageDeletedActivity messageDeletedActivity)
        {
        }
        #endregion

        #region File Actions
        /// <summary>
        /// File creation, deletion, upload and download are separate activities; all four handlers
        /// return at once.
        /// </summary>
        public void HandleFileCreated(ContextSDK.Model.Activities.FileCreatedActivity fileCreatedActivity)
        {

        }

        public void HandleFileDeleted(ContextSDK.Model.Activities.FileDeletedActivity fileDeletedActivity)
        {

        }

        public void HandleFileUploaded(ContextSDK.Model.Activities.FileUploadedActivity fileUploadedActivity)
        {

        }

        public void HandleFileDownloaded(ContextSDK.Model.Activities.FileDownloadedActivity fileDownloadedActivity)
        {
        }
        #endregion

        #region Log Actions
        public void HandleLogCreated(ContextSDK.Model.Activities.LogActivity logActivity)
        {
        }

        #endregion

        /// <summary>
        /// The progress callbacks take FileUploadedProgress and FileDownloadProgress objects rather
        /// than activity types, and both do nothing.
        /// </summary>
        public void HandleFileUploadProgress(ContextSDK.Model.Activities.FileUploadedProgress fileUploadedProgress)
        {
        }

        public void HandleFileDownloadProgress(ContextSDK.Model.Activities.FileDownloadProgress fileDownloadProgress)
        {

        }
    }
}
