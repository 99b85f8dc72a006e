/*
 * Handles the ribbon: on load it registers this instance in GlobalSetting and shows the unread
 * count of the In folder on the sync button. The buttons compose a new mail converted by
 * MailHandling, send the open mail and file a copy in a sent folder, run a manual read of
 * messages, and open the Setting dialog. The sync label is refreshed on load and after each manual
 * sync.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace WelleVo
{
    public partial class RibbonContext
    {
        private void RibbonContext_Load(object sender, RibbonUIEventArgs e)
        {
            GlobalSetting.ribbonContext = this;
            SetMessageCountinButton();
        }

        /// <summary>
        /// Shows the unread mails of the In folder on the sync button, e.g. "Sync (3)".
        /// </summary>
        public void SetMessageCountinButton()
        {
            // A null folderIN counts as 0 unread, so the label reads plain "Sync".
            int unread = GlobalSetting.folderIN == null ? 0 : GlobalSetting.folderIN.UnReadItemCount;
            bttSync.Label = unread > 0 ? "Sync (" + unread + ")" : "Sync";
        }

        private void bttNewMessage_Click(object sender, RibbonControlEventArgs e)
        {
            Outlook.MailItem mailItem = Globals.ThisAddIn.Application.CreateItem(Outlook.OlItemType.olMailItem) as Outlook.MailItem;
            MailHandling.ChangeMailToContextMail(mailItem, null, Guid.Empty, "");
            mailItem.Display();
        }

        /// <summary>
        /// Sends the open mail through Context; on success a copy goes to the Sent folder and the
        /// draft is discarded.
        /// </summary>
        private async void bttSendSecure_Click(object sender, RibbonControlEventArgs e)
        {
            Outlook.Inspector inspector = Globals.ThisAddIn.Application.ActiveInspector();
            Outlook.MailItem mailItem = inspector == null ? null : inspector.CurrentItem as Outlook.MailItem;
            // With no open inspector, or an open item that is not a mail, nothing happens.
            if (mailItem == null)
            {
                return;
            }
            try
            {
                // The copy and the discard happen only when SendContextMessage returns true; on
                // false the draft stays open.
                if (await MailHandling.SendContextMessage(mailItem))
                {
                    // Falls back to Outlook's default Sent Items folder when no sent folder is
                    // configured.
                    Outlook.Folder sentFolder = GlobalSetting.folderSENT ?? (Outlook.Folder)Globals.ThisAddIn.Application.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderSentMail);
                    MailHandling.CopyMailItemToSentItem(mailItem, MailHandling.LastMessage, sentFolder);
                    mailItem.Close(Outlook.OlInspectorClose.olDiscard);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and shown here; otherwise it would escape this async
                // void handler.
                LogWriterClass.LogError(ex);
                MessageBox.Show(GlobalSetting.GetProperty("ER_ERROR_OCCURED") + " " + ex.Message, GlobalSetting.GetProperty("TX_CONTEXT_ADDIN"));
            }
        }

        private void bttSync_Click(object sender, RibbonControlEventArgs e)
        {
            // The flag is set only while ReadMessages runs, and LastSync is stamped before reading
            // starts.
            Globals.ThisAddIn.bManualSyncActive = true;
            GlobalSetting.LastSync = DateTime.Now;
            MailHandling.ReadMessages();
            Globals.ThisAddIn.bManualSyncActive = false;
            SetMessageCountinButton();
        }

        private void bttSettings_Click(object sender, RibbonControlEventArgs e)
        {
            // The using block disposes the modal dialog once it closes.
            using (Setting setting = new Setting())
            {
                setting.ShowDialog();
            }
        }
    }
}
