namespace ContextSDK.Model.Persistence
{
    /// <summary>
    /// Marks the host's own message entity so it can be handed to <see cref="IActivityPersistence{TUser,TCommunication,TMessage}"/>.
    /// </summary>
    public interface IContextMessage
    {
    }
}
