using EASendMail;

namespace EASendMail
{
    public enum EncryptionAlgorithmType
    {
        /// <summary>
        /// Later members take implicit values 1 to 3, so inserting or reordering renumbers them.
        /// </summary>
        ENCRYPTION_ALGORITHM_RC2 = 0,
        ENCRYPTION_ALGORITHM_RC4,
        ENCRYPTION_ALGORITHM_DES,
        ENCRYPTION_ALGORITHM_3DES
    }

    public enum MailPriority {
        Normal = 0,
        High = 1,
        Low = 2
    }
}
