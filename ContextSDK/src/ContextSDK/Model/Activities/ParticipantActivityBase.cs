namespace ContextSDK.Model.Activities
{
    /// <inheritdoc />
    /// <summary>
    /// Base class for all participant activities
    /// </summary>
    public abstract class ParticipantActivityBase : ActivityBase
    {
        /// <summary>
        /// Email address of the participant
        /// </summary>
        public string Mail { get; set; }
        /// <summary>
        /// Mobile phone of the participant
        /// </summary>
        public string MobilePhone { get; set; }
        /// <summary>
        /// Display name of the participant
        /// </summary>
        public string DisplayName { get; set; }

        /// <inheritdoc />
        protected ParticipantActivityBase()
        {
        }
    }
}
