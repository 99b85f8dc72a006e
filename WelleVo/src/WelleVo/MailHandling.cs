/*
 * Connects mail items to a secure messaging service through the ContextSDK client, in both
 * directions. On the sending side, ChangeMailToContextMail turns a draft into a composer with a
 * message area and any quoted history. SendContextMessage then reads that draft, maps its
 * recipients to contacts through CheckContacts, logs in, and reuses or creates a communication
 * before posting the text and attachments. On the receiving side, ReadMessages logs in and walks
 * the communications, and ReceiveCommunication rebuilds each one as a single mail that
 * CreateMailItem places in the configured inbox folder. The two sides are tied together by the
 * communication and message GUIDs, which are stored in MAPI properties, in data-comguid
 * attributes, in the static Last* fields and in the sync data entries.
 */
using ContextSDK;
using ContextSDK.Crypto;
using ContextSDK.Model;
using ContextSDK.Model.Activities;
using ContextSDK.Model.Configuration;
using PhoneNumbers;
using HtmlAgilityPack;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Interop.Word;
using WelleVo.Context;
using WelleVo.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Exception = System.Exception;
using Task = System.Threading.Tasks.Task;

namespace WelleVo
{
    public static class MailHandling
    {
        /// <summary>
        /// Holds the plain text of the last message that SendContextMessage posted. It is written
        /// only at the very end of a send that reached the upload stage.
        /// </summary>
        public static string LastMessage = "";
        /// <summary>
        /// Holds the communication GUID of the last completed send. CopyMailItemToSentItem falls
        /// back to this value when the mail item carries no communication property.
        /// </summary>
        public static Guid LastComGUID = Guid.Empty;
        /// <summary>
        /// Holds the last GUID the service returned during a send. That is the message GUID first,
        /// then each uploaded file's GUID in turn, so after a send with attachments it holds the
        /// GUID of the last file.
        /// </summary>
        public static Guid LastMsgGUID = Guid.Empty;

        /// <summary>
        /// Holds the SDK session shared by every method here. CreateContextUser, SendContextMessage
        /// and ReadMessages each replace it with a freshly configured instance.
        /// ReceiveCommunication uses whichever instance was assigned last, so it must run after
        /// ReadMessages has logged in.
        /// </summary>
        private static ContextSDK.Context<MyUser, MyCommunication, MyMessage> context;

        /// <summary>
        /// Rebuilds the item's body from the new-message template, with the quoted history below
        /// it, and places the caret at the template's marker. Any exception is logged and shown in
        /// a message box instead of being thrown, so the caller cannot tell whether the item was
        /// fully prepared.
        /// </summary>
        public static void ChangeMailToContextMail(MailItem mi, HtmlNode OldMessages, Guid OldComGUID, string To)
        {
            LogWriterClass.LogWrite("Change Mail to Context Mail");
            if (mi != null)
                try
                {
                    // A null or empty To leaves the existing recipients unchanged.
                    if (To != null && To.Length > 0)
                    {
                        mi.To = To;
                        // Resolving right away lets later steps, such as CheckContacts, read
                        // resolved addresses and SMTP properties.
                        mi.Recipients.ResolveAll();
                    }

                    // An inline image shows only where the HTML refers to it as cid: plus this id,
                    // as the body built in ReceiveCommunication does for Logo3432423.
                    attachEmbeddedImage(mi, GlobalSetting.UserSettingPath + @"\Logo7.png", "Context Logo",
                        "Logo723312");
                    attachEmbeddedImage(mi, GlobalSetting.UserSettingPath + @"\Logo8.png", "Context Logo2",
                        "Logo823123");

                    var OldMessagesHtml = "";
                    if (OldMessages != null)
                    {
                        LogWriterClass.LogWrite("OldMessages found");
                        // Tagging the quoted block with data-comguid lets SendContextMessage
                        // recover the communication from the body alone.
                        OldMessages.SetAttributeValue("data-comguid", OldComGUID.ToString());
                        OldMessagesHtml = OldMessages.OuterHtml;
                        // Also storing the GUID as a property gives SendContextMessage a second
                        // source when the body's attribute is missing.
                        mi.PropertyAccessor.SetProperty(GlobalSetting.PropContextCommGUID,
                            OldComGUID.ToString());
                    }
                    else
                    {
                        LogWriterClass.LogWrite("OldMessages null");
                    }

                    // The localized text replaces the template's placeholder, and the old history
                    // is appended after it, so the new message sits above the quoted thread.
                    // Assigning HTMLBody discards whatever the body held before.
                    mi.HTMLBody = Resources.TemplateNewMessage.Replace("TX_YOUR_MESSAGE",
                                      GlobalSetting.GetProperty("TX_YOUR_MESSAGE")) +
                                  OldMessagesHtml;

                    // A second pass fills #DATA_COM_GUID# across the combined HTML, so the
                    // template's own marker carries the same GUID as the quoted block.
                    mi.HTMLBody = mi.HTMLBody.Replace("#DATA_COM_GUID#", OldComGUID.ToString());

                    // Working through the Word document behind the inspector makes it possible to
                    // move the caret, which setting HTMLBody cannot do.
                    Document oDoc = mi.GetInspector.WordEditor;


                    object stringToFind = "XXX";
                    object oMissing = System.Reflection.Missing.Value;

                    var selection = oDoc.Content;
                    // Find.Execute takes fifteen optional by-ref arguments. Missing.Value leaves
                    // each one at Word's default, so only the search text is given, and on a hit
                    // the range shrinks to the match.
                    selection.Find.Execute(ref stringToFind, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                        ref oMissing,
                        ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                        ref oMissing,
                        ref oMissing, ref oMissing);

                    // When the marker is found, its text is cleared and the empty range is
                    // selected, which puts the caret where the user types. When it is absent, the
                    // body stays as it is.
                    if (selection.Find.Found)
                    {
                        selection.Text = "";
                        selection.Select();
                    }

                    // The flag is written last, so an exception in any earlier step leaves the
                    // item unflagged.
                    mi.PropertyAccessor.SetProperty(GlobalSetting.PropContextIsContextMsg, "1");
                }
                catch (Exception ex)
                {
                    LogWriterClass.LogError(ex);
                    System.Windows.Forms.MessageBox.Show(ex.Message,
                        GlobalSetting.GetProperty("TX_CONTEXT_ADDIN"));
                }
        }

        /// <summary>
        /// Adds the file as an attachment and writes CID into the property named by the schema tag.
        /// SendContextMessage and CopyMailItemToSentItem read that same tag to tell inline images
        /// apart from ordinary attachments.
        /// </summary>
        public static void attachEmbeddedImage(MailItem mi, string FileName, string DisplayName, string CID)
        {
            // An empty CID falls back to the file name. A null CID is passed through unchanged.
            if (CID == "")
                CID = FileName;
            var newAttachmnet = mi.Attachments.Add(FileName, OlAttachmentType.olEmbeddeditem, null, DisplayName);

            newAttachmnet.PropertyAccessor.SetProperty(
                "http://schemas.microsoft.com/mapi/proptag/0x3712001E", CID);
        }

