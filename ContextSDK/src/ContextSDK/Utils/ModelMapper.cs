/*
 * Converts between the generated Context.Api transport models and the ContextSDK public models, in
 * both directions, through stateless static methods. Enum mappings are switches that pair members
 * by name and throw ArgumentOutOfRangeException for any value not listed, such as an integer cast
 * to the enum. Nullable overloads return null for null input, except the two that build
 * update-model enums, which substitute a default. Timestamps travel as Unix milliseconds and
 * become local DateTime values through MapUnixTimestamp. Many overloads share the name Map, so the
 * argument's compile-time type, including nullability, decides which conversion runs.
 */
using System;
using Context.Api;
using System.Linq;
using ContextSDK.Model;
using MessageModel = ContextSDK.Model.MessageModel;


namespace ContextSDK.Utils
{
    internal static class ModelMapper
    {
        /// <summary>
        /// The SMS and mail link enums list the same five members, so this method and
        /// MapNotificationTypeForEmail differ only in their target type. A NotificationLinkType
        /// member missing from either switch throws there.
        /// </summary>
        internal static Context.Api.NotificationSmsModelNotificationLinkTyp MapNotificationTypeForSms(this NotificationLinkType notificationLinkType)
        {
            switch (notificationLinkType)
            {
                case NotificationLinkType.RegisterLink:
                    return Context.Api.NotificationSmsModelNotificationLinkTyp.RegisterLink;
                case NotificationLinkType.TokenLink:
                    return Context.Api.NotificationSmsModelNotificationLinkTyp.TokenLink;
                case NotificationLinkType.CommunicationLink:
                    return Context.Api.NotificationSmsModelNotificationLinkTyp.CommunicationLink;
                case NotificationLinkType.EthbLink:
                    return Context.Api.NotificationSmsModelNotificationLinkTyp.EthbLink;
                case NotificationLinkType.None:
                    return Context.Api.NotificationSmsModelNotificationLinkTyp.None;
                default:
                    throw new ArgumentOutOfRangeException(nameof(notificationLinkType), notificationLinkType, null);
            }
        }

        internal static Context.Api.NotificationMailModelNotificationLinkTyp MapNotificationTypeForEmail(this NotificationLinkType notificationLinkType)
        {
            switch (notificationLinkType)
            {
                case NotificationLinkType.RegisterLink:
                    return Context.Api.NotificationMailModelNotificationLinkTyp.RegisterLink;
                case NotificationLinkType.TokenLink:
                    return Context.Api.NotificationMailModelNotificationLinkTyp.TokenLink;
                case NotificationLinkType.CommunicationLink:
                    return Context.Api.NotificationMailModelNotificationLinkTyp.CommunicationLink;
                case NotificationLinkType.EthbLink:
                    return Context.Api.NotificationMailModelNotificationLinkTyp.EthbLink;
                case NotificationLinkType.None:
                    return Context.Api.NotificationMailModelNotificationLinkTyp.None;
                default:
                    throw new ArgumentOutOfRangeException(nameof(notificationLinkType), notificationLinkType, null);
            }
        }

        /// <summary>
        /// FromUnixTimeMilliseconds reads the value as milliseconds since the Unix epoch in UTC and
        /// throws ArgumentOutOfRangeException outside the range DateTimeOffset supports.
        /// ToLocalTime shifts it to the machine's zone, and .DateTime drops the offset, so the
        /// result has Kind Unspecified. Example: 1500 becomes the epoch plus 1.5 seconds, shown in
        /// local time.
        /// </summary>
        internal static DateTime MapUnixTimestamp(long unixTimestamp)
        {
            var dateTimeOffset = DateTimeOffset.FromUnixTimeMilliseconds(unixTimestamp);
            return dateTimeOffset.ToLocalTime().DateTime;
        }
        
