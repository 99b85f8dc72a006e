/*
 * Adds an adjoining region to Outlook contact forms that shows and clears two text user properties
 * of the contact, ContextUserID and ContextUserGUID. The nested factory builds the manifest. When
 * Outlook asks whether to display the region, the factory raises an initializing event whose
 * handler stores the contact in the static myItem field. The region reads that shared item when
 * shown, after the change dialog closes with OK, and after removal. Because the field is static,
 * every region instance works on the item from the most recent initializing event.
 */
namespace WelleVo
{
    using System;
    using Microsoft.Office.Tools.Outlook;
    using Outlook = Microsoft.Office.Interop.Outlook;
    using Microsoft.Office.Interop.Outlook;

    [System.ComponentModel.ToolboxItem(false)]
    internal partial class ContextContactForm : FormRegionBase
    {
        /// <summary>
        /// Runs each time the region is shown, so the boxes reflect the item's current properties.
        /// </summary>
        private void ContextContactForm_FormRegionShowing(object sender, System.EventArgs e)
        {
            loadProps();
        }

        private void loadProps()
        {
            Outlook.UserProperty idProperty = null;
            Outlook.UserProperty guidProperty = null;
            // Find searches custom fields because of the true flag; any exception is swallowed and
            // leaves the properties null, so the boxes keep their previous text.
            try
            {
                idProperty = myItem.UserProperties.Find("ContextUserID", true);
                guidProperty = myItem.UserProperties.Find("ContextUserGUID", true);
            }
            catch
            {
            }
            if (idProperty != null)
            {
                // When the text differs, assigning it raises txbContextUserID_TextChanged, which
                // writes the ID back to the item upper-cased, so "abc" becomes "ABC".
                txbContextUserID.Text = idProperty.Value;
                txbGUID.Text = guidProperty.Value;
            }
        }

        private void ContextContactForm_FormRegionClosed(object sender, System.EventArgs e)
        {
        }

        private void txbContextUserID_TextChanged(object sender, System.EventArgs e)
        {
            // The box is read-only, so users cannot type here and this runs when code sets the
            // text, as loadProps does; the item is not saved by this handler.
            myItem.ItemProperties.Add("ContextUserID", Outlook.OlUserPropertyType.olText, false, null).Value = txbContextUserID.Text.ToUpper();
        }

        private void bttChangeUser_Click(object sender, System.EventArgs e)
        {
            // The dialog receives the current contact, and on OK the properties are re-read in
            // case it changed them.
            Contact contactDialog = new Contact(null, myItem);
            if (contactDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                loadProps();
            }
        }

        private void bttRemoveUser_Click(object sender, System.EventArgs e)
        {
            Outlook.UserProperty idProperty = null;
            try
            {
                idProperty = myItem.UserProperties.Find("ContextUserID", true);
                Outlook.UserProperty guidProperty = myItem.UserProperties.Find("ContextUserGUID", true);
                // Both properties are blanked rather than deleted, then the item is saved so the
                // change persists; any failure, such as a property that is not found, is
                // swallowed.
                idProperty.Value = "";
                guidProperty.Value = "";
                myItem.Save();
                // Reloading puts the empty ID into the box, and TextChanged then writes an empty
                // ID back to the item.
                loadProps();
            }
            catch
            {
            }
        }

