namespace ContextSDK.Model.Activities
{
    public class CommunicationChangedActivity : CommunicationActivityBase
    {
        public override ActivityType ActivityType => ActivityType.CommunicationChanged;
    }
}
