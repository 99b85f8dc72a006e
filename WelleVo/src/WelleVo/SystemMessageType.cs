namespace WelleVo
{
    /// <summary>
    /// Kind of notice the activity store writes into a communication; its name is the notice's text.
    /// </summary>
    public enum SystemMessageType
    {
        ParticipantJoined
    }
}
