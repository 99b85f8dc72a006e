namespace ContextSDK.Model.Persistence
{
    /// <summary>
    /// Marks the host's own user entity so it can be handed to <see cref="IActivityPersistence{TUser,TCommunication,TMessage}"/>.
    /// </summary>
    public interface IContextUser
    {
    }
}
