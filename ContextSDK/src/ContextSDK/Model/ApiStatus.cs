using System;

namespace ContextSDK.Model
{
    [Serializable]
    public class ApiStatus
    {
        public string Version { get; set; }
        public ApiStatusType Status { get; set; }
    }
}
