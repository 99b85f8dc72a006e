// Stand-in for the Context service: the REST API that the library's Context.Api.Client calls,
// in memory, bound to 127.0.0.1 (port from --urls). Arguments: --urls http://127.0.0.1:PORT,
// --seed <path> (default: seed.json beside the program), --token-lifetime <seconds> (default 3600).
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Serialization;
using ContextServer;
using Microsoft.AspNetCore.Http.Json;

var builder = WebApplication.CreateBuilder(args);
var port = new Uri(builder.Configuration["urls"] ?? "http://127.0.0.1:5099").Port;
builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
builder.Services.Configure<JsonOptions>(o => o.SerializerOptions.DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull);
builder.Services.Configure<RouteHandlerOptions>(o => o.ThrowOnBadRequest = true);

var store = new Store(builder.Configuration["seed"] ?? Path.Combine(AppContext.BaseDirectory, "seed.json"),
    TimeSpan.FromSeconds(int.Parse(builder.Configuration["token-lifetime"] ?? "3600")));
var gate = new SemaphoreSlim(1);
var app = builder.Build();

IResult Error(int status, string message) => Results.Json(new { errorMsg = message }, statusCode: status);
IResult Ok(string message) => Results.Json(new { status = "OK", message });
Participant Me(HttpContext ctx) => (Participant)ctx.Items["me"]!;
string BaseUrl(HttpContext ctx) => $"{ctx.Request.Scheme}://{ctx.Request.Host}";
IResult Gone() => Error(410, "Ressource gelöscht");

// Hands a notification to the outbox and records it in the feed.
void Notify(string activity, string channel, string to, string text, string link, Participant me, Communication c, Participant p)
{
    Store.Send(channel, to, text, link);
    store.Append(activity, me, c.Id, p.Id, Guid.Empty, new() { ["notifiedParticipantGuId"] = p.Id.ToString(), ["text"] = text, ["status"] = "SENT" });
}

// A created communication the caller takes part in (or, with reserved, one whose id the caller reserved).
IResult? Access(Guid id, Participant me, out Communication c, bool reserved = false)
{
    if (!store.Communications.TryGetValue(id, out c!) || (!c.Created && !(reserved && c.Creator == me)))
        return Error(404, "Communication not found");
    if (c.Deleted) return Gone();
    if (!c.Members.Contains(me.Id) && !(reserved && !c.Created)) return Error(403, "Not a participant of this communication");
    return null;
}

IResult? AccessFile(Guid id, Participant me, out StoredFile f, out Communication c)
{
    c = null!;
    if (!store.Files.TryGetValue(id, out f!)) return Error(404, "File not found");
    if (Access(f.CommunicationId, me, out c) is { } error) return error;
    return f.Deleted ? Gone() : null;
}

object ActivityList(IEnumerable<Activity> activities) => new { activities = activities.Select(a => a.Container()) };

// The visible feed filtered by lastGuid (older than that one) or lastTsp (newer than that time); null when lastGuid is unknown.
List<Activity>? Filter(List<Activity> visible, Guid? lastGuid, long? lastTsp)
{
    if (lastGuid is { } guid)
    {
        var last = visible.FirstOrDefault(a => a.Id == guid);
        return last == null ? null : visible.Where(a => a.Timestamp < last.Timestamp).ToList();
    }
    return lastTsp is { } tsp ? visible.Where(a => a.Timestamp > tsp).ToList() : visible;
}

string Link(HttpContext ctx, string? type, Communication c, Participant p) => type switch
{
    "None" => "",
    "RegisterLink" => $"{BaseUrl(ctx)}/register?username={Uri.EscapeDataString(p.Username ?? "")}",
    "TokenLink" => $"{BaseUrl(ctx)}/login?token={store.IssueToken(p)}",
    _ => $"{BaseUrl(ctx)}/communications/{c.Id}"
};

