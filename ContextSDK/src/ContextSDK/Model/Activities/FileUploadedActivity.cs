namespace ContextSDK.Model.Activities
{
    public class FileUploadedActivity : FileActivityBase
    {
        public override ActivityType ActivityType => ActivityType.FileUploaded;
    }
}
