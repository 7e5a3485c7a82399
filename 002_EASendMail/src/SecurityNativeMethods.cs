using System;
using System.Runtime.InteropServices;

namespace EASendMail
{

    // Wrapper class for the security support provider constants, structures and functions.
    internal class SecurityNativeMethods
    {
        //
        // Security Functions
        //

        public static readonly string ProviderName = "Microsoft Unified Security Protocol Provider";


        //
        // SSPI flags
        //

        public static readonly UInt32 PackageVersionFlags = 41984u;
        public static readonly UInt32 CredentialInbound = 1u;
        public static readonly UInt32 CredentialOutbound = 2u;
        public static readonly UInt32 CredentialBothDirections = 3u;
        public static readonly UInt32 ContextReplayDetect = 4u;

        /// <summary>
        /// Masks the top four bits of a status value; the result is nonzero only when one of those
        /// bits is set.
        /// </summary>
        public static readonly UInt32 SeverityErrorMask = 0xf0000000;
        public static readonly UInt32 ContextConfidentiality = 16u;
        public static readonly UInt32 ContextSequenceDetect = 8u;
        public static readonly UInt32 ContextFlagPrimary = 16u;
        public static readonly UInt32 ContextFlagSecondary = 32u;
        /// <summary>
        /// Bitwise OR of 16 and 32 gives 48.
        /// </summary>
        public static readonly UInt32 ContextFlagsCombined = ContextFlagPrimary | ContextFlagSecondary;
        public static readonly UInt32 ContextFlagReplay = 4u;


        public static readonly UInt32 ContextFlagPromptCredentials = 64u;
        public static readonly UInt32 ContextFlagSuppliedCredentials = 128u;
        /// <summary>
        /// Bitwise OR of 64 and 128 gives 192.
        /// </summary>
        public static readonly UInt32 ContextFlagCredentialsCombined = ContextFlagPromptCredentials | ContextFlagSuppliedCredentials;
        public static readonly UInt32 SignatureFlagA = 4u;
        public static readonly UInt32 SignatureFlagB = 8u;
        /// <summary>
        /// Bitwise OR of 4 and 8 gives 12.
        /// </summary>
        public static readonly UInt32 SignatureFlagsCombined = SignatureFlagA | SignatureFlagB;

        public static readonly UInt32 NoFlags = 0u;
        public static readonly UInt32 StatusContinueNeeded = 590610u;
        public static readonly UInt32 StatusCompleteNeeded = 590611u;
        public static readonly UInt32 StatusCompleteAndContinue = 590612u;
        public static readonly UInt32 StatusUnsupportedFunction = 2148074264u;
        public static readonly UInt32 StatusIncompleteCredentials = 590624u;

        public static readonly uint MessageFlagIntegrity = 0x00000004;

        public static readonly uint MessageFlagSequence = 0x00000002;

        public static readonly uint MessageFlagReplay = 0x00000008;

        public static readonly uint MessageFlagConfidentiality = 4u;

        public static readonly uint MessageFlagPadding = 16u;
        public static readonly uint MessageFlagExtended = 0x100;
        public static readonly uint MessageFlagBufferLimit = 0x4000;
        public static readonly uint MessageFlagStreamLimit = 0x8000;

        public static readonly uint MessageFlagConnection = 16;

        public static readonly uint ProtocolNone = 0;

        public static readonly uint ProtocolDefault = 0x00000000;

        public static readonly uint ProtocolTls1 = 1;

        public static readonly uint ProtocolSsl2 = 2;

        public static readonly uint ProtocolSsl3 = 5;

        public static readonly uint ProtocolTls11 = 6;

        public static readonly uint ProtocolTls12 = 7;

        public static readonly uint ProtocolFlagsLimit = 0x00000059;

        /// <summary>
        /// Sets how many times a token exchange may be retried.
        /// </summary>
        public static readonly int MaxTokenRetries = 2;

        //
        // Sspi.h Security Interface Structures
        //

        [StructLayout(LayoutKind.Sequential)]
        public struct SchannelCredential
        {
            /// <summary>
            /// Sequential layout means field order and sizes must match the native structure
            /// exactly; do not reorder, add or remove fields.
            /// </summary>
            public uint Version;
            public uint Flags;
            public IntPtr CertificatePointer;
            public IntPtr PrivateKeyPointer;
            public uint ProtocolOptions;
            public IntPtr AlgorithmPointer;
            public uint KeyStrength;
            public IntPtr CredentialPointer;
            public uint MinimumProtocol;
            public uint MaximumProtocol;
            public uint SessionLifetime;
            public uint CipherStrength;
            public uint ValidationFlags;
            public uint ReservedFlags;
        }


        // Buffer descriptor for security calls.

        [StructLayout(LayoutKind.Sequential)]
        public struct SecurityBufferDesc
        {
            /// <summary>
            /// This is passed by ref to the encrypt and decrypt calls, so its layout must stay in
            /// step with what those entry points read.
            /// </summary>
            public uint BufferSize;
            public uint BufferType;
            public IntPtr BufferPointer;
        }