// API key on every call, a valid token on every call but the login; one request at a time.
app.Use(async (ctx, next) =>
{
    await gate.WaitAsync();
    try
    {
        if (ctx.Request.Headers["X-API-KEY"] != store.ApiKey)
        {
            await Error(401, "Invalid API key").ExecuteAsync(ctx);
            return;
        }
        if (!(HttpMethods.IsPost(ctx.Request.Method) && ctx.Request.Path == "/token"))
        {
            var auth = ctx.Request.Headers.Authorization.ToString();
            if (!auth.StartsWith("Bearer ") || !store.Tokens.TryGetValue(auth[7..], out var token) || token.Expires < DateTimeOffset.UtcNow)
            {
                await Error(401, "Invalid or expired token").ExecuteAsync(ctx);
                return;
            }
            ctx.Items["me"] = store.Participants[token.ParticipantId];
        }
        await next();
    }
    catch (BadHttpRequestException e)
    {
        await Error(400, e.Message).ExecuteAsync(ctx);
    }
    catch (Exception e) when (!ctx.Response.HasStarted)
    {
        Console.Error.WriteLine(e);
        await Error(500, e.Message).ExecuteAsync(ctx);
    }
    finally
    {
        gate.Release();
    }
});

#region Login, keys, miscellaneous
app.MapPost("/token", (TokenBody body) =>
{
    var p = store.FindByUsername(body.Username ?? "");
    if (p == null || p.Password == null || p.Password != body.Password) return Error(401, "Login failed: wrong user name or password");
    var token = store.IssueToken(p);
    store.Append("Log", p, Guid.Empty, p.Id, Guid.Empty, new() { ["msgCode"] = "LOGIN", ["msgText"] = $"{p.Username} logged in" });
    return Results.Json(new { accessToken = token, expiresIn = (int)store.TokenLifetime.TotalSeconds, participantGuId = p.Id });
});

app.MapPost("/keys", (KeyBody body, HttpContext ctx) =>
{
    var me = Me(ctx);
    Communication c;
    if (body.CommunicationId is null || body.CommunicationId == Guid.Empty)
    {
        c = new Communication { Creator = me };
        store.Communications[c.Id] = c;
    }
    else if (Access(body.CommunicationId.Value, me, out c, reserved: true) is { } error) return error;
    try
    {
        using var rsa = RSA.Create();
        rsa.ImportFromPem(body.PublicKey);
        var encrypted = rsa.Encrypt(Encoding.UTF8.GetBytes(c.Key), RSAEncryptionPadding.OaepSHA256);
        return Results.Json(new { communicationId = c.Id, encryptedSharedKey = Convert.ToBase64String(encrypted) });
    }
    catch (Exception e) when (e is ArgumentException or CryptographicException)
    {
        return Error(400, "Invalid public key: " + e.Message);
    }
});

app.MapGet("/status", () => Results.Json(new { apiVersion = "1.0", status = "ONLINE" }));

app.MapGet("/password", (int? length) =>
    length is < 1 or > 256 ? Error(400, "length must be between 1 and 256") : Results.Json(new { password = Store.RandomPassword(length ?? 12) }));

app.MapGet("/statistics", (long from, long to, bool? extended) =>
{
    var inRange = store.Feed.Where(a => a.Timestamp >= from && a.Timestamp <= to).ToList();
    var list = inRange.GroupBy(a => a.Kind).Select(g => (object)new { activityTyp = g.Key, count = g.Count() }).ToList();
    if (extended == true)
    {
        var loggedIn = inRange.Where(a => a.Kind == "Log").Select(a => store.Participants[a.ActorId].Username).Distinct().ToList();
        list.Add(new { activityTyp = "LoggedIn", count = loggedIn.Count, participants = loggedIn });
    }
    return Results.Json(new { list });
});

app.MapPost("/phone/validate", (SampleBody body) =>
    Store.FormatPhone(body.Sample) is { } formatted ? Results.Json(new { result = formatted }) : Error(400, $"Not a valid phone number: {body.Sample}"));
#endregion

