namespace ContextSDK.Model.Activities
{
    public class FileDownloadedActivity : FileActivityBase
    {
        public override ActivityType ActivityType => ActivityType.FileDownloaded;
    }
}
