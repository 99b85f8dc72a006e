namespace ContextSDK.Model.Activities
{
    public class FileCreatedActivity : FileActivityBase
    {
        public override ActivityType ActivityType => ActivityType.FileCreated;
    }
}
