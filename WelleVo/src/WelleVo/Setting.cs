/*
 * Builds a settings dialog that hosts seven sub-forms as pages inside one panel, with a row of
 * side buttons that show one page and hide the other six. On load it wires the pages' public
 * buttons to handlers here, fills the pages from the persisted application settings and the shared
 * GlobalSetting state, and builds the pick lists for the sync interval and the message lifetime.
 * Most edits stay in the page controls until Save copies them back, persists them, and restarts or
 * stops the add-in's sync timer, while Cancel just closes. The environment switch and the
 * sync-data clear take effect at once, without Save.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using Microsoft.Office.Interop.Outlook;
using System.Security;
using ContextSDK;
using ContextSDK.Model.Configuration;
using Microsoft.Office.Tools.Ribbon;
using System.IO;
using System.Data;
using WelleVo.Context;
using HtmlAgilityPack;
using ContextSDK.Model;

namespace WelleVo
{
    public partial class Setting : Form
    {

        /// <summary>
        /// The seven pages are created with the dialog, so their controls already exist when
        /// Setting_Load reads and writes them. Every page-switch handler below names all seven, so
        /// adding a page means updating each of those handlers.
        /// </summary>
        Setting_Credential frmCred = new Setting_Credential();
        Setting_Message frmMessage = new Setting_Message();
        Setting_Folder frmFolder = new Setting_Folder();
        Setting_Development frmDevelop = new Setting_Development();
        Setting_Sync frmSync = new Setting_Sync();
        Setting_SMS frmSMS = new Setting_SMS();
        Setting_About frmAbout = new Setting_About();

        public Setting()
        {
            InitializeComponent();
        }

        private void Setting_Load(object sender, EventArgs e)
        {

            //Einstellungen 
            frmCred.TopLevel = false;   
            // Windows Forms refuses to add a top-level form to another control's Controls
            // collection, so every page must be non-top-level before the pnlMain.Controls.Add
            // calls below.
            frmMessage.TopLevel = false;
            frmFolder.TopLevel = false;
            frmDevelop.TopLevel = false;
            frmSync.TopLevel = false;
            frmSMS.TopLevel = false;
            frmAbout.TopLevel = false;


            // The pages only expose their buttons, and the handlers live in this class because
            // they need settings and other pages. Each button gets one handler, attached once per
            // load.
            frmDevelop.bttChangeSystem.Click += BttChangeSystem_Click;
            pnlMain.Controls.Add(frmCred);
            pnlMain.Controls.Add(frmMessage);
            pnlMain.Controls.Add(frmFolder);
            pnlMain.Controls.Add(frmDevelop);
            pnlMain.Controls.Add(frmSync);
            pnlMain.Controls.Add(frmSMS);
            pnlMain.Controls.Add(frmAbout);
            // A form is not visible until shown, so after loading only the credentials page is on
            // screen.
            frmCred.Show();

            frmCred.bttCheckCredentials.Click += BttCheckCredentials_Click;
            frmCred.bttRegisterNewUser.Click += BttRegisterNewUser_Click;
            frmFolder.bttSelectINFolder.Click += BttSelectINFolder_Click;
            frmFolder.bttSelectSentFolder.Click += BttSelectSentFolder_Click;
            frmDevelop.bttShowLog.Click += bttShowLog_Click;
            frmDevelop.bttClearSync.Click += bttClearSync_Click;
            frmDevelop.bttShowErrorLog.Click += BttShowErrorLog_Click;
            // Joins a localised label, the assembly version, a second localised label and the
            // informational version into one line of text.
            lblVersion.Text = GlobalSetting.GetProperty("TX_VERSION") + " " + Assembly.GetExecutingAssembly().GetName().Version.ToString() 
                                + "  " + GlobalSetting.GetProperty("TX_DATE") + Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion;

            //Lade Credentials
            frmCred.txbUser.Text = Properties.Settings.Default.username;
            // The password is stored encrypted and is decrypted only when something was saved, so
            // an empty setting never reaches DecryptString.
            if (Properties.Settings.Default.password != "")
            {
                frmCred.txbPassword.Text = WelleVo.Secure.ToInsecureString(WelleVo.Secure.DecryptString(Properties.Settings.Default.password));
            }

            //Lade den Ordner
            if (Properties.Settings.Default.InFolder != "")
            {
                // Empty folder settings leave the text boxes as the designer set them.
                frmFolder.txbINfolder.Text = Properties.Settings.Default.InFolder;
            }
            if (Properties.Settings.Default.SentFolder != "")
            {
                frmFolder.txbSentFolder.Text = Properties.Settings.Default.SentFolder;
            }
            //SMS
            frmSMS.txbSMSSignature.Text = Properties.Settings.Default.SMSSignature;


            frmDevelop.chkbLog.Checked = Properties.Settings.Default.Log;
            frmDevelop.txbPath.Text = GlobalSetting.UserSettingPath;
            // No separate flag is stored; the box is ticked only when the active API key equals
            // the test key.
            frmDevelop.chkTestsystem.Checked = (Properties.Settings.Default.APIKEY == Properties.Settings.Default.TEST_APIKEY);
            frmSync.ckbEnableSync.Checked = Properties.Settings.Default.EnableSync;

            // Columns.Add with only a name makes string columns, so the integer minutes are stored
            // as text such as "5". Name is what the list shows and Value is what Save reads back.
            DataTable dt = new DataTable();
            dt.Columns.Add("Name");
            dt.Columns.Add("Value");
            dt.Rows.Add("1 " + GlobalSetting.GetProperty("TX_MINUTE"), 1);
            dt.Rows.Add("5 " + GlobalSetting.GetProperty("TX_MINUTES"), 5);
            dt.Rows.Add("10 " + GlobalSetting.GetProperty("TX_MINUTES"), 10);
            dt.Rows.Add("30 " + GlobalSetting.GetProperty("TX_MINUTES"), 30);
            dt.Rows.Add("1 " + GlobalSetting.GetProperty("TX_HOUR"), 60);
            frmSync.cmbSyncEvery.DataSource = dt;
            frmSync.cmbSyncEvery.DisplayMember = "Name";
            frmSync.cmbSyncEvery.ValueMember = "Value";
            // The saved minutes are matched, as text, against the Value column (Mono compares
            // without converting). A value not in the list leaves no matching entry.
            frmSync.cmbSyncEvery.SelectedValue = Properties.Settings.Default.SyncEveryMinute.ToString();

            dt = new DataTable();
            dt.Columns.Add("Name");
            dt.Columns.Add("Value");
            // Lifetimes are in days: one week is 7, and so on.
            dt.Rows.Add("1 " + GlobalSetting.GetProperty("TX_DAY"), 1);
            dt.Rows.Add("2 " + GlobalSetting.GetProperty("TX_DAYS"), 2);
            dt.Rows.Add("3 " + GlobalSetting.GetProperty("TX_DAYS"), 3);
            dt.Rows.Add("4 " + GlobalSetting.GetProperty("TX_DAYS"), 4);
            dt.Rows.Add("5 " + GlobalSetting.GetProperty("TX_DAYS"), 5);
            dt.Rows.Add("6 " + GlobalSetting.GetProperty("TX_DAYS"), 6);
            dt.Rows.Add("1 " + GlobalSetting.GetProperty("TX_WEEK"), 7);
            dt.Rows.Add("2 " + GlobalSetting.GetProperty("TX_WEEKS"), 14);
            dt.Rows.Add("3 " + GlobalSetting.GetProperty("TX_WEEKS"), 21);
            // Months are counted as 30 days each. For example, 3 months gives Math.Round(3 * 30.0,
            // 0) = 90, and 11 months gives 330, while the year row is a fixed 365.
            dt.Rows.Add("1 " + GlobalSetting.GetProperty("TX_MONTH"), (int)(Math.Round(1 * 30d, 0)));
            dt.Rows.Add("2 " + GlobalSetting.GetProperty("TX_MONTHS"), (int)(Math.Round(2 * 30d, 0)));
            dt.Rows.Add("3 " + GlobalSetting.GetProperty("TX_MONTHS"), (int)(Math.Round(3 * 30d, 0)));
            dt.Rows.Add("4 " + GlobalSetting.GetProperty("TX_MONTHS"), (int)(Math.Round(4 * 30d, 0)));
            dt.Rows.Add("5 " + GlobalSetting.GetProperty("TX_MONTHS"), (int)(Math.Round(5 * 30d, 0)));
            dt.Rows.Add("6 " + GlobalSetting.GetProperty("TX_MONTHS"), (int)(Math.Round(6 * 30d, 0)));
            dt.Rows.Add("7 " + GlobalSetting.GetProperty("TX_MONTHS"), (int)(Math.Round(7 * 30d, 0)));
            dt.Rows.Add("8 " + GlobalSetting.GetProperty("TX_MONTHS"), (int)(Math.Round(8 * 30d, 0)));
            dt.Rows.Add("9 " + GlobalSetting.GetProperty("TX_MONTHS"), (int)(Math.Round(9 * 30d, 0)));
            dt.Rows.Add("10 " + GlobalSetting.GetProperty("TX_MONTHS"), (int)(Math.Round(10 * 30d, 0)));
            dt.Rows.Add("11 " + GlobalSetting.GetProperty("TX_MONTHS"), (int)(Math.Round(11 * 30d, 0)));
            dt.Rows.Add("1 " + GlobalSetting.GetProperty("TX_YEAR"), 365);
            frmMessage.cmbLifetime.DataSource = dt;
            frmMessage.cmbLifetime.DisplayMember = "Name";
            frmMessage.cmbLifetime.ValueMember = "Value";
            // Matched as text in the same way as the sync interval. Save reads this value back
            // inside a try with a fallback.
            frmMessage.cmbLifetime.SelectedValue = Properties.Settings.Default.MessageLifetime.ToString();

            // Only dates after the year 2000 are shown. default(DateTime) has year 1, so an unset
            // time leaves the label as it was.
            if (GlobalSetting.LastSync.Year > 2000)  frmSync.lblLastSync.Text = GlobalSetting.LastSync.ToShortDateString() + " " + GlobalSetting.LastSync.ToShortTimeString();
            if (GlobalSetting.NextSync.Year > 2000)  frmSync.lblNextSync.Text = GlobalSetting.NextSync.ToShortDateString() + " " + GlobalSetting.NextSync.ToShortTimeString();
        }


            /// <summary>
            /// Switches the active API settings to the other environment. The current checkbox
            /// state decides the direction: ticked means "now on test", so production values are
            /// copied in and the box is cleared. The reverse also ticks the box.
            /// </summary>
            private void BttChangeSystem_Click(object sender, EventArgs e)
        {
            if (frmDevelop.chkTestsystem.Checked)
            {
                // The four active settings are overwritten together so that the key, API, context
                // and registration URIs always belong to the same environment.
                Properties.Settings.Default.APIKEY = Properties.Settings.Default.PRO_APIKEY;
                Properties.Settings.Default.APIURI = Properties.Settings.Default.PRO_APIURI;
                Properties.Settings.Default.ContextURI = Properties.Settings.Default.PRO_ContextURI;
                Properties.Settings.Default.REGISTERURI = Properties.Settings.Default.PRO_REGISTERURI;
                frmDevelop.chkTestsystem.Checked = false;
            }
            else
            {
                Properties.Settings.Default.APIKEY = Properties.Settings.Default.TEST_APIKEY;
                Properties.Settings.Default.APIURI = Properties.Settings.Default.TEST_APIURI;
                Properties.Settings.Default.ContextURI = Properties.Settings.Default.TEST_ContextURI;
                Properties.Settings.Default.REGISTERURI = Properties.Settings.Default.TEST_REGISTERURI;
                frmDevelop.chkTestsystem.Checked = true;
            }
            // Saved right away, unlike the other settings, so the switch holds even if the dialog
            // is then cancelled.
            Properties.Settings.Default.Save();
        }




        private void BttShowErrorLog_Click(object sender, EventArgs e)
        {
            LogWriterClass.ShowErrorLog();
        }

        private void BttSelectSentFolder_Click(object sender, EventArgs e)
        {
            Microsoft.Office.Interop.Outlook.Folder folder;
            // PickFolder returns null when the dialog is cancelled, and the as-cast also gives
            // null for anything that is not a Folder, so either case leaves the text unchanged.
            folder = Globals.ThisAddIn.Application.Session.PickFolder() as Microsoft.Office.Interop.Outlook.Folder;
            if (folder != null)
            {
                // Only the path text is set here; it reaches the settings when Save is clicked.
                frmFolder.txbSentFolder.Text = folder.FullFolderPath;
            }
        }

        private void BttSelectINFolder_Click(object sender, EventArgs e)
        {

            Microsoft.Office.Interop.Outlook.Folder folder;
            folder = Globals.ThisAddIn.Application.Session.PickFolder() as Microsoft.Office.Interop.Outlook.Folder;
            if (folder != null)
            {
                frmFolder.txbINfolder.Text = folder.FullFolderPath;
            }
        }

        private void BttRegisterNewUser_Click(object sender, EventArgs e)
        {
            // Process.Start with a URI hands it to the system's default handler, usually the
            // browser.
            System.Diagnostics.Process.Start(Properties.Settings.Default.REGISTERURI);
        }

        private void BttCheckCredentials_Click(object sender, EventArgs e)
        {
            // Checks the user name and password as typed, not as saved, so they can be tested
            // before saving.
            CheckLogin();
        }


        /// <summary>
        /// Highlights the link label under the mouse, and MouseLeave sets it back to black.
        /// </summary>
        private void LlCredentials_MouseEnter(object sender, EventArgs e)
        {
            (sender as LinkLabel).LinkColor = Color.RoyalBlue;
        }

        private void LlCredentials_MouseLeave(object sender, EventArgs e)
        {
            (sender as LinkLabel).LinkColor = Color.Black;
        }

        private void LlCredentials_MouseHover(object sender, EventArgs e)
        {

        }

        private void bttSave_Click(object sender, EventArgs e)
        {

            Properties.Settings.Default.username = frmCred.txbUser.Text;
            // The password is always written, encrypted. An empty box gives an encrypted empty
            // string, so Setting_Load will later try to decrypt it.
            Properties.Settings.Default.password = WelleVo.Secure.EncryptString(WelleVo.Secure.ToSecureString(frmCred.txbPassword.Text));
            Properties.Settings.Default.InFolder = frmFolder.txbINfolder.Text;
            Properties.Settings.Default.SentFolder = frmFolder.txbSentFolder.Text;
            Properties.Settings.Default.Log = frmDevelop.chkbLog.Checked;
            Properties.Settings.Default.EnableSync = frmSync.ckbEnableSync.Checked;
            Properties.Settings.Default.SyncEveryMinute = Convert.ToInt32(frmSync.cmbSyncEvery.SelectedValue);
            Properties.Settings.Default.SMSSignature = frmSMS.txbSMSSignature.Text;



            // The settings are saved before the timer is set, so the interval below uses the value
            // just stored.
            Properties.Settings.Default.Save();
            if (Properties.Settings.Default.EnableSync)
            {
                // Minutes to milliseconds: 5 minutes gives 5 * 60 * 1000 = 300000.
                Globals.ThisAddIn.tmrSync.Interval = Properties.Settings.Default.SyncEveryMinute * 60 * 1000; 
                Globals.ThisAddIn.tmrSync.Start();
                // NextSync is worked out from now plus the interval, so the next sync is counted
                // from this save and not from the last sync.
                GlobalSetting.NextSync = DateTime.Now.AddMilliseconds(Globals.ThisAddIn.tmrSync.Interval);
            }
            else
            {
                Globals.ThisAddIn.tmrSync.Stop(); 
                
            }

            // Convert.ToInt32 on the selected text, such as "30", gives 30. If conversion throws,
            // a lifetime of 14 days is stored instead.
            try
            {
                Properties.Settings.Default.MessageLifetime = Convert.ToInt32(frmMessage.cmbLifetime.SelectedValue);
            }
            catch
            {
                Properties.Settings.Default.MessageLifetime = 14;
            }
            // A second save is needed because MessageLifetime changes after the first save.
            Properties.Settings.Default.Save();
            
          

            // Runs after both saves, so it sees the updated settings, and before the dialog
            // closes.
            GlobalSetting.setPath();
            this.Close();
            
        }









        /// <summary>
        /// Lets the user pick a folder, shows its entry and store IDs, unread count, default
        /// message class, current view and path in a message box, then reopens that folder from its
        /// IDs in an Outlook window.
        /// </summary>
        private void ShowFolderInfo()
        {
           
            Microsoft.Office.Interop.Outlook.Folder folder;
            folder = Globals.ThisAddIn.Application.Session.PickFolder() as Microsoft.Office.Interop.Outlook.Folder;

            if (folder != null)
            {
                System.Text.StringBuilder strinfo = new System.Text.StringBuilder();
                strinfo.AppendLine("Folder EntryID:");
                strinfo.AppendLine(folder.EntryID);
                strinfo.AppendLine();


                strinfo.AppendLine("Folder StoreID:");
                strinfo.AppendLine(folder.StoreID);
                strinfo.AppendLine();

                strinfo.AppendLine("Unread Item Count: " + folder.UnReadItemCount);
                strinfo.AppendLine("Default MessageClass: " + folder.DefaultMessageClass);
                strinfo.AppendLine("Current View: " + folder.CurrentView.Name);
                strinfo.AppendLine("Folder Path: " + folder.FolderPath);

                MessageBox.Show(strinfo.ToString(), "Folder Information",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);

                Globals.ThisAddIn.Application.Session.GetFolderFromID(folder.EntryID, folder.StoreID).Display(); 
                
            }
        }

        private void bttClearSync_Click(object sender, EventArgs e)
        {
            // The entries are cleared in memory and then written to the CSV file at once, so the
            // cleared state survives a restart without Save.
            GlobalSetting.SyncData.entries.Clear();
            GlobalSetting.SyncData.SaveToCSVFile();
        }

        private void bttShowLog_Click(object sender, EventArgs e)
        {
            LogWriterClass.ShowLog();
        }


        /// <summary>
        /// Builds a new context for each check from the active API URI and key, with AutoRefresh
        /// off and an empty download path. Since it is async void, the caller does not wait for it,
        /// and the results reach the page through the controls.
        /// </summary>
        private async void CheckLogin()
        {
            string userName = frmCred.txbUser.Text;
            string password = frmCred.txbPassword.Text;
            string APIURI = Properties.Settings.Default.APIURI;
            string APIKEY = Properties.Settings.Default.APIKEY;

            //Default Context-Settings initialisieren, Beispielhaft für die Outlook Applikation
            var persister = new ExampleActivityPersistence();
            var config = new ContextConfiguration
            {
                ApiUri = APIURI, 
                ApiKey = APIKEY,
                AutoRefresh = false,
                DownloadPath = ""  
            };
            var context = new ContextSDK.Context<MyUser, MyCommunication, MyMessage>(persister, config);


            try
            {
                //Login zum Context
                var LoginID = await context.LoginAsync(userName, password);
                //Rolle ermitteln
                var Participant = await context.GetParticipantAsync(LoginID); 
                // After each await the code resumes on the UI thread, so it can set the
                // credentials page's controls directly. Green marks a login that succeeded and a
                // participant that was found.
                frmCred.txbRole.Text = Participant.Role.ToString();
                frmCred.txbUser.BackColor = Color.LightGreen;
                frmCred.txbPassword.BackColor = Color.LightGreen;
                
            }
            catch (System.Exception)
            {
                // Any failure, in the login or in the participant lookup, turns both boxes pink
                // and shows the localised error. The role box keeps whatever text it had.
                frmCred.txbUser.BackColor = Color.LightPink;
                frmCred.txbPassword.BackColor = Color.LightPink;
                MessageBox.Show(GlobalSetting.GetProperty("ER_LOGIN_NOT_CORRECT"));
            }

        }









        private void bttCancel_Click(object sender, EventArgs e)
        {
            // Closes without writing the page values back. Only the environment switch and the
            // sync clear will have been saved.
            this.Close();

        }

        private void bttCredentials_Click(object sender, EventArgs e)
        {
            // Each page button shows its own page and hides the other six, so only one page is
            // ever visible in pnlMain.
            frmCred.Show();
            frmMessage.Hide();
            frmDevelop.Hide();
            frmFolder.Hide();
            frmSync.Hide();
            frmSMS.Hide();
            frmAbout.Hide();
        }

        private void bttMessage_Click(object sender, EventArgs e)
        {
            frmCred.Hide();
            frmMessage.Show();
            frmDevelop.Hide();
            frmFolder.Hide();
            frmSync.Hide();
            frmSMS.Hide();
            frmAbout.Hide();
        }

        private void bttFolder_Click(object sender, EventArgs e)
        {
            frmCred.Hide();
            frmMessage.Hide();
            frmDevelop.Hide();
            frmFolder.Show();
            frmSync.Hide();
            frmSMS.Hide();
            frmAbout.Hide();
        }

        private void bttSync_Click(object sender, EventArgs e)
        {
            frmCred.Hide();
            frmMessage.Hide();
            frmDevelop.Hide();
            frmFolder.Hide();
            frmSync.Show();
            frmSMS.Hide();
            frmAbout.Hide();
        }

        private void bttDevelopment_Click(object sender, EventArgs e)
        {
            frmCred.Hide();
            frmMessage.Hide();
            frmDevelop.Show();
            frmFolder.Hide();
            frmSync.Hide();
            frmSMS.Hide();
            frmAbout.Hide();
        }

        private void txbSMS_Click(object sender, EventArgs e)
        {
            frmCred.Hide();
            frmMessage.Hide();
            frmDevelop.Hide();
            frmFolder.Hide();
            frmSync.Hide();
            frmSMS.Show();
            frmAbout.Hide();
        }

        private void Setting_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set on the form, so Ctrl+E reaches this handler whichever control has
            // focus. It only ever shows the development button, never hides it, so once shown it
            // stays visible until the dialog closes.
            if(e.KeyCode == Keys.E && e.Control)
            {
                bttDevelopment.Visible = true;
            }
        }

        private void bttAbout_Click(object sender, EventArgs e)
        {
            frmCred.Hide();
            frmMessage.Hide();
            frmDevelop.Hide();
            frmFolder.Hide();
            frmSync.Hide();
            frmSMS.Hide();
            // Shows the about page and hides the other six, the same pattern as the other page
            // buttons.
            frmAbout.Show();
        }
    }
}
