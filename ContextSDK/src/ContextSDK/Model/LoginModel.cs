namespace ContextSDK.Model
{
    /// <summary>
    /// The credentials of the last login, kept for the relogin on token expiry.
    /// </summary>
    internal class LoginModel
    {
        public LoginModel(string userName, string password)
        {
            UserName = userName;
            Password = password;
        }

        public string UserName { get; }
        public string Password { get; }
    }
}