        public ContextContactForm(Outlook.FormRegion formRegion)
            : base(Globals.Factory, formRegion)
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Called from the factory constructor; the region name comes from the form's resources,
        /// and Adjoining attaches the region to the standard contact page.
        /// </summary>
        private static void InitializeManifest(FormRegionManifest manifest, Microsoft.Office.Tools.Outlook.Factory factory)
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContextContactForm));
            manifest.FormRegionName = resources.GetString("ContextContactForm.Manifest.FormRegionName");
            manifest.FormRegionType = Microsoft.Office.Tools.Outlook.FormRegionType.Adjoining;
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContextContactForm));
            this.txbContextUserID = new System.Windows.Forms.TextBox();
            this.lblContextUserId = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.bttChangeUser = new System.Windows.Forms.Button();
            this.bttRemoveUser = new System.Windows.Forms.Button();
            this.txbGUID = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // txbContextUserID
            // 
            resources.ApplyResources(this.txbContextUserID, "txbContextUserID");
            this.txbContextUserID.Name = "txbContextUserID";
            this.txbContextUserID.ReadOnly = true;
            this.txbContextUserID.TextChanged += new System.EventHandler(this.txbContextUserID_TextChanged);
            // 
            // lblContextUserId
            // 
            resources.ApplyResources(this.lblContextUserId, "lblContextUserId");
            this.lblContextUserId.Name = "lblContextUserId";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = global::WelleVo.Properties.Resources.Logo3;
            this.pictureBox1.InitialImage = global::WelleVo.Properties.Resources.Logo3;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // bttChangeUser
            // 
            resources.ApplyResources(this.bttChangeUser, "bttChangeUser");
            this.bttChangeUser.Name = "bttChangeUser";
            this.bttChangeUser.UseVisualStyleBackColor = true;
            this.bttChangeUser.Click += new System.EventHandler(this.bttChangeUser_Click);
            // 
            // bttRemoveUser
            // 
            resources.ApplyResources(this.bttRemoveUser, "bttRemoveUser");
            this.bttRemoveUser.Name = "bttRemoveUser";
            this.bttRemoveUser.UseVisualStyleBackColor = true;
            this.bttRemoveUser.Click += new System.EventHandler(this.bttRemoveUser_Click);
            // 
            // txbGUID
            // 
            resources.ApplyResources(this.txbGUID, "txbGUID");
            this.txbGUID.Name = "txbGUID";
            this.txbGUID.ReadOnly = true;
            // 
            // ContextContactForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.bttRemoveUser);
            this.Controls.Add(this.bttChangeUser);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.txbGUID);
            this.Controls.Add(this.lblContextUserId);
            this.Controls.Add(this.txbContextUserID);
            this.Name = "ContextContactForm";
            this.FormRegionShowing += new System.EventHandler(this.ContextContactForm_FormRegionShowing);
            this.FormRegionClosed += new System.EventHandler(this.ContextContactForm_FormRegionClosed);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        [Microsoft.Office.Tools.Outlook.FormRegionMessageClass("IPM.Contact")]
        [Microsoft.Office.Tools.Outlook.FormRegionName("WelleVo.ContextContactForm")]
        public partial class ContextContactFormFactory : IFormRegionFactory
        {
            private void ContextContactFormFactory_FormRegionInitializing(object sender, FormRegionInitializingEventArgs e)
            {
                // The cast expects a contact, matching the IPM.Contact message class the factory
                // is registered for.
                ContextContactForm.myItem = (Outlook.ContactItem)e.OutlookItem;
            }

            public event FormRegionInitializingEventHandler FormRegionInitializing;

            [System.Diagnostics.DebuggerNonUserCode()]
            public ContextContactFormFactory()
            {
                this._Manifest = Globals.Factory.CreateFormRegionManifest();
                ContextContactForm.InitializeManifest(this._Manifest, Globals.Factory);
                // This subscription makes IsDisplayedForItem raise the event for each item, which
                // is how myItem gets set before a form is created.
                this.FormRegionInitializing += new FormRegionInitializingEventHandler(this.ContextContactFormFactory_FormRegionInitializing);
            }

            #region FormRegionManifest

            /// <summary>
            /// This is the manifest object used by the factory to create new 
            /// form region objects.
            /// </summary>
            public FormRegionManifest Manifest
            {
                [System.Diagnostics.DebuggerNonUserCode()]
                get { return this._Manifest; }
            }

            #endregion

            #region FormRegionFactory Members

            [System.Diagnostics.DebuggerNonUserCode()]
            IFormRegion IFormRegionFactory.CreateFormRegion(Outlook.FormRegion formRegion)
            {
                ContextContactForm form = new ContextContactForm(formRegion);
                // Links the new form back to this factory and its manifest.
                form.Factory = this;
                return form;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            byte[] IFormRegionFactory.GetFormRegionStorage(object outlookItem, Outlook.OlFormRegionMode formRegionMode, Outlook.OlFormRegionSize formRegionSize)
            {
                // No storage bytes are supplied, because Kind reports a Windows Forms region built
                // through CreateFormRegion.
                throw new System.NotSupportedException();
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            bool IFormRegionFactory.IsDisplayedForItem(object outlookItem, Outlook.OlFormRegionMode formRegionMode, Outlook.OlFormRegionSize formRegionSize)
            {
                // Without subscribers the region is always shown; the handler registered in the
                // constructor never sets Cancel, so it does not hide the region.
                if (this.FormRegionInitializing != null)
                {
                    FormRegionInitializingEventArgs cancelArgs = Globals.Factory.CreateFormRegionInitializingEventArgs(outlookItem, formRegionMode, formRegionSize, false);
                    this.FormRegionInitializing(this, cancelArgs);
                    return !cancelArgs.Cancel;
                }
                else
                {
                    return true;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            FormRegionKindConstants IFormRegionFactory.Kind
            {
                get { return FormRegionKindConstants.WindowsForms; }
            }

            #endregion
        }
    }
}
