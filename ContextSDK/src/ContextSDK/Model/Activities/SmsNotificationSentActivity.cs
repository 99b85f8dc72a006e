namespace ContextSDK.Model.Activities
{
    public class SmsNotificationSentActivity : ActivityBase
    {
        public string NotifiedParticipantGuId { get; set; }
        public string Text { get; set; }
        public string Status { get; set; }

        public override ActivityType ActivityType => ActivityType.SmsNotificationSent;
    }
}
