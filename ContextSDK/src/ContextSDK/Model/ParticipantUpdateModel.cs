using System;

namespace ContextSDK.Model
{
    /// <summary>
    /// The changes for a participant; the service holds them until the verification code it sends
    /// is confirmed.
    /// </summary>
    [Serializable]
    public class ParticipantUpdateModel
    {
        public string Salutation { get; set; }
        public string PreTitle { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string PostTitle { get; set; }
        public string DisplayName { get; set; }
        public string Initials { get; set; }
        public string Email { get; set; }
        public string Street { get; set; }
        public string Zipcode { get; set; }
        public string Location { get; set; }
        public string VatId { get; set; }
        public string ContactName { get; set; }
        public ParticipantLanguage? Language { get; set; }
        public ParticipantCountry? Country { get; set; }
        public bool LegalEntity { get; set; }
        public byte[] MailSignature { get; set; }
    }
}
