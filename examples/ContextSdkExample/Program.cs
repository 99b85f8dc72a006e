using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ContextSDK;
using ContextSDK.Model;
using ContextSDK.Model.Configuration;
using WelleVo.Context;

namespace ContextSdkExample
{
    /// <summary>
    /// Walks the library's main flow: the sender logs in, creates a communication, adds the
    /// recipient, writes a message and uploads a file; the recipient refreshes the activity feed
    /// into the add-in's example store and downloads the file.
    /// </summary>
    internal static class Program
    {
        private static async Task<int> Main(string[] args)
        {
            // Six arguments are required: the API URI, the API key, and a user name and password
            // each for the sender and the recipient. The file and the message text are optional.
            if (args.Length < 6)
            {
                Console.WriteLine("usage: ContextSdkExample <apiUri> <apiKey> <sender> <password> <recipient> <password> [file] [message]");
                return 2;
            }

            // Both the sender's ContextApi and the recipient's Context use this one configuration.
            // Its DownloadPath is also the folder the recipient's downloads are written to below.
            var configuration = new ContextConfiguration { ApiUri = args[0], ApiKey = args[1], AutoRefresh = false, DownloadPath = Path.GetTempPath() };
            var file = args.Length > 6 ? args[6] : null;
            var text = args.Length > 7 ? args[7] : "Hello from the ContextSDK example";

            Guid sent;
            using (var sender = new ContextApi(configuration))
            {
                await sender.LoginAsync(args[2], args[3]);
                var recipient = await sender.FindParticipantAsync(args[4]);
                // Only a unique hit can be added. Any other result ends the run with exit code 1,
                // while a usage error gives 2.
                if (recipient.Result != FindParticipantResultType.UniqueHit)
                {
                    Console.WriteLine("recipient " + args[4] + ": " + recipient.Result);
                    return 1;
                }

                var communication = await sender.CreateCommunicationAsync(new CreateCommunicationModel
                {
                    Title = "Example " + DateTime.Now, Description = "created by ContextSdkExample", LifeTime = 30,
                    InvitationsAllowed = CommunicationInvitationRole.All
                });
                await sender.AddParticipantToCommunicationAsync(communication, recipient.ParticipantGuId, true);
                await sender.AddMessageToCommunicationAsync(communication, new CreateMessageModel { Content = text });
                if (file != null)
                    await sender.CreateFileAndUploadToCommunicationAsync(communication,
                        new CreateMessageWithFileModel { FilePath = file, FileDisplayName = Path.GetFileName(file), Content = text });
                Console.WriteLine("sent communication " + communication);
                sent = communication;
            }

            var store = new ExampleActivityPersistence();
            using (var context = new Context<MyUser, MyCommunication, MyMessage>(store, configuration))
            {
                await context.LoginAsync(args[4], args[5], true);
                // Only the communication created above is printed. Other communications the
                // recipient takes part in are skipped.
                foreach (var communication in store.Communications.Where(c => c.Guid == sent))
                {
                    Console.WriteLine($"communication {communication.Guid}: {communication.Title} ({communication.Participants.Count} participants)");
                    foreach (var message in communication.Messages.Where(m => !m.SystemMessage))
                    {
                        Console.WriteLine($"  {(message.IsFile ? "file" : "message")} from {message.Creator?.Username}: {message.Content}");
                        if (!message.IsFile) continue;
                        // Each file is named by its message GUID, so downloads from different
                        // messages never overwrite each other.
                        var target = Path.Combine(configuration.DownloadPath, message.Guid.ToString());
                        await context.DownloadFileChunkedAsync(communication.Guid, message.Guid, target);
                        var same = File.ReadAllBytes(target).SequenceEqual(File.ReadAllBytes(file));
                        Console.WriteLine($"    downloaded to {target} ({(same ? "identical to" : "differs from")} the sent file)");
                    }
                }
            }

            return 0;
        }
    }
}
