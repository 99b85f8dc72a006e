// Stand-in for the Context service: the in-memory state behind Program.cs (participants, tokens,
// communications with their shared keys, messages, files stored as chunks, the activity feed) and
// the outbox that stands in for the mail and SMS gateways.
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Serialization;
using PhoneNumbers;

namespace ContextServer;

/// <summary>
/// Holds all service state in plain dictionaries keyed by guid, filled at construction from a JSON
/// seed file that is read with web naming and comments skipped. Participant ids are excluded from
/// JSON, so every load gives seed participants fresh guids, with created and changed times set to
/// the same moment. Communications, messages and files each expose a Fields dictionary that Append
/// copies over the common activity keys, such as guid, timestamps and actor, before adding the
/// entry to the one shared Feed. Append keeps feed timestamps strictly increasing even within one
/// millisecond. VisibleFeed filters that feed per caller by the communications the caller belongs
/// to, as computed by CommunicationsOf and KnownTo.
/// </summary>
class Seed
{
    public string ApiKey { get; set; } = "";
    public List<Participant> Participants { get; set; } = new();
}

/// <summary>A participant; also the body of a create (ParticipantModel) and of an update (ParticipantUpdateModel).</summary>
class Participant
{
    [JsonIgnore] public Guid Id { get; set; } = Guid.NewGuid();
    public string? Username { get; set; }
    public string? Password { get; set; }
    public string? Role { get; set; }
    public string? Salutation { get; set; }
    public string? TitlePrepended { get; set; }
    public string? Firstname { get; set; }
    public string? Lastname { get; set; }
    public string? TitleFollowed { get; set; }
    public string? DisplayName { get; set; }
    public string? Initials { get; set; }
    public string? Street { get; set; }
    public string? Zipcode { get; set; }
    public string? Location { get; set; }
    public string? Email { get; set; }
    public string? MobilePhone { get; set; }
    public string? Language { get; set; }
    public string? Country { get; set; }
    public bool? LegalEntity { get; set; }
    public string? VatId { get; set; }
    public string? ContactName { get; set; }
    public string? MailSignature { get; set; }
    [JsonIgnore] public long CreatedTsp { get; set; }
    [JsonIgnore] public long ChangedTsp { get; set; }
    [JsonIgnore] public Participant? PendingUpdate { get; set; }
    [JsonIgnore] public string? PendingCode { get; set; }

    [JsonIgnore] public string Name => string.IsNullOrEmpty(DisplayName) ? Username ?? "" : DisplayName;

    /// <summary>Takes over every field the update gives.</summary>
    public void Apply(Participant u)
    {
        Salutation = u.Salutation ?? Salutation; TitlePrepended = u.TitlePrepended ?? TitlePrepended;
        Firstname = u.Firstname ?? Firstname; Lastname = u.Lastname ?? Lastname; TitleFollowed = u.TitleFollowed ?? TitleFollowed;
        DisplayName = u.DisplayName ?? DisplayName; Initials = u.Initials ?? Initials; Email = u.Email ?? Email;
        MobilePhone = u.MobilePhone ?? MobilePhone; Street = u.Street ?? Street; Zipcode = u.Zipcode ?? Zipcode;
        Location = u.Location ?? Location; VatId = u.VatId ?? VatId; ContactName = u.ContactName ?? ContactName;
        Language = u.Language ?? Language; Country = u.Country ?? Country; LegalEntity = u.LegalEntity ?? LegalEntity;
        MailSignature = u.MailSignature ?? MailSignature;
    }

    /// <summary>The participant as ResponseParticipantModel.</summary>
    public object ToJson() => new
    {
        participantGuId = Id, username = Username ?? "", salutation = Salutation, preTitle = TitlePrepended, firstname = Firstname,
        lastname = Lastname, postTitle = TitleFollowed, displayName = DisplayName, initials = Initials, email = Email,
        mobilePhone = MobilePhone, street = Street, zipcode = Zipcode, location = Location, vatId = VatId, contactName = ContactName,
        language = Language, country = Country, role = Role, legalEntity = LegalEntity ?? false, createdTsp = CreatedTsp,
        changedTsp = ChangedTsp, mailSignature = MailSignature
    };
}

class Communication
{
    public Guid Id { get; } = Guid.NewGuid();
    public string Key { get; } = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
    public required Participant Creator { get; init; }
    public bool Created { get; set; }
    public string Title { get; set; } = "";
    public string Text { get; set; } = "";
    public int Lifetime { get; set; }
    public bool ReadOnly { get; set; }
    public string AllowedToInvite { get; set; } = "All";
    public bool Deleted { get; set; }
    public long DeletedTsp { get; set; }
    public long CreatedTsp { get; set; }
    public Activity? CreatedActivity { get; set; }
    public List<Guid> Members { get; } = new();
    public long EndOfLifeTsp => CreatedTsp + Lifetime * 86_400_000L;

