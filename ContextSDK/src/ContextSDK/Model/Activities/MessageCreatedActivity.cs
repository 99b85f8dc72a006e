namespace ContextSDK.Model.Activities
{
    public class MessageCreatedActivity : MessageActivityBase
    {
        public override ActivityType ActivityType => ActivityType.MessageCreated;
    }
}
