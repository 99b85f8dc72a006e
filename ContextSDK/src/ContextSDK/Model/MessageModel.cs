using System;

namespace ContextSDK.Model
{
    /// <summary>
    /// A message as the service returns it; Text is encrypted with the communication key.
    /// </summary>
    [Serializable]
    public class MessageModel
    {
        public Guid MessageGuId { get; set; }
        public string Text { get; set; }
        public bool Deleted { get; set; }
        public DateTime CreatedTsp { get; set; }
        public DateTime DeletedTsp { get; set; }
    }
}
