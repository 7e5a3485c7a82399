/*
 * Holds one Windows CryptoAPI certificate context, the store it came from and any issuer
 * certificates found with it, loaded from a PFX file, from encoded certificate bytes, from a
 * serialized store file, or from a system store by subject. Each loader calls Unload first, so an
 * instance owns at most one certificate and one store at a time. Issuer entries hold duplicated
 * contexts, so they outlive the enumeration that found them and are freed by this object's Unload.
 * Unload also deletes the key container made by a PFX import, and the finalizer calls Unload as
 * well.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Collections;
using System.ComponentModel;

namespace EASendMail
{
	public class Certificate
	{
        public enum CertificateKeyLocation
        {
            /// <summary>
            /// Passed straight as the PFXImportCertStore flags in Load, and kept so that Unload can
            /// add the machine flag when it deletes the key container.
            /// </summary>
            CRYPT_MACHINE_KEYSET = 0x20,
            CRYPT_USER_KEYSET = 0x00001000,
        }

        public enum CertificateStoreLocation
        {
            /// <summary>
            /// Location IDs 1, 2, 4 and 5 shifted left by 16, giving e.g. 0x10000 for the current
            /// user; FindSubject ORs the chosen value into the CertOpenStore flags.
            /// </summary>
            CERT_SYSTEM_STORE_CURRENT_USER = 1 << 16, // CERT_SYSTEM_STORE_LOCATION_SHIFT
            CERT_SYSTEM_STORE_LOCAL_MACHINE = unchecked((int)(2 << 16)), // CERT_SYSTEM_STORE_LOCATION_SHIFT
            CERT_SYSTEM_STORE_CURRENT_SERVICE = unchecked((int)(4 << 16)), // CERT_SYSTEM_STORE_LOCATION_SHIFT
            CERT_SYSTEM_STORE_SERVICES = unchecked((int)(5 << 16)), // CERT_SYSTEM_STORE_LOCATION_SHIFT
        }

		protected static readonly int CERT_COMPARE_SHIFT = 16;
		public static readonly uint CERT_FIND_ANY = 0;
		/// <summary>
		/// (8 &lt;&lt; 16) | 7 = 0x80007, used by both subject lookups, with findKey passed as a
		/// wide string.
		/// </summary>
		public static readonly uint CERT_FIND_SUBJECT_STR = (8u << CERT_COMPARE_SHIFT) | 7u; // CERT_COMPARE_NAME_STR_W << CERT_COMPARE_SHIFT | CERT_INFO_SUBJECT_FLAG
		public static readonly uint CERT_FIND_SUBJECT_NAME = (2u << CERT_COMPARE_SHIFT) | 7u; // CERT_COMPARE_NAME << CERT_COMPARE_SHIFT | CERT_INFO_SUBJECT_FLAG
		protected static readonly int CERT_SYSTEM_STORE_LOCATION_SHIFT = 16;
		protected static readonly int CERT_STORE_OPEN_EXISTING_FLAG = unchecked((int)0x00004000);
		protected static readonly uint CERT_STORE_READONLY_FLAG = 0x00008000;
		protected static readonly uint CERT_KEY_PROV_INFO_PROP_ID = 2;
        protected static readonly uint CRYPT_DELETEKEYSET = 0x00000010;

        /// <summary>
        /// Set only after a successful PFX import; Unload then deletes the key container and resets
        /// this flag.
        /// </summary>
        private bool m_bDeleteKeyContainer = false;

		public bool HasCertificate
		{
			get { return m_hCertContext != IntPtr.Zero; }
		}

		public Certificate[] IssuerCertificates
		{
			get
			{
				// Builds a new array on each call, but its elements are the same Certificate
				// objects this instance owns, so Unload empties them too.
				int count = m_arIssuer.Count;
				Certificate[] Certs = new Certificate[count];
				for (int i = 0; i < count; i++)
				{
					Certificate temp = m_arIssuer[i] as Certificate;
					Certs[i] = temp;  
				}
				return Certs;
			}
		}

        public bool HasPrivateKey
        {
            get
            {
                if (m_hCertContext == IntPtr.Zero)
                    return false;

                IntPtr pProvInfo = IntPtr.Zero;
                UInt32 cbProvInfo = 0;
                // With a null buffer the call only asks for the property's size, so true means key
                // provider info is attached, not that the key can be opened.
                return CryptoNative.CertGetCertificateContextProperty(m_hCertContext, CERT_KEY_PROV_INFO_PROP_ID, pProvInfo, ref cbProvInfo);
            }
        }
        
        /// <summary>
        /// Same test as HasPrivateKey for a raw handle, used while enumerating store results before
        /// this object owns them.
        /// </summary>
        private static bool HasCertPrivateKey(IntPtr hCertContext)
        {
            if (hCertContext == IntPtr.Zero)
                return false;

            IntPtr pProvInfo = IntPtr.Zero;
            UInt32 cbProvInfo = 0;
            return CryptoNative.CertGetCertificateContextProperty(hCertContext, CERT_KEY_PROV_INFO_PROP_ID, pProvInfo, ref cbProvInfo);
        }

		public bool DeleteKeyContainer
		{
		    get { return m_bDeleteKeyContainer; }
		    set { m_bDeleteKeyContainer = value; }
		}

		public IntPtr Context 
		{
			get { return m_hCertContext; }
			set 
			{ 
				// Unload runs first and frees the current context, store and issuers; duplicating
				// means the caller keeps its own handle, and this object frees only its copy.
				Unload();
				m_hCertContext = CryptoNative.CertDuplicateCertificateContext(value);
			}
		}

		public String PublicKey
		{
			get
			{
				if (m_hCertContext == IntPtr.Zero)
					return "";

                CryptoNative.NativeCertContext cert = (CryptoNative.NativeCertContext)Marshal.PtrToStructure(m_hCertContext, typeof(CryptoNative.NativeCertContext));
                IntPtr pInfo = cert.CertInfo;
                CryptoNative.NativeCertInfo certinfo =(CryptoNative.NativeCertInfo)Marshal.PtrToStructure(pInfo, typeof(CryptoNative.NativeCertInfo));
				// The public key info struct is copied out of CERT_INFO into unmanaged memory
				// because the encoder takes a pointer to it.
				IntPtr pPublicKeyInfo = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(CryptoNative.NativeSubjectInfo)));
				Marshal.StructureToPtr(certinfo.PublicKeyInfo, pPublicKeyInfo, false);				
                IntPtr pszStructType = new IntPtr(8); // X509_PUBLIC_KEY_INFO
				UInt32 cbEncoded = 0;
				int last = 0;
				// The first call, with a null output, only fills cbEncoded with the size needed;
				// the second call fills the buffer.
				bool fOk = CryptoNative.CryptEncodeObject(CryptoNative.Pkcs7AsnEncoding | CryptoNative.DefaultEncodingFlag, pszStructType, pPublicKeyInfo, IntPtr.Zero, ref cbEncoded);
				if (!fOk)
				{
					last = CryptoNative.GetLastError();
					Marshal.FreeHGlobal(pPublicKeyInfo);
					pPublicKeyInfo = IntPtr.Zero;
					throw new Win32Exception(last);
				}

				IntPtr pbEncoded = Marshal.AllocHGlobal((int)cbEncoded+1);
				fOk = CryptoNative.CryptEncodeObject(CryptoNative.Pkcs7AsnEncoding | CryptoNative.DefaultEncodingFlag, pszStructType, pPublicKeyInfo, pbEncoded, ref cbEncoded);
				// Read before freeing memory, so the thrown code belongs to the encode call.
				last = CryptoNative.GetLastError();
				Marshal.FreeHGlobal(pPublicKeyInfo);
				pPublicKeyInfo = IntPtr.Zero;

				if (!fOk)
				{
					Marshal.FreeHGlobal(pbEncoded);
					pbEncoded = IntPtr.Zero;
					throw new Win32Exception(last);
				}

				byte[] bContent = new byte[(long)cbEncoded];
				Marshal.Copy(pbEncoded, bContent, 0, (int)cbEncoded);
	
				Marshal.FreeHGlobal(pbEncoded);
				pbEncoded = IntPtr.Zero;

				// Result is the encoded public key info in Base64; with no certificate loaded, an
				// empty string comes back instead.
				return Convert.ToBase64String(bContent, 0, (int) cbEncoded);
			}
		}

		public IntPtr Handle
		{
		    get { return Context; }
            set { Context = value; }
		}

		protected IntPtr m_hCertContext = IntPtr.Zero;
		protected IntPtr m_hStore = IntPtr.Zero;

		private CertificateKeyLocation m_certKeyLocation = CertificateKeyLocation.CRYPT_USER_KEYSET;
		/// <summary>
		/// Issuer Certificate objects, each owning a duplicated context; filled by the PFX Load and
		/// by FindSubject, and emptied by Unload.
		/// </summary>
		protected ArrayList m_arIssuer = new ArrayList();

		public Certificate()
		{}

        ~Certificate()
        {
            Unload();
        }

		// Load the certificate from PFX file
        public void Load(String pfxFile, String password, Certificate.CertificateKeyLocation keyLocation)
		{
			Unload();
	
			// Read the binary file content
			FileStream fs = File.OpenRead(pfxFile);
			BinaryReader br = new BinaryReader(fs);
			// The whole file is read into memory and then copied into an unmanaged blob with its
			// length for the import call.
			Byte[] bytes = br.ReadBytes((int) fs.Length); //BinaryReader will read all remaining bytes
			br.Close();
			fs.Close();

			CryptoNative.NativePfxBlob pfx;
            pfx = new CryptoNative.NativePfxBlob();
			pfx.PfxLength = (uint)bytes.Length;
			pfx.PfxData = Marshal.AllocHGlobal(bytes.Length);
			Marshal.Copy(bytes, 0, pfx.PfxData, (int)pfx.PfxLength);

			m_certKeyLocation = keyLocation;
			uint flags = (uint)keyLocation;
			// The password goes over as a BSTR and is freed right after the import, along with the
			// blob.
			IntPtr wszPassword = Marshal.StringToBSTR(password);
			m_hStore = CryptoNative.PFXImportCertStore(ref pfx, wszPassword, flags);
			// Captured before the frees, so the thrown code matches the import failure.
			int last = CryptoNative.GetLastError();
			Marshal.FreeBSTR(wszPassword);
			Marshal.FreeHGlobal(pfx.PfxData);

            if (m_hStore == IntPtr.Zero)
            {
                throw new Win32Exception(last);
            }
            IntPtr hPrevCert = IntPtr.Zero;

			// Passing the last found context back as the previous one walks every certificate in
			// the imported store; CryptoAPI frees that previous context on each call, which is why
			// each kept certificate is duplicated.
			while ((hPrevCert = CryptoNative.CertFindCertificateInStore(
				m_hStore,
				CryptoNative.Pkcs7AsnEncoding | CryptoNative.DefaultEncodingFlag,
				0,
				CERT_FIND_ANY,
				IntPtr.Zero,
				hPrevCert)) != IntPtr.Zero)
			{
				// A certificate with key provider info becomes the main one; if several have it,
				// the last found wins and the earlier duplicate is freed. All the others go to the
				// issuer list.
				if (HasCertPrivateKey(hPrevCert))
				{
					if (m_hCertContext != IntPtr.Zero)
						CryptoNative.CertFreeCertificateContext(m_hCertContext);
					m_hCertContext = CryptoNative.CertDuplicateCertificateContext(hPrevCert);
				}
				else
				{
					Certificate CertIssuer = new Certificate();
					CertIssuer.Handle = hPrevCert;
					m_arIssuer.Add(CertIssuer);
				}
			}

			// With no certificate holding a private key, everything imported so far is released
			// before the throw.
			if (m_hCertContext == IntPtr.Zero)
			{
				int err = CryptoNative.GetLastError();
				Unload();
				throw new Win32Exception(err);
			}

            // Marks the key container made by this import for deletion on Unload.
            m_bDeleteKeyContainer = true;
		}

        // Load the certificate from encoded binary data
        public void Load(byte[] encodedCertificate)
        {
            Unload();

            CryptoNative.NativePfxBlob blob;
            blob = new CryptoNative.NativePfxBlob();
            blob.PfxData = Marshal.AllocHGlobal(encodedCertificate.Length);
            Marshal.Copy(encodedCertificate, 0, blob.PfxData, encodedCertificate.Length);
            blob.PfxLength = (uint)encodedCertificate.Length;

            // No store is opened here, so this certificate gets no issuers and Unload only frees
            // the context; the blob struct only carries the pointer and the length.
            m_hCertContext = CryptoNative.CertCreateCertificateContext(CryptoNative.Pkcs7AsnEncoding | CryptoNative.DefaultEncodingFlag, blob.PfxData, blob.PfxLength);
            int last = CryptoNative.GetLastError();
            Marshal.FreeHGlobal(blob.PfxData);

            if (m_hCertContext == IntPtr.Zero)
            {
                throw new Win32Exception(last);
            }
        }

       // Load the certificate from a serialized store file by subject
        public void LoadbySubject(string certFile, string findKey)
		{
			Unload();

			// Opens the file read-only with store provider 8, as its comment names it.
			uint flags = CERT_STORE_READONLY_FLAG;
            IntPtr pName = Marshal.StringToBSTR(certFile);
            IntPtr pStoreType = new IntPtr(8 /*CERT_STORE_PROV_SERIALIZED*/);
            m_hStore = CryptoNative.CertOpenStore(pStoreType, 0, IntPtr.Zero, flags, pName);
			int last = CryptoNative.GetLastError();
			Marshal.FreeBSTR(pName);
			if (m_hStore == IntPtr.Zero)
			{
				throw new Win32Exception(last);
			}
			
			IntPtr pParam = Marshal.StringToBSTR(findKey);
			// Only the first certificate matching findKey by subject string is taken, and no
			// issuers are collected.
			m_hCertContext = CryptoNative.CertFindCertificateInStore( m_hStore,
				CryptoNative.Pkcs7AsnEncoding | CryptoNative.DefaultEncodingFlag,
				0,
				CERT_FIND_SUBJECT_STR,
				pParam,
				IntPtr.Zero);

			last = CryptoNative.GetLastError();
			Marshal.FreeBSTR(pParam);

			if (m_hCertContext == IntPtr.Zero)
			{
				Unload();
				throw new Win32Exception(last);
			}
		}

        // Load the certificate from a serialized store file
        public void Load(String certFile)
        {
            Unload();
			uint flags = CERT_STORE_READONLY_FLAG;
			IntPtr pName = Marshal.StringToBSTR(certFile);
            IntPtr pStoreType = new IntPtr(8 /*CERT_STORE_PROV_SERIALIZED*/);
			m_hStore = CryptoNative.CertOpenStore(pStoreType, 0, IntPtr.Zero, flags, pName);
			int last = CryptoNative.GetLastError();
			Marshal.FreeBSTR(pName);
			if (m_hStore == IntPtr.Zero)
			{
				throw new Win32Exception(last);
			}

            // Takes the first certificate of any kind in the file; if none is found, Unload closes
            // the store before the throw.
            m_hCertContext = CryptoNative.CertFindCertificateInStore(m_hStore, CryptoNative.Pkcs7AsnEncoding | CryptoNative.DefaultEncodingFlag, 0, CERT_FIND_ANY, IntPtr.Zero, IntPtr.Zero);
            if (m_hCertContext == IntPtr.Zero)
            {
                int error = CryptoNative.GetLastError();
                Unload();
                throw new Win32Exception(error);
            }
        }

		// Find certificate from Microsoft Certificate Store
		public void FindSubject(String findKey, CertificateStoreLocation storeLocation, String storeName)
		{
			Unload();

            // Store location bits plus the open-existing flag, so a store name that does not exist
            // makes the open fail.
            uint flags = (uint)storeLocation;
		    flags |= (uint)CERT_STORE_OPEN_EXISTING_FLAG;
			IntPtr pName = Marshal.StringToBSTR(storeName);
            IntPtr pStoreType = new IntPtr(10 /*CERT_STORE_PROV_SYSTEM*/);
            m_hStore = CryptoNative.CertOpenStore(pStoreType, 0, IntPtr.Zero, flags, pName);
            int last = CryptoNative.GetLastError();
            // If the first open fails with error code 5, a second try adds the read-only flag; any
            // other failure skips the retry.
            if ((m_hStore == IntPtr.Zero) && (last == 5))
            {
                flags |= CERT_STORE_READONLY_FLAG;
                m_hStore = CryptoNative.CertOpenStore(pStoreType, 0, IntPtr.Zero, flags, pName);
            }
            last = CryptoNative.GetLastError();
			Marshal.FreeBSTR(pName);

			if (m_hStore == IntPtr.Zero)
			{
				throw new Win32Exception(last);
			}

			// find certificate by subject name
			IntPtr pParam = Marshal.StringToBSTR(findKey);
			m_hCertContext = CryptoNative.CertFindCertificateInStore( m_hStore,
				CryptoNative.Pkcs7AsnEncoding | CryptoNative.DefaultEncodingFlag,
				0,
				CERT_FIND_SUBJECT_STR,
				pParam,
				IntPtr.Zero);

			last = CryptoNative.GetLastError();
			Marshal.FreeBSTR(pParam);

			if (m_hCertContext == IntPtr.Zero)
			{
				Unload();
				throw new Win32Exception(last);
			}

			// Get issuer certificate context
			if (!HasCertPrivateKey(m_hCertContext))
				return;
			
			IntPtr pPrevCert = IntPtr.Zero;
			uint flag = 0;
			IntPtr pIssuerContext = m_hCertContext;
			while ((pPrevCert = CryptoNative.CertGetIssuerCertificateFromStore(m_hStore, pIssuerContext, pPrevCert, ref flag)) != IntPtr.Zero)
			{
				// flag is in/out for the lookup and is reset to 0 each time; each issuer found is
				// duplicated into a new Certificate whose handle becomes the subject of the next
				// lookup, so the loop climbs the chain until no further issuer is found.
				flag = 0;
				Certificate CertIssuer = new Certificate();
				CertIssuer.Handle = pPrevCert;
				pIssuerContext = CertIssuer.Handle;
				m_arIssuer.Add(CertIssuer);
			}

			last = CryptoNative.GetLastError();
		}
		
		public void Clear()
		{
			Unload();
		}

        // Unload the certificate context
        public void Unload()
		{
			// The context branch runs only when a context is held, while the store is closed in
			// any case; handles are zeroed, so a second Unload does nothing.
			if (m_hCertContext != IntPtr.Zero)
			{
				// Free issuer context.
				int nCountIssuer = m_arIssuer.Count;
				for (int i=0; i < nCountIssuer; i++)
				{
					Certificate cert = m_arIssuer[i] as Certificate;
					cert.Unload();
				}
				m_arIssuer.Clear();

				if (m_bDeleteKeyContainer )
				{
					IntPtr pProvInfo = IntPtr.Zero;
					UInt32 cbProvSize = 0;
					// A size query comes first, then a buffer of that size receives the key
					// provider info.
					if (CryptoNative.CertGetCertificateContextProperty(m_hCertContext, CERT_KEY_PROV_INFO_PROP_ID,
						pProvInfo, ref cbProvSize))
					{
                         pProvInfo = Marshal.AllocHGlobal((int)cbProvSize + 1);
						if (CryptoNative.CertGetCertificateContextProperty(m_hCertContext, CERT_KEY_PROV_INFO_PROP_ID,
							pProvInfo, ref cbProvSize))
						{
                            CryptoNative.NativeProviderInfo ProvInfo = 
			                    (CryptoNative.NativeProviderInfo)Marshal.PtrToStructure(pProvInfo, typeof(CryptoNative.NativeProviderInfo));
							// Adds the machine keyset flag when the PFX was imported into the
							// machine keyset, so the container is looked up where it was created.
							UInt32 dwFlags = (m_certKeyLocation == CertificateKeyLocation.CRYPT_MACHINE_KEYSET)? CRYPT_DELETEKEYSET | 0x20u /*CRYPT_MACHINE_KEYSET*/: CRYPT_DELETEKEYSET;
							IntPtr  hProv = IntPtr.Zero;
							// With the delete flag, this call removes the named key container
							// instead of opening it.
							CryptoNative.CryptAcquireContextW(ref hProv, ProvInfo.ProviderName, ProvInfo.ContainerName, ProvInfo.ProviderType, dwFlags);
						}
						Marshal.FreeHGlobal(pProvInfo);
					}
				}

                // Reset, so a later load from bytes or from a store never deletes a key.
                m_bDeleteKeyContainer = false;
				CryptoNative.CertFreeCertificateContext(m_hCertContext);
				m_hCertContext = IntPtr.Zero;				
			}
			
			if (m_hStore != IntPtr.Zero)
			{
				CryptoNative.CertCloseStore(m_hStore, 0);
				m_hStore = IntPtr.Zero;
			}
		}
	}
}