        [StructLayout(LayoutKind.Sequential)]
        public struct CredentialHandleInfo
        {
            public uint Capabilities;
            public IntPtr Handle;
        }


        // Credential handle structure (equal to CredHandle from sspi.h or Secur32.h).

        [StructLayout(LayoutKind.Sequential)]
        public struct SecurityHandle
        {
            /// <summary>
            /// Two pointer-sized words, so the handle's size follows the platform's pointer width.
            /// It is passed by ref so the native side can fill it in.
            /// </summary>
            public IntPtr LowerHandle;
            public IntPtr UpperHandle;
        }


        [StructLayout(LayoutKind.Sequential)]
        public struct SecurityContextSizes
        {
            /// <summary>
            /// Filled from QueryContextAttributes through an IntPtr, so the caller must pin or
            /// allocate memory at least this size.
            /// </summary>
            public uint HeaderSize;
            public uint TrailerSize;
            public uint MaximumMessageSize;
            public uint BufferCount;
            public uint BlockSize;
        }


        [StructLayout(LayoutKind.Sequential)]
        public struct CredentialState
        {
            /// <summary>
            /// Bool fields marshal as four-byte values by default; the layout depends on that when
            /// this is passed to native code.
            /// </summary>
            public bool IsInitialized;
            public bool IsComplete;
            public bool IsDelegated;
            public SecurityHandle CredentialHandle;
            public SecurityHandle ContextHandle;
        }


        [StructLayout(LayoutKind.Sequential)]
        public struct SecurityStatusInfo
        {
            /// <summary>
            /// These fields are private and never set here, so the struct only reserves space of
            /// this shape.
            /// </summary>
            private uint Length;
            private Int32 Offset;
            private IntPtr BufferPointer;

        }


        // Security package information structure.
        // Query API to obtain the block size & other info.

        [StructLayout(LayoutKind.Sequential)]
        public struct SecurityPackageInfo
        {
            //unsigned long  fCapabilities;    
            public uint Capabilities;

            // unsigned short wVersion;        
            public ushort Version;

            // unsigned short wRPCID;  
            public ushort RpcId;

            //unsigned long  cbMaxToken;
            public uint MaxTokenSize;

            //char* Name;      
            public IntPtr Name;

            //char* Comment;
            public IntPtr Comment;
        }

