/*
 * Global state for the Outlook add-in: sync timestamps, the incoming and sent folders resolved
 * from saved settings, context flags, user paths, MAPI property names and one shared SyncData
 * instance. setPath turns the configured folder paths into Folder objects through GetFolder, which
 * walks the session's folder tree one path segment at a time. GetProperty returns localized text
 * from the German or English resources based on the current culture. If no text is found, it
 * returns the lookup key itself.
 */
using Microsoft.Office.Interop.Outlook;
using System;
using System.Resources;


namespace WelleVo
{
    public static class GlobalSetting
    {

        /// <summary>
        /// Never assigned here, so both stay at DateTime.MinValue until other code sets them.
        /// </summary>
        public static DateTime LastSync;
        public static DateTime NextSync;
        /// <summary>
        /// Null until setPath finds the configured folder, and set back to null if that lookup
        /// fails.
        /// </summary>
        public static Folder folderIN = null;
        public static Folder folderSENT = null;


        public static void setPath()
        {
            // A null setting leaves the matching field at its previous value. A path that cannot
            // be resolved overwrites the field with null.
            if (Properties.Settings.Default.InFolder != null)
            {
                folderIN = GetFolder(Properties.Settings.Default.InFolder);
            }
            if (Properties.Settings.Default.SentFolder != null)
            {
                folderSENT = GetFolder(Properties.Settings.Default.SentFolder);
            }
        }

        /// <summary>
        /// Returns folder by folderpath
        /// </summary>
        /// <param name="folderPath">in the Form of "\\Public Folders\Public Folders - x@y.at\Notes\TestNotes" or "Public Folders\Public Folders - x@y.at\Notes\TestNotes"</param>
        /// <returns></returns>
        public static Folder GetFolder(string folderPath)
        {
            Folder folder;
            string backSlash = @"\";
            try
            {

                // A leading double backslash is dropped, so both documented forms produce the same
                // segments.
                if (folderPath.StartsWith(@"\\"))
                {
                    folderPath = folderPath.Remove(0, 2);
                }
                // For example, "\\A\B\C" becomes "A\B\C" and then the segments ["A", "B", "C"].
                String[] folders = folderPath.Split(backSlash.ToCharArray());
                // The first segment names a top-level folder of the Outlook session, such as a
                // mailbox or Public Folders.
                folder = Globals.ThisAddIn.Application.Session.Folders[folders[0]] as Folder;
                if (folder != null)
                {
                    // Each later segment is looked up among the subfolders of the previous one, so
                    // for ["A","B","C"] the code reads A, then B inside A, then C inside B.
                    for (int i = 1; i <= folders.GetUpperBound(0); i++)
                    {

                        folder = folder.Folders[folders[i]] as Folder;
                        if (folder == null)
                        {
                            return null;
                        }
                    }
                }
                return folder;

            }
            catch
            {
                // Any exception ends in null, including a null folderPath, which fails at
                // StartsWith.
                return null;
            }

        }

        public static RibbonContext ribbonContext = null;
        public static bool IsContextMsg = false;
        public static string UserSettingPath = "";
        public static string assemblyLocation = "";

        public static string PropContextCommGUID = @"http://schemas.microsoft.com/mapi/string/{00020386-0000-0000-C000-000000000046}/X-ContextComID";
        public static string PropContextCommGUIDName = @"X-ContextComID";
        public static string PropContextMsgGUID = @"http://schemas.microsoft.com/mapi/string/{00020386-0000-0000-C000-000000000046}/X-ContextLastMsgID";
        public static string PropContextMsgGUIDName = @"X-ContextLastMsgID";

        public static string PropContextIsContextMsg = "http://schemas.microsoft.com/mapi/string/{00020386-0000-0000-C000-000000000046}/X-ContextIsContextMsg";

        public static string PR_SMTP_ADDRESS = @"http://schemas.microsoft.com/mapi/proptag/0x39FE001E";
        public static string PR_SORT_POSITION = @"http://schemas.microsoft.com/mapi/proptag/0x30210102";

        /// <summary>
        /// One instance shared by every caller that goes through GlobalSetting.
        /// </summary>
        public static SyncData SyncData = new SyncData();

        public static string GetProperty(string name)
        {
            // Both resource managers are rebuilt on every call, and nothing is cached between
            // lookups.
            ResourceManager resDE = new ResourceManager("WelleVo.Properties.Property_de", Globals.ThisAddIn.assemblyInfo);
            ResourceManager resEN = new ResourceManager("WelleVo.Properties.Property_en", Globals.ThisAddIn.assemblyInfo);

            string text = "";

            // The parent culture's language is used, so a culture such as de-AT resolves to "de".
            string lang = System.Globalization.CultureInfo.CurrentCulture.Parent.TwoLetterISOLanguageName;

            if (lang == "de")
            {
                text = resDE.GetString(name);
                // An empty German entry counts as missing and falls back to English.
                if (text == null || text == "")
                {
                    text = resEN.GetString(name);
                }
            }
            else
            {
                text = resEN.GetString(name);
            }

            if (text == null || text == "")
            {
                // If neither resource has text, the key is returned, so callers never get null or
                // an empty string.
                text = name;
            }
            return text;

        }
    }
}
