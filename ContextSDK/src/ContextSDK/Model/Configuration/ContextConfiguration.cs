namespace ContextSDK.Model.Configuration
{
    /// <summary>
    /// Adds client-side behaviour on top of the plain API settings; AutoRefresh is on unless set to
    /// false.
    /// </summary>
    public class ContextConfiguration:ContextApiConfiguration
    {
        /// <summary> Automatically does a refresh request if the current
        /// token in the API expires soon. (default: true)
        /// </summary>
        public bool AutoRefresh { get; set; } = true;
    }

    /// <summary>
    /// ApiUri, ApiKey and DownloadPath have no defaults and stay null until set; chunk size
    /// defaults to 1048577 bytes, one byte over 1 MiB.
    /// </summary>
    public class ContextApiConfiguration
    {
        /// <summary>
        /// the API-Uri to be used.
        /// </summary>
        public string ApiUri { get; set; }

        /// <summary>
        /// the API-Key to be used.
        /// </summary>
        public string ApiKey { get; set; }

        /// <summary>
        /// the Path where the Files are downloaded to.
        /// </summary>
        public string DownloadPath { get; set; }

        /// <summary>
        /// maximum size in bytes a file chunk can be (default: 1048577).
        /// </summary>
        public int MaxFileUploadChunkSizeInBytes { get; set; } = 1048577;

        /// <summary>
        /// maximum execution time per chunk in s (default: 10).
        /// </summary>
        public int MaxExecutionTimePerChunkInSeconds { get; set; } = 10;
    }
}