#region Activities
app.MapGet("/activities", (Guid? lastGuid, long? lastTsp, HttpContext ctx) =>
    Filter(store.VisibleFeed(Me(ctx)), lastGuid, lastTsp) is { } list ? Results.Json(ActivityList(list)) : Error(404, "Activity not found"));

app.MapGet("/activities/count", (Guid? lastGuid, long? lastTsp, HttpContext ctx) =>
    Filter(store.VisibleFeed(Me(ctx)), lastGuid, lastTsp) is { } list ? Results.Json(new { count = list.Count }) : Error(404, "Activity not found"));

app.MapGet("/activities/{id:guid}", (Guid id, HttpContext ctx) => Results.Json(ActivityList(store.VisibleFeed(Me(ctx)).Where(a => a.Id == id))));
#endregion

#region Notifications
app.MapPost("/notifications/mail", (MailBody body, HttpContext ctx) =>
{
    var me = Me(ctx);
    if (Access(body.CommunicationId, me, out var c) is { } error) return error;
    if (!store.Participants.TryGetValue(body.ParticipantId, out var p)) return Error(404, "Participant not found");
    if (body.MailTemplateTyp is not ("TPL001" or "TPL002") || !Store.LinkTypes.Contains(body.NotificationLinkTyp)) return Error(400, "Unknown template or link type");
    var to = string.IsNullOrWhiteSpace(body.Email) ? p.Email : body.Email;
    if (string.IsNullOrWhiteSpace(to)) return Error(400, "The participant has no e-mail address");
    var text = body.MailText ?? "";
    Notify("NotificationMail", "MAIL " + body.MailTemplateTyp, to, text, Link(ctx, body.NotificationLinkTyp, c, p), me, c, p);
    return Ok("Mail sent");
});

app.MapPost("/notifications/sms", (SmsNotificationBody body, HttpContext ctx) =>
{
    var me = Me(ctx);
    if (Access(body.CommunicationId, me, out var c) is { } error) return error;
    if (!store.Participants.TryGetValue(body.ParticipantId, out var p)) return Error(404, "Participant not found");
    if (!Store.LinkTypes.Contains(body.NotificationLinkTyp)) return Error(400, "Unknown link type");
    if (Store.FormatPhone(p.MobilePhone) is not { } to) return Error(400, "The participant has no valid mobile phone number");
    var text = body.SmsText ?? "";
    Notify("NotificationSms", "SMS", to, text, Link(ctx, body.NotificationLinkTyp, c, p), me, c, p);
    return Ok("SMS sent");
});

app.MapPost("/sms", (SmsBody body) =>
{
    if (Store.FormatPhone(body.MobilePhone) is not { } to) return Error(400, $"Not a valid phone number: {body.MobilePhone}");
    if (string.IsNullOrEmpty(body.SmsText)) return Error(400, "smsText is required");
    Store.Send("SMS", to, body.SmsText, "");
    return Results.Json(new { status = "SEND_OK" });
});
#endregion

#region Communications
app.MapGet("/communications", (HttpContext ctx) =>
{
    var live = store.CommunicationsOf(Me(ctx)).Where(c => !c.Deleted).OrderBy(c => c.CreatedTsp);
    return Results.Json(new
    {
        activities = live.Select(c =>
        {
            var current = new Dictionary<string, object?>(c.CreatedActivity!.Json);
            foreach (var field in c.Fields()) current[field.Key] = field.Value;
            return new { communicationCreatedActivity = current };
        })
    });
});