        /// <summary>
        /// Copies every field of the response file model by name. The timestamp fields are assigned
        /// directly, without MapUnixTimestamp, so they keep whatever form the response carries.
        /// </summary>
        internal static FileMetaData Map(this ResponseFileModel result)
        {
            return new FileMetaData
            {
                FileGuId = result.FileGuId,
                CreatedTsp = result.CreatedTsp,
                DisplayName = result.DisplayName,
                FileName = result.FileName,
                Size = result.Size,
                CheckSum = result.CheckSum,
                Text = result.Text,
                DownloadCount = result.DownloadCount,
                LastDownloadTsp= result.LastDownloadTsp,
                Deleted = result.Deleted,
                DeletedTsp = result.DeletedTsp
            };
        }
        
        /// <summary>
        /// This overload is not an extension method, so the chunk-list overload below can pass it
        /// to Select as a method group. It copies one chunk field for field.
        /// </summary>
        internal static FileChunk Map(ChunkModel chunkModel)
        {
            return new FileChunk
            {
                GuId = chunkModel.GuId,
                UploadedTsp = chunkModel.UploadedTsp,
                SequenceNumber = chunkModel.SequenceNumber,
                Size = chunkModel.Size,
                CheckSum = chunkModel.CheckSum
            };
        }

        /// <summary>
        /// ProcessedChunks becomes CountProcessedChunks, and each chunk goes through
        /// Map(ChunkModel) into a new list. Chunks must not be null, because Select throws
        /// ArgumentNullException on a null source.
        /// </summary>
        internal static FileChunksMetaData Map(this ResponseChunkModel chunks)
        {
            return new FileChunksMetaData
            {
                FileGuId = chunks.FileGuId,
                CountProcessedChunks = chunks.ProcessedChunks,
                FileChunks = chunks.Chunks.Select(Map).ToList()
            };
        }

        /// <summary>
        /// Only TPL001 and TPL002 have a counterpart, and any other value throws.
        /// </summary>
        internal static NotificationMailModelMailTemplateTyp Map(this EmailNotificationTemplateType type)
        {
            switch (type)
            {
                case EmailNotificationTemplateType.TPL001:
                    return NotificationMailModelMailTemplateTyp.TPL001;
                case EmailNotificationTemplateType.TPL002:
                    return NotificationMailModelMailTemplateTyp.TPL002;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }

        }

        /// <summary>
        /// Both timestamps go straight through MapUnixTimestamp. A DeletedTsp of 0 therefore
        /// becomes the epoch in local time rather than the null that Map(long?) would return, and
        /// out-of-range values throw.
        /// </summary>
        internal static MessageModel Map(this ResponseMessageModel model)
        {
            return new MessageModel
            {
                MessageGuId = model.MessageGuId,
                Text = model.Text,
                Deleted = model.Deleted,
                CreatedTsp = MapUnixTimestamp(model.CreatedTsp),
                DeletedTsp = MapUnixTimestamp(model.DeletedTsp)
            };
        }

        /// <summary>
        /// Treats both null and 0 as no timestamp and returns null, and sends any other value
        /// through MapUnixTimestamp. Example: null gives null, 0 gives null, and 60000 gives the
        /// epoch plus one minute in local time.
        /// </summary>
        internal static DateTime? Map(long? unixTimestamp)
        {
            if (!unixTimestamp.HasValue || unixTimestamp.Value == 0)
                return null;
            return MapUnixTimestamp(unixTimestamp.Value);
        }

        /// <summary>
        /// The implicit DateTime-to-DateTimeOffset conversion uses offset zero for Kind Utc and the
        /// local zone offset for Local or Unspecified. The Unspecified values that MapUnixTimestamp
        /// produces are therefore read back as local time, matching how they were made.
        /// </summary>
        internal static long Map(this DateTime dateTime)
        {
            DateTimeOffset dateTimeOffset = dateTime;
            return dateTimeOffset.ToUnixTimeMilliseconds();
        }

