/*
 * Service availability states, numbered 0 to 2 in declaration order.
 */
namespace ContextSDK.Model
{
    public enum ApiStatusType
    {
        ONLINE,
        OFFLINE,
        MAINTENANCE
    }
}
