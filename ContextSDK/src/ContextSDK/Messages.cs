/*
 * Holds the SDK's German error messages as shared static strings, so each failure is reported with
 * the same wording.
 */
namespace ContextSDK
{
    public static class Messages
    {
        /// <summary>
        /// These fields are static but not readonly, so any code can replace a message for every
        /// later reader. The interpolated size limit is formatted once, when the class initializes,
        /// with the culture current at that moment: with #,##0, 80000 becomes 80,000 under en-US
        /// and 80.000 under de-DE.
        /// </summary>
        public static string
            UnknownError = "Ein unbekannter Fehler ist aufgetreten",
            LoginModelIsNull = "Dem Anmeldevorgang wurde keine Daten übergeben",
            LoginFailed = "Benutzeranmeldung ungültig! Token konnte nicht generiert werden!",
            FetchingActivitiesFailed = "Beim holen der Aktivitäten von der API ist ein Fehler aufgetreten",
            CommunicationCreateFetchCryptoKeysFailed = "Beim Erstellen der Kommunikation ist ein Fehler aufgetreten: Crypto-Schlüssel konnten nicht geholt werden",
            DownloadFileChecksumMismatch = "Beim Download der Datei ist ein Fehler aufgetreten: Die Checksums stimmen nicht überein",
            CryptoMethodOnlyForSmallStrings = $"Diese crypto-Methode ist nur für kleine Zeichenketten gedacht (<= {80000:#,##0} Zeichen)",
            FilenameMustNotBeEmpty = "Der Dateiname darf nicht leer sein",
            DownloadPathError = "Der Download-Pfad darf nicht null sein",
            DownloadChunkNumberError = "Beim Download der Datei ist ein Fehler aufgetreten: Die Chunk-Nummern stimmen nicht überein";
    }
}
