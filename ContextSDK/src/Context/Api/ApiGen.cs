#pragma warning disable 108 // Hides inherited member.
#pragma warning disable 114 // Hides inherited member.
#pragma warning disable 472 // Expression is always 'false'.
#pragma warning disable 612 // Is obsolete.
#pragma warning disable 649 // Field is never assigned.
#pragma warning disable 1573 // Parameter has no matching param tag in the XML comment.
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member.
#pragma warning disable 8073 // Expression is always 'false'.
#pragma warning disable 1587 // XML comment is not placed on a valid language element.

namespace Context.Api
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.5.2.0 (Newtonsoft.Json v11.0.0.0)")]
    internal enum ResponseSmsModelStatus
    {
        [System.Runtime.Serialization.EnumMember(Value = @"SEND_OK")]
        SEND_OK = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"SEND_FAILED")]
        SEND_FAILED = 1,
        [System.Runtime.Serialization.EnumMember(Value = @"ERROR")]
        ERROR = 2,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.5.2.0 (Newtonsoft.Json v11.0.0.0)")]
    internal enum ResponseStatusModelStatus
    {
        [System.Runtime.Serialization.EnumMember(Value = @"ONLINE")]
        ONLINE = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"OFFLINE")]
        OFFLINE = 1,
        [System.Runtime.Serialization.EnumMember(Value = @"MAINTENANCE")]
        MAINTENANCE = 2,
    }
}
