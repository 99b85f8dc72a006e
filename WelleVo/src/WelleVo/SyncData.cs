using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace WelleVo
{
    /// <summary>
    /// One synced communication: the last message that was turned into an Inbox mail.
    /// </summary>
    public class SyncDataEntry
    {
        public Guid CommunicationGUID { get; set; }
        public Guid MessageGUID { get; set; }
        public DateTime Date { get; set; }
    }

    /// <summary>
    /// The sync cache. It lives in SyncData.csv under UserSettingPath, one entry per line as
    /// "CommunicationGUID;MessageGUID;Date", so a restarted add-in does not create the same mail again.
    /// </summary>
    public class SyncData
    {
        public List<SyncDataEntry> entries = new List<SyncDataEntry>();

        // Several communications are received at once and each saves the file.
        private readonly object fileLock = new object();

        private static string FilePath
        {
            get { return GlobalSetting.UserSettingPath + "\\SyncData.csv"; }
        }

        public void SaveToCSVFile()
        {
            lock (fileLock)
            {
                File.WriteAllLines(FilePath, entries.ToArray().Select(e =>
                    e.CommunicationGUID + ";" + e.MessageGUID + ";" + e.Date.ToString("o", CultureInfo.InvariantCulture)));
            }
        }

        /// <summary>
        /// Replaces the entries with the file's. A missing file leaves the cache empty; a line that
        /// does not parse is skipped.
        /// </summary>
        public void LoadFromCSVFile()
        {
            lock (fileLock)
            {
                entries.Clear();
                if (!File.Exists(FilePath))
                {
                    return;
                }
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    string[] fields = line.Split(';');
                    Guid comGuid, msgGuid;
                    DateTime date;
                    if (fields.Length == 3 && Guid.TryParse(fields[0], out comGuid) && Guid.TryParse(fields[1], out msgGuid)
                        && DateTime.TryParse(fields[2], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out date))
                    {
                        entries.Add(new SyncDataEntry { CommunicationGUID = comGuid, MessageGUID = msgGuid, Date = date });
                    }
                }
            }
        }
    }
}