        /// <summary>
        /// Logs in with the stored credentials, creates the participant, and then texts the given
        /// phone number. It returns null after showing the result code when creation fails. An SMS
        /// failure is reported but does not change the return value. Exceptions from login or
        /// creation propagate to the caller.
        /// </summary>
        public static async Task<ParticipantModel> CreateContextUser(string UserName, string FullName,
            string FirstName,
            string LastName, string EmailAddress, string MobilePhone, string SMSText, string SMSText2)
        {
            var activityPersistence = new ExampleActivityPersistence();
            var username = Settings.Default.username;
            // The password is kept encrypted in the settings and is decrypted on each call.
            var password = Secure.ToInsecureString(Secure.DecryptString(Settings.Default.password));
            var apiUri = Settings.Default.APIURI;
            var apiKey = Settings.Default.APIKEY;
            var configuration = new ContextConfiguration
            {
                ApiUri = apiUri,
                ApiKey = apiKey,
                AutoRefresh = false,
                DownloadPath = ""
            };

            // This replaces the shared session that later calls such as ReceiveCommunication would
            // use.
            context = new ContextSDK.Context<MyUser, MyCommunication, MyMessage>(activityPersistence, configuration);

            var guid = await context.LoginAsync(username, password);
            await context.GetParticipantAsync(guid);

            var participant = new CreateParticipantModel
            {
                Username = UserName,
                DisplayName = FullName,
                Firstname = FirstName,
                Lastname = LastName,
                Email = EmailAddress,
                Initials = "",
                MobilePhone = MobilePhone
            };

            var result = await context.CreateParticipantAsync(participant);

            // Any result other than Success shows the enum name of the result and returns null.
            // The cursor is reset to the default before the box appears.
            if (result.Result != CreateParticipantResultType.Success)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                System.Windows.Forms.MessageBox.Show(
                    GlobalSetting.GetProperty("ER_ERROR_OCCURED") + " " + result.Result.ToString(),
                    GlobalSetting.GetProperty("TX_CONTEXT_ADDIN"));
                return null;
            }

            // The created participant is read back from the service, so the caller receives its
            // stored fields, including its GUID.
            var createdParticipiant = await context.GetParticipantAsync(result.ParticipantGuid);

            // Notify Benutzer
            LogWriterClass.LogWrite("NotifySMS");

            try
            {
                await context.SendSmsAsync(MobilePhone, SMSText);

                // A second SMS is sent only when SMSText2 has any characters.
                if (SMSText2.Length > 0) await context.SendSmsAsync(MobilePhone, SMSText2);
            }
            catch (Exception ex)
            {
                // A failed SMS leaves the participant created, and that participant is still
                // returned below.
                LogWriterClass.LogError(ex);
                System.Windows.Forms.MessageBox.Show(GlobalSetting.GetProperty("ER_SMS_FAILURE"),
                    GlobalSetting.GetProperty("TX_CONTEXT_ADDIN"));
            }

            return createdParticipiant;
        }

