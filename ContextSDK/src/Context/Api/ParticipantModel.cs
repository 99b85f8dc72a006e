namespace Context.Api
{
    using System = global::System;
    
    /// <summary>
    /// Contextstruktur für einen Kontakt.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.5.2.0 (Newtonsoft.Json v11.0.0.0)")]
    internal enum ParticipantModelCountry
    {

        [System.Runtime.Serialization.EnumMember(Value = @"AT")]
        AT = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"DE")]
        DE = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"CZ")]
        CZ = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"SK")]
        SK = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"HU")]
        HU = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"SI")]
        SI = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"HR")]
        HR = 6,

        [System.Runtime.Serialization.EnumMember(Value = @"IT")]
        IT = 7,

        [System.Runtime.Serialization.EnumMember(Value = @"LI")]
        LI = 8,

        [System.Runtime.Serialization.EnumMember(Value = @"CH")]
        CH = 9,

        [System.Runtime.Serialization.EnumMember(Value = @"NONE")]
        NONE = 10,
    
    }

    /// <summary>
    /// Contextstruktur für einen Kontakt.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.5.2.0 (Newtonsoft.Json v11.0.0.0)")]
    internal enum ResponseParticipantModelCountry
    {

        [System.Runtime.Serialization.EnumMember(Value = @"AT")]
        AT = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"DE")]
        DE = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"CZ")]
        CZ = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"SK")]
        SK = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"HU")]
        HU = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"SI")]
        SI = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"HR")]
        HR = 6,

        [System.Runtime.Serialization.EnumMember(Value = @"IT")]
        IT = 7,

        [System.Runtime.Serialization.EnumMember(Value = @"LI")]
        LI = 8,

        [System.Runtime.Serialization.EnumMember(Value = @"CH")]
        CH = 9,

        [System.Runtime.Serialization.EnumMember(Value = @"NONE")]
        NONE = 10,
    
    }

    /// <summary>
    /// Contextstruktur für einen Kontakt.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.5.2.0 (Newtonsoft.Json v11.0.0.0)")]
    internal enum ParticipantUpdateModelCountry
    {

        [System.Runtime.Serialization.EnumMember(Value = @"AT")]
        AT = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"DE")]
        DE = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"CZ")]
        CZ = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"SK")]
        SK = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"HU")]
        HU = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"SI")]
        SI = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"HR")]
        HR = 6,

        [System.Runtime.Serialization.EnumMember(Value = @"IT")]
        IT = 7,

        [System.Runtime.Serialization.EnumMember(Value = @"LI")]
        LI = 8,

        [System.Runtime.Serialization.EnumMember(Value = @"CH")]
        CH = 9,

        [System.Runtime.Serialization.EnumMember(Value = @"NONE")]
        NONE = 10,
    
    }

    /// <summary>
    /// Contextstruktur für einen Kontakt.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.5.2.0 (Newtonsoft.Json v11.0.0.0)")]
    internal enum ParticipantModelRole
    {

        [System.Runtime.Serialization.EnumMember(Value = @"Customer")]
        Customer = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Member")]
        Member = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Guest")]
        Guest = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"None")]
        None = 3,
    
    }

    /// <summary>
    /// Contextstruktur für einen Kontakt.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.5.2.0 (Newtonsoft.Json v11.0.0.0)")]
    internal enum ResponseParticipantModelRole
    {

        [System.Runtime.Serialization.EnumMember(Value = @"Customer")]
        Customer = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Member")]
        Member = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Guest")]
        Guest = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"None")]
        None = 3,
    
    }

}