    /// <summary>The fields of the communication activities: the communication's state now.</summary>
    public Dictionary<string, object?> Fields() => new()
    {
        ["title"] = Title, ["text"] = Text, ["readOnly"] = ReadOnly, ["lifetime"] = Lifetime, ["allowedToInvite"] = AllowedToInvite,
        ["deleted"] = Deleted, ["deletedTsp"] = DeletedTsp, ["endOfLifeTimeTsp"] = EndOfLifeTsp
    };
}

class Message
{
    public Guid Id { get; } = Guid.NewGuid();
    public required Guid CommunicationId { get; init; }
    public required Guid AuthorId { get; init; }
    public required string Text { get; init; }
    public long CreatedTsp { get; set; }
    public bool Deleted { get; set; }
    public long DeletedTsp { get; set; }

    public Dictionary<string, object?> Fields() => new() { ["text"] = Text, ["deleted"] = Deleted, ["deletedTsp"] = DeletedTsp };
}

class Chunk
{
    public Guid Id { get; } = Guid.NewGuid();
    public int SequenceNumber { get; init; }
    public required byte[] Data { get; init; }
    public required string CheckSum { get; init; }
    public long UploadedTsp { get; init; }

    public object ToJson() => new { guId = Id, uploadedTsp = UploadedTsp, sequenceNumber = SequenceNumber, size = (long)Data.Length, checkSum = CheckSum };
}

class StoredFile
{
    public Guid Id { get; } = Guid.NewGuid();
    public required Guid CommunicationId { get; init; }
    public required Guid OwnerId { get; init; }
    public string DisplayName { get; init; } = "";
    public string FileName { get; init; } = "";
    public long Size { get; init; }
    public string CheckSum { get; init; } = "";
    public string Text { get; init; } = "";
    public string? ReferenceGuId { get; init; }
    public long CreatedTsp { get; init; }
    public int NumberOfChunks { get; set; }
    public SortedDictionary<int, Chunk> Chunks { get; } = new();
    public bool Complete { get; set; }
    public int DownloadCount { get; set; }
    public long LastDownloadTsp { get; set; }
    public bool Deleted { get; set; }
    public long DeletedTsp { get; set; }

    public Dictionary<string, object?> Fields()
    {
        var fields = new Dictionary<string, object?>
        {
            ["displayName"] = DisplayName, ["text"] = Text, ["deleted"] = Deleted, ["deletedTsp"] = DeletedTsp, ["fileName"] = FileName,
            ["size"] = Size, ["checkSum"] = CheckSum, ["lastDownloadedTsp"] = LastDownloadTsp, ["downloadedCount"] = DownloadCount
        };
        if (ReferenceGuId != null) fields["referenceGuId"] = ReferenceGuId;
        return fields;
    }

    public object ChunksJson() => new { fileGuId = Id, processedChunks = Chunks.Count, chunks = Chunks.Values.Select(c => c.ToJson()) };
}

/// <summary>One entry of the activity feed; Json is what the service sends inside its container.</summary>
class Activity
{
    public required Guid Id { get; init; }
    public required long Timestamp { get; init; }
    public required string Kind { get; init; }
    public required Guid CommunicationId { get; init; }
    public required Guid ActorId { get; init; }
    public required Guid ResourceId { get; init; }
    public required Dictionary<string, object?> Json { get; init; }

    /// <summary>The ActivityContainer holding this activity, e.g. { "messageCreatedActivity": {...} }.</summary>
    public Dictionary<string, object?> Container() => new() { [char.ToLowerInvariant(Kind[0]) + Kind[1..] + "Activity"] = Json };
}

class Store
{
    public static readonly JsonSerializerOptions JsonOptions = new(JsonSerializerDefaults.Web) { ReadCommentHandling = JsonCommentHandling.Skip };
    public static readonly string[] Roles = { "Customer", "Member", "Guest", "None" };
    public static readonly string[] Languages = { "DE", "EN" };
    public static readonly string[] Countries = { "AT", "DE", "CZ", "SK", "HU", "SI", "HR", "IT", "LI", "CH", "NONE" };
    public static readonly string[] InviteRoles = { "None", "Moderator", "All" };
    public static readonly string[] LinkTypes = { "RegisterLink", "TokenLink", "CommunicationLink", "EthbLink", "None" };

    public string ApiKey { get; }
    public TimeSpan TokenLifetime { get; }
    public Dictionary<Guid, Participant> Participants { get; } = new();
    public Dictionary<string, (Guid ParticipantId, DateTimeOffset Expires)> Tokens { get; } = new();
    public Dictionary<Guid, Communication> Communications { get; } = new();
    public Dictionary<Guid, Message> Messages { get; } = new();
    public Dictionary<Guid, StoredFile> Files { get; } = new();
    public List<Activity> Feed { get; } = new();
    private long _lastTimestamp;

    public Store(string seedPath, TimeSpan tokenLifetime)
    {
        var seed = JsonSerializer.Deserialize<Seed>(File.ReadAllText(seedPath), JsonOptions)!;
        ApiKey = seed.ApiKey;
        TokenLifetime = tokenLifetime;
        foreach (var participant in seed.Participants)
        {
            participant.CreatedTsp = participant.ChangedTsp = Now();
            Participants[participant.Id] = participant;
        }
    }

