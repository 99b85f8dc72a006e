using System;

namespace ContextSDK.Model
{
    /// <summary>
    /// Values are fixed; the service selects the template by this number.
    /// </summary>
    [Serializable]
    public enum EmailNotificationTemplateType
    {
        /// <summary>
        /// Template names stand as they are; their content is defined by the service.
        /// </summary>
        TPL001 = 0,
        TPL002 = 1,
    }

    /// <summary>
    /// The type how the notification (email/sms) link is built
    ///
    /// <br />
    /// 0: mail contains link to register (new Participant / missing OTP)
    /// <br />
    /// 1: mail or sms contains token link
    /// <br />
    /// 2: mail contains link to communication
    /// <br />
    /// 3: mail contains ETHB Link
    /// </summary>
    /// <example>0</example>
    [Serializable]
    public enum NotificationLinkType
    {
        /// <summary>
        /// mail contains link to register (new Participant / missing OTP)
        /// </summary>
        RegisterLink = 0,

        /// <summary>
        /// mail or sms contains token link
        /// </summary>
        TokenLink = 1,

        /// <summary>
        /// mail contains link to communication
        /// </summary>
        CommunicationLink = 2,

        /// <summary>
        /// mail contains ETHB Link
        /// </summary>
        EthbLink = 3,

        /// <summary>
        /// Selects no link at all; it is the only value absent from the list above.
        /// </summary>
        None = 4,
    }
}
