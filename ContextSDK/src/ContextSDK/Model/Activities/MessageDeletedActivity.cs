namespace ContextSDK.Model.Activities
{
    public class MessageDeletedActivity : MessageActivityBase
    {
        public override ActivityType ActivityType => ActivityType.MessageDeleted;
    }
}
