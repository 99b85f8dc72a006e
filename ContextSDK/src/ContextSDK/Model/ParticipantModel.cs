using System;

namespace ContextSDK.Model
{
    /// <summary>
    /// Participant as ActivityMapper builds it from the service response. Language, Country and
    /// Role are nullable here, unlike on CreateParticipantModel. The titles are named PreTitle and
    /// PostTitle.
    /// </summary>
    [Serializable]
    public class ParticipantModel
    {
        public Guid ParticipantGuId { get; set; }
        public string Username { get; set; }
        public string Salutation { get; set; }
        public string PreTitle { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string PostTitle { get; set; }
        public string DisplayName { get; set; }
        public string Initials { get; set; }
        public string Email { get; set; }
        public string MobilePhone { get; set; }
        public string Street { get; set; }
        public string Zipcode { get; set; }
        public string Location { get; set; }
        public string VatId { get; set; }
        public string ContactName { get; set; }
        public ParticipantLanguage? Language { get; set; }
        public ParticipantCountry? Country { get; set; }
        public ParticipantRole? Role { get; set; }
        public bool LegalEntity { get; set; }
        public long CreatedTsp { get; set; }
        public long ChangedTsp { get; set; }
        public byte[] MailSignature { get; set; }
    }
}