        /// <summary>
        /// Pointer first, then length; native code reads this order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct ContextBuffer
        {
            public IntPtr BufferPointer;
            public uint BufferLength;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct SchannelSettings
        {
            public uint Version;

            public uint Flags;

            public uint CredentialFormat;

            public IntPtr CertificatePointer;
            public uint ProtocolMask;

            public IntPtr AlgorithmPointer;

            public IntPtr KeyPointer;

            public IntPtr StorePointer;

            public IntPtr ChainPointer;

            public IntPtr TargetPointer;

        }


        // Authentication Identity
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct AuthIdentity
        {
            public IntPtr User;
            public uint UserLength;
            public IntPtr UserPointer;
            public uint DomainLength;
            public IntPtr Password;
            public uint PasswordLength;
            public uint IdentityFlags;
        }


        [StructLayout(LayoutKind.Sequential)]
        public struct SecurityBuffer
        {
            public uint LowPart;
            public uint HighPart;
            public IntPtr ExpiryPointer;
        }


        /// <summary>
        /// The return value is a status code and not a Win32 error; SetLastError only lets
        /// Marshal.GetLastWin32Error read any thread error as well.
        /// </summary>
        [DllImport("Secur32.dll", EntryPoint = "EncryptMessage", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int EncryptMessageNative(
            ref SecurityHandle p0, // Handle of context to use.
            UInt32 p1, // Flags to use.
            ref SecurityBufferDesc p2, // SecBufferDesc object continaing encrypted output.
            UInt32 p3 // Message sequence number.
        );

        [DllImport("Secur32.dll", EntryPoint = "DecryptMessage", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int DecryptMessageNative(
            ref SecurityHandle p0,     // Handle of context to use.
            ref SecurityBufferDesc p1,     // SecBufferDesc object containing buffer(s) to be decrypted.
            UInt32 p2,     // Packet sequence number.
            ref UInt32 p3 // Quality of protection, equals zero if not applicable.
        );

        /// <summary>
        /// Same signature as the Secur32 import above but bound to another library; whichever the
        /// caller picks must be loadable on the device or the call throws at runtime.
        /// </summary>
        [DllImport("SecurityInterface.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int EncryptMessage(
            ref SecurityHandle p0,  // Handle of context to use.
            UInt32 p1,  // Flags to use.
            ref SecurityBufferDesc p2, // SecBufferDesc object continaing encrypted output.
            UInt32 p3  // Message sequence number.
        );

        [DllImport("SecurityInterface.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int DecryptMessage(
            ref SecurityHandle p0,    // Handle of context to use.
            ref SecurityBufferDesc p1,     // SecBufferDesc object containing buffer(s) to be decrypted.
            UInt32 p2,     // Packet sequence number.
            ref UInt32 p3 // Quality of protection, equals zero if not applicable.
        );

        /// <summary>
        /// Memory returned through the second argument belongs to the security library and should
        /// be released with FreeContextBuffer.
        /// </summary>
        [DllImport("Secur32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int QuerySecurityPackageInfoW(
            IntPtr p0,
            ref IntPtr p1
        );

        [DllImport("Secur32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int QuerySecurityPackageInfoA(
            IntPtr p0,				// Name of the security package.
            ref IntPtr p1		// A pointer to the pointer to the SecPkgInfo structure. 
        );

        /// <summary>
        /// Must be paired with each buffer the package-info query returns; freeing it twice or
        /// freeing managed memory is undefined.
        /// </summary>
        [DllImport("Secur32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int FreeContextBuffer(
            IntPtr p0		// Pointer to the Context Buffer that needs to be freed.
        );

        /// <summary>
        /// The handle in the eighth argument is only valid after a success status, and it must
        /// later be passed to FreeCredentialsHandle.
        /// </summary>
        [DllImport("Secur32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int AcquireCredentialsHandleW(
            IntPtr p0,             // Name of principal
            IntPtr p1,             // Name of package
            UInt32 p2,                     // Flags indicating use
            IntPtr p3,                     // Pointer to logon ID - optional
            IntPtr p4,             // Package specific data
            IntPtr p5,                     // Pointer to GetKey() func
            IntPtr p6,                     // Value to pass to GetKey()
            ref SecurityHandle p7,     // (out) Cred Handle
            IntPtr p8                      // (out) Lifetime (optional)
        );

        [DllImport("Secur32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int CompleteAuthToken(
            ref SecurityHandle p0,     // Handle of context
            IntPtr p1                 // Pointer to SecBufferDesc
        );

        /// <summary>
        /// Call once per context created by InitializeSecurityContext; the handle is unusable
        /// afterwards.
        /// </summary>
        [DllImport("Secur32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int DeleteSecurityContext(
            ref SecurityHandle p0		// Pointer to the handle of the security context to delete.
        );

        [DllImport("Secur32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int FreeCredentialsHandle(
            ref SecurityHandle p0		// Handle of the credentials to be freed.
        );

        [DllImport("Secur32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int QueryContextAttributes(
            ref SecurityHandle p0,				// Context handle
            uint p1,			// Attribute to query
            IntPtr p2				// Buffer for attributes
        );

        [DllImport("SecurityInterface.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int QuerySecurityPackageInfoFNW(
            IntPtr p0,
            ref IntPtr p1
        );

        [DllImport("SecurityInterface.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int CompleteAuthTokenFN(
            ref SecurityHandle p0,     // Handle
            IntPtr p1                 // Pointer to SecBufferDesc
        );

        /// <summary>
        /// The second argument is zero on the first call of the handshake; later calls pass the
        /// context from the previous round, and the loop repeats while a continue status comes
        /// back.
        /// </summary>
        [DllImport("Secur32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int InitializeSecurityContextW(
            ref SecurityHandle p0,			// Handle to credentials
            IntPtr p1,				// Handle of partial context (null on first call).
            IntPtr p2,				// Null-terminated source/target of the context.
            uint p3,				// Context requirements
            uint p4,				// Reserved, MBZ
            uint p5,				// Data representation of target
            IntPtr p6,				// Input data structure.
            uint p7,				// Reserved, MBZ
            ref SecurityHandle p8,				// Returned handle to partial context on first call,  Original handle
            // to the partial context on subsequent calls, and NULL on final call.
            IntPtr p9,				// Output buffers.
            ref uint p10,		// returned context attributes must be declared.
            IntPtr p11				// Life span(OPT), must be IntPtr type.
        );

        /// <summary>
        /// Mirrors InitializeSecurityContextW in another library, so both signatures must be
        /// changed together.
        /// </summary>
        [DllImport("SecurityInterface.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int InitializeSecurityContextFNW(
            ref SecurityHandle p0,			// Handle to credentials
            IntPtr p1,				// Handle of partial context (null on first call).
            IntPtr p2,				// Null-terminated source/target of the context.
            uint p3,				// Context requirements
            uint p4,				// Reserved, MBZ
            uint p5,				// Data representation of target
            IntPtr p6,				// Input data structure.
            uint p7,				// Reserved, MBZ
            ref SecurityHandle p8,				// Returned handle to partial context on first call,  Original handle
            // to the partial context on subsequent calls, and NULL on final call.
            IntPtr p9,				// Output buffers.
            ref uint p10,            // returned context attributes must be declared.
            IntPtr p11				// Life span(OPT), must be IntPtr type.
        );

        [DllImport("SecurityInterface.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int AcquireCredentialsHandleFNW(
            IntPtr p0,             // Name of principal
            IntPtr p1,             // Name of package
            uint p2,                     // Flags indicating use
            IntPtr p3,                     // Pointer to logon ID - optional
            IntPtr p4,             // Package specific data
            IntPtr p5,                     // Pointer to GetKey() func
            IntPtr p6,                     // Value to pass to GetKey()
            ref SecurityHandle p7,     // (out) Cred Handle
            IntPtr p8                      // (out) Lifetime (optional)
        );

    }
}
