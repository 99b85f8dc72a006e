namespace ContextSDK.Model.Activities
{
    public class CommunicationDeletedActivity : CommunicationActivityBase
    {
        public override ActivityType ActivityType => ActivityType.CommunicationDeleted;
    }
}
