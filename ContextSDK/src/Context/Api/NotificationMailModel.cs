namespace Context.Api
{
    using System = global::System;

	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.5.2.0 (Newtonsoft.Json v11.0.0.0)")]
    internal enum NotificationMailModelNotificationLinkTyp
    {

        [System.Runtime.Serialization.EnumMember(Value = @"RegisterLink")]
        RegisterLink = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"TokenLink")]
        TokenLink = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"CommunicationLink")]
        CommunicationLink = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"EthbLink")]
        EthbLink = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"None")]
        None = 4,
    
    }

	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.5.2.0 (Newtonsoft.Json v11.0.0.0)")]
    internal enum NotificationSmsModelNotificationLinkTyp
    {

        [System.Runtime.Serialization.EnumMember(Value = @"RegisterLink")]
        RegisterLink = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"TokenLink")]
        TokenLink = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"CommunicationLink")]
        CommunicationLink = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"EthbLink")]
        EthbLink = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"None")]
        None = 4,
    
    }

}
