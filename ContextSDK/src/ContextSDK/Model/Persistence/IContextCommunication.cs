namespace ContextSDK.Model.Persistence
{
    /// <summary>
    /// Marks the host's own communication entity so it can be handed to <see cref="IActivityPersistence{TUser,TCommunication,TMessage}"/>.
    /// </summary>
    public interface IContextCommunication
    {
    }
}