        /// <summary>
        /// Sends the draft as a secure message. It validates the subject and BCC, finds the
        /// communication GUID, resolves the recipients, logs in, reuses or creates the
        /// communication, adds the missing participants, posts the text and uploads the
        /// attachments. It returns false for validation failures, a failed login or a user cancel,
        /// and true after everything is uploaded. Some failures, such as an unknown recipient or a
        /// malformed GUID, are thrown instead.
        /// </summary>
        public static async Task<bool> SendContextMessage(MailItem mi)
        {
            LogWriterClass.LogWrite("Init");
            var txtMessage = mi.HTMLBody;

            // A subject is required because it becomes the title of a newly created communication.
            if (mi.Subject == null || mi.Subject.Trim().Length == 0)
            {
                System.Windows.Forms.MessageBox.Show(GlobalSetting.GetProperty("ER_SUBJECT_EMPTY"),
                    GlobalSetting.GetProperty("TX_CONTEXT_ADDIN"));
                return false;
            }

            // A draft with BCC recipients is refused outright. CheckContacts refuses BCC
            // recipients in the same way.
            if (mi.BCC != null && mi.BCC.Trim() != "")
            {
                System.Windows.Forms.MessageBox.Show(GlobalSetting.GetProperty("ER_BCC_NOT_AVAILABLE"),
                    GlobalSetting.GetProperty("TX_CONTEXT_ADDIN"));
                return false;
            }

            var activityPersistence = new ExampleActivityPersistence();
            var username = Settings.Default.username;
            var password = Secure.ToInsecureString(Secure.DecryptString(Settings.Default.password));
            var apiUri = Settings.Default.APIURI;
            var apiKey = Settings.Default.APIKEY;
            var MessageText = "";

            // Downloads go under the working directory. For example, a working directory of
            // C:\work gives C:\work\Files\Downloaded.
            var appLocalPath = string.Format("{0}{1}", Directory.GetCurrentDirectory(), Path.DirectorySeparatorChar);

            var downloadLocation =
                string.Format("{0}Files{1}Downloaded", appLocalPath, Path.DirectorySeparatorChar);

            var communicationGuid = Guid.Empty;

            LogWriterClass.LogWrite("ReadOldMessage");
            var content = mi.HTMLBody;

            var htmlDoc = new HtmlAgilityPack.HtmlDocument();
            htmlDoc.LoadHtml(content);

            // Finds the quoted-history block that ChangeMailToContextMail or ReceiveCommunication
            // wrote. The id is matched case-insensitively, and the first such div wins.
            var secureMessagesDiv = (from n in htmlDoc.DocumentNode.Descendants("div")
                where n.Id.Equals("context-secure-messages", StringComparison.InvariantCultureIgnoreCase)
                select n).FirstOrDefault();

            // GetDataAttribute("comguid") reads the data-comguid attribute.
            if (secureMessagesDiv != null && secureMessagesDiv.GetDataAttribute("comguid") != null)
            {
                LogWriterClass.LogWrite("comguid attribute found ");

                var strgComGuid = secureMessagesDiv.GetDataAttribute("comguid").Value.ToString();
                if (strgComGuid.Length > 0)
                {
                    LogWriterClass.LogWrite("OldComGUID " + strgComGuid);

                    // The Guid constructor throws on text that is not a GUID. Nothing here catches
                    // that, so it reaches the caller.
                    communicationGuid = new Guid(strgComGuid);

                    // Copying the GUID into the property keeps the item linked even if the body is
                    // later edited.
                    mi.PropertyAccessor.SetProperty(GlobalSetting.PropContextCommGUID,
                        communicationGuid.ToString());
                }
            }

            LogWriterClass.LogWrite("OldMessage1 " + communicationGuid.ToString());

            // The property is only a fallback when the body held no GUID. A failed read, such as a
            // missing property, is swallowed and leaves Guid.Empty, which later leads to a new
            // communication.
            if (communicationGuid == Guid.Empty)
                try
                {
                    if (mi.PropertyAccessor.GetProperty(GlobalSetting.PropContextCommGUID) != null)
                    {
                        var strgComGuid = mi.PropertyAccessor.GetProperty(GlobalSetting.PropContextCommGUID)
                            .ToString();
                        if (strgComGuid.Length > 0) communicationGuid = new Guid(strgComGuid);
                    }
                }
                catch (Exception e)
                {
                }

            LogWriterClass.LogWrite("OldMessage2 " + communicationGuid.ToString());

            // Only the plain inner text of the context-msg div is sent. Formatting and everything
            // outside that div, including the quoted history, is left out.
            var div = (from n in htmlDoc.DocumentNode.Descendants("div")
                where n.Id.Equals("context-msg", StringComparison.InvariantCultureIgnoreCase)
                select n).FirstOrDefault();

            if (div == null)
            {
                System.Windows.Forms.MessageBox.Show(
                    GlobalSetting.GetProperty("ER_MESSAGE_NOT_FOUND"),
                    GlobalSetting.GetProperty("TX_CONTEXT_ADDIN"));
                return false;
            }

            MessageText = div.InnerText;

            LogWriterClass.LogWrite("CheckContacts " + communicationGuid.ToString());
            // CheckContacts can rewrite To and CC and can open dialogs. A null result means a BCC
            // recipient or a cancelled dialog, and an empty list means no one but the logged-in
            // user, so both stop the send.
            var contacts = CheckContacts(mi);

            if (contacts == null || contacts.Count() == 0)
            {
                return false;
            }

            var configuration = new ContextConfiguration
            {
                ApiUri = apiUri,
                ApiKey = apiKey,
                AutoRefresh = false,
                DownloadPath = downloadLocation
            };

            context = new ContextSDK.Context<MyUser, MyCommunication, MyMessage>(activityPersistence, configuration);
            activityPersistence.SetLastRefreshTimestamp(
                new DateTimeOffset(DateTime.Now).ToUnixTimeMilliseconds());

            var guid = Guid.Empty;
            // Any exception during login is reported as wrong credentials and ends the send with
            // false.
            try
            {
                guid = await context.LoginAsync(username, password);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(GlobalSetting.GetProperty("ER_LOGIN_NOT_CORRECT"),
                    GlobalSetting.GetProperty("TX_CONTEXT_ADDIN"));
                return false;
            }


            var user = await context.GetParticipantAsync(guid);
            var status = await context.GetApiStatusAsync();
            var keys = await context.GetGeneratedPasswordAsync();
            var stats = await context.GetStatisticsAsync(DateTime.Now.AddDays(-1), DateTime.Now, false);

            // The deletion-date call serves here as an existence probe. Its only effect that
            // matters is whether it throws.
            if (communicationGuid != Guid.Empty)
                try
                {
                    LogWriterClass.LogWrite("CheckCom");
                    var com = await context.GetCommunicationDeletionDateTimeAsync(communicationGuid);
                }
                catch (Exception exep)
                {
                    // A deleted communication is recognized by that text in the exception message.
                    // Choosing OK clears the GUID so a new communication is created, and Cancel
                    // aborts the send.
                    if (exep.Message.Contains("Ressource gelöscht"))
                    {
                        if (System.Windows.Forms.MessageBox.Show(
                                GlobalSetting.GetProperty("MS_REPLY_DELETED"),
                                GlobalSetting.GetProperty("TX_CONTEXT_SYNC"),
                                System.Windows.Forms.MessageBoxButtons.OKCancel) ==
                            System.Windows.Forms.DialogResult.OK)
                            communicationGuid = Guid.Empty;
                        else
                            return false;
                    }
                    else
                    {
                        // Any other failure is rethrown as a plain Exception carrying the inner
                        // exception's message when there is one.
                        throw new Exception((exep.InnerException ?? exep).Message);
                    }
                }


            // A new communication is created when no GUID was found or the user accepted a
            // restart. Its title is the subject, and its lifetime comes from the settings.
            if (communicationGuid == Guid.Empty)
            {
                // create communication
                LogWriterClass.LogWrite("CreateCom");

                var createComModel = new CreateCommunicationModel
                {
                    Title = mi.Subject,
                    Description = "",
                    LifeTime = Settings.Default.MessageLifetime,
                    ReadOnly = false,
                    InvitationsAllowed = CommunicationInvitationRole.All
                };

                communicationGuid = await context.CreateCommunicationAsync(createComModel);
            }

            LogWriterClass.LogWrite("GetActivity");
            var Activitiescom = await context.GetActivityAsync(communicationGuid);

            // Contacts already in the communication are dropped, either by an exact email match or
            // by a ContextUserID equal to the participant's username. Only newcomers get added and
            // notified.
            List<Guid> lstExistingParticipant = await context.GetParticipantsInCommunicationAsync(communicationGuid);

            foreach (var p in lstExistingParticipant)
            {
                var participiant = await context.GetParticipantAsync(p);

                contacts.RemoveAll(a => a.Email1Address == participiant.Email);
                // The loop runs backwards so that RemoveAt does not shift entries that have not
                // been visited yet.
                for (int i = contacts.Count() - 1; i >= 0; i--)
                {
                    var up = contacts[i].UserProperties.Find("ContextUserID");
                    if (up != null && up.Value == participiant.Username)
                    {
                        contacts.RemoveAt(i);
                    }
                }
            }

            // adding communication participants

            LogWriterClass.LogWrite("CreatePart");

            Guid UserGUID = new Guid();

            // Each remaining contact is resolved in order: first by its stored GUID, then by its
            // stored username, then by email plus formatted mobile number. A contact that stays
            // unresolved throws, and any contacts handled before it have already been added and
            // notified by then.
            foreach (var contactRecipt in contacts)
            {
                var Username = "";
                UserGUID = Guid.Empty;
                try
                {
                    var up = contactRecipt.UserProperties.Find("ContextUserID");
                    if (up != null) Username = up.Value;

                    up = contactRecipt.UserProperties.Find("ContextUserGUID");
                    if (up != null && up != null && up.Value != "")
                        UserGUID = Guid.Parse(up.Value);
                }
                catch { }

                // The lookup by stored GUID is skipped when no ContextUserGUID was found or it
                // could not be parsed. Parse errors are swallowed by the catch above.
                ParticipantModel foundParticipiant = null;

                if (UserGUID != Guid.Empty) foundParticipiant = await context.GetParticipantAsync(UserGUID);

                if (foundParticipiant == null && Username.Length > 0)
                {
                    var result = await context.FindParticipantAsync(Username);
                    if (result != null && result.ParticipantGuId != Guid.Empty)
                        foundParticipiant = await context.GetParticipantAsync(result.ParticipantGuId);
                }

                // Errors from phone formatting or from the search are swallowed, which leaves the
                // participant unresolved.
                if (foundParticipiant == null)
                    try
                    {
                        if (contactRecipt.MobileTelephoneNumber != null &&
                            contactRecipt.MobileTelephoneNumber.Length > 0)
                        {
                            var MobilePhoneFormatted = FormatMobilePhoneNumber(contactRecipt.MobileTelephoneNumber);

                            var result = await context.FindParticipantAsync(null, contactRecipt.Email1Address,
                                MobilePhoneFormatted);
                            if (result != null && result.ParticipantGuId != Guid.Empty)
                                foundParticipiant = await context.GetParticipantAsync(result.ParticipantGuId);
                        }
                    }
                    catch (Exception e)
                    {
                    }

                var participant = new CreateParticipantModel();

                if (foundParticipiant == null) throw new Exception(GlobalSetting.GetProperty("ER_USER_NOT_EXISTS"));


                var createdParticipantGuid = foundParticipiant.ParticipantGuId;
                var createdParticipant = await context.GetParticipantAsync(foundParticipiant.ParticipantGuId);

                participant.Email = createdParticipant.Email;
                participant.Username = createdParticipant.Username;

                // The resolved username and GUID are saved onto the contact, so the next send
                // resolves it through the first lookup. The false argument keeps these properties
                // out of the folder's fields.
                ItemProperty op = null;
                op = contactRecipt.ItemProperties.Add("ContextUserID", OlUserPropertyType.olText, false);
                op.Value = createdParticipant.Username.ToString();
                op = contactRecipt.ItemProperties.Add("ContextUserGUID", OlUserPropertyType.olText, false);
                op.Value = createdParticipant.ParticipantGuId.ToString();
                contactRecipt.Save();

                LogWriterClass.LogWrite("AddPart");

                await context.AddParticipantToCommunicationAsync(communicationGuid, createdParticipantGuid, false);

                // The participant is notified by email right after being added, one at a time, so
                // a later failure does not undo earlier notifications.
                LogWriterClass.LogWrite("NotifyEmail");

                // notify user
                await context.NotifyByEmailAsync(communicationGuid, createdParticipantGuid, participant.Email, "test",
                    EmailNotificationTemplateType.TPL001, NotificationLinkType.CommunicationLink);

                foundParticipiant = null;
            }

            // sending message
            LogWriterClass.LogWrite("AddMessageToCom");
            // The text is posted once, after all participants have been added. The returned GUID
            // identifies the message.
            var msgResult = await context.AddMessageToCommunicationAsync(communicationGuid,
                new CreateMessageModel { Content = MessageText });

            // Stamping the communication GUID on the item lets CopyMailItemToSentItem and later
            // sends find the communication.
            mi.PropertyAccessor.SetProperty(GlobalSetting.PropContextCommGUID, communicationGuid.ToString());

            LastMsgGUID = msgResult;

            LogWriterClass.LogWrite("UploadFile");

            // The Outlook attachment collection is 1-based.
            for (int i = 1; i <= mi.Attachments.Count; i++)
            {
                {
                    var filename = Path.GetTempPath() + mi.Attachments[i].FileName;

                    var FileID = "";
                    // A missing content-id property throws inside GetProperty. That exception is
                    // swallowed, so FileID stays "" and the attachment counts as a regular file.
                    try
                    {
                        FileID = mi.Attachments[i].PropertyAccessor.GetProperty(
                            "http://schemas.microsoft.com/mapi/proptag/0x3712001E");
                        if (FileID == null) FileID = "";
                    }
                    catch (System.Exception e)
                    {
                    }

                    // Inline images, which have a content id, and empty attachments are skipped.
                    // Every other attachment goes through a temp file, is uploaded as a file
                    // message, and then the temp file is deleted.
                    if (mi.Attachments[i].Size > 0 && FileID == "")
                    {
                        mi.Attachments[i].SaveAsFile(filename);
                        var result = await context.CreateFileAndUploadToCommunicationAsync(communicationGuid,
                            new CreateMessageWithFileModel
                                { Content = "", FileDisplayName = mi.Attachments[i].FileName, FilePath = filename });

                        // Each upload overwrites LastMsgGUID, so the GUID stored below is that of
                        // the last file when there were uploads.
                        LastMsgGUID = result;

                        System.IO.File.Delete(filename);
                    }
                }
            }

            LastMessage = MessageText;
            LastComGUID = communicationGuid;

            // This pair of GUIDs is the key that SearchMail compares with the newest entry of the
            // communication, so the sent copy is not imported again as new mail.
            mi.PropertyAccessor.SetProperty(GlobalSetting.PropContextMsgGUID, LastMsgGUID.ToString());

            return true;
        }

