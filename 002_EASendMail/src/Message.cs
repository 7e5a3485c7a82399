/*
 * Option sets for quoted-printable encoding, importing HTML and text bodies, and header encoding.
 */
using EASendMail;

namespace EASendMail {
    public enum QuotedPrintableEncodingType {
        EncodingText = 0,
        EncodingBinary = 1,
        EncodingHeader = 2,
    }

    public enum ImportHtmlBodyOptions {
        /// <summary>
        /// Values are separate bits, so several import options can be combined; NoOptions is zero.
        /// </summary>
        NoOptions = 0,
        ImportLocalPictures = 1,
        ImportHttpPictures = 2,
        ImportCss = 4,
        ErrorThrowException = 8,
    }

    public enum ImportTextBodyOptions {
        NoOptions = 0,
        ConvertHtmlToText = 1
    }

    public enum HeaderEncodingType {
        EncodingAuto = 0,
        EncodingQuotedPrintable = 1,
        EncodingBase64 = 2,
        EncodingNone = 3
    }
}
