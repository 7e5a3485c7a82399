/*
 * Declares the Win32 CryptoAPI functions and data the library needs for certificates and S/MIME:
 * structs laid out for native marshaling, P/Invoke entry points in crypt32.dll and advapi32.dll,
 * and numeric flag values for encoding types, key specs and keysets. The expected order is to open
 * or import a certificate store, find or create certificate contexts in it, and acquire a
 * private-key provider. The caller then signs or encrypts through the message or hash functions,
 * and releases each handle with its matching free, destroy or close function. Native failures come
 * back as false or IntPtr.Zero, and the Win32 code is read through GetLastError. The managed
 * EncryptMessage and SignMessage always throw NotSupportedException.
 */
using System;
using System.Runtime.InteropServices;


namespace EASendMail
{
    /// <summary>
    /// Internal use class only!
    /// </summary>
    internal class CryptoNative
    {

        /// <summary>
        /// Pairs a byte count with a pointer to native memory that the struct does not own. Whoever
        /// allocated those bytes, for example with Marshal.AllocHGlobal, frees them after the
        /// native call returns.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct NativeBlob
        {
            public int Length;
            public IntPtr Data;
        }

        /// <summary>
        /// Describes where a certificate's private key is kept. The name fields are raw pointers,
        /// so the caller marshals those strings and keeps them alive while the struct is in use.
        /// </summary>
        public struct NativeProviderInfo
        {
            public IntPtr ProviderName;
            public IntPtr ContainerName;
            public uint ProviderType;
            public uint ProviderFlags;
            public uint KeySpec;
            public IntPtr ProviderHandle;
            public uint Reserved;
        }

        /// <summary>
        /// Has the same shape as NativeBlob but with an unsigned length. It is passed by reference
        /// to PFXImportCertStore and points at the raw PFX bytes.
        /// </summary>
        public struct NativePfxBlob
        {
            public uint PfxLength;
            public IntPtr PfxData;
        }

        /// <summary>
        /// Can be read with Marshal.PtrToStructure from a pointer returned by the create or find
        /// functions. EncodedCert and EncodedCertLength give the encoded certificate bytes, and
        /// CertInfo points at a NativeCertInfo. All of this memory belongs to the context and is
        /// invalid after CertFreeCertificateContext.
        /// </summary>
        public struct NativeCertContext
        {
            public uint EncodingType;
            public IntPtr EncodedCert;
            public uint EncodedCertLength;
            public IntPtr CertInfo;
            public IntPtr StoreHandle;
        }

        /// <summary>
        /// Argument block for CryptSignMessage, with Size set to Marshal.SizeOf of this struct.
        /// Field order is the marshaled layout, so moving one field shifts the offset of every
        /// field after it.
        /// </summary>
        public struct NativeSignMessagePara
        {
            public uint Size;
            public uint Version;
            public IntPtr SignerCertHandle;
            /// <summary>
            /// Embedded by value, so the OID string pointer and the parameter blob sit inline in
            /// this struct.
            /// </summary>
            public NativeAlgorithmId HashAlgorithm;
            public IntPtr SignerChainHandle;
            public uint SignerFlags;
            public IntPtr SignerKeySpec;
            public uint HashFlags;
            public IntPtr HashDataHandle;
            public uint DetachedFlags;
            public IntPtr CertChainHandle;
            /// <summary>
            /// Must equal the number of handles behind CertArrayHandle.
            /// </summary>
            public uint CertCount;
            public IntPtr CertArrayHandle;
            public uint IncludeFlags;
            public uint AuthFlags;
            public NativeAlgorithmId SignerAlgorithm;
            public IntPtr SignerReserved;
        }

        /// <summary>
        /// Splits a 64-bit count of 100-nanosecond intervals into two halves. The full value is
        /// ((ulong)HighDateTime &lt;&lt; 32) | LowDateTime, so High 1 and Low 0 give 4294967296;
        /// DateTime.FromFileTimeUtc turns that value into a date.
        /// </summary>
        public struct NativeFileTime
        {
            public uint LowDateTime;
            public uint HighDateTime;
        }

        /// <summary>
        /// A length-and-pointer pair like NativeBlob with an extra trailing uint. NativeCertInfo
        /// uses it for the public key and the two unique IDs.
        /// </summary>
        public struct NativeBitString
        {
            public int BitCount;
            public IntPtr BitData;
            public uint BitFlags;
        }

