using System;

namespace ContextSDK.Model.Persistence
{
    /// <summary>
    /// Common base of the host's stored entities: the Context guid plus when the host created and
    /// last changed its copy.
    /// </summary>
    public abstract class BaseEntity
    {
        public Guid Guid { get; set; }

        public DateTimeOffset CreatedDateTimeOffset { get; set; }

        public DateTimeOffset ChangedDateTimeOffset { get; set; }

        public override string ToString()
        {
            return $"{nameof(Guid)}: {Guid}, " +
                   $"{nameof(CreatedDateTimeOffset)}: {CreatedDateTimeOffset}, " +
                   $"{nameof(ChangedDateTimeOffset)}: {ChangedDateTimeOffset}, ";
        }
    }
}