app.MapPost("/communications", (CommunicationBody body, HttpContext ctx) =>
{
    var me = Me(ctx);
    if (body.CommunicationId is not { } id || !store.Communications.TryGetValue(id, out var c) || c.Creator != me)
        return Error(404, "Unknown communication id: request a key for a new communication first");
    if (c.Created) return Error(409, "The communication exists already");
    if (body.AllowedToInvite != null && !Store.InviteRoles.Contains(body.AllowedToInvite)) return Error(400, "Unknown allowedToInvite");
    if (body.Lifetime < 0) return Error(400, "lifetime must not be negative");
    c.Created = true;
    c.Title = body.Subject ?? "";
    c.Text = body.Text ?? "";
    c.Lifetime = body.Lifetime ?? 0;
    c.ReadOnly = body.ReadOnly ?? false;
    c.AllowedToInvite = body.AllowedToInvite ?? "All";
    c.CreatedTsp = Store.Now();
    c.Members.Add(me.Id);
    c.CreatedActivity = store.Append("CommunicationCreated", me, c.Id, c.Id, Guid.Empty, c.Fields());
    return Results.Json(new { guId = c.Id });
});

app.MapGet("/communications/ids", (HttpContext ctx) =>
    Results.Json(new { guIds = store.CommunicationsOf(Me(ctx)).Where(c => !c.Deleted).Select(c => c.Id) }));

app.MapPatch("/communications/{id:guid}", (Guid id, CommunicationBody body, HttpContext ctx) =>
{
    var me = Me(ctx);
    if (Access(id, me, out var c) is { } error) return error;
    if (c.Creator != me) return Error(403, "Only the creator may change the communication");
    if (body.AllowedToInvite != null && !Store.InviteRoles.Contains(body.AllowedToInvite)) return Error(400, "Unknown allowedToInvite");
    c.Title = body.Subject ?? c.Title;
    c.Text = body.Text ?? c.Text;
    if (body.Lifetime > 0) c.Lifetime = body.Lifetime.Value; // 0 (not set) keeps the lifetime
    c.ReadOnly = body.ReadOnly ?? c.ReadOnly;
    c.AllowedToInvite = body.AllowedToInvite ?? c.AllowedToInvite;
    store.Append("CommunicationChanged", me, c.Id, c.Id, Guid.Empty, c.Fields());
    return Ok("Communication changed");
});

app.MapDelete("/communications/{id:guid}", (Guid id, string? reason, HttpContext ctx) =>
{
    var me = Me(ctx);
    if (Access(id, me, out var c) is { } error) return error;
    if (c.Creator != me) return Error(403, "Only the creator may delete the communication");
    c.Deleted = true;
    c.DeletedTsp = Store.Now();
    var fields = c.Fields();
    if (!string.IsNullOrEmpty(reason)) fields["reason"] = reason;
    store.Append("CommunicationDeleted", me, c.Id, c.Id, Guid.Empty, fields);
    return Ok("Communication deleted");
});

app.MapGet("/communications/{id:guid}/endoflifetime", (Guid id, HttpContext ctx) =>
{
    if (Access(id, Me(ctx), out var c) is { } error) return error;
    var last = store.Feed.Where(a => a.CommunicationId == id).Max(a => a.Timestamp);
    DateTime Utc(long tsp) => DateTimeOffset.FromUnixTimeMilliseconds(tsp).UtcDateTime;
    return Results.Json(new
    {
        guId = c.Id, created = Utc(c.CreatedTsp), lastActivity = Utc(last), endOfLifetime = Utc(c.EndOfLifeTsp),
        endOfLifetimeTsp = c.EndOfLifeTsp, lifeTimeInDays = c.Lifetime
    });
});

// The communication's activities, those after lastGuid when it is given; null when lastGuid is not one of them.
List<Activity>? CommunicationFeed(Guid id, Guid? lastGuid)
{
    var feed = store.Feed.Where(a => a.CommunicationId == id).ToList();
    if (lastGuid is not { } guid) return feed;
    var index = feed.FindIndex(a => a.Id == guid);
    return index < 0 ? null : feed.Skip(index + 1).ToList();
}

app.MapGet("/communications/{id:guid}/activities", (Guid id, Guid? lastGuid, HttpContext ctx) =>
{
    if (Access(id, Me(ctx), out _) is { } error) return error;
    return CommunicationFeed(id, lastGuid) is { } list ? Results.Json(ActivityList(list)) : Error(404, "Activity not found");
});

