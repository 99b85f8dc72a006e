/*
 * Tests the add-in's mail handling: new secure messages from the template, Send Secure to a
 * contact, replies to synced mail, and the checks that stop a send. Each test starts from fx.Reset
 * and works through inspectors opened by ribbon buttons. It checks the result both in Outlook
 * folders and, by decrypting with CryptoUtils as the BobAsync account, on the server side. Message
 * boxes are answered with fx.Answer and read back as texts.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ContextSDK.Crypto;
using Microsoft.Office.Interop.Outlook;
using OfficeStubs;
using Xunit;

namespace WelleVo.Tests
{
    [Collection("addin")]
    public class MailTests
    {
        /// <summary>
        /// MAPI property read from each attachment; the template's two images carry the expected
        /// values in it.
        /// </summary>
        private const string Cid = "http://schemas.microsoft.com/mapi/proptag/0x3712001E";
        private readonly AddInFixture fx;

        public MailTests(AddInFixture fx)
        {
            this.fx = fx;
            fx.Reset();
        }

        /// <summary>
        /// Null when no inspector is open, which is how tests tell that a send closed the mail.
        /// </summary>
        private MailItem OpenMail => fx.Ui(() => fx.App.ActiveInspector()?.CurrentItem as MailItem);

        /// <summary>
        /// Types through the inspector's Word editor, so the text reaches the HTML body the way a
        /// user's typing would.
        /// </summary>
        private void Type(string text) => fx.Ui(() => ((WordDocument)fx.App.ActiveInspector().WordEditor).TypeText(text));

        /// <summary>A new secure message from the ribbon, addressed and typed into.</summary>
        private MailItem NewSecureMessage(string to, string subject, string text)
        {
            // Click runs through Invoke, so the new inspector is already active when OpenMail
            // reads it.
            fx.Click("bttNewMessage");
            var mail = OpenMail;
            fx.Ui(() =>
            {
                mail.To = to;
                mail.Subject = subject;
            });
            Type(text);
            return mail;
        }

        [Fact]
        public void NewSecureMessageFromTheTemplateInAnInspector()
        {
            fx.Click("bttNewMessage");

            var mail = OpenMail;
            Assert.NotNull(mail);
            fx.Ui(() =>
            {
                Assert.Contains("id=\"context-msg\"", mail.HTMLBody);
                Assert.Contains(GlobalSetting.GetProperty("TX_YOUR_MESSAGE"), mail.HTMLBody);
                // No placeholder text from the template may remain after it is filled in.
                Assert.DoesNotContain("XXX", mail.HTMLBody);
                Assert.Equal("1", AddInFixture.Property(mail, GlobalSetting.PropContextIsContextMsg));
                Assert.Equal(new[] { "Logo723312", "Logo823123" },
                    mail.Attachments.Cast<Attachment>().Select(a => AddInFixture.Property(a, Cid)));
            });
            Type("Dear Bob");
            Assert.Contains("<p>Dear Bob</p>", fx.Ui(() => mail.HTMLBody));
        }

        [Fact]
        public async Task SendSecureReachesTheContactAndLeavesACopyInSent()
        {
            // The contact lets the recipient's address resolve to that Context user when sending.
            var bobGuid = await fx.BobContactAsync();
            var path = fx.TempFile("plan.txt", "the plan");
            // A GUID in the subject makes the sent copy the only mail in Sent with that subject.
            var mail = NewSecureMessage("bob@example.test", "Plan " + Guid.NewGuid(), "Here is the plan");
            var subject = fx.Ui(() => mail.Subject);
            fx.Ui(() => mail.Attachments.Add(path));
            var outbox = fx.Server.OutputCount;

            fx.Click("bttSendSecure");

            MailItem copy = null;
            fx.WaitFor(() => (copy = fx.Sent.Items.Cast<object>().OfType<MailItem>().FirstOrDefault(m => m.Subject == subject)) != null, "the sent copy");
            // After Send Secure the inspector is closed and the original mail is not marked sent;
            // what reaches Sent is the add-in's copy.
            Assert.Null(OpenMail);
            Assert.False(fx.Ui(() => mail.Sent));
            fx.Ui(() =>
            {
                Assert.Contains("Here is the plan", copy.HTMLBody);
                Assert.Contains(copy.Attachments.Cast<Attachment>(), a => a.FileName == "plan.txt");
            });

            var bob = await fx.BobAsync();
            var guid = Guid.Parse(AddInFixture.Property(copy, GlobalSetting.PropContextCommGUID));
            var communication = (await bob.GetCommunicationsAsync()).Single(c => c.CommunicationGuId == guid);
            var key = await bob.GetOrRequestCryptoKeyAsync(guid);
            Assert.Equal(subject, await CryptoUtils.DecryptSmallStringAsync(communication.Title, key));
            var message = await bob.GetMessageAsync((await bob.GetMessagesInCommunicationAsync(guid)).Single());
            Assert.Equal("Here is the plan", (await CryptoUtils.DecryptSmallStringAsync(message.Text, key)).Trim());
            var file = (await bob.GetFilesInCommunicationAsync(guid)).Single();
            // The copy's message-GUID property holds the id of the uploaded file.
            Assert.Equal(file.ToString(), AddInFixture.Property(copy, GlobalSetting.PropContextMsgGUID));
            Assert.Equal("plan.txt", await CryptoUtils.DecryptSmallStringAsync((await bob.GetFileMetaDataAsync(file)).DisplayName, key));
            Assert.Contains(bobGuid, await bob.GetParticipantsInCommunicationAsync(guid));
            // The recipient's address appears in the server output written since the send started.
            Assert.Contains("bob@example.test", fx.Server.OutputSince(outbox));
            Assert.Empty(fx.TakeMessages());
            Assert.Empty(fx.Errors);
        }

        [Fact]
        public async Task ReplyToASyncedMailContinuesItsCommunication()
        {
            await fx.BobContactAsync();
            var communication = await fx.BobWritesAsync("Question", "Can you answer?");
            // Sync makes the server message arrive in the Inbox as a mail tagged with the
            // communication's GUID.
            fx.Sync();
            var synced = fx.MailsOf(fx.Inbox, communication).Single();

            fx.Ui(() => synced.Reply().Display());
            var reply = OpenMail;
            Assert.Equal("bob@example.test", fx.Ui(() => reply.To));
            // The reply carries the communication GUID, so Send Secure adds to that communication,
            // which must then hold two messages.
            Assert.Equal(communication.ToString(), AddInFixture.Property(reply, GlobalSetting.PropContextCommGUID));
            Type("Here is my answer");
            fx.Click("bttSendSecure");
            fx.WaitFor(() => fx.App.ActiveInspector() == null, "the reply to be sent");

            var bob = await fx.BobAsync();
            var key = await bob.GetOrRequestCryptoKeyAsync(communication);
            var texts = await Task.WhenAll((await bob.GetMessagesInCommunicationAsync(communication))
                .Select(async m => await CryptoUtils.DecryptSmallStringAsync((await bob.GetMessageAsync(m)).Text, key)));
            Assert.Equal(2, texts.Length);
            Assert.Contains(texts, t => t.Contains("Here is my answer"));

            // Once the communication is deleted, a reply asks first; Cancel keeps it unsent.
            await bob.DeleteCommunicationAsync(communication);
            fx.Ui(() => synced.Reply().Display());
            // Cancel is set after opening the reply, because Reset has put the answer back to OK.
            fx.Answer = DialogResult.Cancel;
            fx.Click("bttSendSecure");
            Assert.Equal(GlobalSetting.GetProperty("MS_REPLY_DELETED"), fx.WaitForMessage());
            Assert.NotNull(OpenMail);
            Assert.Empty(fx.Errors);
        }

        [Fact]
        public void PlainSendOfContextContentAsksAndCancelKeepsItUnsent()
        {
            var mail = NewSecureMessage("bob@example.test", "Secret", "Not for plain mail");
            fx.Answer = DialogResult.Cancel;

            // Send runs inside Invoke, and the prompt box is shown and answered on the UI thread
            // before Send returns, so the text can be taken without waiting.
            fx.Ui(() => mail.Send());

            Assert.Equal(GlobalSetting.GetProperty("MS_REPLY_EMAIL"), fx.TakeMessages().Single());
            Assert.False(fx.Ui(() => mail.Sent));
            Assert.Same(mail, OpenMail);

            var plain = fx.Ui(() => (MailItem)fx.App.CreateItem(OlItemType.olMailItem));
            fx.Ui(() =>
            {
                plain.To = "bob@example.test";
                plain.Subject = "Lunch";
                // A mail without the add-in's content goes out without any prompt.
                plain.Send();
            });
            Assert.True(fx.Ui(() => plain.Sent));
            Assert.Empty(fx.TakeMessages());
        }

        [Fact]
        public async Task SendSecureChecksSubjectBccMessageAndLogin()
        {
            await fx.BobContactAsync();
            void Expect(string key, Action<MailItem> change = null, string password = null)
            {
                // Each case opens a new secure message, breaks one thing, and expects its error
                // box with the mail still open. Reset then closes the mail and restores the
                // default password.
                var mail = NewSecureMessage("bob@example.test", "Checked", "Text");
                fx.Ui(() =>
                {
                    change?.Invoke(mail);
                    if (password != null)
                        fx.ApplySettings(password: password);
                });
                fx.Click("bttSendSecure");
                Assert.Equal(GlobalSetting.GetProperty(key), fx.WaitForMessage());
                Assert.Same(mail, OpenMail);
                fx.Reset();
            }

            Expect("ER_SUBJECT_EMPTY", m => m.Subject = " ");
            Expect("ER_BCC_NOT_AVAILABLE", m => m.BCC = "carol@example.test");
            // A body without the template's message block makes the add-in report the message as
            // not found.
            Expect("ER_MESSAGE_NOT_FOUND", m => m.HTMLBody = "<p>plain text</p>");
            Expect("ER_LOGIN_NOT_CORRECT", password: "wrong");
        }
    }
}
