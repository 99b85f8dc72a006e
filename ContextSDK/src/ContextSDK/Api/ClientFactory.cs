namespace ContextSDK.Api
{
    /// <summary>
    /// Builds the HTTP client for the service: with the API key only (for the token call) or, after
    /// a login, with the access token too.
    /// </summary>
    internal static class ClientFactory
    {
        public static Context.Api.Client GetClient(string apiUri, string apiKey, string accessToken = null)
        {
            return new Context.Api.Client(apiUri, apiKey, accessToken);
        }
    }
}