app.MapGet("/communications/{id:guid}/activities/count", (Guid id, Guid? lastGuid, HttpContext ctx) =>
{
    if (Access(id, Me(ctx), out _) is { } error) return error;
    return CommunicationFeed(id, lastGuid) is { } list ? Results.Json(new { count = list.Count }) : Error(404, "Activity not found");
});
#endregion

#region Messages
app.MapGet("/communications/{id:guid}/messages", (Guid id, HttpContext ctx) =>
{
    if (Access(id, Me(ctx), out _) is { } error) return error;
    return Results.Json(new { messageIds = store.Messages.Values.Where(m => m.CommunicationId == id && !m.Deleted).OrderBy(m => m.CreatedTsp).Select(m => m.Id) });
});

app.MapPost("/communications/{id:guid}/messages", (Guid id, MessageBody body, HttpContext ctx) =>
{
    var me = Me(ctx);
    if (Access(id, me, out var c) is { } error) return error;
    if (c.ReadOnly && c.Creator != me) return Error(403, "The communication is read-only");
    if (string.IsNullOrEmpty(body.Text)) return Error(400, "text is required");
    var parent = Guid.Empty;
    if (!string.IsNullOrEmpty(body.ReferenceGuId) &&
        (!Guid.TryParse(body.ReferenceGuId, out parent) || !store.Messages.TryGetValue(parent, out var parentMessage) || parentMessage.CommunicationId != id))
        return Error(400, "referenceGuId is not a message of this communication");
    var message = new Message { CommunicationId = id, AuthorId = me.Id, Text = body.Text, CreatedTsp = Store.Now() };
    store.Messages[message.Id] = message;
    store.Append("MessageCreated", me, id, message.Id, parent, message.Fields());
    return Results.Json(new { guId = message.Id });
});

app.MapDelete("/communications/{id:guid}/messages/{messageId:guid}", (Guid id, Guid messageId, HttpContext ctx) =>
{
    var me = Me(ctx);
    if (Access(id, me, out var c) is { } error) return error;
    if (!store.Messages.TryGetValue(messageId, out var message) || message.CommunicationId != id) return Error(404, "Message not found");
    if (message.Deleted) return Gone();
    if (message.AuthorId != me.Id && c.Creator != me) return Error(403, "Only the author or the creator may delete the message");
    message.Deleted = true;
    message.DeletedTsp = Store.Now();
    store.Append("MessageDeleted", me, id, message.Id, Guid.Empty, message.Fields());
    return Ok("Message deleted");
});

app.MapGet("/messages/{id:guid}", (Guid id, HttpContext ctx) =>
{
    if (!store.Messages.TryGetValue(id, out var m)) return Error(404, "Message not found");
    if (Access(m.CommunicationId, Me(ctx), out _) is { } error) return error;
    return Results.Json(new { messageGuId = m.Id, text = m.Deleted ? "" : m.Text, deleted = m.Deleted, createdTsp = m.CreatedTsp, deletedTsp = m.DeletedTsp });
});
#endregion

#region Files
app.MapGet("/communications/{id:guid}/files", (Guid id, HttpContext ctx) =>
{
    if (Access(id, Me(ctx), out _) is { } error) return error;
    return Results.Json(new { fileIds = store.Files.Values.Where(f => f.CommunicationId == id && !f.Deleted).OrderBy(f => f.CreatedTsp).Select(f => f.Id) });
});

app.MapPost("/communications/{id:guid}/files", (Guid id, FileBody body, HttpContext ctx) =>
{
    var me = Me(ctx);
    if (Access(id, me, out var c) is { } error) return error;
    if (c.ReadOnly && c.Creator != me) return Error(403, "The communication is read-only");
    if (string.IsNullOrEmpty(body.FileName) || string.IsNullOrEmpty(body.CheckSum) || body.Size < 0) return Error(400, "fileName, checkSum and size are required");
    var file = new StoredFile
    {
        CommunicationId = id, OwnerId = me.Id, DisplayName = body.DisplayName ?? "", FileName = body.FileName, Size = body.Size,
        CheckSum = body.CheckSum, Text = body.Text ?? "", ReferenceGuId = body.ReferenceGuId, CreatedTsp = Store.Now()
    };
    store.Files[file.Id] = file;
    store.Append("FileCreated", me, id, file.Id, Guid.TryParse(body.ReferenceGuId, out var parent) ? parent : Guid.Empty, file.Fields());
    return Results.Json(new { guId = file.Id });
});

