namespace ContextSDK.Model.Activities
{
    public class FileDeletedActivity : FileActivityBase
    {
        public override ActivityType ActivityType => ActivityType.FileDeleted;
    }
}