        /// <summary>
        /// Rebuilds one communication as a mail item using the shared context. It merges text
        /// messages and files, sorts them newest first, and skips the work when the newest entry is
        /// already in the sync data, the inbox or the sent folder. Otherwise it decrypts the
        /// fields, renders the HTML, downloads the files, creates the mail and records a sync
        /// entry.
        /// </summary>
        private static async Task ReceiveCommunication(ContextCommunication com)
        {
            LogWriterClass.LogWrite("ReceiveCommunication");
            var messagesInCommunication =
                await context.GetMessagesInCommunicationAsync(com.CommunicationGuId);

            var activitiesInCommunication = await context.GetActivitiesForCommunicationAsync(com.CommunicationGuId, null);

            LogWriterClass.LogWrite("1");

            Dictionary<string, string> lstAttachments = new Dictionary<string, string>();

            LogWriterClass.LogWrite("2");

            var strBody =
                "<div style=\"height:100px;\" style=\"background-color:blue;\">----CONTEXT SECURE MESSAGE---</div> <br><br>";

            List<MessageModelExtended> lstMsg = new List<MessageModelExtended>();

            foreach (var messageGUID in messagesInCommunication)
            {
                LogWriterClass.LogWrite("3");
                MessageModelExtended m = new MessageModelExtended(await context.GetMessageAsync(messageGUID));
                LogWriterClass.LogWrite("4");
                ActivityBase foundActivity = null;

                try
                {
                    // A message's sender comes from the MessageCreated activity whose resource is
                    // that message. When there is no match, ParticipantGuId stays Guid.Empty and
                    // the sender's name stays blank. Lookup errors are swallowed.
                    if (activitiesInCommunication != null && activitiesInCommunication.Count > 0)
                        foundActivity = activitiesInCommunication.Where(a => a != null &&
                                                                             a.ActivityType == ActivityType.MessageCreated &&
                                                                             a.ResourceGuId == messageGUID).FirstOrDefault();
                }
                catch (Exception ex)
                {
                }

                LogWriterClass.LogWrite("4-1");

                if (foundActivity != null) m.ParticipantGuId = foundActivity.ParticipantGuId;

                lstMsg.Add(m);
                LogWriterClass.LogWrite("4-2");
            }

            LogWriterClass.LogWrite("5");

            //now add file messages
            var filesInCommunication = await context.GetFilesInCommunicationAsync(com.CommunicationGuId);

            // File entries join the list through the FileMetaData constructor, which marks them
            // IsFile, so text messages and files share one timeline.
            foreach (var file in filesInCommunication)
                try
                {
                    var metadata = await context.GetFileMetaDataAsync(file);

                    lstMsg.Add(new MessageModelExtended(metadata));
                }
                catch (Exception e)
                {
                    throw;
                }

            // After the descending sort, First() is the newest entry. It is both the
            // duplicate-check key and the top of the rendered history.
            LogWriterClass.LogWrite("6");

            //now sort messages
            lstMsg = lstMsg.OrderByDescending(a => a.CreatedTsp).ToList();

            // An empty communication produces no mail and no sync entry.
            if (lstMsg.Count == 0) return;

            LogWriterClass.LogWrite("7");

            // The latest state counts as imported when the pair is found in the sync data, the
            // inbox or the sent folder. One new message therefore produces a new mail that holds
            // the whole history.
            if (SearchMailInSyncData(com.CommunicationGuId, lstMsg.First().MessageGuId)) return;

            if (SearchMail(GlobalSetting.folderIN, com.CommunicationGuId.ToString(),
                    lstMsg.First().MessageGuId.ToString())) return;

            if (SearchMail(GlobalSetting.folderSENT, com.CommunicationGuId.ToString(),
                    lstMsg.First().MessageGuId.ToString())) return;

            LogWriterClass.LogWrite("8");

            var recipients = await context.GetParticipantsInCommunicationAsync(com.CommunicationGuId);

            LogWriterClass.LogWrite("9");

            // The cid matches the id that CreateMailItem attaches Logo3.png under. The {0} and {1}
            // are literal text here and are replaced by the Replace call further down, not by
            // string.Format.
            strBody = "<img src =\"cid:Logo3432423\" width=\"250\" >";
            strBody += "<div id=\"context-secure-messages\" data-comsendername=\"{0}\" data-comsenderaddress=\"{1}\"  data-comguid=\"" +
                       com.CommunicationGuId.ToString() + "\">";

            var strFromName = "";
            var strFromEmail = "";

            LogWriterClass.LogWrite("10");

            foreach (var message in lstMsg)
            {
                // The sender counts only if it is still a member of the communication. A sender
                // that has left, or an Empty sender, yields blank name and email.
                var messageSenderGUID =
                    recipients.Where(a => a == message.ParticipantGuId).FirstOrDefault();

                var NameSender = "";
                var EmailSender = "";

                // Guid.Empty, which is FirstOrDefault's result for no match, skips the participant
                // lookup.
                if (messageSenderGUID != Guid.Empty)
                {
                    ParticipantModel sender = await context.GetParticipantAsync(messageSenderGUID);

                    if (sender != null)
                    {
                        NameSender = sender.DisplayName;
                        EmailSender = sender.Email;
                    }
                }

                LogWriterClass.LogWrite("11");

                // The From name and email come from the first entry in newest-first order that has
                // a non-empty value.
                if (strFromName == "") strFromName = NameSender;

                if (strFromEmail == "") strFromEmail = EmailSender;

                // Text, display names and file names arrive encrypted. Each field is decrypted
                // with the communication's key, which is fetched again for every field.
                if (message.Text != null)
                {
                    message.Text =
                        await CryptoUtils.DecryptSmallStringAsync(message.Text,
                            await context.GetOrRequestCryptoKeyAsync(com.CommunicationGuId));
                }

                if (message.Displayname != null)
                {
                    message.Displayname =
                        await CryptoUtils.DecryptSmallStringAsync(message.Displayname,
                            await context.GetOrRequestCryptoKeyAsync(com.CommunicationGuId));
                }

                if (message.FileName != null)
                {
                    message.FileName =
                        await CryptoUtils.DecryptSmallStringAsync(message.FileName,
                            await context.GetOrRequestCryptoKeyAsync(com.CommunicationGuId));
                }

                // strBody already holds the logo and the opening div, so this test passes and
                // every entry gets a header with the sender and the local date and time.
                if (strBody.Length > 0)
                    strBody += string.Format(
                        "<br><div style=\"height:100px;min-width=500px;\" style=\"background-color:'#2040A0';\" >" +
                        "<font color=\"white\">{0}</font></div> <br>",
                        System.Net.WebUtility.HtmlEncode(NameSender) + "   " + message.CreatedTsp.ToLongDateString() + " " +
                        message.CreatedTsp.ToLongTimeString());

                // HTML-encoding inside pre keeps the message's line breaks and stops its content
                // from being read as markup.
                if (message.Text != null)
                    strBody += @"<pre>" + System.Net.WebUtility.HtmlEncode(message.Text) + "</pre>";

                // For a file entry, the decrypted file name is listed below the header.
                if (message.IsFile) strBody = strBody + "<br>" + @"<pre>" + System.Net.WebUtility.HtmlEncode(message.FileName) + "</pre>";

                strBody += "<br>";

                LogWriterClass.LogWrite("12");

                // The placeholders exist only until the first pass replaces them. The div's sender
                // attributes therefore come from the newest entry, even when that sender is blank.
                strBody = strBody.Replace("data-comsendername=\"{0}\" data-comsenderaddress=\"{1}\"", "data-comsendername=\"" + System.Net.WebUtility.HtmlEncode(NameSender) + "\" data-comsenderaddress=\"" + System.Net.WebUtility.HtmlEncode(EmailSender) + "\"");

                // Every file entry that is not deleted is downloaded to the temp folder under a
                // new GUID prefix plus a sanitized name. For example, a:b.txt becomes
                // <temp><guid>a_b.txt. The unique prefix keeps the dictionary keys distinct even
                // when file names repeat.
                if (message.IsFile && !message.Deleted)
                {
                    var downloadedFileName = Path.GetTempPath() + Guid.NewGuid().ToString() +
                                             ToLocalFileName(message.FileName);

                    if (File.Exists(downloadedFileName))
                        File.Delete(downloadedFileName);

                    try
                    {
                        await context.DownloadFileChunkedAsync(com.CommunicationGuId, message.MessageGuId,
                            downloadedFileName);

                    }
                    catch { throw; }
                    // The key is the local path, and the value is the decrypted name that
                    // CreateMailItem uses as the attachment's display name.
                    lstAttachments.Add(downloadedFileName, message.FileName);
                }
            }

            strBody += "</div>";
            // The service URI is appended after the history div as the text of an anchor.
            strBody = strBody + @"<a>" + Settings.Default.ContextURI + @"</a>";

            LogWriterClass.LogWrite("13");

            // The To line lists every member except the logged-in user, each as
            // DisplayName(Username), separated by semicolons. For example, A(a1);B(b2).
            // CheckContacts can later extract the username from between the parentheses.
            List<Guid> lstParticipiantsInCom = await context.GetParticipantsInCommunicationAsync(com.CommunicationGuId);

            string strTo = "";

            foreach (var p in lstParticipiantsInCom)
            {
                var participiant = await context.GetParticipantAsync(p);

                // The comparison ignores case, so a username that differs from the stored one only
                // in case is still left out.
                if (participiant.Username.ToUpper() == Settings.Default.username.ToUpper()) continue;

                if (strTo != "") strTo += ";";

                strTo += participiant.DisplayName + "(" + participiant.Username + ")";
            }

            LogWriterClass.LogWrite("14");

            string cleanedSubject = com.Title;

            // The communication title is stored encrypted, so it is decrypted with the same key to
            // become the subject.
            cleanedSubject = await CryptoUtils.DecryptSmallStringAsync(cleanedSubject,
                await context.GetOrRequestCryptoKeyAsync(com.CommunicationGuId));

            LogWriterClass.LogWrite("15");

            // A failure here is shown and logged, but the sync entry below is still written, so
            // the same newest message counts as imported next time.
            try
            {
                CreateMailItem(cleanedSubject, strFromName, strFromEmail, strTo, strBody,
                    com.CommunicationGuId.ToString(),
                    lstMsg.First().MessageGuId.ToString(), lstAttachments);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(
                    GlobalSetting.GetProperty("ER_ERROR_CREATING_MAIL_ITEM") + " " + e.Message + e.StackTrace);

                LogWriterClass.LogError(e);
            }


            LogWriterClass.LogWrite("16");
            // The entry holds the same communication and message pair that SearchMailInSyncData
            // looks for, and SaveToCSVFile persists it.
            var sd = new SyncDataEntry();
            sd.MessageGUID = lstMsg.First().MessageGuId;
            sd.CommunicationGUID = com.CommunicationGuId;
            LogWriterClass.LogWrite("17");
            sd.Date = DateTime.Now;
            GlobalSetting.SyncData.entries.Add(sd);

            LogWriterClass.LogWrite("18");
            GlobalSetting.SyncData.SaveToCSVFile();
            LogWriterClass.LogWrite("19");
        }

