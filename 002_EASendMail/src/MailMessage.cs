/*
 * Delivery-notification choices and message styles for outgoing mail.
 */
using EASendMail;

namespace EASendMail{
    public enum DeliveryNotificationOptions
    {
        None = 0,
        /// <summary>
        /// Non-zero values are separate bits and can be combined.
        /// </summary>
        OnSuccess = 0x2,
        OnFailure = 0x4,
        Delay = 0x8,
        Never = 0x10
    }

    public enum MailStyle{
        EASendMailStyle = 0,
        OutlookExpressStyle = 1,
        OutlookStyle = 2
    }
}
