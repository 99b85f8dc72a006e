/*
 * Local participant entity that the persistence layer fills from the SDK's participant model and
 * keeps in its user list. The Guid and the created and changed timestamps come from BaseEntity;
 * everything else here is a plain settable field. Language, country and role are nullable, so they
 * can stay unset. ToString appends every scalar field to the base text, for logging.
 */
using ContextSDK.Crypto;
using ContextSDK.Model;
using ContextSDK.Model.Persistence;
using System.Collections.Generic;
using System.Linq;

namespace WelleVo.Context
{
    /// <summary>
    /// Example entity implementation
    /// </summary>
    public class MyUser
        : BaseEntity, ContextSDK.Model.Persistence.IContextUser
    {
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
        /// <summary>
        /// These three are nullable enums, so an absent value stays null and prints as empty text.
        /// </summary>
        public ParticipantLanguage? Language { get; set; }
        public ParticipantCountry? Country { get; set; }
        public ParticipantRole? Role { get; set; }
        public bool LegalEntity { get; set; }
        /// <summary>
        /// This holds the signature already decoded from UTF-8 bytes by the mapper; it is empty
        /// when none was sent.
        /// </summary>
        public string MailSignature { get; set; }
        /// <summary>
        /// A readonly field, so the list instance can't be replaced but its contents can change.
        /// RemoveParticipantFromCommunication removes from it, while AddUserToCommunication does
        /// not add to it.
        /// </summary>
        public readonly List<MyCommunication> Communications = new List<MyCommunication>();

        /// <summary>
        /// The mapper does not set this field, so it stays 0 after a user is created from a
        /// participant model.
        /// </summary>
        public int InternalDatabaseId { get; set; }

        /// <summary>
        /// The mapper does not fill this field either.
        /// </summary>
        public string AnotherExampleProperty { get; set; } //this something like that doesn't have to come from ContextSDK
        /* You can add any other logical property the user can have */
        /* but keep in mind you can always implement more Properties */
        /* if you don't let this be depended on a specific architecture */
        public override string ToString()
        {
            // Concatenating a null string gives empty text, so an unset field prints as "Street: ,
            // " rather than throwing.
            return base.ToString() +
            "Username: " + Username + ", " +
            "Salutation: " + Salutation + ", " +
            "PreTitle: " + PreTitle + ", " +
            "Firstname: " + Firstname + ", " +
            "Lastname: " + Lastname + ", " +
            "PostTitle: " + PostTitle + ", " +
            "DisplayName: " + DisplayName + ", " +
            "Initials: " + Initials + ", " +
            "Email: " + Email + ", " +
            "MobilePhone: " + MobilePhone + ", " +
            "Street: " + Street + ", " +
            "Zipcode: " + Zipcode + ", " +
            "Location: " + Location + ", " +
            "VatId: " + VatId + ", " +
            "ContactName: " + ContactName + ", " +
            $"{nameof(Language)}: {Language}, " +
            $"{nameof(Country)}: {Country}, " +
            $"{nameof(Role)}: {Role}, " +
            $"{nameof(LegalEntity)}: {LegalEntity}, " +
            $"{nameof(MailSignature)}: {MailSignature}, " +
            $"{nameof(InternalDatabaseId)}: {InternalDatabaseId}, " +
            $"{nameof(AnotherExampleProperty)}: {AnotherExampleProperty}";
        }
    }
}
