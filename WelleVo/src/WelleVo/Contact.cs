/*
 * Runs an Outlook dialog that links an Outlook contact to a user of the ContextSDK service. Three
 * embedded forms share one panel: a search form, a create-user form and a contact-details form.
 * ShowSearchForm, ShowNewUserForm and ShowNewOutlookContactForm switch between them. The
 * constructor fills their fields from the contact and an optional recipient, and hooks their
 * buttons to handlers in this class. A search or a user creation yields a ParticipantModel, which
 * SetContactFieldsFromFoundParticpiciant copies into the details form. The details form's OK
 * button then writes the fields and two custom properties back to the contact and saves it.
 */
using ContextSDK;
using ContextSDK.Model;
using ContextSDK.Model.Configuration;
using WelleVo.Context;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace WelleVo
{
    /// <summary>
    /// Form for existing contacts
    /// </summary>
    public partial class Contact : Form
    {
        /// <summary>
        /// The Outlook contact this dialog edits; only contOutlookContactbttOK_Click writes to it
        /// and saves it.
        /// </summary>
        private Outlook.ContactItem contact;
        /// <summary>
        /// Chooses the search mode in FindContextUser: true searches by username, false by email
        /// and mobile phone. Each search button handler sets it just before it starts a search.
        /// </summary>
        private bool bSearchByUser;
        /// <summary>
        /// The three embedded forms are created with the dialog and kept for its whole lifetime.
        /// They are only shown and hidden, never recreated, so text typed into one survives
        /// switching.
        /// </summary>
        private ContactSearch contSearch = new ContactSearch();
        private ContactOutlookContact contOutlookContact = new ContactOutlookContact();
        private ContactNewContextUser contactNewContextUser = new ContactNewContextUser();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="recip">Recipient is added automatically to Contact</param>
        /// <param name="contact">Contactitem</param>
        public Contact(Outlook.Recipient recip, Outlook.ContactItem contact)
        {
            // Must run first, because it creates pnlMain and the tab buttons that the following
            // lines use.
            InitializeComponent();
            // A form can only be added to another control's Controls collection once TopLevel is
            // false; WinForms rejects a top-level control as a child.
            contSearch.TopLevel = false;
            contOutlookContact.TopLevel = false;
            contactNewContextUser.TopLevel = false;
            pnlMain.Controls.Add(contSearch);
            pnlMain.Controls.Add(contOutlookContact);
            pnlMain.Controls.Add(contactNewContextUser);

            this.contact = contact;

            // The buttons on the embedded forms are wired here, so their handlers run in this
            // class and can read and fill all three forms.
            contOutlookContact.bttOK.Click += new EventHandler(contOutlookContactbttOK_Click);
            contSearch.bttFindUserByNameEmail.Click += new EventHandler(bttFindUserByNameEmail_Click);
            contSearch.bttFindUserbyUserName.Click += new EventHandler(bttFindUserbyUserName_Click);
            contSearch.bttNewUser.Click += new EventHandler(bttNewContextUser_Click);

            contactNewContextUser.bttCreateNewUser.Click += BttCreateNewUser_Click;

            // The details form starts from the contact's own values, while the search form gets
            // the email and a formatted copy of the phone number.
            contOutlookContact.txbContactName.Text = contact.FullName;
            contOutlookContact.txbContactEMail.Text = contact.Email1Address;
            contOutlookContact.txbContactMobilePhone.Text = contact.MobileTelephoneNumber;
            contSearch.txbEmail.Text = contact.Email1Address;

            contSearch.txbMobilePhone.Text = MailHandling.FormatMobilePhoneNumber(contact.MobileTelephoneNumber);
            contSearch.txbMobilePhone.Leave += new EventHandler(this.TxbMobilePhone_Leave1);
            contactNewContextUser.txbFirstName.Leave += new EventHandler(TxbFirstName_Leave);
            contactNewContextUser.txbLastName.Leave += new EventHandler(TxbLastName_Leave);
            contactNewContextUser.bttRefreshUser.Click += new EventHandler(this.BttRefreshUser_Click);
            contactNewContextUser.txbMobilePhone.Leave += new EventHandler(this.TxbMobilePhone_Leave);

            // Find returns null when the contact has no such property, so each read is guarded.
            // The OK handler writes both properties under the same names.
            Outlook.UserProperty us = contact.UserProperties.Find("ContextUserID", true);
            if (us != null)
            {
                contOutlookContact.txbContactUserID.Text = us.Value;
            }

            us = contact.UserProperties.Find("ContextUserGUID", true);
            if (us != null)
            {
                contOutlookContact.txbContactGUID.Text = us.Value;
            }

            // set alternate recipient
            if (recip != null)
            {
                // A recipient, when given, replaces the email that was copied from the contact.
                contSearch.txbEmail.Text = recip.Address;
                contSearch.txbUsername.Text = recip.Name;
            }

            // A username is proposed at once, so the create-user form is already filled when it is
            // first shown.
            generateUserId();
        }

        /// <summary>
        /// Reformats the search form's phone number when the box loses focus, in the same way the
        /// constructor did.
        /// </summary>
        private void TxbMobilePhone_Leave1(object sender, EventArgs e)
        {
            contSearch.txbMobilePhone.Text = MailHandling.FormatMobilePhoneNumber(contSearch.txbMobilePhone.Text);
        }

        private void BttRefreshUser_Click(object sender, EventArgs e)
        {
            generateUserId();
        }

        private void TxbLastName_Leave(object sender, EventArgs e)
        {
        }

        private void TxbFirstName_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds a candidate username from two random uppercase letters and five digits and puts
        /// it into the create-user form; the refresh button calls it again.
        /// </summary>
        private void generateUserId()
        {
            // 25 letters: the alphabet without the letter O.
            string _chars = "ABCDEFGHIJKLMNPQRSTUVWXYZ";
            char[] stringChars = new char[2];
            Random random = new Random();
            int number;
            string strUsername;

            for (int i = 0; i < stringChars.Length; i++)
            {
                stringChars[i] = _chars[random.Next(_chars.Length)];
            }

            string strRandonChars = new string(stringChars);

            Random rnd = new Random();
            // The upper bound of Next is exclusive, so the number is 11111 to 99998. For example
            // "KT" plus 48213 gives "KT48213".
            number = rnd.Next(11111, 99999);
            strUsername = strRandonChars + number.ToString();

            // The result holds only letters and digits, so removing spaces and filtering leave it
            // unchanged.
            strUsername = RemoveSpecialCharacters(strUsername.Replace(" ", ""));

            contactNewContextUser.txbUsername.Text = strUsername;
            // Called after the username box is set, so the create-user form's SetSMSText runs with
            // the new username in place.
            contactNewContextUser.SetSMSText();
        }

        /// <summary>
        /// Deletes every run of characters other than ASCII letters, digits, underscore and dot;
        /// for example "a b-c.d" becomes "abc.d".
        /// </summary>
        public static string RemoveSpecialCharacters(string str)
        {
            return Regex.Replace(str, "[^a-zA-Z0-9_.]+", "", RegexOptions.Compiled);
        }

        private void TxbMobilePhone_Leave(object sender, EventArgs e)
        {
            contactNewContextUser.txbMobilePhone.Text = MailHandling.FormatMobilePhoneNumber(contactNewContextUser.txbMobilePhone.Text);
        }

        /// <summary>
        /// Creates a service user from the create-user form's fields. The display name is first
        /// name, a space and last name, so "Ann" and "Lee" give "Ann Lee". The details form is
        /// shown even when no user comes back; it is only filled when one does.
        /// </summary>
        private async void BttCreateNewUser_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            try
            {
                ParticipantModel User = await MailHandling.CreateContextUser(contactNewContextUser.txbUsername.Text,
                    contactNewContextUser.txbFirstName.Text + " " + contactNewContextUser.txbLastName.Text,
                    contactNewContextUser.txbFirstName.Text,
                    contactNewContextUser.txbLastName.Text,
                    contactNewContextUser.txbEmail.Text, contactNewContextUser.txbMobilePhone.Text,
                    contactNewContextUser.txbSMSText.Text,
                    contactNewContextUser.txbSMS2.Text);

                if (User != null)
                {
                    SetContactFieldsFromFoundParticpiciant(User);
                }

                ShowNewOutlookContactForm();
            }
            catch (Exception ex)
            {
                // The cursor is reset before the message box, so the wait cursor does not stay on
                // while the message is showing.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                System.Windows.Forms.MessageBox.Show(GlobalSetting.GetProperty("ER_ERROR_OCCURED") + " " + ex.Message, GlobalSetting.GetProperty("TX_CONTEXT_ADDIN"));
            }

            // Reached after success and after a caught error, so the cursor is always restored.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Writes the details form back to the Outlook contact. When no user ID is linked, both
        /// email and mobile phone are required.
        /// </summary>
        private void contOutlookContactbttOK_Click(object sender, EventArgs e)
        {
            lblError.Visible = false;

            bool flagError = false;

            // check the UserID. The UserID is either empty or contains a valid contact reference.
            if (contOutlookContact.txbContactUserID.Text.Trim().Length == 0)
            {
                if (contOutlookContact.txbContactEMail.Text.Trim().Length == 0)
                {
                    lblError.Text = GlobalSetting.GetProperty("ER_MANDATORY_EMAIL");
                    flagError = true;
                }

                // Both checks can fail together; the phone message then replaces the email one, so
                // only the last message is shown.
                if (contOutlookContact.txbContactMobilePhone.Text.Trim().Length == 0)
                {
                    lblError.Text = GlobalSetting.GetProperty("ER_MANDATORY_MOBILE_PHONE");
                    flagError = true;
                }
            }

            // The contact is written and saved before the error flag is checked, so it is saved
            // even when a check fails. A failure only keeps the dialog open with the error label
            // visible.
            contact.FullName = contOutlookContact.txbContactName.Text;
            contact.Email1Address = contOutlookContact.txbContactEMail.Text;
            contact.MobileTelephoneNumber = contOutlookContact.txbContactMobilePhone.Text;

            // Both IDs are stored upper-cased as text properties, under the names the constructor
            // reads back.
            var userProperty = contact.ItemProperties.Add("ContextUserID", Outlook.OlUserPropertyType.olText, false);
            userProperty.Value = contOutlookContact.txbContactUserID.Text.ToUpper();

            var userGUIDProperty = contact.ItemProperties.Add("ContextUserGUID", Outlook.OlUserPropertyType.olText, false);
            userGUIDProperty.Value = contOutlookContact.txbContactGUID.Text.ToUpper();

            contact.Save();

            if (flagError == false)
            {
                // Closing with OK tells the code that opened the dialog that the contact was
                // saved.
                DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            else
            {
                lblError.Visible = true;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Closes the dialog with Cancel and leaves the contact as it is.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void txbName_KeyPress(object sender, KeyPressEventArgs e)
        {
            lblError.Visible = false;
        }

        private void txbEmail_KeyPress(object sender, KeyPressEventArgs e)
        {
            lblError.Visible = false;
        }

        private void txbMobilePhone_KeyPress(object sender, KeyPressEventArgs e)
        {
            lblError.Visible = false;
        }

        /// <summary>
        /// Find the context user
        /// </summary>
        /// <returns>User found</returns>
        public async Task<ParticipantModel> FindContextUser()
        {
            // Each criterion stays an empty string when its box is blank. The phone number gets
            // the same formatting as the input boxes.
            string Username = "";
            string EMail = "";
            string strPhoneNumer = "";
            if (contSearch.txbUsername.Text.Trim().Length > 0)
            {
                Username = contSearch.txbUsername.Text.Trim();
            }
            if (contSearch.txbEmail.Text.Trim().Length > 0)
            {
                EMail = contSearch.txbEmail.Text.Trim();
            }
            if (contSearch.txbMobilePhone.Text.Trim().Length > 0)
            {
                strPhoneNumer = MailHandling.FormatMobilePhoneNumber(contSearch.txbMobilePhone.Text.Trim());
            }

            // Credentials come from the application settings. The stored password goes through
            // Secure.DecryptString and Secure.ToInsecureString before it is used for login.
            string strUser = Properties.Settings.Default.username;
            string strPassword = Secure.ToInsecureString(Secure.DecryptString(Properties.Settings.Default.password));

            string strAPIURI = Properties.Settings.Default.APIURI;
            string strAPIKey = Properties.Settings.Default.APIKEY;
            
            // A new persistence object and Context are created and logged in on every call, so
            // nothing carries over between searches.
            var persistence = new ExampleActivityPersistence();

            var configuration = new ContextConfiguration
            {
                ApiUri = strAPIURI,
                ApiKey = strAPIKey,
                AutoRefresh = false,
                DownloadPath = ""
            };

            var context = new ContextSDK.Context<MyUser, MyCommunication, MyMessage>(persistence, configuration);

            try
            {
                Guid userGuid = await context.LoginAsync(strUser, strPassword);
                
                // Looks up the logged-in account itself by the GUID that LoginAsync returns, to
                // read its role.
                ParticipantRole? cuurParticipantRole = (await context.GetParticipantAsync(userGuid)).Role;
                // Searching requires the logged-in account to have the Member role. A null role
                // also counts as not a member.
                if (cuurParticipantRole != ParticipantRole.Member)
                {
                    System.Windows.Forms.MessageBox.Show(GlobalSetting.GetProperty("ER_SEARCH_PERMISSION"), GlobalSetting.GetProperty("TX_CONTEXT_ADDIN"));
                    return null;
                }

                FindParticipantResultModel parts = null;
                // If username mode is set but the username is empty, neither branch runs and null
                // comes back with no message. The username button handler rules this case out
                // before it calls.
                if (bSearchByUser && Username.Length > 0)
                {
                    parts = await context.FindParticipantAsync(Username, null, null);
                    // A unique hit loads the full participant by its GUID. Multiple hits or no
                    // match show a message and fall through to return null.
                    if (parts.Result == FindParticipantResultType.UniqueHit)
                    {
                        return await context.GetParticipantAsync(parts.ParticipantGuId);
                    }

                    if (parts.Result == FindParticipantResultType.MultipleHits)
                    {
                        System.Windows.Forms.MessageBox.Show(GlobalSetting.GetProperty("ER_MORE_USERS_FOUND"), GlobalSetting.GetProperty("TX_CONTEXT_ADDIN"));
                    }

                    if (parts.Result == FindParticipantResultType.NotFound)
                    {
                        System.Windows.Forms.MessageBox.Show(GlobalSetting.GetProperty("ER_USER_NOT_FOUND"), GlobalSetting.GetProperty("TX_CONTEXT_ADDIN"));
                    }
                }

                if (!bSearchByUser)
                {
                    // Email and phone are searched together, with the username left null.
                    parts = await context.FindParticipantAsync(null, EMail, strPhoneNumer);
                    if (parts.Result == FindParticipantResultType.MultipleHits)
                    {
                        System.Windows.Forms.MessageBox.Show(GlobalSetting.GetProperty("ER_MORE_USERS_FOUND"), GlobalSetting.GetProperty("TX_CONTEXT_ADDIN"));
                    }

                    if (parts.Result == FindParticipantResultType.UniqueHit)
                    {
                        return await context.GetParticipantAsync(parts.ParticipantGuId);
                    }

                    if (parts.Result == FindParticipantResultType.NotFound)
                    {
                        System.Windows.Forms.MessageBox.Show(GlobalSetting.GetProperty("ER_USER_NOT_FOUND"), GlobalSetting.GetProperty("TX_CONTEXT_ADDIN"));
                    }
                }
                // Reached after any result that is not a unique hit.
                return null;
            }
            catch (Exception ex)
            {
                // The log gets the stack trace and the message. The user sees only the inner
                // exception's message, or just the general error text when there is none.
                LogWriterClass.LogError(ex.StackTrace + ex.Message);
                string strError = "";
                if (ex.InnerException != null)
                {
                    strError = ex.InnerException.Message;
                }
                System.Windows.Forms.MessageBox.Show(GlobalSetting.GetProperty("ER_ERROR_OCCURED") + strError, GlobalSetting.GetProperty("TX_CONTEXT_ADDIN"));

                return null;
            }
        }

        /// <summary>
        /// Copies a found or created participant into both forms. The search fields are always
        /// overwritten, but the name, email and phone on the details form are only filled when they
        /// are empty, so values already entered there are kept.
        /// </summary>
        private void SetContactFieldsFromFoundParticpiciant(ParticipantModel part)
        {
            contSearch.txbEmail.Text = part.Email;
            contSearch.txbMobilePhone.Text = part.MobilePhone;
            contSearch.txbUsername.Text = part.Username;
            if (contOutlookContact.txbContactName.Text.Length == 0)
            {
                contOutlookContact.txbContactName.Text = part.Firstname + " " + part.Lastname;
            }

            if (contOutlookContact.txbContactEMail.Text.Length == 0)
            {
                contOutlookContact.txbContactEMail.Text = part.Email;
            }

            if (contOutlookContact.txbContactMobilePhone.Text.Length == 0)
            {
                // Ensures a "00" prefix. For example, "4915112345" becomes "004915112345", while
                // "0049151..." is copied unchanged.
                if (part.MobilePhone.StartsWith("00") == false)
                {
                    contOutlookContact.txbContactMobilePhone.Text = "00";
                }
                contOutlookContact.txbContactMobilePhone.Text += part.MobilePhone;
            }

            // The GUID and user ID are always replaced; these are the values the OK handler stores
            // on the contact.
            contOutlookContact.txbContactGUID.Text = part.ParticipantGuId.ToString();
            contOutlookContact.txbContactUserID.Text = part.Username;
        }

        private async void bttFindUserbyUserName_Click(object sender, EventArgs e)
        {
            // When the username is empty, only the message appears: the next check is then false
            // and the search is skipped.
            if (contSearch.txbUsername.Text.Trim().Length == 0)
            {
                MessageBox.Show(GlobalSetting.GetProperty("ER_MANDATORY_USERNAME"), GlobalSetting.GetProperty("TX_CONTEXT_ADDIN"));
                
            }

            if (contSearch.txbUsername.Text.Trim().Length > 0)
            {
                // Must be set before FindContextUser runs, because that method reads it to choose
                // username mode.
                bSearchByUser = true;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                ParticipantModel part = await FindContextUser();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                if (part != null)
                {
                    SetContactFieldsFromFoundParticpiciant(part);
                    ShowNewOutlookContactForm();
                }
            }
        }

        private async void bttFindUserByNameEmail_Click(object sender, EventArgs e)
        {
            // Email and mobile phone are both required; each missing one returns early with its
            // own message.
            if (contSearch.txbEmail.Text.Trim().Length == 0)
            {
                System.Windows.Forms.MessageBox.Show(GlobalSetting.GetProperty("ER_MANDATORY_EMAIL"), GlobalSetting.GetProperty("TX_CONTEXT_ADDIN"));
                return;
            }

            if (contSearch.txbMobilePhone.Text.Trim().Length == 0)
            {
                System.Windows.Forms.MessageBox.Show(GlobalSetting.GetProperty("ER_MANDATORY_MOBILE_PHONE"), GlobalSetting.GetProperty("TX_CONTEXT_ADDIN"));
                return;
            }

            if (contSearch.txbEmail.Text.Trim().Length > 0 && contSearch.txbMobilePhone.Text.Trim().Length > 0)
            {
                // Set before the search so that FindContextUser uses email-and-phone mode.
                bSearchByUser = false;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                ParticipantModel part = await FindContextUser();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                if (part != null)
                {
                    SetContactFieldsFromFoundParticpiciant(part);
                    ShowNewOutlookContactForm();
                }
            }
        }

        private void txbMobilePhone_Leave(object sender, EventArgs e)
        {
        }

        private void Contact_Load(object sender, EventArgs e)
        {
            // The dialog always opens on the search panel. Shown here rather than in the
            // constructor: Mono disables every form visible when a modal dialog opens, the
            // embedded panels included.
            contSearch.Show();
        }

        private void bttNewContextUser_Click(object sender, EventArgs e)
        {
            ShowNewUserForm();
        }

        private void bttBack_Click(object sender, EventArgs e)
        {
            ShowSearchForm();
        }

        private void bttSearch_Click(object sender, EventArgs e)
        {
            ShowSearchForm();
        }

        /// <summary>
        /// Each Show method shows one embedded form, hides the other two, and marks its tab button.
        /// Marking means turning off the visual-style background and setting LightSteelBlue; the
        /// other tabs go back to the visual style.
        /// </summary>
        private void ShowSearchForm()
        {
            contSearch.Show();
            contactNewContextUser.Hide();
            contOutlookContact.Hide();

            bttSearch.UseVisualStyleBackColor = false;
            bttCreate.UseVisualStyleBackColor = true;
            bttSave.UseVisualStyleBackColor = true;

            bttSearch.BackColor = System.Drawing.Color.LightSteelBlue;
            // Back is hidden only on the search view; the other two views show it.
            bttBack.Visible = false;
        }

        private void ShowNewUserForm()
        {
            contOutlookContact.Hide();
            contSearch.Hide();

            contactNewContextUser.Show();

            bttSearch.UseVisualStyleBackColor = true;
            bttCreate.UseVisualStyleBackColor = false;
            bttSave.UseVisualStyleBackColor = true;

            // Each time the create-user view opens, it copies the current email and phone from the
            // search form.
            contactNewContextUser.txbEmail.Text = contSearch.txbEmail.Text;
            contactNewContextUser.txbMobilePhone.Text = contSearch.txbMobilePhone.Text;

            bttCreate.BackColor = System.Drawing.Color.LightSteelBlue;
            bttBack.Visible = true;
        }

        private void bttCreate_Click(object sender, EventArgs e)
        {
            ShowNewUserForm();
        }

        private void bttSave_Click(object sender, EventArgs e)
        {
            // The details view opens from the save tab only after a user ID has been linked.
            if (contOutlookContact.txbContactUserID.Text.Length > 0)
            {
                ShowNewOutlookContactForm();
            }
        }

        private void ShowNewOutlookContactForm()
        {
            contSearch.Hide();
            contactNewContextUser.Hide();

            contOutlookContact.Show();
            bttBack.Visible = true;

            bttSearch.UseVisualStyleBackColor = true;
            bttCreate.UseVisualStyleBackColor = true;
            bttSave.UseVisualStyleBackColor = false;

            bttSave.BackColor = System.Drawing.Color.LightSteelBlue;
        }
    }
}