        /// <summary>
        /// Creates the imported mail in the configured inbox folder. It adds a post item, switches
        /// its message class to IPM.Note, saves it and reopens it by EntryID so it can be used as a
        /// mail item. It then sets the fields and GUID properties, attaches the downloaded files
        /// and the logo, and saves.
        /// </summary>
        private static void CreateMailItem(string Subject, string FromName, string FromEmail, string To, string Body,
            string ComGuid, string LastMessageGUID, Dictionary<string, string> lstAttachments)
        {
            var oApp = Globals.ThisAddIn.Application;

            var nameSpace = oApp.GetNamespace("MAPI");
            var inboxFolder = nameSpace.GetDefaultFolder(OlDefaultFolders.olFolderInbox);

            string s = Globals.ThisAddIn.Application.Session.DefaultStore.GetRootFolder().FolderPath + @"\Test";

            // Without a configured inbox folder, the COM objects are released, a message is shown,
            // and no item is created.
            if (GlobalSetting.folderIN == null)
            {
                ReleaseComObjects(nameSpace, inboxFolder);
                System.Windows.Forms.MessageBox.Show(GlobalSetting.GetProperty("ER_SETUP_INFOLDER_INCOMPLETE"),
                    GlobalSetting.GetProperty("TX_CONTEXT_ADDIN"));
                return;
            }

            var folderItems = GlobalSetting.folderIN.Items;

            var fm =
                folderItems.Add(OlItemType.olPostItem);

            // The message class must be changed and saved before the item is reopened by EntryID.
            fm.MessageClass = "IPM.Note";
            fm.Save();

            var entryID = fm.EntryID;

            ReleaseComObjects(fm);

            // Reopening by EntryID returns the item with the IPM.Note class set above, so mail
            // fields such as To and SentOnBehalfOfName can be set.
            var newMailItem =
                oApp.GetNamespace("MAPI").GetItemFromID(entryID);

            newMailItem.UnRead = true;
            newMailItem.Subject = Subject;
            newMailItem.To = To;
            newMailItem.SentOnBehalfOfName = FromName;
            newMailItem.HTMLBody = Body;
            newMailItem.Importance = OlImportance.olImportanceLow;
            var GUID = Guid.NewGuid();

            // The named user properties are added before the GUID values are written, and
            // SearchMail filters on those values.
            newMailItem.UserProperties.Add(GlobalSetting.PropContextCommGUIDName, OlUserPropertyType.olText,
                Type.Missing,
                Type.Missing);

            newMailItem.PropertyAccessor.SetProperty(GlobalSetting.PropContextCommGUID, ComGuid);

            newMailItem.UserProperties.Add(GlobalSetting.PropContextMsgGUIDName, OlUserPropertyType.olText,
                Type.Missing,
                Type.Missing);

            newMailItem.PropertyAccessor.SetProperty(GlobalSetting.PropContextMsgGUID, LastMessageGUID);


            // Each downloaded file is attached under its original name, and its temp copy is then
            // deleted whether or not attaching succeeded.
            foreach (var att in lstAttachments)
            {
                var file = new FileInfo(att.Key);

                try
                {
                    // The arguments are the path, the default type, position 1 and the display
                    // name.
                    var newAttachment = newMailItem.Attachments.Add(
                        att.Key,
                        null,
                        1,
                        att.Value);
                }
                catch (Exception ex)
                {
                    LogWriterClass.LogError(ex);
                }

                File.Delete(att.Key);
            }

            // The id here matches the img tag that ReceiveCommunication puts at the top of the
            // body.
            attachEmbeddedImage(newMailItem, GlobalSetting.UserSettingPath + @"\Logo3.png", "Context Logo",
                "Logo3432423");

            newMailItem.Save();

            ReleaseComObjects(newMailItem);
        }