    public static long Now() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

    public static string Iso(long timestamp) => DateTimeOffset.FromUnixTimeMilliseconds(timestamp).UtcDateTime.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'");

    public static string RandomToken() => Convert.ToBase64String(RandomNumberGenerator.GetBytes(32)).TrimEnd('=').Replace('+', '-').Replace('/', '_');

    public static string RandomPassword(int length)
    {
        const string upper = "ABCDEFGHJKLMNPQRSTUVWXYZ", lower = "abcdefghijkmnopqrstuvwxyz", digits = "23456789";
        while (true)
        {
            var password = new string(Enumerable.Range(0, length).Select(_ => (upper + lower + digits)[RandomNumberGenerator.GetInt32(upper.Length + lower.Length + digits.Length)]).ToArray());
            if (length < 3 || (password.Any(upper.Contains) && password.Any(lower.Contains) && password.Any(digits.Contains)))
                return password;
        }
    }

    /// <summary>The number in E.164 (region AT unless it has a country code), or null when it is not a valid number.</summary>
    public static string? FormatPhone(string? sample)
    {
        if (string.IsNullOrWhiteSpace(sample)) return null;
        try
        {
            var util = PhoneNumberUtil.GetInstance();
            var number = util.Parse(sample, "AT");
            return util.IsValidNumber(number) ? util.Format(number, PhoneNumberFormat.E164) : null;
        }
        catch (NumberParseException)
        {
            return null;
        }
    }

    public Participant? FindByUsername(string username) =>
        Participants.Values.FirstOrDefault(p => string.Equals(p.Username, username, StringComparison.OrdinalIgnoreCase));

    public string IssueToken(Participant participant)
    {
        var token = RandomToken();
        Tokens[token] = (participant.Id, DateTimeOffset.UtcNow + TokenLifetime);
        return token;
    }

    /// <summary>Appends an activity of the given kind with a unique guid and a strictly increasing timestamp.</summary>
    public Activity Append(string kind, Participant actor, Guid communicationId, Guid resourceId, Guid parentId, Dictionary<string, object?> fields)
    {
        var timestamp = _lastTimestamp = Math.Max(Now(), _lastTimestamp + 1);
        var id = Guid.NewGuid();
        var json = new Dictionary<string, object?>
        {
            ["guId"] = id, ["timestamp"] = timestamp, ["timestampISO"] = Iso(timestamp), ["communicationGuId"] = communicationId,
            ["participantGuId"] = actor.Id, ["participantName"] = actor.Name, ["parentGuId"] = parentId, ["resourceGuId"] = resourceId
        };
        foreach (var field in fields) json[field.Key] = field.Value;
        var activity = new Activity { Id = id, Timestamp = timestamp, Kind = kind, CommunicationId = communicationId, ActorId = actor.Id, ResourceId = resourceId, Json = json };
        Feed.Add(activity);
        return activity;
    }

    public static Dictionary<string, object?> ParticipantFields(Participant p) =>
        new() { ["mail"] = p.Email ?? "", ["mobilePhone"] = p.MobilePhone ?? "", ["displayName"] = p.DisplayName ?? "" };

    /// <summary>The communications the participant takes part in (created ones, deleted ones too).</summary>
    public IEnumerable<Communication> CommunicationsOf(Participant me) =>
        Communications.Values.Where(c => c.Created && c.Members.Contains(me.Id));

    /// <summary>The participant and everyone sharing a live communication with them.</summary>
    public HashSet<Guid> KnownTo(Participant me)
    {
        var known = CommunicationsOf(me).Where(c => !c.Deleted).SelectMany(c => c.Members).ToHashSet();
        known.Add(me.Id);
        return known;
    }

    /// <summary>
    /// What a caller sees of the feed: the activities of the communications it takes part in, its own
    /// Log activities, its own removal from a communication, and updates of participants it knows.
    /// </summary>
    public List<Activity> VisibleFeed(Participant me)
    {
        var mine = CommunicationsOf(me).Select(c => c.Id).ToHashSet();
        var known = KnownTo(me);
        return Feed.Where(a => a.Kind switch
        {
            "Log" => a.ActorId == me.Id,
            "ParticipantUpdated" => known.Contains(a.ResourceId),
            "ParticipantLeft" => mine.Contains(a.CommunicationId) || a.ResourceId == me.Id,
            _ => mine.Contains(a.CommunicationId)
        }).ToList();
    }

    /// <summary>The outbox: the stand-in for the mail and SMS gateways prints what it would send.</summary>
    public static void Send(string channel, string to, string text, string link)
    {
        Console.WriteLine($"----- OUTBOX {channel} -----{Environment.NewLine}To:   {to}{Environment.NewLine}Text: {text}{Environment.NewLine}Link: {link}{Environment.NewLine}----- END {channel} -----");
    }
}
