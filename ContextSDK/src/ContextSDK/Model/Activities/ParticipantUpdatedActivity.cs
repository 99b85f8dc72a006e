namespace ContextSDK.Model.Activities
{
    public class ParticipantUpdatedActivity : ParticipantActivityBase
    {
        public override ActivityType ActivityType => ActivityType.ParticipantUpdated;
    }
}