        /// <summary>
        /// Returns true only when one sync entry matches both the communication GUID and the
        /// message GUID.
        /// </summary>
        private static bool SearchMailInSyncData(Guid ComGuid, Guid LastMsgGUID)
        {
            LogWriterClass.LogWrite("SearchMailInSyncData");
            if (GlobalSetting.SyncData.entries.Where(a =>
                    a.CommunicationGUID == ComGuid && a.MessageGUID == LastMsgGUID).FirstOrDefault() != null)
                return true;

            return false;
        }

        /// <summary>
        /// Looks in a folder for an item whose communication and message properties both equal the
        /// given strings. A null folder counts as not found.
        /// </summary>
        private static bool SearchMail(Folder folder, string ComGuid, string LastMsgGUID)
        {
            LogWriterClass.LogWrite("SearchMail");
            if (folder == null) return false;

            var folderItems = folder.Items;
            var itemCollection = string.Empty;

            // The DASL filter compares string properties addressed by their schema names plus the
            // suffix. It has the form @SQL="<comm prop>/0000001f" = '<guid>' AND "<msg
            // prop>/0000001f" = '<guid>'.
            var Filter = "@SQL=" + "\"" + GlobalSetting.PropContextCommGUID + "/0000001f\"" + " = '" + ComGuid + "'";
            Filter += " AND " + "\"" + GlobalSetting.PropContextMsgGUID + "/0000001f\"" + " = '" + LastMsgGUID +
                      "'";

            // Find returns the first matching item or null. Either way, the collection and the
            // result are released before returning.
            var o = folderItems.Find(Filter);
            if (o != null)
            {
                ReleaseComObjects(folderItems, o);
                return true;
            }

            LogWriterClass.LogWrite("SearchMailfertig");
            ReleaseComObjects(folderItems, o);
            return false;
        }

        /// <summary>
        /// Fetches every communication and imports the ones that are not yet in Outlook. It is
        /// async void, so callers cannot await it, and errors are caught here. A thread without a
        /// name shows message boxes, while a named thread only logs.
        /// </summary>
        public static async void ReadMessages()
        {
            // Without a configured inbox folder nothing can be imported, and an unnamed thread is
            // told so.
            if (GlobalSetting.folderIN == null)
            {
                if (Thread.CurrentThread.Name == null)
                    System.Windows.Forms.MessageBox.Show(
                        GlobalSetting.GetProperty("ER_SETUP_INFOLDER_INCOMPLETE"),
                        GlobalSetting.GetProperty("TX_CONTEXT_ADDIN"));

                return;
            }

            try
            {
                LogWriterClass.LogWrite("1readMessages");

                // An unnamed caller waits up to 20 × 500 ms, which is 10 s, for SyncThread to
                // stop. A named caller waits just as long while bManualSyncActive is set. After
                // that it goes ahead either way. Thread.Sleep blocks the calling thread during the
                // wait.
                if (Thread.CurrentThread.Name == null)
                    for (var i = 0;
                         Globals.ThisAddIn.SyncThread != null && Globals.ThisAddIn.SyncThread.IsAlive && i < 20;
                         i++)
                    {
                        LogWriterClass.LogWrite("2Wait");
                        Thread.Sleep(500);
                    }
                else
                    for (var i = 0; Globals.ThisAddIn.bManualSyncActive && i < 20; i++)
                    {
                        LogWriterClass.LogWrite("3Wait");
                        Thread.Sleep(500);
                    }

                LogWriterClass.LogWrite("4Settings");
                var activityPersistence = new ExampleActivityPersistence();
                var username = Settings.Default.username;
                var password = Secure.ToInsecureString(Secure.DecryptString(Settings.Default.password));
                var apiUri = Settings.Default.APIURI;
                var apiKey = Settings.Default.APIKEY;

                var appLocalPath = string.Format("{0}{1}", Directory.GetCurrentDirectory(),
                    Path.DirectorySeparatorChar);

                var downloadLocation =
                    string.Format("{0}Files{1}Downloaded", appLocalPath, Path.DirectorySeparatorChar);
                LogWriterClass.LogWrite("5Settings Ready");

                var configuration = new ContextConfiguration
                {
                    ApiUri = apiUri,
                    ApiKey = apiKey,
                    AutoRefresh = false,
                    DownloadPath = downloadLocation
                };

                LogWriterClass.LogWrite("7");
                // This replaces the shared context that ReceiveCommunication depends on, so login
                // must finish before the loop below.
                context = new ContextSDK.Context<MyUser, MyCommunication, MyMessage>(activityPersistence, configuration);
                activityPersistence.SetLastRefreshTimestamp(
                    new DateTimeOffset(DateTime.Now).ToUnixTimeMilliseconds());

                LogWriterClass.LogWrite("8");

                var guid = await context.LoginAsync(username, password);
                var user = await context.GetParticipantAsync(guid);

                LogWriterClass.LogWrite("9");

                var status = await context.GetApiStatusAsync();

                LogWriterClass.LogWrite("10");

                var communications = await context.GetCommunicationsAsync();

                LogWriterClass.LogWrite("11");

                var knownCommunications = await context.GetKnownCommunicationsAsync();

                LogWriterClass.LogWrite("12");

                // Communications are processed oldest first and one at a time, and deleted ones
                // are skipped. An exception from one communication stops all the rest.
                foreach (var com in communications.OrderBy(a => a.Created))
                    if (!com.Deleted)
                        await ReceiveCommunication(com);

                knownCommunications = null;
                communications = null;
            }
            catch (ContextServiceException naex)
            {
                LogWriterClass.LogError(naex.StackTrace + naex.Message);

                if (Thread.CurrentThread.Name == null)
                    System.Windows.Forms.MessageBox.Show(GlobalSetting.GetProperty("ER_SYNC"),
                        GlobalSetting.GetProperty("TX_CONTEXT_SYNC"));
            }
            catch (Exception ex)
            {
                LogWriterClass.LogError(ex);

                if (Thread.CurrentThread.Name == null)
                    System.Windows.Forms.MessageBox.Show(GlobalSetting.GetProperty("ER_SYNC"),
                        GlobalSetting.GetProperty("TX_CONTEXT_SYNC"));
            }

            LogWriterClass.LogWrite("99");
        }

