using System;

namespace ContextSDK.Model
{
    [Serializable]
    public class EndOfLifeTimeModel
    {
        public Guid GuId { get; set; }
        public DateTime Created { get; set; }
        public DateTime LastActivity { get; set; }
        public DateTime EndOfLifetime { get; set; }
        /// <summary>
        /// EndOfLifetimeTsp is held beside EndOfLifetime, and nothing here keeps the two in step.
        /// </summary>
        public long EndOfLifetimeTsp { get; set; }
        public int LifeTimeInDays { get; set; }
    }
}
