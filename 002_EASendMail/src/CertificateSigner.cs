/*
 * Signs data with the private key of a certificate context that the caller hands in. CreateHash
 * acquires the key's provider and a hash object, HashData feeds bytes into the hash any number of
 * times, and GetSignatureBase64 signs it and returns Base64. Clear releases the hash and the
 * provider but not the certificate context, which stays the caller's.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace EASendMail
{
	/// <summary>
	/// Crypto provider
	/// </summary>
	internal sealed class CertificateSigner
	{
		private IntPtr m_hCertContext = IntPtr.Zero;
		private IntPtr m_cryptProv = IntPtr.Zero;
		private IntPtr m_hHash = IntPtr.Zero;
		/// <summary>
		/// Overwritten with the key spec reported when the private key is acquired, and that value
		/// is then used for signing.
		/// </summary>
		private UInt32 m_keySpec = 2; // AT_SIGNATURE

		internal CertificateSigner(IntPtr hCertContext)
		{
			m_hCertContext = hCertContext;
		}

		public void Clear()
		{
			if (m_hHash != IntPtr.Zero)
			{
				CryptoNative.CryptDestroyHash(m_hHash);
				m_hHash = IntPtr.Zero;
			}

			if (m_cryptProv != IntPtr.Zero)
			{
				CryptoNative.CryptReleaseContext(m_cryptProv, 0);
				m_cryptProv = IntPtr.Zero;
			}
		}

		public void CreateHash(UInt32 nAlgId)
		{
			// Free the HCRYPPROV handle. 
			if (m_cryptProv != IntPtr.Zero)
			{
				CryptoNative.CryptReleaseContext(m_cryptProv, 0);
				m_cryptProv = IntPtr.Zero;
			}

			// Acquire a private key context based on the certificate context.
			if (!CryptoNative.CryptAcquireCertificatePrivateKey(
				m_hCertContext,
				6, // CRYPT_ACQUIRE_USE_PROV_INFO_FLAG | CRYPT_ACQUIRE_COMPARE_KEY_FLAG
				IntPtr.Zero,
				ref m_cryptProv,
				ref m_keySpec,
				IntPtr.Zero
				))
			{
				int last = CryptoNative.GetLastError();
				throw new Win32Exception(last);
			}

			
			// cleanup the previous hash object
			if (m_hHash != IntPtr.Zero)
			{
				CryptoNative.CryptDestroyHash(m_hHash);
				m_hHash = IntPtr.Zero;
			}

			// Create the hash object.
			if (!CryptoNative.CryptCreateHash(
				m_cryptProv,        // HCRYPTPROV
                nAlgId,             // ALG_ID
				IntPtr.Zero,			// no key
				0,                  // always zero
				ref m_hHash)        // address of returned handle
				)
			{
				int last = CryptoNative.GetLastError();
				throw new Win32Exception(last);
			}
		}

	
		public void HashData(byte[] content, int startIndex, int endIndex)
        {
            // endIndex is used as a byte count from startIndex: 10 bytes of content with
            // startIndex 2 and endIndex 5 hashes bytes 2 to 6. Zero hashes nothing.
            if(endIndex == 0)
                return;

			// Copy the content to unmanaged memory
			IntPtr pText = Marshal.AllocHGlobal(endIndex+1);
			Marshal.Copy(content, startIndex, pText, endIndex);

			if (!CryptoNative.CryptHashData(m_hHash, pText, (uint)endIndex, 0))
			{
				int nHashError = CryptoNative.GetLastError();
				Marshal.FreeHGlobal(pText);
                pText = IntPtr.Zero;
				throw new Win32Exception(nHashError);
            }

			Marshal.FreeHGlobal(pText);
			pText = IntPtr.Zero;
		}

		public String GetSignatureBase64()
        {
            uint cbSigBlob = 0;
			int last = 0;

			// The first call, with a null buffer, only reports the signature size.
			if (!CryptoNative.CryptSignHash( m_hHash,    // hash handle
				m_keySpec,                          // Key Spec
				IntPtr.Zero,                        // description not used
				0,                                  // flags
				IntPtr.Zero,						// NULL buffer
				ref cbSigBlob))						// size buffer needed.
            {
				last = CryptoNative.GetLastError();
				throw new Win32Exception(last);
            }

			IntPtr pbSigBlob = Marshal.AllocHGlobal((int)cbSigBlob+1);
			bool fOk = CryptoNative.CryptSignHash(m_hHash,   // hash handle
				m_keySpec,                              // Key Spec
				IntPtr.Zero,                            // description not used
				0,                                      // flags
				pbSigBlob,								// Signature Buffer
				ref cbSigBlob);	                        // size buffer needed.

			if (!fOk)
            {
                last = CryptoNative.GetLastError();
                
                Marshal.FreeHGlobal(pbSigBlob);
                pbSigBlob = IntPtr.Zero;
                
                throw new Win32Exception(last);
			}

			Byte[] bContent = new Byte[(long)cbSigBlob];
			Marshal.Copy(pbSigBlob, bContent, 0, (int)cbSigBlob);
			Marshal.FreeHGlobal(pbSigBlob);
			pbSigBlob = IntPtr.Zero;
            // CryptSignHash writes the bytes least significant first, so they are reversed here to
            // put the most significant byte first in the Base64.
            Byte[] bSig = new Byte[(long)cbSigBlob];
            for (int i = 0; i < (long)cbSigBlob; i++)
            {
                bSig[i] = bContent[(long)(cbSigBlob - 1) - i];
            }			
			return Convert.ToBase64String(bSig);
		}
	}
}
