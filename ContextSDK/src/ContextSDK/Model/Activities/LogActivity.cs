namespace ContextSDK.Model.Activities
{
    public class LogActivity : ActivityBase
    {
        public string MsgCode { get; set; }
        public string MsgText { get; set; }

        public override ActivityType ActivityType => ActivityType.Log;
    }
}
