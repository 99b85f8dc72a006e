namespace ContextSDK.Model.Activities
{
    public class ParticipantLeftActivity : ParticipantActivityBase
    {
        public override ActivityType ActivityType => ActivityType.ParticipantLeft;
    }
}
