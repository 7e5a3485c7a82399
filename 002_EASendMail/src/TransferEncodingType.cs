/*
 * Content-transfer encodings; SmtpMail's body uses EncodingQuotedPrintable.
 */
namespace EASendMail
{
    public enum TransferEncodingType {
        Encoding7bit = 0,
        Encoding8bit = 1,
        EncodingQuotedPrintable = 2,
        EncodingBase64 = 3,
        Encoding8bitNoWrap = 4
    }
}