        /// <summary>
        /// Normalizes a phone number to digits with a 00 international prefix, the form
        /// SendContextMessage passes to FindParticipantAsync.
        /// </summary>
        public static string FormatMobilePhoneNumber(string strPhoneNumber)
        {
            // Null or blank input returns "" without calling the parser.
            if (strPhoneNumber == null) return "";

            if (strPhoneNumber.Trim().Length == 0) return "";

            var phoneUtil = PhoneNumberUtil.GetInstance();

            // Region code "AT" is applied only to numbers written without an international prefix.
            // Parse throws on text it cannot read.
            var number = phoneUtil.Parse(strPhoneNumber, "AT");

            strPhoneNumber = phoneUtil.Format(number, PhoneNumberFormat.INTERNATIONAL);

            // For example, "+49 30 123456" formats as "+49 30 123456", becomes "0049 30 123456",
            // and the stripping below gives "004930123456".
            strPhoneNumber = strPhoneNumber.Replace("+", "00");

            strPhoneNumber = strPhoneNumber.Replace(" ", "");
            strPhoneNumber = strPhoneNumber.Replace("(", "");
            strPhoneNumber = strPhoneNumber.Replace(")", "");
            strPhoneNumber = strPhoneNumber.Replace("-", "");
            strPhoneNumber = strPhoneNumber.Replace(@"\", "");
            strPhoneNumber = strPhoneNumber.Replace("/", "");

            return strPhoneNumber;
        }

        /// <summary>
        /// Maps each recipient of the draft to a contact that carries a service username. It can
        /// merge CC into To, and it opens the Contact form for unknown or incomplete contacts. It
        /// returns null when a BCC recipient is found or a dialog is cancelled. The logged-in user
        /// is left out, which is detected through a "(username)" recipient name.
        /// </summary>
        public static List<ContactItem> CheckContacts(MailItem mi)
        {
            LogWriterClass.LogWrite("CheckContacts_01");
            // SMTP addresses are collected by recipient name before the recipients are changed.
            // When two recipients share a name, the last one wins.
            Dictionary<string, string> searchContactsForUser = new Dictionary<string, string>();

            LogWriterClass.LogWrite("CheckContacts_02");
            foreach (Recipient recipient in mi.Recipients)
            {
                var SMTPAddress = "";
                var accessor = recipient.PropertyAccessor;

                try
                {
                    var o = accessor.GetProperty(GlobalSetting.PR_SMTP_ADDRESS);
                    if (o != null) SMTPAddress = o.ToString();
                }
                catch
                {
                }

                if (SMTPAddress != "")
                    searchContactsForUser[recipient.Name] = SMTPAddress;
            }

            LogWriterClass.LogWrite("CheckContacts_03");

            var htmlBody = mi.HTMLBody;

            // CC is folded into To, so every recipient becomes a To recipient. For example, To
            // "a@x" and CC "b@y" become To "a@x;b@y" and an empty CC.
            if (mi.CC != null && mi.CC != "")
            {
                mi.To = mi.To + ";" + mi.CC;
                mi.CC = "";
            }

            LogWriterClass.LogWrite("CheckContacts_04");
            // Resolving again turns the merged To string back into Recipient objects for the loop
            // below.
            mi.Recipients.ResolveAll();

            var contacts =
                Globals.ThisAddIn.Application.Session.GetDefaultFolder(OlDefaultFolders
                    .olFolderContacts).Items;
            LogWriterClass.LogWrite("CheckContacts_05");

            var resultContactItems = new List<ContactItem>();

            LogWriterClass.LogWrite("CheckContacts_06");

            foreach (Recipient recipient in mi.Recipients)
            {
                // A BCC recipient stops the whole check with null after showing a message.
                if (recipient.Type == (int)OlMailRecipientType.olBCC)
                {
                    System.Windows.Forms.MessageBox.Show(GlobalSetting.GetProperty("ER_BCC_NOT_AVAILABLE"),
                        GlobalSetting.GetProperty("TX_CONTEXT_ADDIN"));
                    return null;
                }

                var recipientName = recipient.Name;

                var SMTPAddress = "";

                var SMTPAddress_internal = "";

                // TryGetValue sets the out value to null when the key is missing, which the next
                // line turns into "".
                searchContactsForUser.TryGetValue(recipient.Name, out SMTPAddress);
                if (SMTPAddress == null) SMTPAddress = "";

                if (SMTPAddress == "")
                {
                    var accessor = recipient.PropertyAccessor;

                    try
                    {
                        var o = accessor.GetProperty(GlobalSetting.PR_SMTP_ADDRESS);
                        if (o != null) SMTPAddress = o.ToString();
                    }
                    catch
                    {
                    }
                }

                // Without an SMTP address, the display name is parsed instead. For example,
                // "A(a1)" yields "a1", which matches the To format built in ReceiveCommunication.
                if (SMTPAddress == "") SMTPAddress_internal = recipient.Name;

                // Only the text between the first "(" and the first ")" is kept, and only when ")"
                // comes after "(".
                if (SMTPAddress_internal.Contains("(") && SMTPAddress_internal.Contains(")"))
                {
                    var i = SMTPAddress_internal.IndexOf("(");
                    var i2 = SMTPAddress_internal.IndexOf(")");

                    if (i2 > i)
                        SMTPAddress_internal =
                            SMTPAddress_internal.Substring(i + 1, i2 - i - 1);
                }

                // The logged-in user's own entry is skipped, comparing case-insensitively.
                if (SMTPAddress_internal.ToUpper() == Settings.Default.username.ToUpper())
                    continue;

                ContactItem result = null;

                // Contacts are scanned in folder order, and the first match wins.
                foreach (var contact in contacts)
                {
                    if (contact is ContactItem)
                    {
                        UserProperty op = null;

                        // The ContextUserID match, which ignores case, is tried only for
                        // recipients that have no SMTP address.
                        if (SMTPAddress_internal.Length > 0)
                        {
                            try
                            {
                                op = (contact as ContactItem).UserProperties.Find("ContextUserID");
                            }
                            catch { }

                            if (op != null && op.Value.Length > 0 && SMTPAddress_internal.Length > 0 &&
                                SMTPAddress_internal.ToUpper() == op.Value.ToUpper())
                            {
                                result = contact as ContactItem;
                                break;
                            }
                        }

                        // The email match is a case-insensitive substring test of Email1Address
                        // against the SMTP address.
                        if (SMTPAddress != null && SMTPAddress.Length > 0)
                            if ((contact as ContactItem).Email1Address != null &&
                                (contact as ContactItem).Email1Address.ToLower().Contains(
                                    SMTPAddress.ToLower()))
                            {
                                result = contact as ContactItem;
                                break;
                            }
                    }
                }

                LogWriterClass.LogWrite("CheckContacts_07");

                // With no match, a new contact is filled in through the Contact form. OK keeps it,
                // and Cancel ends the whole check with null.
                if (result == null)
                {
                    var resultItem =
                        Globals.ThisAddIn.Application.CreateItem(OlItemType.olContactItem) as ContactItem;

                    var frmInput = new Contact(recipient, resultItem);

                    if (frmInput.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        result = resultItem;
                    else
                        return null;
                }

                LogWriterClass.LogWrite("CheckContacts_08");
                string cpProp = "";
                try
                {
                    UserProperty op = result.UserProperties.Find("ContextUserID");
                    if (op != null)
                    {
                        cpProp = op.Value;
                    }
                }
                catch { }

                LogWriterClass.LogWrite("CheckContacts_09");

                // A contact that lacks an email, a mobile number or a ContextUserID goes through
                // the form again, and Cancel aborts with null.
                if (result.Email1Address == null || result.MobileTelephoneNumber == null ||
                    cpProp.Length == 0)
                {
                    var frmInput = new Contact(recipient, result);

                    if (frmInput.ShowDialog() != System.Windows.Forms.DialogResult.OK) return null;
                }

                resultContactItems.Add(result);
            }

            LogWriterClass.LogWrite("CheckContacts_Ende");
            return resultContactItems;
        }


        /// <summary>
        /// Files a copy of a sent mail in the given folder as a read mail. It reuses the
        /// post-item-then-IPM.Note approach, copies the headers, appends a data-comguid div, copies
        /// the attachments through temp files and stamps both GUID properties.
        /// </summary>
        public static void CopyMailItemToSentItem(MailItem mailItem, string Message, Folder folder)
        {
            // A null folder throws here, before anything is created.
            var SnetItemsItems = folder.Items;

            var en =
                SnetItemsItems.Add(OlItemType
                        .olPostItem); // need to cast Item to MailItem otherwise doesnt work on olMailItem

            // The message class is changed and saved before the item is reopened by EntryID, as in
            // CreateMailItem.
            en.MessageClass = "IPM.Note";

            en.Save();

            var entryID = en.EntryID;

            ReleaseComObjects(en);

            var newMailItem = Globals.ThisAddIn.Application.GetNamespace("MAPI")
                .GetItemFromID(entryID);

            newMailItem.UnRead = false;
            newMailItem.Subject = mailItem.Subject;
            newMailItem.To = mailItem.To;
            newMailItem.CC = mailItem.CC;

            var strBody = mailItem.HTMLBody;

            // The Last* statics are defaults that the item's own properties replace when they can
            // be read.
            var comguid = LastComGUID.ToString();
            var msgguid = LastMsgGUID.ToString();

            try
            {
                if (mailItem.PropertyAccessor.GetProperty(GlobalSetting.PropContextCommGUID) != null)
                    comguid = mailItem.PropertyAccessor.GetProperty(GlobalSetting.PropContextCommGUID).ToString();

                if (mailItem.PropertyAccessor.GetProperty(GlobalSetting.PropContextMsgGUID) != null)
                    msgguid = mailItem.PropertyAccessor.GetProperty(GlobalSetting.PropContextMsgGUID).ToString();
            }
            catch
            {
            }

            // The appended div lets SendContextMessage find the communication GUID in the body, in
            // the same way it reads bodies built by ReceiveCommunication.
            strBody += "<div id=\"context-secure-messages\" data-comguid=\"" + comguid + "\">";
            newMailItem.HTMLBody = strBody;

            newMailItem.Importance = mailItem.Importance;

            // The attachments are accessed late-bound, so the interop members are resolved at run
            // time.
            foreach (dynamic item in mailItem.Attachments)
            {
                var FileID = "";
                try
                {
                    FileID = item.PropertyAccessor.GetProperty(
                        "http://schemas.microsoft.com/mapi/proptag/0x3712001E");
                    if (FileID == null) FileID = "";
                }
                catch (System.Exception e)
                {
                }

                // Empty attachments are skipped. Any old temp file with the same name is deleted
                // before SaveAsFile writes a new one.
                if (item.Size > 0)
                {
                    string resultPath = Path.GetTempPath() + @"\" + item.FileName;

                    if (File.Exists(resultPath))
                        File.Delete(resultPath);

                    item.SaveAsFile(resultPath);

                    // An attachment with a content id is re-embedded under that same id, so cid
                    // references in the copied HTML still resolve. Other attachments are attached
                    // normally.
                    if (FileID == "")
                        newMailItem.Attachments.Add(resultPath);
                    else
                        attachEmbeddedImage(newMailItem, resultPath, item.DisplayName, FileID);

                    File.Delete(resultPath);
                }
            }

            // Both GUID properties are written even when they came from the static fallbacks.
            newMailItem.PropertyAccessor.SetProperty(GlobalSetting.PropContextCommGUID, comguid);

            newMailItem.PropertyAccessor.SetProperty(GlobalSetting.PropContextMsgGUID, msgguid);

            newMailItem.Save();
        }

        /// <summary>
        /// Replaces each character that is invalid in a file name with an underscore. For example,
        /// "re:port?.pdf" becomes "re_port_.pdf", and null becomes "".
        /// </summary>
        private static string ToLocalFileName(string fileName)
        {
            var name = fileName ?? "";
            foreach (var c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            return name;
        }

        /// <summary>
        /// Releases each argument that is a COM object and skips nulls and other objects. A
        /// released object must not be used again afterwards.
        /// </summary>
        public static void ReleaseComObjects(params object[] objs)
        {
            for (var i = 0; i < objs.Length; i++)
                if (objs[i] != null && Marshal.IsComObject(objs[i]))
                    Marshal.ReleaseComObject(objs[i]);
        }


        /// <summary>
        /// Puts text messages and files into one type so ReceiveCommunication can sort and render
        /// them together. IsFile and FileName apply only to files, and ParticipantGuId is filled in
        /// later from the activity list.
        /// </summary>
        public class MessageModelExtended : MessageModel
        {
            public bool IsFile { get; set; }
            public string FileName { get; set; }
            public string Displayname { get; set; }

            public Guid ParticipantGuId { get; set; }

            /// <summary>
            /// A text message leaves IsFile false and FileName and Displayname null, so
            /// ReceiveCommunication decrypts only its Text.
            /// </summary>
            public MessageModelExtended(MessageModel msg)
            {
                Text = msg.Text;
                Deleted = msg.Deleted;
                DeletedTsp = msg.DeletedTsp;
                CreatedTsp = msg.CreatedTsp;

                MessageGuId = msg.MessageGuId;
            }

            /// <summary>
            /// A file entry's timestamps are Unix milliseconds, and MessageGuId takes the file
            /// GUID, which ReceiveCommunication uses for de-duplication and download.
            /// </summary>
            public MessageModelExtended(FileMetaData fileMessage)
            {
                Text = fileMessage.Text;
                Deleted = fileMessage.Deleted;

                // Each time is computed as epoch plus the milliseconds in UTC and then converted
                // to local time. For example, 90,000 ms is epoch plus 1 minute 30 seconds.
                DeletedTsp = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                DeletedTsp = DeletedTsp.AddMilliseconds(fileMessage.DeletedTsp).ToLocalTime();

                CreatedTsp = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                CreatedTsp = CreatedTsp.AddMilliseconds(fileMessage.CreatedTsp).ToLocalTime();

                Displayname = fileMessage.DisplayName;
                FileName = fileMessage.FileName;
                IsFile = true;

                MessageGuId = fileMessage.FileGuId;
            }
        }
    }
}