        /// <summary>
        /// Argument block for CryptEncryptMessage, set up like NativeSignMessagePara with Size
        /// first. EncryptionAlgorithm names the cipher for the content by OID.
        /// </summary>
        public struct NativeEncryptMessagePara
        {
            public uint Size;
            public uint Version;
            public IntPtr RecipientArrayHandle;
            public NativeAlgorithmId EncryptionAlgorithm;
            public IntPtr ContentHandle;
            public uint EncryptFlags;
            public uint EncryptReserved;
        }

        /// <summary>
        /// Parsed body of a certificate, reached through NativeCertContext.CertInfo. Every pointer
        /// inside refers to memory owned by that context, so copy out any data you need before
        /// freeing the context.
        /// </summary>
        public struct NativeCertInfo
        {
            public uint Version;
            /// <summary>
            /// Issuer and Subject hold encoded name bytes, not display text.
            /// </summary>
            public NativeBlob Issuer;
            public NativeAlgorithmId SignatureAlgorithm;
            public NativeBlob SerialNumber;
            /// <summary>
            /// The validity window in file times; combine each value as shown on NativeFileTime
            /// before comparing.
            /// </summary>
            public NativeFileTime NotBefore;
            public NativeFileTime NotAfter;
            public NativeBlob Subject;
            public NativeSubjectInfo PublicKeyInfo;
            public NativeBitString IssuerUniqueId;
            public NativeBitString SubjectUniqueId;
            /// <summary>
            /// Number of entries at ExtensionArrayHandle; zero means there are no extensions to
            /// read.
            /// </summary>
            public uint ExtensionCount;
            public IntPtr ExtensionArrayHandle;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct NativeKeyContext
        {
            public IntPtr KeyProviderHandle;
            public uint KeyFlags;
            public IntPtr KeyParamHandle;
        }

        /// <summary>
        /// Names an algorithm by a dotted OID string such as Md5Oid below. An empty
        /// AlgorithmParameters blob (Length 0, Data IntPtr.Zero) means the algorithm has no
        /// parameters.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct NativeAlgorithmId
        {
            public String AlgorithmOid;
            public NativeBlob AlgorithmParameters;
        }

        public struct NativeSubjectInfo
        {
            public NativeAlgorithmId Algorithm;
            public NativeBitString PublicKey;
        }

