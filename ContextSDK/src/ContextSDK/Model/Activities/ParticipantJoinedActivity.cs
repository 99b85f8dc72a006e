namespace ContextSDK.Model.Activities
{
    public class ParticipantJoinedActivity : ParticipantActivityBase
    {
        public override ActivityType ActivityType => ActivityType.ParticipantJoined;
    }
}
