/*
 * Participant roles; None is last, so the default value is Customer.
 */
namespace ContextSDK.Model
{
    public enum ParticipantRole
    {
        Customer,

        Member,

        Guest,

        None,
    }
}
