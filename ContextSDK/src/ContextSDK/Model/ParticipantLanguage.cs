/*
 * Participant language choice; DE is 0, the default value.
 */
namespace ContextSDK.Model
{
    public enum ParticipantLanguage
    {
        DE,
        EN,
    }
}