app.MapDelete("/communications/{id:guid}/files/{fileId:guid}", (Guid id, Guid fileId, HttpContext ctx) =>
{
    var me = Me(ctx);
    if (Access(id, me, out var c) is { } error) return error;
    if (!store.Files.TryGetValue(fileId, out var file) || file.CommunicationId != id) return Error(404, "File not found");
    if (file.Deleted) return Gone();
    if (file.OwnerId != me.Id && c.Creator != me) return Error(403, "Only the owner or the creator may delete the file");
    file.Deleted = true;
    file.DeletedTsp = Store.Now();
    store.Append("FileDeleted", me, id, file.Id, Guid.Empty, file.Fields());
    return Ok("File deleted");
});

app.MapGet("/files/{id:guid}", (Guid id, HttpContext ctx) =>
{
    if (AccessFile(id, Me(ctx), out var f, out _) is { } error) return error;
    return Results.Json(new
    {
        fileGuId = f.Id, createdTsp = f.CreatedTsp, displayName = f.DisplayName, fileName = f.FileName, size = f.Size, checkSum = f.CheckSum,
        text = f.Text, downloadCount = f.DownloadCount, lastDownloadTsp = f.LastDownloadTsp, deleted = f.Deleted, deletedTsp = f.DeletedTsp
    });
});

app.MapGet("/files/{id:guid}/chunks", (Guid id, HttpContext ctx) =>
    AccessFile(id, Me(ctx), out var f, out _) ?? Results.Json(f.ChunksJson()));

app.MapPost("/files/{id:guid}/chunks", async (Guid id, int chunkNumber, int numberOfChunks, long length, string checkSum, HttpContext ctx) =>
{
    var me = Me(ctx);
    if (AccessFile(id, me, out var f, out var c) is { } error) return error;
    if (f.OwnerId != me.Id) return Error(403, "Only the owner may upload the file");
    if (f.Complete) return Error(409, "The file is uploaded completely already");
    if (numberOfChunks < 1 || chunkNumber < 1 || chunkNumber > numberOfChunks || (f.NumberOfChunks != 0 && f.NumberOfChunks != numberOfChunks))
        return Error(400, "Invalid chunkNumber or numberOfChunks");
    if (!ctx.Request.HasFormContentType || (await ctx.Request.ReadFormAsync()).Files["file"] is not { } upload)
        return Error(400, "The chunk is missing (multipart form field 'file')");
    using var buffer = new MemoryStream();
    await upload.CopyToAsync(buffer);
    var data = buffer.ToArray();
    if (data.Length != length) return Error(400, $"Chunk length mismatch: got {data.Length} bytes, expected {length}");
    var sha256 = Convert.ToHexStringLower(SHA256.HashData(data));
    if (!string.Equals(sha256, checkSum, StringComparison.OrdinalIgnoreCase)) return Error(400, "Chunk checksum mismatch");
    f.NumberOfChunks = numberOfChunks;
    f.Chunks[chunkNumber] = new Chunk { SequenceNumber = chunkNumber, Data = data, CheckSum = sha256, UploadedTsp = Store.Now() };
    if (f.Chunks.Count == numberOfChunks)
    {
        f.Complete = true;
        store.Append("FileUploaded", me, c.Id, f.Id, Guid.TryParse(f.ReferenceGuId, out var parent) ? parent : Guid.Empty, f.Fields());
    }
    return Results.Json(f.ChunksJson());
});