        #region CommunicationInvitationRole Mapper
        /// <summary>
        /// The created, changed and deleted activity enums each carry Moderator, All and None, and
        /// these three overloads fold them into the single CommunicationInvitationRole. None of the
        /// three is an extension method, so callers pass the value as an argument.
        /// </summary>
        internal static CommunicationInvitationRole Map(CommunicationCreatedActivityAllowedToInvite type)
        {
            switch (type)
            {
                case CommunicationCreatedActivityAllowedToInvite.Moderator:
                    return CommunicationInvitationRole.Moderator;
                case CommunicationCreatedActivityAllowedToInvite.All:
                    return CommunicationInvitationRole.All;
                case CommunicationCreatedActivityAllowedToInvite.None:
                    return CommunicationInvitationRole.None;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        internal static CommunicationInvitationRole Map(CommunicationChangedActivityAllowedToInvite type)
        {
            switch (type)
            {
                case CommunicationChangedActivityAllowedToInvite.Moderator:
                    return CommunicationInvitationRole.Moderator;
                case CommunicationChangedActivityAllowedToInvite.All:
                    return CommunicationInvitationRole.All;
                case CommunicationChangedActivityAllowedToInvite.None:
                    return CommunicationInvitationRole.None;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        internal static CommunicationInvitationRole Map(CommunicationDeletedActivityAllowedToInvite type)
        {
            switch (type)
            {
                case CommunicationDeletedActivityAllowedToInvite.Moderator:
                    return CommunicationInvitationRole.Moderator;
                case CommunicationDeletedActivityAllowedToInvite.All:
                    return CommunicationInvitationRole.All;
                case CommunicationDeletedActivityAllowedToInvite.None:
                    return CommunicationInvitationRole.None;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// Reverse direction: turns the SDK invitation role back into the generated communication
        /// model's enum, which has the same three members.
        /// </summary>
        internal static CommunicationModelAllowedToInvite Map(this CommunicationInvitationRole type)
        {
            switch (type)
            {
                case CommunicationInvitationRole.Moderator:
                    return CommunicationModelAllowedToInvite.Moderator;
                case CommunicationInvitationRole.All:
                    return CommunicationModelAllowedToInvite.All;
                case CommunicationInvitationRole.None:
                    return CommunicationModelAllowedToInvite.None;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }
        #endregion

        #region ParticipantRole Mapping

        /// <summary>
        /// Null stays null, and Customer, Member, Guest and None map by name.
        /// </summary>
        internal static ParticipantRole? Map(ParticipantModelRole? type)
        {
            if (!type.HasValue)
                return null;

            switch (type.Value)
            {
                case ParticipantModelRole.Customer:
                    return ParticipantRole.Customer;
                case ParticipantModelRole.Member:
                    return ParticipantRole.Member;
                case ParticipantModelRole.Guest:
                    return ParticipantRole.Guest;
                case ParticipantModelRole.None:
                    return ParticipantRole.None;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// Extension on the nullable SDK role, used when building request models. Null passes
        /// through as null rather than defaulting to None.
        /// </summary>
        internal static ParticipantModelRole? Map(this ParticipantRole? type)
        {
            if (!type.HasValue)
                return null;

            switch (type.Value)
            {
                case ParticipantRole.Customer:
                    return ParticipantModelRole.Customer;
                case ParticipantRole.Member:
                    return ParticipantModelRole.Member;
                case ParticipantRole.Guest:
                    return ParticipantModelRole.Guest;
                case ParticipantRole.None:
                    return ParticipantModelRole.None;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// Performs the same mapping as the ParticipantModelRole overload, but for the response
        /// model's role enum.
        /// </summary>
        internal static ParticipantRole? Map(ResponseParticipantModelRole? type)
        {
            if (!type.HasValue)
                return null;

            switch (type.Value)
            {
                case ResponseParticipantModelRole.Customer:
                    return ParticipantRole.Customer;
                case ResponseParticipantModelRole.Member:
                    return ParticipantRole.Member;
                case ResponseParticipantModelRole.Guest:
                    return ParticipantRole.Guest;
                case ResponseParticipantModelRole.None:
                    return ParticipantRole.None;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        #endregion

        #region ParticipantCountry Mapping

        /// <summary>
        /// Maps the eleven country members by name. NONE is a real member that maps to NONE, which
        /// is distinct from a null input, which returns null.
        /// </summary>
        internal static ParticipantCountry? Map(ParticipantModelCountry? type)
        {
            if (!type.HasValue)
                return null;

            switch (type.Value)
            {
                case ParticipantModelCountry.AT:
                    return ParticipantCountry.AT;
                case ParticipantModelCountry.DE:
                    return ParticipantCountry.DE;
                case ParticipantModelCountry.CZ:
                    return ParticipantCountry.CZ;
                case ParticipantModelCountry.SK:
                    return ParticipantCountry.SK;
                case ParticipantModelCountry.HU:
                    return ParticipantCountry.HU;
                case ParticipantModelCountry.SI:
                    return ParticipantCountry.SI;
                case ParticipantModelCountry.HR:
                    return ParticipantCountry.HR;
                case ParticipantModelCountry.IT:
                    return ParticipantCountry.IT;
                case ParticipantModelCountry.LI:
                    return ParticipantCountry.LI;
                case ParticipantModelCountry.CH:
                    return ParticipantCountry.CH;
                case ParticipantModelCountry.NONE:
                    return ParticipantCountry.NONE;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// Response-side twin of the previous overload, using the same eleven-member table.
        /// </summary>
        internal static ParticipantCountry? Map(ResponseParticipantModelCountry? type)
        {
            if (!type.HasValue)
                return null;

            switch (type.Value)
            {
                case ResponseParticipantModelCountry.AT:
                    return ParticipantCountry.AT;
                case ResponseParticipantModelCountry.DE:
                    return ParticipantCountry.DE;
                case ResponseParticipantModelCountry.CZ:
                    return ParticipantCountry.CZ;
                case ResponseParticipantModelCountry.SK:
                    return ParticipantCountry.SK;
                case ResponseParticipantModelCountry.HU:
                    return ParticipantCountry.HU;
                case ResponseParticipantModelCountry.SI:
                    return ParticipantCountry.SI;
                case ResponseParticipantModelCountry.HR:
                    return ParticipantCountry.HR;
                case ResponseParticipantModelCountry.IT:
                    return ParticipantCountry.IT;
                case ResponseParticipantModelCountry.LI:
                    return ParticipantCountry.LI;
                case ResponseParticipantModelCountry.CH:
                    return ParticipantCountry.CH;
                case ResponseParticipantModelCountry.NONE:
                    return ParticipantCountry.NONE;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// Non-nullable extension toward the request model. It takes ParticipantCountry while the
        /// next overload takes ParticipantCountry?, so a non-nullable argument binds here and a
        /// nullable one binds to the update-model overload.
        /// </summary>
        internal static ParticipantModelCountry Map(this ParticipantCountry type)
        {
            switch (type)
            {
                case ParticipantCountry.AT:
                    return ParticipantModelCountry.AT;
                case ParticipantCountry.DE:
                    return ParticipantModelCountry.DE;
                case ParticipantCountry.CZ:
                    return ParticipantModelCountry.CZ;
                case ParticipantCountry.SK:
                    return ParticipantModelCountry.SK;
                case ParticipantCountry.HU:
                    return ParticipantModelCountry.HU;
                case ParticipantCountry.SI:
                    return ParticipantModelCountry.SI;
                case ParticipantCountry.HR:
                    return ParticipantModelCountry.HR;
                case ParticipantCountry.IT:
                    return ParticipantModelCountry.IT;
                case ParticipantCountry.LI:
                    return ParticipantModelCountry.LI;
                case ParticipantCountry.CH:
                    return ParticipantModelCountry.CH;
                case ParticipantCountry.NONE:
                    return ParticipantModelCountry.NONE;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// Builds the update-model country and never returns null: both a null input and NONE end
        /// up as ParticipantUpdateModelCountry.NONE.
        /// </summary>
        internal static ParticipantUpdateModelCountry Map(ParticipantCountry? type)
        {
            if (!type.HasValue)
                return ParticipantUpdateModelCountry.NONE;

            switch (type.Value)
            {
                case ParticipantCountry.NONE:
                    // Breaking out instead of returning sends NONE to the shared fallback return
                    // below, the same result a null input gets.
                    break;
                case ParticipantCountry.AT:
                    return ParticipantUpdateModelCountry.AT;
                case ParticipantCountry.DE:
                    return ParticipantUpdateModelCountry.DE;
                case ParticipantCountry.CZ:
                    return ParticipantUpdateModelCountry.CZ;
                case ParticipantCountry.SK:
                    return ParticipantUpdateModelCountry.SK;
                case ParticipantCountry.HU:
                    return ParticipantUpdateModelCountry.HU;
                case ParticipantCountry.SI:
                    return ParticipantUpdateModelCountry.SI;
                case ParticipantCountry.HR:
                    return ParticipantUpdateModelCountry.HR;
                case ParticipantCountry.IT:
                    return ParticipantUpdateModelCountry.IT;
                case ParticipantCountry.LI:
                    return ParticipantUpdateModelCountry.LI;
                case ParticipantCountry.CH:
                    return ParticipantUpdateModelCountry.CH;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }

            return ParticipantUpdateModelCountry.NONE;
        }
        #endregion

        #region ParticipantLanguage Mapping

        /// <summary>
        /// Only DE and EN exist on this side, so any other value throws, while null returns null.
        /// </summary>
        internal static ParticipantLanguage? Map(ParticipantModelLanguage? type)
        {
            if (!type.HasValue)
                return null;

            switch (type.Value)
            {
                case ParticipantModelLanguage.DE:
                    return ParticipantLanguage.DE;
                case ParticipantModelLanguage.EN:
                    return ParticipantLanguage.EN;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// Non-nullable extension toward the request model. As with countries, a nullable argument
        /// binds to the update-model overload instead.
        /// </summary>
        internal static ParticipantModelLanguage Map(this ParticipantLanguage type)
        {
            switch (type)
            {
                case ParticipantLanguage.DE:
                    return ParticipantModelLanguage.DE;
                case ParticipantLanguage.EN:
                    return ParticipantModelLanguage.EN;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// The update-model language never comes back null: a missing language becomes DE, unlike
        /// the country overload, whose fallback is NONE.
        /// </summary>
        internal static ParticipantUpdateModelLanguage Map(ParticipantLanguage? type)
        {
            if (!type.HasValue)
            {
                return ParticipantUpdateModelLanguage.DE;
            }

            switch (type.Value)
            {
                case ParticipantLanguage.DE:
                    return ParticipantUpdateModelLanguage.DE;
                case ParticipantLanguage.EN:
                    return ParticipantUpdateModelLanguage.EN;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// Response-side language mapping, where null stays null and only DE and EN are accepted.
        /// </summary>
        internal static ParticipantLanguage? Map(ResponseParticipantModelLanguage? type)
        {
            if (!type.HasValue)
                return null;

            switch (type.Value)
            {
                case ResponseParticipantModelLanguage.DE:
                    return ParticipantLanguage.DE;
                case ResponseParticipantModelLanguage.EN:
                    return ParticipantLanguage.EN;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        #endregion

        /// <summary>
        /// Converts the API status by name. ONLINE, OFFLINE and MAINTENANCE are the only accepted
        /// values, and anything else throws.
        /// </summary>
        internal static ApiStatusType Map(this ResponseStatusModelStatus type)
        {
            switch (type)
            {
                case ResponseStatusModelStatus.ONLINE:
                    return ApiStatusType.ONLINE;
                case ResponseStatusModelStatus.OFFLINE:
                    return ApiStatusType.OFFLINE;
                case ResponseStatusModelStatus.MAINTENANCE:
                    return ApiStatusType.MAINTENANCE;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        
        /// <summary>
        /// Copies the end-of-life model field for field. Created, LastActivity and EndOfLifetimeTsp
        /// are assigned as they are, without the Unix timestamp helpers.
        /// </summary>
        internal static EndOfLifeTimeModel Map(this ResponseEndOfLifeTime model)
        {
            return new EndOfLifeTimeModel
            {
                GuId = model.GuId,
                Created = model.Created,
                LastActivity = model.LastActivity,
                EndOfLifetime = model.EndOfLifetime,
                EndOfLifetimeTsp = model.EndOfLifetimeTsp,
                LifeTimeInDays = model.LifeTimeInDays
            };
        }
    }
}
