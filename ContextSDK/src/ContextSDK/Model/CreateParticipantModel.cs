/*
 * Carries the fields for creating a participant. Its DataAnnotations length and required limits
 * take effect only when the object is validated, for example through Validator; the model itself
 * checks nothing on assignment.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ContextSDK.Model
{
    [Serializable]
    public class CreateParticipantModel
    {
        /// <summary>
        /// Username must be 6 to 64 characters when set. StringLength lets null through and leaves
        /// null to a Required attribute, which this property lacks.
        /// </summary>
        [StringLength(64, MinimumLength = 6)]
        public string Username { get; set; }
        [StringLength(64)]
        public string Salutation { get; set; }
        [StringLength(64)]
        public string TitlePrepended { get; set; }
        [StringLength(120)]
        public string Firstname { get; set; }
        /// <summary>
        /// Required with AllowEmptyStrings means null fails validation but an empty string passes,
        /// and DisplayName below follows the same rule.
        /// </summary>
        [StringLength(120)]
        [Required(AllowEmptyStrings = true)]
        public string Lastname { get; set; }
        [StringLength(64)]
        public string TitleFollowed { get; set; }
        [StringLength(120)]
        [Required(AllowEmptyStrings = true)]
        public string DisplayName { get; set; }
        [StringLength(4)]
        public string Initials { get; set; }
        [StringLength(160)]
        public string Street { get; set; }
        [StringLength(6)]
        public string Zipcode { get; set; }
        [StringLength(160)]
        public string Location { get; set; }
        [StringLength(120)]
        public string Email { get; set; }
        [StringLength(16)]
        public string MobilePhone { get; set; }
        /// <summary>
        /// Language and Country are non-nullable enums, so they always hold some value even when
        /// the caller never sets them.
        /// </summary>
        public ParticipantLanguage Language { get; set; }
        public ParticipantCountry Country { get; set; }
        public bool LegalEntity { get; set; }
        [StringLength(16)]
        public string VatId { get; set; }
        [StringLength(160)]
        public string ContactName { get; set; }
        /// <summary>
        /// Password carries no length or required attribute, so validation places no limit on it.
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// MaxLength here applies to a byte array, so the limit is checked against the array
        /// length rather than a text length.
        /// </summary>
        [MaxLength(665)]
        public byte[] MailSignature { get; set; }
        /// <summary>
        /// Defaults to None when left unset. An explicit null is kept, and the nullable role
        /// overload in ModelMapper turns it into null rather than None.
        /// </summary>
        public ParticipantRole? Role { get; set; } = ParticipantRole.None;
    }
}
