/*
 * Country codes for participants, plus NONE, numbered 0 to 10.
 */
namespace ContextSDK.Model
{
    public enum ParticipantCountry
    {
        AT,
        DE,
        CZ,
        SK,
        HU,
        SI,
        HR,
        IT,
        LI,
        CH,
        NONE
    }
}