        /// <summary>
        /// Imports a PFX blob into an in-memory store and returns its handle, or IntPtr.Zero on
        /// failure with the reason in GetLastError. The password is a pointer to a null-terminated
        /// Unicode string, for example from Marshal.StringToHGlobalUni. Close the returned store
        /// with CertCloseStore.
        /// </summary>
        [DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern IntPtr PFXImportCertStore(
                                                       ref NativePfxBlob pPFX,
                                                       IntPtr password,
                                                       uint dwFlags
                                                      );

        [DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool CertCloseStore(
                                                 IntPtr hCertStore,
                                                 uint dwFlags
                                                );

        /// <summary>
        /// Builds a standalone certificate context from encoded bytes already in native memory.
        /// Release the result with CertFreeCertificateContext.
        /// </summary>
        [DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern IntPtr CertCreateCertificateContext(
                                                                 uint dwCertEncodingType,
                                                                 IntPtr pbCertEncode,
                                                                 uint cbCertEncoded
                                                                );

        /// <summary>
        /// Enumerates matches: start with pPrevCertContext set to IntPtr.Zero and pass each result
        /// back in to get the next. The call frees the context passed in, so duplicate a context
        /// first if you need to keep it. Returns IntPtr.Zero when no more certificates match.
        /// </summary>
        [DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern IntPtr CertFindCertificateInStore(
                                                               IntPtr hCertStore,
                                                               uint dwCertEncodingType,
                                                               uint dwFindFlags,
                                                               uint dwFindType,
                                                               IntPtr pvFindPara,
                                                               IntPtr pPrevCertContext
                                                              );

        [DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern IntPtr CertFindChainInStore(
                                                         IntPtr hCertStore,
                                                         uint dwCertEncodingType,
                                                         uint dwFindFlags,
                                                         uint dwFindType,
                                                         IntPtr pvFindPara,
                                                         IntPtr pPrevChainContext
                                                        );

        /// <summary>
        /// Drops one reference on a context; call it once for each context returned by create,
        /// find, duplicate or issuer lookup.
        /// </summary>
        [DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool CertFreeCertificateContext(
                                                             IntPtr pCertContext
                                                            );

        /// <summary>
        /// Adds a reference and returns the same context, so two owners can each free it
        /// independently.
        /// </summary>
        [DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern IntPtr CertDuplicateCertificateContext(
                                                                    IntPtr pCertContext
                                                                   );
        [DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern IntPtr CertOpenStore(
                                                    IntPtr lpszStoreProvider,
                                                    uint dwMsgAndCertEncodingType,
                                                    IntPtr hCryptProv,
                                                    uint dwFlags,
                                                    IntPtr pvPara
                                                    );

        /// <summary>
        /// Uses the two-call size pattern: call with pvData set to IntPtr.Zero to get the size in
        /// pcbData, allocate that many bytes, then call again. Returns false when the property is
        /// not set.
        /// </summary>
        [DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool CertGetCertificateContextProperty(
                                                                    IntPtr pCertContext,
                                                                    uint dwPropId,
                                                                    IntPtr pvData,
                                                                    ref uint pcbData
                                                                   );

        /// <summary>
        /// Opens a named system store; szSubSystemProtocol points to a Unicode store name such as
        /// "MY" that the caller has marshaled.
        /// </summary>
        [DllImport("crypt32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr CertOpenSystemStoreW(
                                                         IntPtr hprov,
                                                         IntPtr szSubSystemProtocol);

        /// <summary>
        /// Moves one step up the chain by finding an issuer of pSubjectCert in hCertStore, with
        /// pPrevIssuerCert set to IntPtr.Zero for the first match. pdwFlags goes in as the checks
        /// to run and comes back holding the checks that failed.
        /// </summary>
        [DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern IntPtr CertGetIssuerCertificateFromStore(
                                                                        IntPtr hCertStore,
                                                                        IntPtr pSubjectCert,
                                                                        IntPtr pPrevIssuerCert,
                                                                        ref uint pdwFlags
                                                                     );

         /// <summary>
         /// Produces a PKCS #7 signed message, using the same two-call size pattern on pbSignedBlob
         /// and pcbSignedBlob. cToBeSigned must equal the length of both arrays. Setting
         /// fDetachedSignature to true leaves the content out of the blob.
         /// </summary>
         [DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Auto)]
         public static extern bool CryptSignMessage(
                                                    ref NativeSignMessagePara pSignPara,
                                                    [MarshalAs(UnmanagedType.Bool)] bool fDetachedSignature,
                                                    uint cToBeSigned,
                                                    IntPtr[] rgpbToBeSigned,
                                                    uint[] rgcbToBeSigned,
                                                    IntPtr pbSignedBlob,
                                                    ref uint pcbSignedBlob
                                                   );

         /// <summary>
         /// Encrypts one buffer for each of the cRecipientCert certificates in rgpRecipientCert;
         /// output sizing works as for CryptSignMessage.
         /// </summary>
         [DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Auto)]
         public static extern bool CryptEncryptMessage(
                                                       ref NativeEncryptMessagePara pEncryptPara,
                                                       uint cRecipientCert,
                                                       IntPtr[] rgpRecipientCert,
                                                       IntPtr pbToBeEncrypted,
                                                       uint cbToBeEncrypted,
                                                       IntPtr pbEncryptedBlob,
                                                       ref uint pcbEncryptedBlob
                                                      );

         /// <summary>
         /// Gets the provider handle and key spec for a certificate's private key; the key spec
         /// matches KeyExchangeKeySpec or SignatureKeySpec below.
         /// </summary>
         [DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Auto)]
         public static extern bool CryptAcquireCertificatePrivateKey(
                                                                     IntPtr pCert,
                                                                     uint dwFlags,
                                                                     IntPtr pvParameters,
                                                                     ref IntPtr phCryptProv,
                                                                     ref uint pdwKeySpec,
                                                                     IntPtr pfCallerFreeProv
                                                                    );

         /// <summary>
         /// Encodes a native structure into ASN.1 bytes, with the size query working as for the
         /// other output buffers.
         /// </summary>
         [DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Auto)]
         public static extern bool CryptEncodeObject(
                                                     uint dwCertEncodingType,
                                                     IntPtr pchStructType,
                                                     IntPtr pvStructInfo,
                                                     IntPtr pbEncoded,
                                                     ref uint pcbEncodes
                                                    );

         /// <summary>
         /// ANSI entry point that takes managed strings; passing null for the container or provider
         /// selects the defaults.
         /// </summary>
         [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
         public static extern bool CryptAcquireContextA(
                                                        ref IntPtr phProv,
                                                        string pszContainer,
                                                        string pszProvider,
                                                        uint dwProvType,
                                                        uint dwFlags
                                                       );


        /// <summary>
        /// Unicode entry point that takes raw pointers, so the caller marshals the strings;
        /// IntPtr.Zero selects the default container or provider.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool CryptAcquireContextW(
                                                       ref IntPtr phProv,
                                                       IntPtr pszContainer,
                                                       IntPtr pszProvider,
                                                       uint dwProvType,
                                                       uint dwFlags
                                                      );
         
        /// <summary>
        /// Releases a provider handle from either acquire call, after every hash made from that
        /// provider has been destroyed.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
         public static extern bool CryptReleaseContext(
                                                       IntPtr hProv,
                                                       uint dwFlags
                                                      );

         /// <summary>
         /// Creates a hash object on a provider. The order is acquire context, create hash, one or
         /// more CryptHashData calls, CryptSignHash, then CryptDestroyHash and CryptReleaseContext.
         /// </summary>
         [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
         public static extern bool CryptCreateHash(
                                                        IntPtr hProv,
                                                        uint Algid,
                                                        IntPtr hKey,
                                                        uint dwFlags,
                                                        ref IntPtr phHash
                                                    );

         /// <summary>
         /// Can be called repeatedly to feed data in pieces; the digest covers all pieces in the
         /// order they were passed.
         /// </summary>
         [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
         public static extern bool CryptHashData(
                                                    IntPtr hHash,
                                                    IntPtr pbData,
                                                    uint dwDataLen,
                                                    uint dwFlags
                                                );

         /// <summary>
         /// Signs the current digest with the key selected by dwKeySpec, using the two-call size
         /// pattern on pbSignature.
         /// </summary>
         [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
         public static extern bool CryptSignHash(
                                                IntPtr hHash,
                                                uint dwKeySpec,
                                                IntPtr szDescription,
                                                uint dwFlags,
                                                IntPtr pbSignature,
                                                ref uint pdwSigLen
                                            );

         [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
         public static extern bool CryptDestroyHash(IntPtr hHash);

         /// <summary>
         /// Always throws NotSupportedException without calling any native function.
         /// </summary>
         protected internal static byte[] EncryptMessage(IntPtr[] pCert, byte[] bytesContent, EncryptionAlgorithmType encType)
         {
             throw new NotSupportedException("Message encryption is not supported in .NET Compact Framework!");
         }
                                                              

        /// <summary>
        /// Always throws NotSupportedException; none of the arguments are examined.
        /// </summary>
        public static byte[] SignMessage(
                                           IntPtr pCertContext,
                                           Certificate[] extraCertificates,
                                           byte[] bytesContent,
                                           string szHashAlgorithmOID,
                                           bool includeOriginMessage,
                                           bool s_FUseSMIMEOIDForEnvelopedData
                                          )
        {
            throw new NotSupportedException("Message digital signature is not supported in .NET Compact Framework!");
        }

        /// <summary>
        /// Returns the code saved by the last P/Invoke declared with SetLastError = true. Read it
        /// right after the failing call, because any later such call overwrites it.
        /// </summary>
        public static int GetLastError()
        {
            return System.Runtime.InteropServices.Marshal.GetLastWin32Error();
        }

        /// <summary>
        /// X509AsnEncoding (1) and Pkcs7AsnEncoding (65536) use separate bits, so combining them
        /// with | gives 65537 for functions that take both a certificate and a message encoding.
        /// </summary>
        public static readonly uint X509AsnEncoding = 1u;
        public static readonly uint SignatureKeySpec = 2u;
        /// <summary>
        /// Keyset flags for the dwFlags of CryptAcquireContextA and CryptAcquireContextW; 32 and
        /// 4096 share no bits, so they cannot collide when OR-ed with other flags.
        /// </summary>
        public static readonly uint CRYPT_MACHINE_KEYSET = 32u;
        public static readonly uint CRYPT_USER_KEYSET = 4096u;
        /// <summary>
        /// KeyExchangeKeySpec (1) and SignatureKeySpec (2) are the dwKeySpec values for
        /// CryptSignHash and the values CryptAcquireCertificatePrivateKey returns.
        /// </summary>
        public static readonly uint KeyExchangeKeySpec = 1u;
        public static readonly uint ProviderFlagTwo = 2u;
        public static readonly uint DefaultEncodingFlag = 1u;
        public static readonly uint Pkcs7AsnEncoding = 65536u;

        /// <summary>
        /// Dotted OID string for NativeAlgorithmId.AlgorithmOid. Unlike the values above it is not
        /// readonly, so an assignment anywhere changes it for every caller.
        /// </summary>
        public static string Md5Oid = "1.2.840.113549.2.5";
    }
}