app.MapGet("/files/{id:guid}/chunks/{chunkId:guid}", (Guid id, Guid chunkId, HttpContext ctx) =>
{
    if (AccessFile(id, Me(ctx), out var f, out _) is { } error) return error;
    var chunk = f.Chunks.Values.FirstOrDefault(ch => ch.Id == chunkId);
    return chunk == null ? Error(404, "Chunk not found") : Results.Bytes(chunk.Data, "application/octet-stream");
});

app.MapPost("/files/{id:guid}/confirm", (Guid id, HttpContext ctx) =>
{
    var me = Me(ctx);
    if (AccessFile(id, me, out var f, out var c) is { } error) return error;
    if (!f.Complete) return Error(409, "The file is not uploaded completely");
    f.DownloadCount++;
    f.LastDownloadTsp = Store.Now();
    store.Append("FileDownloaded", me, c.Id, f.Id, Guid.Empty, f.Fields());
    return Ok("Download confirmed");
});
#endregion

#region Participants
app.MapGet("/participants", (HttpContext ctx) =>
    Results.Json(new { participants = store.KnownTo(Me(ctx)).Select(id => store.Participants[id].ToJson()) }));

app.MapPost("/participants", (Participant p) =>
{
    if (string.IsNullOrWhiteSpace(p.Username)) return Error(400, "username is required");
    if (store.FindByUsername(p.Username) != null) return Error(409, $"The user {p.Username} exists already");
    p.Role ??= "None";
    p.Language ??= "DE";
    p.Country ??= "AT";
    if (!Store.Roles.Contains(p.Role) || !Store.Languages.Contains(p.Language) || !Store.Countries.Contains(p.Country)) return Error(400, "Unknown role, language or country");
    if (string.IsNullOrEmpty(p.Password))
    {
        p.Password = Store.RandomPassword(12);
        Store.Send("MAIL", p.Email ?? p.MobilePhone ?? p.Username, $"Your account {p.Username} was created; initial password: {p.Password}", "");
    }
    p.CreatedTsp = p.ChangedTsp = Store.Now();
    store.Participants[p.Id] = p;
    return Results.Json(new { guId = p.Id });
});

app.MapGet("/participants/find", (string? username, string? email, string? phone) =>
{
    if (string.IsNullOrWhiteSpace(username) && string.IsNullOrWhiteSpace(email) && string.IsNullOrWhiteSpace(phone))
        return Error(400, "username, email or phone is required");
    var wantedPhone = Store.FormatPhone(phone) ?? phone;
    var hits = store.Participants.Values.Where(p =>
        (string.IsNullOrWhiteSpace(username) || string.Equals(p.Username, username.Trim(), StringComparison.OrdinalIgnoreCase)) &&
        (string.IsNullOrWhiteSpace(email) || string.Equals(p.Email, email.Trim(), StringComparison.OrdinalIgnoreCase)) &&
        (string.IsNullOrWhiteSpace(phone) || (Store.FormatPhone(p.MobilePhone) ?? p.MobilePhone) == wantedPhone)).ToList();
    return hits.Count switch
    {
        0 => Error(404, "No participant found"),
        1 => Results.Json(new { guId = hits[0].Id }),
        _ => Error(409, "Several participants found")
    };
});

app.MapGet("/participants/{id:guid}", (Guid id) =>
    store.Participants.TryGetValue(id, out var p) ? Results.Json(p.ToJson()) : Error(404, "Participant not found"));

app.MapPatch("/participants/{id:guid}", (Guid id, Participant update, HttpContext ctx) =>
{
    if (!store.Participants.TryGetValue(id, out var p)) return Error(404, "Participant not found");
    if (p != Me(ctx)) return Error(403, "Participants can only change themselves");
    if ((update.Language != null && !Store.Languages.Contains(update.Language)) || (update.Country != null && !Store.Countries.Contains(update.Country)))
        return Error(400, "Unknown language or country");
    p.PendingUpdate = update;
    p.PendingCode = RandomNumberGenerator.GetInt32(1_000_000).ToString("D6");
    var to = update.Email ?? p.Email;
    if (string.IsNullOrWhiteSpace(to)) Store.Send("SMS", p.MobilePhone ?? p.Username!, $"Your verification code: {p.PendingCode}", "");
    else Store.Send("MAIL", to, $"Your verification code: {p.PendingCode}", "");
    return Ok("Verification code sent");
});

app.MapPost("/participants/{id:guid}/verify", (Guid id, CodeBody body, HttpContext ctx) =>
{
    if (!store.Participants.TryGetValue(id, out var p)) return Error(404, "Participant not found");
    var me = Me(ctx);
    if (p != me) return Error(403, "Participants can only change themselves");
    if (p.PendingUpdate == null) return Error(400, "No change is waiting for verification");
    if (body.VerificationCode != p.PendingCode) return Error(400, "Wrong verification code");
    p.Apply(p.PendingUpdate);
    p.PendingUpdate = null;
    p.PendingCode = null;
    p.ChangedTsp = Store.Now();
    store.Append("ParticipantUpdated", me, Guid.Empty, p.Id, Guid.Empty, Store.ParticipantFields(p));
    return Ok("Participant changed");
});

app.MapGet("/communications/{id:guid}/participants", (Guid id, HttpContext ctx) =>
{
    if (Access(id, Me(ctx), out var c) is { } error) return error;
    return Results.Json(new { participantIds = c.Members });
});

app.MapPost("/communications/{id:guid}/participants/{participantId:guid}", (Guid id, Guid participantId, int? notify, HttpContext ctx) =>
{
    var me = Me(ctx);
    if (Access(id, me, out var c) is { } error) return error;
    if (c.AllowedToInvite != "All" && c.Creator != me) return Error(403, "Only the creator may add participants");
    if (!store.Participants.TryGetValue(participantId, out var p)) return Error(404, "Participant not found");
    if (c.Members.Contains(p.Id)) return Ok("Already a participant");
    c.Members.Add(p.Id);
    store.Append("ParticipantJoined", me, c.Id, p.Id, Guid.Empty, Store.ParticipantFields(p));
    if (notify == 1 && !string.IsNullOrWhiteSpace(p.Email))
    {
        Notify("NotificationMail", "MAIL", p.Email, $"{me.Name} added you to a communication", Link(ctx, "CommunicationLink", c, p), me, c, p);
    }
    return Ok("Participant added");
});

app.MapDelete("/communications/{id:guid}/participants/{participantId:guid}", (Guid id, Guid participantId, HttpContext ctx) =>
{
    var me = Me(ctx);
    if (Access(id, me, out var c) is { } error) return error;
    if (!c.Members.Contains(participantId)) return Error(404, "Not a participant of this communication");
    if (participantId != me.Id && c.Creator != me) return Error(403, "Only the creator may remove other participants");
    c.Members.Remove(participantId);
    store.Append("ParticipantLeft", me, c.Id, participantId, Guid.Empty, Store.ParticipantFields(store.Participants[participantId]));
    return Ok("Participant removed");
});
#endregion

app.MapFallback((HttpContext ctx) => Error(404, $"No such resource: {ctx.Request.Method} {ctx.Request.Path}"));

app.Run();

record TokenBody(string? Username, string? Password);
record KeyBody(Guid? CommunicationId, string? PublicKey);
record CommunicationBody(Guid? CommunicationId, string? Subject, string? Text, int? Lifetime, bool? ReadOnly, string? AllowedToInvite);
record MessageBody(string? Text, string? ReferenceGuId);
record FileBody(string? DisplayName, string? FileName, long Size, string? CheckSum, string? Text, string? ReferenceGuId);
record MailBody(Guid CommunicationId, Guid ParticipantId, string? Email, string? MailText, string? MailTemplateTyp, string? NotificationLinkTyp);
record SmsNotificationBody(Guid CommunicationId, Guid ParticipantId, string? SmsText, string? NotificationLinkTyp);
record SmsBody(string? MobilePhone, string? SmsText);
record CodeBody(string? VerificationCode);
record SampleBody(string? Sample);
