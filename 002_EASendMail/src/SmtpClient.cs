/*
 * Runs an SMTP client session over a raw socket. It finds the target server, either as given or
 * through a DnsQueryEx lookup, and connects directly or through a SOCKS4, SOCKS5 or HTTP CONNECT
 * proxy. It can wrap the link in TLS through native SSPI calls, logs in, and then sends MAIL FROM,
 * RCPT TO and DATA. Connect must come before SendMail, and Quit or Close ends the session, while
 * the convenience methods chain all three. Outgoing bytes pass through Send to _ModeNone, or to
 * _Encrypt once m_securing is set; replies come back through _ReceiveResponse, ReceiveUtill,
 * _SecureReceive and _Receive, and fields such as m_sock, m_server and m_smtpConversation hold one
 * session's state. Asynchronous and batch sends run on other instances on their own threads, and a
 * cancel in any event surfaces as SmtpTerminatedException.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.ComponentModel;
using System.Security.Cryptography;

namespace EASendMail
{
    /// <summary>
    /// SMTP Client class
    /// </summary>
    public class SmtpClient
    {
        /// <summary>
        /// SMTP OnConnected event handler
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="cancel">Cancel sending</param>
        public delegate void OnConnectedEventHandler(object sender, ref bool cancel);

        /// <summary>
        /// SMTP OnSendCommand event handler
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="data">Data to be sent</param>
        /// <param name="dataStream">If the data belongs to the mail data stream</param>
        /// <param name="cancel">Cancel sending</param>
        public delegate void OnSendCommandEventHandler(object sender, byte[] data, bool dataStream, ref bool cancel);

        /// <summary>
        /// SMTP OnReceiveResponse event handler
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="data">Data has been received</param>
        /// <param name="cancel">Cancel sending</param>
        public delegate void OnReceiveResponseEventHandler(object sender, byte[] data, ref bool cancel);

        /// <summary>
        /// SMTP OnSecuring event handler
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="cancel">Cancel sending</param>
        public delegate void OnSecuringEventHandler(object sender, ref bool cancel);

        /// <summary>
        /// SMTP OnAuthorized event handler
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="cancel">Cancel sending</param>
        public delegate void OnAuthorizedEventHandler(object sender, ref bool cancel);

        /// <summary>
        /// SMTP OnIdle event handler
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="cancel">Cancel sending</param>
        public delegate void OnIdleEventHandler(object sender, ref bool cancel);

        /// <summary>
        /// SMTP OnQuit event handler
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="cancel">Cancel sending</param>
        public delegate void OnQuitEventHandler(object sender, ref bool cancel);

        /// <summary>
        /// SMTP OnSendingDataStream event handler
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="sent">Bytes have been sent</param>
        /// <param name="total">Total Bytes will be sent</param>      
        /// <param name="cancel">Cancel sending</param>
        public delegate void OnSendingDataStreamEventHandler(object sender, int sent, int total, ref bool cancel);

        /// <summary>
        /// SMTP OnRcptToError event handler
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="error">Error message</param>
        /// <param name="rcpt">Email address</param>  
        /// <param name="sendnext">With this option to send the message to the next recipient</param>  
        /// <param name="cancel">Cancel sending</param>
        public delegate void OnRcptToErrorEventHandler(object sender, string error, string rcpt, ref bool sendnext, ref bool cancel);

        /// <summary>
        /// SMTP OnBatchSendMail event handler
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="server">The SMTP server information</param>
        /// <param name="mail">The Email has been sent. If it is null, it means testing this SMTP server</param>
        /// <param name="ep">Exception</param>
        /// <param name="cancel">Cancel sending</param>
        public delegate void OnBatchSendMailEventHandler(object sender, SmtpServer server, SmtpMail mail, System.Exception ep, ref bool cancel);

        /// <summary>
        /// Raised when connected to the smtp server
        /// </summary>
        public event OnConnectedEventHandler OnConnected;

        /// <summary>
        /// Raised before sending smtp command to server
        /// </summary>
        public event OnSendCommandEventHandler OnSendCommand;

        /// <summary>
        /// Raised when receiving smtp response from the server 
        /// </summary>
        public event OnReceiveResponseEventHandler OnReceiveResponse;

        /// <summary>
        /// Raised when socket is idling
        /// </summary>
        public event OnIdleEventHandler OnIdle;

        /// <summary>
        /// Raised when sending the mail data stream
        /// </summary>
        public event OnSendingDataStreamEventHandler OnSendingDataStream;

        /// <summary>
        /// Raised when authorized by server
        /// </summary>
        public event OnAuthorizedEventHandler OnAuthorized;

        /// <summary>
        /// Raised when securing the connection
        /// </summary>
        public event OnSecuringEventHandler OnSecuring;

        /// <summary>
        /// Raised when quit smtp session
        /// </summary>
        public event OnQuitEventHandler OnQuit;

        /// <summary>
        /// Raised when RcptTo error
        /// </summary>
        public event OnRcptToErrorEventHandler OnRcptToError;

        /// <summary>
        /// Raised when an Email sent or smtp test successful
        /// </summary>
        public event OnBatchSendMailEventHandler OnBatchSendMail;

        /// <summary>
        /// Seconds that _Receive and _ReceiveUtill wait for incoming data before they throw a
        /// SocketException with code 10060; the Timeout property changes it.
        /// </summary>
        private int m_timeout = 60; // 60 seconds
        /// <summary>
        /// Running transcript of the session: connection steps, commands sent and replies received.
        /// _Connect clears it, and every SmtpServerException carries a copy of it.
        /// </summary>
        private StringBuilder m_smtpConversation = new StringBuilder();
        /// <summary>
        /// Path of the append-only log file that _Log writes to; null or empty turns logging off.
        /// </summary>
        private string m_LogFileName = "";
        /// <summary>
        /// Socket of the current session; it is null before the first connect and after Close.
        /// </summary>
        private Socket m_sock = null;
        /// <summary>
        /// Optional local endpoint; _Connect binds to it only when its address family matches the
        /// remote address being tried.
        /// </summary>
        private EndPoint m_bindEndPoint = null;
        /// <summary>
        /// Remote endpoint of the last connect attempt, set by _Connect just before BeginConnect.
        /// </summary>
        private IPEndPoint m_ipep = null;
        /// <summary>
        /// Largest slice that _ModeNone hands to a single Socket.Send, and the chunk size of Send
        /// on a plain connection; Send uses 16380 instead once m_securing is set.
        /// </summary>
        private const int m_dwChunkSize = 8191;
        /// <summary>
        /// Progress counter for OnSendingDataStream: bytes of the message body pushed so far,
        /// capped at m_dataSize.
        /// </summary>
        private int m_bytesSent = 0;
        /// <summary>
        /// Length of the message body being sent, set by SendMail just before the data stream so
        /// progress events can report sent/total.
        /// </summary>
        private int m_dataSize = 0;
        /// <summary>
        /// True only while SendMail pushes the message body. It makes Send append the end-of-data
        /// marker to the last chunk, keeps the body out of the transcript, and turns on progress
        /// events.
        /// </summary>
        private bool m_sendingMail = false;
        /// <summary>
        /// True once _Secure has acquired the Schannel credential handle, so Close frees
        /// m_credshandle only when it exists.
        /// </summary>
        private bool m_hasCredential = false;
        /// <summary>
        /// True once the TLS handshake has finished, so Close deletes m_ctxhandle only when a
        /// context was created.
        /// </summary>
        private bool m_hasSecurityContext = false;
        /// <summary>
        /// Set after the TLS handshake completes. From then on Send goes through _Encrypt and
        /// _SecureReceive goes through _Decrypt; Close sets it back to false.
        /// </summary>
        private bool m_securing = false;
        /// <summary>
        /// Default for whether a refused RCPT TO lets SendMail go on with the next recipient; an
        /// OnRcptToError handler receives it as the starting value of sendNext.
        /// </summary>
        private bool m_rcpttoContinue = false;
        /// <summary>
        /// Set by _SendHidden for one send, so the transcript and log show asterisks instead of the
        /// credential line.
        /// </summary>
        private bool m_hideLog = false;
        /// <summary>
        /// Schannel credential structure that _Secure fills and marshals for
        /// AcquireCredentialsHandleW.
        /// </summary>
        private SecurityNativeMethods.SchannelCredential m_creds;
        /// <summary>
        /// Outbound credential handle of the TLS session; it is valid while m_hasCredential is
        /// true.
        /// </summary>
        private SecurityNativeMethods.SecurityHandle m_credshandle;
        /// <summary>
        /// Security context handle of the TLS session; the handshake methods update it and _Encrypt
        /// and _Decrypt use it.
        /// </summary>
        private SecurityNativeMethods.SecurityHandle m_ctxhandle;
        /// <summary>
        /// Bytes already taken off the socket but not yet consumed by the TLS layer, such as data
        /// that followed the handshake or a decrypted record. _SecureReceive processes them before
        /// reading the socket again.
        /// </summary>
        private byte[] m_additionalBytes = new byte[0];
        /// <summary>
        /// Private copy of the server settings that Connect takes; null until a connect has
        /// started.
        /// </summary>
        private SmtpServer m_server = null;
        private object m_tag;
        /// <summary>
        /// Selects the FN entry points of the SSPI calls that have two variants. It becomes true
        /// the first time a call through the other variant throws, and it stays true for the life
        /// of the instance.
        /// </summary>
        private bool m_no_ipv6=false;
        /// <summary>
        /// Text of the last command sent; it is attached to each SmtpServerException as
        /// PreviousCommand.
        /// </summary>
        private string m_previousCommand = "";
        /// <summary>
        /// DNS server for MX lookups when non-empty; empty makes DnsQueryEx.QueryServers run
        /// without a server argument.
        /// </summary>
        private string m_DnsServerIP="";
        /// <summary>
        /// Recipients refused during RCPT TO, each a copy holding its SmtpServerException in
        /// InnerTag; _Connect clears the collection.
        /// </summary>
        private AddressCollection m_recipientFailed = new AddressCollection();

        /// <summary>
        /// Create an instance of SmtpClient
        /// </summary>
        public SmtpClient()
        {
        }

        /// <summary>
        /// Binding local EndPoint
        /// </summary>
        public EndPoint BindEndPoint 
        {
            get 
            {
                return this.m_bindEndPoint;
            }
            set
            {
                this.m_bindEndPoint = value;
            }
        }

        /// <summary>
        /// The finalizer closes any socket and frees any SSPI handles the caller left open. Close
        /// catches its own exceptions, so cleanup failures are not raised from the finalizer
        /// thread.
        /// </summary>
        ~SmtpClient()
        {
            this.Close();
        }

        /// <summary>
        /// Smtp Client communication conversation
        /// </summary>
        public string SmtpConversation
        {
            // Text gathered since the last connect; hidden credential lines appear as asterisks
            // and the message body as a length placeholder.
            get { return this.m_smtpConversation.ToString(); }
        }

        /// <summary>
        /// Specify the log file name
        /// </summary>
        public string LogFileName
        {
            set 
            {
                this.m_LogFileName = value;
            }
            get 
            { 
                return this.m_LogFileName;
            }
        }

        /// <summary>
        /// Dns Server IP,for example, "203.0.113.10"
        /// </summary>
        public string DnsServerIP
        {
            get
            {
                return this.m_DnsServerIP;
            }
            set
            {
                // The value is stored trimmed, so surrounding spaces do not change which lookup
                // path SendRawMail, _Connect and Connect(SmtpMail, SmtpServer) take.
                this.m_DnsServerIP = value.Trim();
            }
        }

        /// <summary>
        /// Appends text to the log file in the system default encoding. Each call opens, seeks to
        /// the end, writes and closes the file, and any exception inside is swallowed, so a failing
        /// log file does not stop the session.
        /// </summary>
        private void _Log(string szLog)
        {
            // A null or empty file name means logging is off.
            if (m_LogFileName == null) return;
            if (m_LogFileName.Length == 0) return;

            try
            {
                // OpenOrCreate does not truncate, so seeking to the end below turns each call into
                // an append.
                System.IO.FileStream fs = new System.IO.FileStream(m_LogFileName, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                byte[] bytes = System.Text.Encoding.Default.GetBytes(szLog);
                fs.Seek(0, SeekOrigin.End);
                fs.Write(bytes, 0, bytes.Length);
                fs.Close();
            }
            catch (System.Exception ep)
            {
            }
        }

        /// <summary>
        /// Extend any data object to Tag property
        /// </summary>
        public object Tag
        {
            get 
            {
                return m_tag;
            }
            set
            {
                m_tag = value;
            }
        }

        /// <summary>
        /// Get invalid recipient collections when TestRecipients method called.
        /// </summary>
        public AddressCollection RecipientsFailed
        {
            get 
            {
                // SendMail adds to this collection, and only the start of a new connection clears
                // it, so after a send or a recipient test it lists every refusal of that session.
                return m_recipientFailed;
            }
        }

        /// <summary>
        /// If send and verify the server response of every single recipient email address. 
        /// Because some smtp server supports sending message to multiple recipients in one time
        /// it is easier to handle this special situation.
        /// If you perfer this option, you should track RecipientsFailed property, make sure no 
        /// invalid recipients in RecipientsFailed collection.
        /// </summary>
        public bool RcptToErrorContinue
        {
            get 
            {
                return m_rcpttoContinue;
            }
            set
            {
                m_rcpttoContinue = value;
            }
        }

        /// <summary>
        /// Current smtp server information in SmtpClient, if any Smtp connection doesn't established, the value is null. 
        /// </summary>
        public SmtpServer CurrentSmtpServer
        {
            get
            {
                // Returns the object Connect stored from server.Copy(), not the object the caller
                // passed to Connect.
                return m_server;
            }
        }

        /// <summary>
        /// Reset current MAIL smtp session
        /// </summary>
        public void Reset()
        {
            // RSET drops the sender and recipients given so far but keeps the connection and the
            // login, so a new MAIL FROM can follow on the same session.
            m_previousCommand = "RSET\r\n";
            this.Send(m_previousCommand);

            string id = "";
            string response = "";
            this._ReceiveResponse(ref id, ref response);
            // A reply whose code does not start with 2 becomes an SmtpServerException carrying the
            // transcript, a server copy and the last command. The same pattern follows almost
            // every command in this class.
            if (id[0] != '2')
            {
                SmtpServerException ep = new SmtpServerException(id, response);
                ep.SmtpConversation = m_smtpConversation.ToString();
                ep.Server = m_server.Copy();
                ep.PreviousCommand = m_previousCommand;
                throw ep;
            }
        }

        /// <summary>
        /// Bridges BatchSender's callback to the user's OnBatchSendMail handler, then logs the
        /// transcript of the worker that finished a mail or a server test.
        /// </summary>
        private void OnBatchSendingMail(object sender, SmtpServer server, SmtpMail mail, System.Exception ep, ref bool cancel)
        {
            if (OnBatchSendMail != null)
            {
                SmtpClient smtp;
                // lock(this) serializes handler calls and log writes that arrive from several
                // worker threads, so the transcripts of different workers do not mix in the log
                // file.
                lock (this)
                {
                    // Exceptions from the user handler or from logging are swallowed here, so one
                    // failing callback does not stop the batch.
                    try
                    {
                        // The handler runs first, so a cancel it sets travels back to BatchSender
                        // through the ref parameter whether or not logging succeeds.
                        OnBatchSendMail(sender, server, mail, ep, ref cancel);
                        // sender is cast to SmtpClient, and that worker's transcript, not this
                        // instance's, is written to the log.
                        smtp = sender as SmtpClient;
                        _Log(smtp.SmtpConversation);

                        if (ep != null)
                        {
                            _Log(ep.Message);
                            _Log("\r\n");
                        }
                    }
                    catch (System.Exception ex)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Send multiple Emails or test SMTP servers.
        /// </summary>
        /// <param name="maxThreads">Max concurrent threads</param>
        /// <param name="servers">Smtp servers</param>
        /// <param name="mails">Email collection</param>
        public void BatchSendMail(int maxThreads, SmtpServer[] servers, SmtpMail[] mails)
        {
            // Only the mail array is checked here; a null array is rejected before any worker
            // starts.
            if (mails == null)
            {
                throw new System.NullReferenceException();
            }

            // A zero or negative thread count is raised to one worker.
            if (maxThreads <= 0)
            {
                maxThreads = 1;
            }

            BatchSender job = new BatchSender(maxThreads, servers, mails);
            // Batch workers use this client's local bind endpoint.
            job.LocalEndPoint = this.BindEndPoint;
            // The bridge is attached only when a user handler exists, so without one no per-mail
            // transcripts are logged.
            if (OnBatchSendMail != null)
            {
                job.OnBatchSendMail += new BatchSender.OnBatchSendMailEventHandler(OnBatchSendingMail);
            }
            job.Send();
        }

        /// <summary>
        /// Disconnect from smtp server
        /// </summary>
        public void Quit()
        {
            // OnQuit can veto the quit. A cancel throws SmtpTerminatedException before QUIT is
            // sent and leaves the connection open.
            if (OnQuit != null)
            {
                bool cancel = false;
                OnQuit(this, ref cancel);
                if (cancel)
                {
                    throw new SmtpTerminatedException();
                }
            }

            m_previousCommand = "Quit\r\n";

            // Errors while sending QUIT or reading its reply are ignored, so a dropped connection
            // still reaches Close below.
            try
            {
                this.Send(m_previousCommand);

                string id = "";
                string response = "";                
                this._ReceiveResponse(ref id, ref response);
            }
            catch (System.Exception ep)
            {
            }

            this.Close();
        }

        /// <summary>
        /// Runs AUTH &lt;package&gt; through the Windows SSPI client for NTLM or MSN. It asks the
        /// server to start, builds a first token with _GenClientContext, sends it base64-encoded,
        /// decodes the challenge from the next reply, builds the answer token and sends it. Every
        /// unmanaged buffer and SSPI handle is released after the exchange, whether it worked or
        /// not. The captured exception is rethrown only after that cleanup.
        /// </summary>
        private void _AUTH(string szUser, string szPassword, string szAuthType, object oCredential, object oCtxt, object fcred)
        {
            // Package name as a BSTR; SSPI finds the security package by this name, and both
            // _GenClientContext calls receive it.
            IntPtr pUserName = Marshal.StringToBSTR(szAuthType);
            IntPtr pSecBuffer = IntPtr.Zero;
            IntPtr pCredentialBuffer = IntPtr.Zero;
            IntPtr userFlat = IntPtr.Zero;
            IntPtr passFlat = IntPtr.Zero;
            IntPtr domainFlat = IntPtr.Zero;
            IntPtr allocatedMemoryPointer = IntPtr.Zero;
            // Records which SSPI resources _GenClientContext has created, so the cleanup at the
            // end frees exactly those.
            SecurityNativeMethods.CredentialState clientContext;
            clientContext = new SecurityNativeMethods.CredentialState();
            clientContext.IsInitialized = false;
            clientContext.IsComplete = false;
            clientContext.IsDelegated = false;

            Exception exception = null;
            int ret = 0;
            bool lastOneRead = false;
            try
            {
                m_previousCommand = string.Format("AUTH {0}\r\n", szAuthType);
                this.Send(m_previousCommand);

                string id = "";
                string response = "";
                this._ReceiveResponse(ref id, ref response);
                // Both 2xx and 3xx replies let the exchange go on; anything else fails the login
                // at once.
                if (id[0] != '3' && id[0] != '2')
                {
                    SmtpServerException ep = new SmtpServerException(id, response);
                    ep.SmtpConversation = m_smtpConversation.ToString();
                    ep.Server = m_server.Copy();
                    ep.PreviousCommand = m_previousCommand;
                    throw ep;
                }

                m_smtpConversation.Append("SSPI.QuerySecurityPackageInfoA\r\n");
                _Log("SSPI.QuerySecurityPackageInfoA\r\n"); 
                IntPtr ptr = IntPtr.Zero;
                try
                {
                    // The call goes through the entry point chosen by m_no_ipv6. If the default
                    // one throws, the flag is set for this and every later call and the FNW
                    // variant is tried once; if FNW itself throws, the error propagates.
                    if (m_no_ipv6)
                    {
                        ret = SecurityNativeMethods.QuerySecurityPackageInfoFNW(pUserName, ref ptr);
                    }
                    else
                    {
                        ret = SecurityNativeMethods.QuerySecurityPackageInfoW(pUserName, ref ptr);
                    }
                }
                catch (Exception exc)
                {
                    if (m_no_ipv6) throw exc;

                    m_no_ipv6 = true;
                    ret = SecurityNativeMethods.QuerySecurityPackageInfoFNW(pUserName, ref ptr);
                }
            
                // Any status other than NoFlags means the package could not be queried; a
                // Win32Exception built without a code picks up the last native error.
                if (ret != (int)SecurityNativeMethods.NoFlags)
                {
                    throw new Win32Exception();
                }

                m_smtpConversation.Append("Marshal.PtrToStructure\r\n");
                _Log("Marshal.PtrToStructure\r\n");
                SecurityNativeMethods.SecurityPackageInfo SecurityPackageInfo = (SecurityNativeMethods.SecurityPackageInfo)Marshal.PtrToStructure(ptr, typeof(SecurityNativeMethods.SecurityPackageInfo));
                // MaxTokenSize bounds every token the package can produce, so one buffer of that
                // size serves both _GenClientContext rounds.
                uint maxTokenSize = SecurityPackageInfo.MaxTokenSize;

                m_smtpConversation.Append("Marshal.AllocHGlobal\r\n");
                _Log("Marshal.AllocHGlobal\r\n");

                allocatedMemoryPointer = Marshal.AllocHGlobal((int)maxTokenSize);

                m_smtpConversation.Append("SSPI.FreeContextBuffer\r\n");
                _Log("SSPI.FreeContextBuffer\r\n");
                // The package info block belongs to SSPI and goes back to it once its token size
                // has been read.
                SecurityNativeMethods.FreeContextBuffer(ptr);

                SecurityNativeMethods.AuthIdentity authIdentity;
                authIdentity = new SecurityNativeMethods.AuthIdentity();
                authIdentity.IdentityFlags = (uint)SecurityNativeMethods.MaxTokenRetries;

                string username = szUser;
                string domain = "";
                int pos = szUser.IndexOfAny("\\/".ToCharArray());
                if (pos != -1)
                {
                    domain = szUser.Substring(0, pos);
                    username = szUser.Substring(pos + 1);
                }
                else
                {
                    pos = szUser.IndexOf("@");
                    if (pos != -1)
                    {
                        username = szUser.Substring(0, pos);
                        domain = szUser.Substring(pos + 1);
                    }
                }

                userFlat = Marshal.StringToBSTR(username);
                // An empty domain is passed as a null pointer instead of an empty BSTR.
                domainFlat = (domain.Length == 0) ? IntPtr.Zero : Marshal.StringToBSTR(domain);
                passFlat = Marshal.StringToBSTR(szPassword);


                authIdentity.User = userFlat;
                // Lengths are the character counts of the managed strings, which match what the
                // BSTRs hold.
                authIdentity.UserLength = (uint)username.Length;

                // The domain pointer goes into the field named UserPointer and is paired with
                // DomainLength.
                authIdentity.UserPointer = domainFlat;
                authIdentity.DomainLength = (uint)domain.Length;

                authIdentity.Password = passFlat;
                authIdentity.PasswordLength = (uint)szPassword.Length;

                m_smtpConversation.Append("_GenClientContext\r\n");
                _Log("_GenClientContext\r\n");

                pCredentialBuffer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SecurityNativeMethods.AuthIdentity)));

                // The structure holds only pointers and lengths; the strings live in the BSTRs
                // that the cleanup frees.
                Marshal.StructureToPtr(authIdentity, pCredentialBuffer, lastOneRead);

                // The login "NTLM" with the password "NTLM", in any case, drops the identity
                // buffer, so the credential is acquired without an explicit user name or password.
                if (szUser.ToUpper() == "NTLM" && szPassword.ToUpper() == "NTLM")
                {
                    Marshal.FreeHGlobal(pCredentialBuffer);
                    pCredentialBuffer = IntPtr.Zero;
                }

                bool pfDone = false;
                // maxToken is in/out: the capacity of allocatedMemoryPointer going in, and the
                // length of the token SSPI produced coming out.
                uint maxToken = maxTokenSize;
                // First round: no challenge yet, so the challenge pointer is null and SSPI
                // produces the opening token of a new context.
                _GenClientContext(ref clientContext, pCredentialBuffer, IntPtr.Zero, 0,
                    allocatedMemoryPointer, ref maxToken, ref pfDone, pUserName);
                byte[] byData = new byte[(int)maxToken];
                m_smtpConversation.Append("Marshal.Copy\r\n");
                _Log("Marshal.Copy\r\n");
                // Only the maxToken bytes that SSPI wrote are copied, so the base64 line carries
                // exactly the token.
                Marshal.Copy(allocatedMemoryPointer, byData, 0, (int)maxToken);

                m_previousCommand = string.Format("{0}\r\n", Convert.ToBase64String(byData));
                this.Send(m_previousCommand);

                this._ReceiveResponse(ref id, ref response);
                if (id[0] != '3' && id[0] != '2')
                {
                    SmtpServerException ep = new SmtpServerException(id, response);
                    ep.SmtpConversation = m_smtpConversation.ToString();
                    ep.Server = m_server.Copy();
                    ep.PreviousCommand = m_previousCommand;
                    throw ep;
                }

                // The challenge follows the reply code, as in "334 <base64>", and is the text
                // after the first space. A reply without a space carries no challenge and is
                // raised as a server error.
                pos = response.IndexOf(' ');
                if (pos == -1)
                {
                    SmtpServerException ep = new SmtpServerException(id, response);
                    ep.SmtpConversation = m_smtpConversation.ToString();
                    ep.Server = m_server.Copy();
                    ep.PreviousCommand = m_previousCommand;
                    throw ep;
                }

                string szServerChallenge = response.Substring(pos + 1).Trim(" \r\n".ToCharArray());

                byte[] byChallenge = Convert.FromBase64String(szServerChallenge);

                pSecBuffer = Marshal.AllocHGlobal(byChallenge.Length);
                Marshal.Copy(byChallenge, 0, pSecBuffer, byChallenge.Length);


                // The capacity is reset because the first round overwrote maxToken with the first
                // token's length.
                maxToken = maxTokenSize;
                // Second round: the same state plus the decoded challenge lets SSPI continue the
                // existing context and write the answer token.
                _GenClientContext(ref clientContext, pCredentialBuffer, pSecBuffer, (uint)byChallenge.Length,
                    allocatedMemoryPointer, ref maxToken, ref pfDone, pUserName);
                byData = new byte[(int)maxToken];
                Marshal.Copy(allocatedMemoryPointer, byData, 0, (int)maxToken);

                m_previousCommand = string.Format("{0}\r\n", Convert.ToBase64String(byData));
                this.Send(m_previousCommand);

                this._ReceiveResponse(ref id, ref response);
                // The reply to the answer token decides the login; a 2xx or 3xx code is taken as
                // success.
                if (id[0] != '3' && id[0] != '2')
                {
                    SmtpServerException ep = new SmtpServerException(id, response);
                    ep.SmtpConversation = m_smtpConversation.ToString();
                    ep.Server = m_server.Copy();
                    ep.PreviousCommand = m_previousCommand;
                    throw ep;
                }
            }
            catch (Exception ep)
            {
                // The exception is kept until all native memory below has been freed.
                exception = ep;
            }

            if (pCredentialBuffer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(pCredentialBuffer);
                pCredentialBuffer = IntPtr.Zero;
            }

            if (pSecBuffer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(pSecBuffer);
                pSecBuffer = IntPtr.Zero;
            }

            if (userFlat != IntPtr.Zero)
            {
                Marshal.FreeBSTR(userFlat);
                userFlat = IntPtr.Zero;
            }

            if (domainFlat != IntPtr.Zero)
            {
                Marshal.FreeBSTR(domainFlat);
                domainFlat = IntPtr.Zero;
            }

            if (passFlat != IntPtr.Zero)
            {
                Marshal.FreeBSTR(passFlat);
                passFlat = IntPtr.Zero;
            }

            if (allocatedMemoryPointer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(allocatedMemoryPointer);
                allocatedMemoryPointer = IntPtr.Zero;
            }

            // IsDelegated means a context handle exists and IsComplete means a credential handle
            // exists; the context is deleted before the credential is freed.
            if (clientContext.IsDelegated)
            {
                SecurityNativeMethods.DeleteSecurityContext(ref clientContext.ContextHandle);
                clientContext.IsDelegated = false;
            }

            if (clientContext.IsComplete)
            {
                SecurityNativeMethods.FreeCredentialsHandle(ref clientContext.CredentialHandle);
                clientContext.IsComplete = false;
            }

            if (pUserName != IntPtr.Zero)
            {
                Marshal.FreeBSTR(pUserName);
                pUserName = IntPtr.Zero;
            }

            // Rethrown after cleanup, so callers see the original failure while nothing unmanaged
            // is left allocated.
            if (exception != null)
            {
                throw exception;
            }
            return;
        }

        private void _GenClientContext(ref SecurityNativeMethods.CredentialState state, IntPtr pIn, IntPtr pChallenge, uint pChallengeLen, IntPtr pOut, ref uint pcbOut, ref bool pbDone, IntPtr pszPackage)
        {            
            // Performs one round of an SSPI client handshake for _AUTH and for the NTLM login to
            // an HTTP proxy. On the first call (state.IsInitialized false) it acquires an outbound
            // credential handle with pIn as the identity and starts a new context with no input.
            // Later calls pass the existing context and the pChallengeLen bytes at pChallenge. The
            // token goes to pOut, whose capacity comes in and whose produced length goes out
            // through pcbOut, and pbDone reports whether SSPI needs another round.
            IntPtr ptrOutBuffer = IntPtr.Zero;
            IntPtr ptrOutDesc = IntPtr.Zero;
            IntPtr ptrInBuffer = IntPtr.Zero;
            IntPtr ptrInDesc = IntPtr.Zero;
            bool ftmp = true;

            ftmp = false;
            int ret = 0;
            // Scratch block passed as the last argument of the native calls; the cleanup at the
            // end frees it.
            IntPtr ptr = Marshal.AllocHGlobal(3 * Marshal.SizeOf(typeof(SecurityNativeMethods.AuthIdentity)));

            Exception exception = null;
            try
            {
                if (state.IsInitialized == false)
                {
                    try
                    {
                        // m_no_ipv6 picks the FNW entry point; if the default one throws, the flag
                        // flips and the FNW call is retried once.
                        ret = m_no_ipv6?
                                SecurityNativeMethods.AcquireCredentialsHandleFNW(IntPtr.Zero, pszPackage, SecurityNativeMethods.CredentialOutbound, IntPtr.Zero, pIn,
                                        IntPtr.Zero, IntPtr.Zero, ref state.CredentialHandle, ptr)
                                :
                                SecurityNativeMethods.AcquireCredentialsHandleW(IntPtr.Zero, pszPackage, SecurityNativeMethods.CredentialOutbound, IntPtr.Zero, pIn,
                                        IntPtr.Zero, IntPtr.Zero, ref state.CredentialHandle, ptr);
                    }
                    catch (Exception excptn)
                    {
                        if (m_no_ipv6) throw excptn;
                        m_no_ipv6 = true;
                        ret = SecurityNativeMethods.AcquireCredentialsHandleFNW(IntPtr.Zero, pszPackage, SecurityNativeMethods.CredentialOutbound, IntPtr.Zero, pIn,
                                        IntPtr.Zero, IntPtr.Zero, ref state.CredentialHandle, ptr);
                    }
                    
                    // Negative SSPI status codes are failures; non-negative ones may still ask for
                    // more rounds.
                    if (ret < 0) 
                    {
                        throw new Win32Exception(ret);
                    }
                    
                    // IsComplete marks the credential handle as existing, so the caller's cleanup
                    // frees it with FreeCredentialsHandle.
                    state.IsComplete = true;
                }

                SecurityNativeMethods.SecurityBufferDesc destdesc = new SecurityNativeMethods.SecurityBufferDesc();
                SecurityNativeMethods.SecurityBuffer destbuffer;
                destbuffer = new SecurityNativeMethods.SecurityBuffer();
                SecurityNativeMethods.SecurityBufferDesc sDesc = new SecurityNativeMethods.SecurityBufferDesc();
                SecurityNativeMethods.SecurityBuffer secBuffer;
                secBuffer = new SecurityNativeMethods.SecurityBuffer();

                uint contextAttributes = 0;

                ptrOutBuffer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SecurityNativeMethods.SecurityBuffer)));
                ptrInBuffer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SecurityNativeMethods.SecurityBuffer)));

                // Output buffer: capacity pcbOut, type ProtocolSsl2, data at pOut. SSPI overwrites
                // the length with the size of the token it wrote.
                destbuffer.LowPart = pcbOut;
                destbuffer.HighPart = SecurityNativeMethods.ProtocolSsl2;
                destbuffer.ExpiryPointer = pOut;
                Marshal.StructureToPtr(destbuffer, ptrOutBuffer, ftmp);

                // The output descriptor holds this single buffer.
                destdesc.BufferSize = SecurityNativeMethods.ProtocolNone;
                destdesc.BufferType = 1;
                destdesc.BufferPointer = ptrOutBuffer;

                // The input descriptor is filled only when a context already exists; on the first
                // call a null input pointer is passed below.
                if (state.IsInitialized)
                {
                    secBuffer.LowPart = pChallengeLen;
                    secBuffer.HighPart = SecurityNativeMethods.ProtocolSsl2;
                    secBuffer.ExpiryPointer = pChallenge;
                    Marshal.StructureToPtr(secBuffer, ptrInBuffer, ftmp);

                    sDesc.BufferSize = 0;
                    sDesc.BufferType = 1;
                    sDesc.BufferPointer = ptrInBuffer;
                }

                // sDesc is marshalled even on the first call, but the native call then receives a
                // null pointer instead of ptrInDesc.
                ptrInDesc = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SecurityNativeMethods.SecurityBufferDesc)));
                Marshal.StructureToPtr(sDesc, ptrInDesc, ftmp);

                ptrOutDesc = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SecurityNativeMethods.SecurityBufferDesc)));
                Marshal.StructureToPtr(destdesc, ptrOutDesc, ftmp);

                uint dwSSPIFlags = 0;

                IntPtr pClientContext = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SecurityNativeMethods.SecurityHandle)));
                // The current context handle is placed in unmanaged memory so it can be passed by
                // pointer as the context to continue.
                if (state.IsInitialized)
                {
                    Marshal.StructureToPtr(state.ContextHandle, pClientContext, ftmp);
                    state.ContextHandle = (SecurityNativeMethods.SecurityHandle)(Marshal.PtrToStructure(pClientContext, typeof(SecurityNativeMethods.SecurityHandle)));
                }

                // The updated handle goes to a separate variable and is stored in state only after
                // the call.
                SecurityNativeMethods.SecurityHandle tempCtxHandle;
                tempCtxHandle = new SecurityNativeMethods.SecurityHandle();

                try
                {
                    ret = m_no_ipv6?
                         SecurityNativeMethods.InitializeSecurityContextFNW(ref state.CredentialHandle, state.IsInitialized ? pClientContext : IntPtr.Zero,
                                        IntPtr.Zero, dwSSPIFlags, 0, SecurityNativeMethods.MessageFlagConnection,
                                        state.IsInitialized ? ptrInDesc : IntPtr.Zero, 0, ref tempCtxHandle, ptrOutDesc, ref contextAttributes, ptr)
                         :
                         SecurityNativeMethods.InitializeSecurityContextW(ref state.CredentialHandle, state.IsInitialized ? pClientContext : IntPtr.Zero,
                                        IntPtr.Zero, dwSSPIFlags, 0, SecurityNativeMethods.MessageFlagConnection,
                                        state.IsInitialized ? ptrInDesc : IntPtr.Zero, 0, ref tempCtxHandle, ptrOutDesc, ref contextAttributes, ptr);
                }
                catch (Exception excep)
                {
                    if (m_no_ipv6) throw excep;
                    m_no_ipv6 = true;
                    ret = SecurityNativeMethods.InitializeSecurityContextFNW(ref state.CredentialHandle, state.IsInitialized ? pClientContext : IntPtr.Zero,
                                        IntPtr.Zero, dwSSPIFlags, 0, SecurityNativeMethods.MessageFlagConnection,
                                        state.IsInitialized ? ptrInDesc : IntPtr.Zero, 0, ref tempCtxHandle, ptrOutDesc, ref contextAttributes, ptr);
                }

                // Stored before the status check, so a failed call still leaves the handle in
                // state for the caller's cleanup.
                state.ContextHandle = tempCtxHandle;

                // The unmanaged copy of the old handle is no longer needed once the call has
                // returned.
                Marshal.FreeHGlobal(pClientContext);

                if (ret < 0)
                {
                    throw new Win32Exception(ret);
                }

                // From here on a context handle exists, and the caller must delete it with
                // DeleteSecurityContext.
                state.IsDelegated = true;
                // When the status asks for the token to be completed, CompleteAuthToken runs on
                // the output buffers before the token is sent.
                if ((ret == (int)SecurityNativeMethods.StatusCompleteAndContinue) ||
                    (ret == (int)SecurityNativeMethods.StatusCompleteNeeded))
                {
                    try
                    {
                        ret = m_no_ipv6?
                                SecurityNativeMethods.CompleteAuthTokenFN(ref state.ContextHandle, ptrOutDesc)
                                :
                                SecurityNativeMethods.CompleteAuthToken(ref state.ContextHandle, ptrOutDesc);
                    }
                    catch (Exception excpt)
                    {
                        if (m_no_ipv6) throw excpt;

                        m_no_ipv6 = true;
                        ret = SecurityNativeMethods.CompleteAuthTokenFN(ref state.ContextHandle, ptrOutDesc);
                    }

                    if (ret < 0)
                    {
                        throw new Win32Exception(ret);
                    }

                }

                // The descriptor and buffer are read back to learn how many bytes SSPI wrote into
                // pOut.
                destdesc = (SecurityNativeMethods.SecurityBufferDesc)(Marshal.PtrToStructure(ptrOutDesc, typeof(SecurityNativeMethods.SecurityBufferDesc)));
                destbuffer = (SecurityNativeMethods.SecurityBuffer)(Marshal.PtrToStructure(destdesc.BufferPointer, typeof(SecurityNativeMethods.SecurityBuffer)));

                pcbOut = destbuffer.LowPart;
                if (state.IsInitialized == false)
                {
                    state.IsInitialized = true;
                }
                // Done unless the last status asked to continue or to complete the token.
                pbDone = ((ret != (int)SecurityNativeMethods.StatusContinueNeeded) &&
                    (ret != (int)SecurityNativeMethods.StatusCompleteNeeded));

            }
            catch (Exception exp)
            {
                // The exception is held until the temporary descriptors below are freed, then
                // rethrown.
                exception = exp;
            }

            if (ptrInBuffer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(ptrInBuffer);
                ptrInBuffer = IntPtr.Zero;
            }

            if (ptrInDesc != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(ptrInDesc);
                ptrInDesc = IntPtr.Zero;
            }

            if (ptrOutBuffer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(ptrOutBuffer);
                ptrOutBuffer = IntPtr.Zero;
            }

            if (ptrOutDesc != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(ptrOutDesc);
                ptrOutDesc = IntPtr.Zero;
            }

            if (ptr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(ptr);
                ptr = IntPtr.Zero;
            }

            if (exception != null)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Runs AUTH PLAIN in two steps: the bare command, then, after a 2xx or 3xx reply, one
        /// base64 line of the form [0][user][0][password]. For example, user "u" and password "p"
        /// give the bytes 00 75 00 70 before encoding.
        /// </summary>
        private void _AUTHPLAIN(string szUser, string szPassword, object oCredential, object oCtxt)
        {
            m_previousCommand = "AUTH PLAIN\r\n";

            this.Send(m_previousCommand);

            string strId = "";
            string strResponse = "";
            this._ReceiveResponse(ref strId, ref strResponse);

            if (strId[0] != '3' && strId[0] != '2')
            {
                SmtpServerException ep = new SmtpServerException(strId, strResponse);
                ep.SmtpConversation = m_smtpConversation.ToString();
                ep.Server = m_server.Copy();
                ep.PreviousCommand = m_previousCommand;
                throw ep;
            }

            // Encoding.Default is the machine's code page, so non-ASCII logins encode according to
            // the local system settings.
            byte[] userBytes = System.Text.Encoding.Default.GetBytes(szUser);
            byte[] passBytes = System.Text.Encoding.Default.GetBytes(szPassword);

            // Two bytes are added for the two zero separators. The first field before the leading
            // zero stays empty, and BlockCopy fills user and password around the zeros the new
            // array already holds.
            byte[] plainBytes = new byte[userBytes.Length + passBytes.Length + 2];
            Buffer.BlockCopy(userBytes, 0, plainBytes, 1, userBytes.Length);
            Buffer.BlockCopy(passBytes, 0, plainBytes, 1 + userBytes.Length + 1, passBytes.Length);
            string strPlain = Convert.ToBase64String(plainBytes);

            m_previousCommand = string.Format("{0}\r\n", strPlain);
            // Sent through _SendHidden, so the transcript and log show asterisks in place of the
            // encoded credentials.
            this._SendHidden(m_previousCommand);

            this._ReceiveResponse(ref strId, ref strResponse);
            if (strId[0] != '3' && strId[0] != '2')
            {
                SmtpServerException ep = new SmtpServerException(strId, strResponse);
                ep.SmtpConversation = m_smtpConversation.ToString();
                ep.Server = m_server.Copy();
                ep.PreviousCommand = m_previousCommand;
                throw ep;
            }
        }

        /// <summary>
        /// Runs AUTH CRAM-MD5: the 334 reply carries a base64 challenge, and the client answers
        /// with base64 of "user " + hex(HMAC-MD5(challenge, password)). For example, user "u" and a
        /// digest starting 0A FF send "u 0aff…" before encoding.
        /// </summary>
        private void _AUTHCRAM5(string szUser, string szPassword, object oCredential)
        {
            m_previousCommand = "AUTH CRAM-MD5\r\n";

            this.Send(m_previousCommand);

            string strId = "";
            string strResponse = "";
            this._ReceiveResponse(ref strId, ref strResponse);
            if (strId[0] != '3' && strId[0] != '2')
            {
                SmtpServerException ep = new SmtpServerException(strId, strResponse);
                ep.SmtpConversation = m_smtpConversation.ToString();
                ep.Server = m_server.Copy();
                ep.PreviousCommand = m_previousCommand;
                throw ep;
            }

            // The challenge is the text after the first space of the reply; a reply without a
            // space is raised as a server error.
            int pos = strResponse.IndexOf(' ');

            if (pos == -1)
            {
                SmtpServerException ep = new SmtpServerException(strId, strResponse);
                ep.SmtpConversation = m_smtpConversation.ToString();
                ep.Server = m_server.Copy();
                ep.PreviousCommand = m_previousCommand;
                throw ep;
            }

            string szServerChallenge = strResponse.Substring(pos + 1).Trim(" \r\n".ToCharArray());

            byte[] byChallenge = Convert.FromBase64String(szServerChallenge);
            byte[] byKey = System.Text.Encoding.Default.GetBytes(szPassword);
            // An MD5 digest is 16 bytes, which is what _HmacMd5 fills.
            byte[] hash = new byte[16];

            _HmacMd5(byChallenge, byKey, hash);

            StringBuilder sb = new StringBuilder();
            // Each byte becomes two lower-case hex digits, so the 16-byte digest gives 32
            // characters.
            foreach (byte b in hash)
            {
                sb.Append(b.ToString("x2"));
            }

            string response = string.Format("{0} {1}", szUser, sb.ToString());

            byte[] responseBytes = System.Text.Encoding.Default.GetBytes(response);

            m_previousCommand = string.Format("{0}\r\n", Convert.ToBase64String(responseBytes));
            // This line goes through Send, so the transcript shows its base64 text as sent.
            this.Send(m_previousCommand);

            this._ReceiveResponse(ref strId, ref strResponse);

            if (strId[0] != '3' && strId[0] != '2')
            {
                SmtpServerException ep = new SmtpServerException(strId, strResponse);
                ep.SmtpConversation = m_smtpConversation.ToString();
                ep.Server = m_server.Copy();
                ep.PreviousCommand = m_previousCommand;
                throw ep;
            }
        }

        // HMAC-MD5 of the challenge keyed with the password, as required by CRAM-MD5.
	    private void _HmacMd5(byte[] bytes, byte[] key, byte[] hash)
        { 
            // i and o become the 64-byte inner and outer pads; 64 is the MD5 block size that HMAC
            // is defined over.
            byte [] i = new byte[64];
	        byte [] o = new byte[64];
            byte[] temp = new byte[key.Length];
            Buffer.BlockCopy(key, 0, temp, 0, key.Length);
            int length = temp.Length;
            MD5 md5 = null;
            // A key longer than the block is replaced by its 16-byte MD5 digest. A shorter key is
            // zero-padded because the new arrays start as zeros.
            if (length > 64)
            {
                md5 = new MD5CryptoServiceProvider();
                temp = md5.ComputeHash(key);
                length = 16;
                md5.Clear();
            }

            Buffer.BlockCopy(temp, 0, i, 0, length);
            Buffer.BlockCopy(temp, 0, o, 0, length);

	        // XOR with 0x36 and 0x5C turns the padded key into the inner and outer pads.
	        for (int j = 0; j < 64; j++)
	        {
		        i[j] ^= 0x36;
		        o[j] ^= 0x5C;
	        }

            md5 = new MD5CryptoServiceProvider();
            // Inner hash = MD5(inner pad followed by the challenge).
            md5.TransformBlock(i, 0, i.Length, i, 0);
            md5.TransformFinalBlock(bytes, 0, bytes.Length);
            byte[] inner = md5.Hash;
            md5.Clear();


            md5 = new MD5CryptoServiceProvider();
            // Outer hash = MD5(outer pad followed by the inner hash); its 16 bytes are copied into
            // hash.
            md5.TransformBlock(o, 0, o.Length, o, 0);
            md5.TransformFinalBlock(inner, 0, inner.Length);
            byte[] outer = md5.Hash;
            Buffer.BlockCopy(outer, 0, hash, 0, hash.Length);
            md5.Clear();
        }

        /// <summary>
        /// Runs AUTH LOGIN in three exchanges: the command, the base64 user name, then the base64
        /// password, and each must draw a 2xx or 3xx reply. For example, user "u" goes out as
        /// "dQ==".
        /// </summary>
        private void _AUTHLOGIN(string szUser, string szPassword)
        {
            m_previousCommand = "AUTH LOGIN\r\n";

            this.Send(m_previousCommand);

            string id = "";
            string response = "";
            this._ReceiveResponse(ref id, ref response);
            if (id[0] != '3' && id[0] != '2')
            {
                SmtpServerException ep = new SmtpServerException(id, response);
                ep.SmtpConversation = m_smtpConversation.ToString();
                ep.Server = m_server.Copy();
                ep.PreviousCommand = m_previousCommand;
                throw ep;
            }

            byte[] user = System.Text.Encoding.Default.GetBytes(szUser);
            byte[] passwd = System.Text.Encoding.Default.GetBytes(szPassword);

            // The user name line is logged as sent; only the password line goes through
            // _SendHidden.
            this.Send(string.Format("{0}\r\n", Convert.ToBase64String(user)));

            this._ReceiveResponse(ref id, ref response);

            if (id[0] != '3' && id[0] != '2')
            {
                SmtpServerException ep = new SmtpServerException(id, response);
                ep.SmtpConversation = m_smtpConversation.ToString();
                ep.Server = m_server.Copy();
                ep.PreviousCommand = m_previousCommand;
                throw ep;
            }

            m_previousCommand = string.Format("{0}\r\n", Convert.ToBase64String(passwd));
            this._SendHidden(m_previousCommand);

            this._ReceiveResponse(ref id, ref response);
            if (id[0] != '3' && id[0] != '2')
            {
                SmtpServerException ep = new SmtpServerException(id, response);
                ep.SmtpConversation = m_smtpConversation.ToString();
                ep.Server = m_server.Copy();
                ep.PreviousCommand = m_previousCommand;
                throw ep;
            }
        }

        /// <summary>
        /// Connect to smtp server and send raw email stream
        /// </summary>
        /// <param name="server">smtp server info</param>
        /// <param name="mail">raw Email stream</param>
        /// <param name="from">From</param>
        /// <param name="recipients">Recipients</param>
        public void SendRawMail(SmtpServer server, byte[] mail, MailAddress from, AddressCollection recipients)
        {
            // Without a server host name, candidate servers come from a DnsQueryEx lookup on the
            // first recipient's address. They are tried in order, and each takes the HELO domain,
            // MAIL FROM and proxy settings of the given server object when there is one.
            if (server == null || server.Server.Length == 0)
            {
                AddressCollection tos = recipients;

                // The lookup needs at least one recipient.
                if (tos.Count == 0)
                {
                    throw new System.Exception("No recipient found!");
                }

                MailAddress head = tos[0] as MailAddress;

                SmtpServer[] smtpServers = null;
                // A null DNS server setting is normalized to empty, which selects the lookup
                // without an explicit server.
                if (m_DnsServerIP == null)
                {
                    m_DnsServerIP = "";
                }

                if (m_DnsServerIP.Length > 0)
                {
                    smtpServers = DnsQueryEx.QueryServers(head.Address, m_DnsServerIP);
                }
                else
                {
                    smtpServers = DnsQueryEx.QueryServers(head.Address);
                }


                int total = smtpServers.Length;

                // Failover: a user cancel (SmtpTerminatedException) ends the search at once, while
                // any other failure moves on to the next server. The last server's failure is
                // rethrown; with three servers where the first two refuse, the third is used, and
                // if all three refuse, the third's exception surfaces.
                for (int i = 0; i < total; i++)
                {
                    try
                    {
                        SmtpServer smtpServer = smtpServers[i];
                        if (server != null)
                        {
                            smtpServer.HeloDomain = server.HeloDomain;
                            smtpServer.MailFrom = server.MailFrom;
                            smtpServer.ProxyProtocol = server.ProxyProtocol;
                            smtpServer.SocksProxyPassword = server.SocksProxyPassword;
                            smtpServer.SocksProxyUser = server.SocksProxyUser;
                            smtpServer.SocksProxyPort = server.SocksProxyPort;
                            smtpServer.SocksProxyServer = server.SocksProxyServer;
                        }

                        this.Connect(smtpServer);
                    }
                    catch (SmtpTerminatedException ep)
                    {
                        throw ep;
                    }
                    catch (System.Exception ep)
                    {
                        if (i == total - 1) throw ep;
                        continue;
                    }

                    // Stops at the first server that connected, greeted and logged in.
                    break;
                }
            }
            else
            {
                this.Connect(server);
            }

            // After a successful send the session ends with QUIT. An exception from SendMail skips
            // Quit and leaves the socket for Close or the finalizer.
            this.SendMail(mail, from, recipients);
            this.Quit();
        }

        /// <summary>
        /// Connect to smtp server and send an email
        /// </summary>
        /// <param name="server">smtp server info</param>
        /// <param name="mail">email info</param>
        public void SendMail(SmtpServer server, SmtpMail mail)
        {
            // An empty host name switches to a server lookup from the mail's recipients. Otherwise
            // a copy of the server takes the mail's delivery notification setting, so the setting
            // is written to the copy rather than to the caller's object.
            if (server == null || server.Server.Length == 0)
            {
                this.Connect(mail, server);
            }
            else
            {
                SmtpServer smtpServer = server.Copy();
                smtpServer.DeliveryNotification = mail.DeliveryNotification;
                this.Connect(smtpServer);
            }

            // SendMail(mail) reuses the connection opened just above.
            SendMail(mail);
            this.Quit();
        }

        /// <summary>
        /// Send raw email stream
        /// </summary>
        /// <param name="mail">raw Email stream</param>
        /// <param name="server">smtp server info</param>
        /// <param name="from">From</param>
        /// <param name="recipients">Recipients</param>
        protected internal void SendMail(
                    byte[] mail,
                    SmtpServer server,
                    MailAddress from,
                    AddressCollection recipients)
        {
            // Connects, sends and quits in one call for callers inside the assembly or in
            // subclasses.
            this.Connect(server);
            SendMail(mail, from, recipients);
            this.Quit();
        }

        /// <summary>
        /// Test if Recipient address is valid
        /// </summary>
        /// <param name="server">SMTP server</param>
        /// <param name="mail">SMTP mail</param>
        public void TestRecipients(SmtpServer server, SmtpMail mail)
        {
            // Same server choice as SendMail(server, mail): a lookup when no host is given,
            // otherwise the given server.
            if (server == null || server.Server.Length == 0)
            {
                this.Connect(mail, server);
            }
            else
            {
                this.Connect(server);
            }

            // A null body makes SendMail stop after RCPT TO, so recipients are checked without
            // sending data; refused ones land in RecipientsFailed. A non-empty return path is
            // preferred over From as the sender.
            SendMail(null, 
                (mail.ReturnPath.Address.Length == 0) ? mail.From : mail.ReturnPath, 
                mail.Recipients);

            this.Quit();
        }

        /// <summary>
        /// Send raw email stream
        /// </summary>
        /// <param name="mail">raw Email stream</param>
        /// <param name="from">From</param>
        /// <param name="recipients">Recipients</param>
        protected internal void SendMail(byte[] mail, MailAddress from, AddressCollection recipients)
        {
            // Needs an open connection from Connect. With no socket it throws SocketException
            // 10058; with no server copy it throws a plain exception.
            if (m_sock == null)
            {
                throw new SocketException(10058);
            }

            if (m_server == null)
            {
                throw new System.Exception("no available SMTP connection!");
            }

            if (from == null)
            {
                throw new System.Exception("From address is null!");
            }

            if (recipients == null)
            {
                throw new System.Exception("Recipients address is null!");
            }

            if (recipients.Count == 0)
            {
                throw new System.Exception("No recipients specified!");
            }

            string szResponseID = "";
            string szResponse = "";

            // MAIL FROM

            string szFrom = m_server.MailFrom;

            if (szFrom == null || szFrom.Length == 0)
            {
                szFrom = (from.Additional.Length == 0) ? string.Format("<{0}>", from.Address) 
                    : string.Format("<{0}> {1}", from.Address, from.Additional); 
            }
            else
            {
                szFrom = szFrom.Trim("<>".ToCharArray());
                szFrom = string.Format("<{0}>", szFrom);
            }

            m_previousCommand = string.Format("MAIL FROM:{0}\r\n", szFrom);
            this.Send(m_previousCommand);
            this._ReceiveResponse(ref szResponseID, ref szResponse);

            // MAIL FROM must be accepted with a 2xx reply, or the send stops before any recipient.
            if ( szResponseID[0] != '2' )
            {
                SmtpServerException ep = new SmtpServerException(szResponseID, szResponse);
                ep.SmtpConversation = m_smtpConversation.ToString();
                ep.Server = m_server.Copy();
                ep.PreviousCommand = m_previousCommand;
                throw ep;
            }

            // RCPT TO 

            AddressCollection tos = recipients;
            int nSucceedToCount = 0;
            // Each recipient gets its own RCPT TO and reply; nSucceedToCount counts the accepted
            // ones.
            for (int i = 0; i < tos.Count; i++)
            {
                MailAddress head = tos[i] as MailAddress;

                // ToRcptToString gives the default command. It is replaced below only when DSN
                // options are set and the address has no Additional text.
                m_previousCommand = head.ToRcptToString();

                if (head.Additional.Length == 0)
                {
                    if (m_server.DeliveryNotification != DeliveryNotificationOptions.None)
                    {
                        string delivernotification = "";

                        // Never overrides the other flags. Otherwise SUCCESS, FAILURE and DELAY
                        // are joined with commas: OnSuccess|OnFailure gives "SUCCESS,FAILURE,",
                        // which trims to "NOTIFY=SUCCESS,FAILURE", and the command becomes "RCPT
                        // TO:<x> NOTIFY=SUCCESS,FAILURE ORCPT=rfc822;x".
                        if ((m_server.DeliveryNotification & DeliveryNotificationOptions.Never) == DeliveryNotificationOptions.Never)
                        {
                            delivernotification = "NOTIFY=NEVER";
                        }
                        else
                        {
                            if ((m_server.DeliveryNotification & DeliveryNotificationOptions.OnSuccess) == DeliveryNotificationOptions.OnSuccess)
                            {
                                delivernotification = "SUCCESS,";
                            }

                            if ((m_server.DeliveryNotification & DeliveryNotificationOptions.OnFailure) == DeliveryNotificationOptions.OnFailure)
                            {
                                delivernotification += "FAILURE,";
                            }

                            if ((m_server.DeliveryNotification & DeliveryNotificationOptions.Delay) == DeliveryNotificationOptions.Delay)
                            {
                                delivernotification += "DELAY,";
                            }

                            // TrimEnd removes the trailing comma left by the last flag appended.
                            delivernotification = delivernotification.TrimEnd(", ".ToCharArray());

                            if (delivernotification.Length > 0)
                            {
                                delivernotification = "NOTIFY=" + delivernotification;
                            }
                        }

                        // When none of the known flags was set, the default command from
                        // ToRcptToString stays.
                        if (delivernotification.Length > 0)
                        {
                            m_previousCommand = string.Format("RCPT TO:<{0}> {1} ORCPT=rfc822;{2}\r\n", head.Address, delivernotification, head.Address);
                        }
                    }
                }

                this.Send(m_previousCommand);
                this._ReceiveResponse(ref szResponseID, ref szResponse);

                // A refused recipient is recorded in m_recipientFailed with its exception.
                // OnRcptToError decides whether the session goes on, or RcptToErrorContinue
                // decides when there is no handler.
                if (szResponseID[0] != '2')
                {
                    MailAddress failedHead = head.Copy();
                    SmtpServerException ep = new SmtpServerException(szResponseID, szResponse);
                    ep.SmtpConversation = m_smtpConversation.ToString();
                    ep.Server = m_server.Copy();
                    ep.PreviousCommand = m_previousCommand;
                    failedHead.InnerTag = ep;
                    m_recipientFailed.Add(failedHead);
                    if (this.OnRcptToError != null)
                    {
                        bool cancel = false;
                        // The handler gets RcptToErrorContinue as the default for sendNext and may
                        // change it. Setting cancel aborts the whole send with
                        // SmtpTerminatedException, and leaving sendNext false rethrows this
                        // recipient's refusal.
                        bool sendNext = m_rcpttoContinue;
                        OnRcptToError(this,
                                   szResponse,
                                   head.Address,
                                   ref sendNext,
                                   ref cancel);

                        if (cancel)
                        {
                            throw new SmtpTerminatedException();
                        }

                        if (sendNext == false)
                        {
                            throw ep;
                        }
                    }
                    else if(m_rcpttoContinue == false)
                    {
                       throw ep;
                    }
                }
                else
                {
                    // Only 2xx replies count as accepted recipients.
                    nSucceedToCount += 1;
                }
            }

            // If every recipient was refused, the last reply is thrown, so DATA is not sent
            // without at least one accepted recipient.
            if (nSucceedToCount == 0)
            {
                SmtpServerException ep = new SmtpServerException(szResponseID, szResponse);
                ep.SmtpConversation = m_smtpConversation.ToString();
                ep.Server = m_server.Copy();
                ep.PreviousCommand = m_previousCommand;
                throw ep;
            }

            // A null body means a recipient test: the session ends here, after RCPT TO.
            if (mail == null)
            {
                return;
            }

            m_previousCommand = "DATA\r\n";
            Send(m_previousCommand);

            this._ReceiveResponse(ref szResponseID, ref szResponse);
            // DATA is expected to be accepted with a 3xx reply such as 354; a 2xx reply is
            // accepted too.
            if (szResponseID[0] != '3' && szResponseID[0] != '2' )
            {
                SmtpServerException ep = new SmtpServerException(szResponseID, szResponse);
                ep.SmtpConversation = m_smtpConversation.ToString();
                ep.Server = m_server.Copy();
                ep.PreviousCommand = m_previousCommand;
                throw ep;
            }

            // m_sendingMail is true only while the body is sent, so Send appends the final
            // "\r\n.\r\n" and progress events fire. m_bytesSent and m_dataSize restart for this
            // message.
            m_sendingMail = true;
            m_bytesSent = 0;
            m_dataSize = mail.Length;

            // The transcript gets a placeholder with the body length, for example "[Data Stream:
            // 2048]", instead of the body itself.
            m_previousCommand = string.Format("[Data Stream: {0}]\r\n", mail.Length);
            m_smtpConversation.Append(m_previousCommand);
            _Log(m_previousCommand);
            this.Send(mail);
            m_sendingMail = false;

            // The reply after the terminating dot tells whether the server accepted the message.
            this._ReceiveResponse(ref szResponseID, ref szResponse);

            if (szResponseID[0] != '3' && szResponseID[0] != '2' )
            {
                SmtpServerException ep = new SmtpServerException(szResponseID, szResponse);
                ep.SmtpConversation = m_smtpConversation.ToString();
                ep.Server = m_server.Copy();
                ep.PreviousCommand = m_previousCommand;
                throw ep;
            }
        }

        /// <summary>
        /// Send raw Email stream via existed smtp connection
        /// </summary>
        /// <param name="mail">Email</param>
        public void SendMail(SmtpMail mail)
        {
            // The connection's delivery notification is set to this mail's value for the send, so
            // RCPT TO uses per-mail DSN options, and the previous value is put back afterwards.
            DeliveryNotificationOptions orgNotification = DeliveryNotificationOptions.None;
            if (m_server != null)
            {
                orgNotification = m_server.DeliveryNotification;
                m_server.DeliveryNotification = mail.DeliveryNotification;
            }

            // A non-empty return path is used as the envelope sender; otherwise From is used.
            SendMail(mail.EncodedContent, 
                (mail.ReturnPath.Address.Length == 0) ? mail.From : mail.ReturnPath, 
                mail.Recipients);

            if (m_server != null)
            {
                m_server.DeliveryNotification = orgNotification;
            }
        }

        private void _ConnectHelo(SmtpServer smtpServer, bool bAuth)
        {
            // Greets the server and, when bAuth is true and both user and password are set, logs
            // in. EHLO is sent when requested, when credentials exist, or when DSN options are
            // set; otherwise HELO is sent. The mechanism is the configured one, or for AuthAuto,
            // the one chosen from the AUTH line of the EHLO reply. OnAuthorized fires after a
            // login and can still cancel the session.
            if (smtpServer.EHLO || (smtpServer.User.Length > 0 && smtpServer.Password.Length > 0)
                || (smtpServer.DeliveryNotification != DeliveryNotificationOptions.None))
            {
                this.Send(string.Format("EHLO {0}\r\n", smtpServer.HeloDomain));
            }
            else
            {
                this.Send(string.Format("HELO {0}\r\n", smtpServer.HeloDomain));
            }

            string id = "";
            string response = "";

            this._ReceiveResponse(ref id, ref response);
            // Only a 2xx greeting reply lets the session go on.
            if (id[0] != '2')
            {
                SmtpServerException ep = new SmtpServerException(id, response);
                ep.SmtpConversation = m_smtpConversation.ToString();
                ep.Server = m_server.Copy();
                ep.PreviousCommand = m_previousCommand;
                throw ep;
            }

            // The STARTTLS path passes false on its first greeting, so the login happens only
            // after encryption is in place.
            if (bAuth == false || smtpServer.User.Length == 0 || smtpServer.Password.Length == 0)
            {
                return;
            }

            // The reply is upper-cased, so mechanism names match regardless of case.
            string strResponse = response.ToUpper();
            int pos = strResponse.IndexOf("AUTH ");
            SmtpAuthType authType = smtpServer.AuthType;
            // Without an AUTH line, AuthAuto has nothing to choose from and fails, while an
            // explicitly configured mechanism is still attempted.
            if (pos == -1 )
            {
                if (authType == SmtpAuthType.AuthAuto)
                {
                    SmtpServerException ep = new SmtpServerException("500", "No supported authentication marshal found!");
                    ep.SmtpConversation = m_smtpConversation.ToString();
                    ep.Server = m_server.Copy();
                    ep.PreviousCommand = m_previousCommand;
                    throw ep;
                }
            }
            else
            {
                // Keeps only the AUTH line onward: "250-SIZE 100\r\n250 AUTH PLAIN LOGIN\r\n"
                // reduces to "AUTH PLAIN LOGIN\r".
                strResponse = strResponse.Substring(pos);
                pos = strResponse.IndexOf('\n');
                if (pos != -1)
                {
                    strResponse = strResponse.Substring(0,pos);
                }
            }

            // The preference order is fixed as LOGIN, CRAM-MD5, NTLM, PLAIN, MSN, and matching is
            // by substring, so "AUTH PLAIN LOGIN" selects LOGIN.
            if (authType == SmtpAuthType.AuthAuto)
            {
                if (strResponse.IndexOf("LOGIN") != -1)
                {
                    authType = SmtpAuthType.AuthLogin;
                }
                else if (strResponse.IndexOf("CRAM-MD5") != -1)
                {
                    authType = SmtpAuthType.AuthCRAM5;
                }
                else if (strResponse.IndexOf("NTLM") != -1)
                {
                    authType = SmtpAuthType.AuthNTLM;
                }
                else if (strResponse.IndexOf("PLAIN") != -1)
                {
                    authType = SmtpAuthType.AuthPlain;
                }
                else if (strResponse.IndexOf("MSN") != -1)
                {
                    authType = SmtpAuthType.AuthMSN;
                }
                else
                {
                    throw new SmtpServerException("500", "No supported authentication marshal found!");
                }
            }

            string szUser = smtpServer.User;
            string szPassword = smtpServer.Password;
            // Each helper throws SmtpServerException when the server refuses, so reaching
            // OnAuthorized means every step was accepted.
            switch (authType)
            {
                case SmtpAuthType.AuthLogin:
                    this._AUTHLOGIN(szUser, szPassword);
                    break;
                case SmtpAuthType.AuthCRAM5:
                    this._AUTHCRAM5(szUser, szPassword, null);
                    break;
                case SmtpAuthType.AuthPlain:
                    this._AUTHPLAIN(szUser, szPassword, null, null);
                    break;
                case SmtpAuthType.AuthNTLM:
                    this._AUTH(szUser, szPassword, "NTLM", null, null, null);
                    break;
                case SmtpAuthType.AuthMSN:
                    this._AUTH(szUser, szPassword, "MSN", null, null, null);
                    break;
            }

            if (OnAuthorized != null)
            {
                bool cancel = false;
                OnAuthorized(this, ref cancel);
                if (cancel)
                {
                    throw new SmtpTerminatedException();
                }
            }
        }

        protected internal void _Connect(MailAddress address, SmtpServer myserver)
        {   
            // Looks up servers for the given address and connects to the first that works, with
            // the same failover rules as SendRawMail. A given myserver supplies HELO domain, MAIL
            // FROM and DSN settings but no proxy settings.
            MailAddress head = address;

            SmtpServer[] smtpServers = null;
            // A null DNS server setting becomes empty, which selects the lookup without an
            // explicit server.
            if ( m_DnsServerIP == null )
            {
                m_DnsServerIP = "";
            }

            if (m_DnsServerIP.Length > 0)
            {
                smtpServers = DnsQueryEx.QueryServers(head.Address,m_DnsServerIP);
            }
            else
            {
                smtpServers = DnsQueryEx.QueryServers(head.Address);
            }

            int total = smtpServers.Length;

            // A user cancel stops at once; other failures move to the next server, and the last
            // one is rethrown.
            for (int i = 0; i < total; i++)
            {
                try
                {
                    SmtpServer smtpServer = smtpServers[i];
                    if (myserver != null)
                    {
                        smtpServer.HeloDomain = myserver.HeloDomain;
                        smtpServer.MailFrom = myserver.MailFrom;
                        smtpServer.DeliveryNotification = myserver.DeliveryNotification;
                    }

                    this.Connect(smtpServer);
                }
                catch (SmtpTerminatedException ep)
                {
                    throw ep;
                }
                catch (System.Exception ep)
                {
                    if (i == total - 1) throw ep;
                    continue;
                }

                break;
            }
        }

        //connect to smtp servers
        private void Connect(SmtpMail mail, SmtpServer myserver)
        {
            // The first recipient is the lookup key. Each candidate takes the mail's DSN setting,
            // and a given myserver supplies HELO domain, MAIL FROM and proxy settings.
            AddressCollection tos = mail.Recipients;

            if (tos.Count == 0)
            {
                throw new System.Exception("No recipient found!");
            }

            MailAddress head = tos[0] as MailAddress;

            SmtpServer[] smtpServers = null;
            if (m_DnsServerIP == null)
            {
                m_DnsServerIP = "";
            }

            if (m_DnsServerIP.Length > 0)
            {
                smtpServers = DnsQueryEx.QueryServers(head.Address, m_DnsServerIP);
            }
            else
            {
                smtpServers = DnsQueryEx.QueryServers(head.Address);
            }

            int total = smtpServers.Length;

            // Same failover as SendRawMail: a cancel ends the search, other failures try the next
            // server, and the last failure is rethrown.
            for (int i = 0; i < total; i++)
            {
                try
                {
                    SmtpServer smtpServer = smtpServers[i];
                    if (myserver != null)
                    {
                        smtpServer.HeloDomain = myserver.HeloDomain;
                        smtpServer.MailFrom = myserver.MailFrom;
                        smtpServer.ProxyProtocol = myserver.ProxyProtocol;
                        smtpServer.SocksProxyPassword = myserver.SocksProxyPassword;
                        smtpServer.SocksProxyUser = myserver.SocksProxyUser;
                        smtpServer.SocksProxyPort = myserver.SocksProxyPort;
                        smtpServer.SocksProxyServer = myserver.SocksProxyServer;
                    }

                    smtpServer.DeliveryNotification = mail.DeliveryNotification;

                    this.Connect(smtpServer);
                }
                catch (SmtpTerminatedException ep)
                {
                    throw ep;
                }
                catch (System.Exception ep)
                {
                    if (i == total - 1) throw ep;
                    continue;
                }

                break;
            }
        }

        private HeaderCollection _ParseHeader(byte[] buffer, int start)
        {
            // Splits a header block that begins at start into HeaderItem entries. The block is cut
            // at the blank line found by SeekBlankLineEnd and at 20480 bytes. A line whose
            // following line starts with a space (32) or a tab (9) is joined with it as one folded
            // header, and only lines that contain a colon become entries.
            HeaderCollection headers = new HeaderCollection();
            ByteCursor segments = (ByteCursor)buffer;

            segments = ByteCursor.Advance(segments, start);

            ByteCursor segLastEnd = segments.SeekBlankLineEnd();
            byte[] temp = null;
            int maxSize = 20480;
            int len;
            if (segLastEnd != null)
            {
                // Caps the copied block at maxSize bytes; for example, a 30000-byte head keeps its
                // first 20480 bytes.
                len = ByteCursor.Distance(segLastEnd, segments);
                if (len >= maxSize)
                    len = maxSize;
                temp = new byte[len];
                Buffer.BlockCopy(buffer, segments.Position, temp, 0, len);
                segments = (ByteCursor)temp;
            }

            // Also caps the case with no blank line found, so parsing never reads past 20480
            // bytes.
            if (segments.Remaining > maxSize)
            {
                temp = new byte[maxSize];
                Buffer.BlockCopy(segments.Buffer, segments.Position, temp, 0, maxSize);
                segments = (ByteCursor)temp;
            }

            ByteCursor segs = segments.Copy();
            ByteCursor seg = segs.Copy();
            // seg steps line by line while segs marks the start of the current header. segs moves
            // only when a line does not begin with a space or tab, so continuation lines stay in
            // the same header.
            while ((seg = seg.SkipLine()) != null)
            {
                if (seg.Current != 32 && seg.Current != 9)
                {
                    String strLine = segs.ToString(ByteCursor.Distance(seg, segs)).Trim("\r\n \t".ToCharArray());
                    if (strLine.Length > 0 && strLine.IndexOf(":") != -1)
                    {

                        HeaderItem item = new HeaderItem(strLine);
                        headers.Add(item);
                    }
                    segs = seg;
                }

            }

            // The last header has no following line to end it, so it is added here after the loop.
            if (segs != null)
            {
                String strLine = segs.ToString().Trim("\r\n \t".ToCharArray());
                if (strLine.Length > 0 && strLine.IndexOf(":") != -1)
                {
                    HeaderItem item = new HeaderItem(strLine);
                    headers.Add(item);
                }
            }

            return headers;
        }

        private HeaderCollection _ReceiveHeader(ref int nStatus, ref string strResponse, bool bParseHeaders)
        {
            // Reads the head of one HTTP response from the proxy. It peeks until "\r\n\r\n" is
            // buffered, parses the head, then consumes exactly the head's bytes with _GetBytes.
            // The status is the token after the first space, so "HTTP/1.1 407 Proxy Authentication
            // Required" gives 407. With bParseHeaders, a positive Content-Length body is read and
            // dropped so the next response starts cleanly.
            strResponse = "";

            nStatus = 500;

            // Peeked only: the bytes stay queued in the socket until _GetBytes below reads them.
            string response = _ReceiveUtill("\r\n\r\n");

            int pos = response.IndexOf("\r\n\r\n");


            strResponse = response.Substring(0, pos);
            // pos now counts the head plus the blank line, which is the number of bytes _GetBytes
            // consumes.
            pos += "\r\n\r\n".Length;

            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(strResponse);
            HeaderCollection headers = _ParseHeader(bytes, 0);

            _GetBytes(pos);

            pos = response.IndexOf(" ");
            if (pos == -1)
            {
                throw new ProxyServerException(500, strResponse);
            }

            pos += 1;

            int pos2 = response.IndexOfAny(" \t\r\n".ToCharArray(), pos);
            if (pos2 == -1)
            {
                throw new ProxyServerException(500, strResponse);
            }

            string szStatus = response.Substring(pos, pos2 - pos);

            // A status token that is not a number leaves nStatus at the default 500.
            try
            {
                nStatus = int.Parse(szStatus);
            }
            catch (System.Exception ep)
            {
            }

            if (bParseHeaders == true)
            {

                pos = headers.SearchKey("Content-Length");

                if (pos >= 0)
                {
                    int nContentLen = 0;
                    try
                    {
                        nContentLen = int.Parse((headers[pos] as HeaderItem).HeaderValue);
                    }
                    catch (Exception exp)
                    {
                        throw new ProxyServerException(nStatus, strResponse);
                    }

                    // The body is discarded; only its length matters, so the socket is left at the
                    // start of the next response.
                    if (nContentLen > 0)
                    {
                        _GetBytes(nContentLen);
                    }
                }
            }

            return headers;
        }

        private byte[] _GetBytes(int count)
        {
            // Reads exactly count bytes, looping because one receive may return fewer. Each
            // _Receive applies the timeout and throws if the peer closes.
            byte[] buf = new byte[count];
            int nOffset = 0;
            int nRest = buf.Length;

            while (nRest > 0)
            {
                int nCount = _Receive(buf, nOffset, nRest);

                nRest -= nCount;
                nOffset += nCount;
            }

            return buf;
        }

        private void _Socks4Authentication(SmtpServer smtpServer, SocksProxyProtocol proto)
        {
            // Connects to the configured proxy and asks it for a tunnel to the SMTP server using
            // proto: SOCKS4 is built inline, while SOCKS5 and HTTP CONNECT are delegated. After
            // this the session talks SMTP over the same socket as if directly connected.
            // OnConnected fires once when _Connect reaches the proxy and again here after the
            // tunnel is ready.
            _Connect(smtpServer.SocksProxyServer, smtpServer.SocksProxyPort);

            switch (proto)
            {
                case SocksProxyProtocol.Socks4:
                     // SOCKS4 carries only an IPv4 address, so the destination is resolved locally
                     // and its first address must be IPv4.
                     System.Net.IPHostEntry hostEntry = System.Net.Dns.GetHostEntry(smtpServer.Server);
                    if (hostEntry.AddressList.Length == 0)
                    {
                        throw new System.Exception("No IP address for dest server found!");
                    }

                    System.Net.IPAddress ip = hostEntry.AddressList[0];

                    if (ip.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
                    {
                        throw new System.Exception("Socks4 Proxy does not support IPv6 Address");
                    }


                    // Request size: version and command (2) + port (2) + address (4) + user id +
                    // terminating zero (1) = 9 + user length; for example, user "abc" gives 12
                    // bytes.
                    int size = 9 + smtpServer.SocksProxyUser.Length;
                    ByteCursor seg = (ByteCursor)new byte[size];
                    // The request starts with version 4 and command 1, as in the SOCKS4 connect
                    // request.
                    seg.SetCurrent(4);
                    seg = ByteCursor.Increment(seg);
                    seg.SetCurrent(1);
                    seg = ByteCursor.Increment(seg);

                    // BitConverter returns host byte order, and writing the bytes back to front
                    // sends the port high byte first on a little-endian host; port 25 goes out as
                    // 00 19.
                    byte[] data = BitConverter.GetBytes((ushort)smtpServer.Port);
                    for (int i = data.Length - 1; i >= 0; i--)
                    {
                        seg.SetCurrent(data[i]);
                        seg = ByteCursor.Increment(seg);
                    }

                    Buffer.BlockCopy(ip.GetAddressBytes(), 0, seg.Buffer, seg.Position, 4);

                    seg = ByteCursor.Advance(seg, 4);

                    if (smtpServer.SocksProxyUser.Length > 0)
                    {
                        byte[] buffer = System.Text.Encoding.ASCII.GetBytes(smtpServer.SocksProxyUser);
                        Buffer.BlockCopy(buffer, 0, seg.Buffer, seg.Position, buffer.Length);
                        seg = ByteCursor.Advance(seg, buffer.Length);
                    }

                    seg.SetCurrent(0);
                    seg = ByteCursor.Increment(seg);

                    _ModeNone(seg.Buffer, false);
                    // The SOCKS4 reply is 8 bytes, and its second byte is the status: 90 means
                    // granted, and 91 to 93 are the listed refusals.
                    byte[] response = _GetBytes(8);
                    byte resCode = response[1];
                    if (resCode != 90)
                    {
                        switch (resCode)
                        {
                            case 91:
                                throw new ProxyServerException(resCode, "Request rejected or failed.");
                            case 92:
                                throw new ProxyServerException(resCode, "Request rejected becasue SOCKS server cannot connect to identd on the client.");
                            case 93:
                                throw new ProxyServerException(resCode, "Request rejected because the client program and identd report different user-ids.");
                            default:
                                throw new ProxyServerException(resCode, "Unknown error with socks4 proxy server.");
                        }
                    }

                    break;
                case SocksProxyProtocol.Socks5:
                   _Socks5Request(smtpServer, smtpServer.ProxyProtocol, true);
                    break;
                case SocksProxyProtocol.Http:
                    _HttpConnect(smtpServer, smtpServer.ProxyProtocol, true, true);
                    break;
            }

            if (OnConnected != null)
            {
                bool cancel = false;
                OnConnected(this, ref cancel);
                if (cancel)
                {
                    throw new SmtpTerminatedException();
                }
            }

            m_smtpConversation.Append("Proxy server responds OK.\r\n\r\n");
            _Log("Proxy server responds OK.\r\n\r\n");
        }

        private void _Socks5Request(SmtpServer smtpServer, SocksProxyProtocol proto, bool auth)
        {
            // Runs the SOCKS5 exchange on the already connected proxy socket: method negotiation,
            // an optional user/password login, then a CONNECT request that names the SMTP server
            // by IPv4, IPv6 or host name. The bound address in the reply is read and dropped, so
            // the next bytes on the socket are the SMTP greeting.
            IPAddress ip = null;
            try
            {
                // A literal IP address selects an address-type request; anything else goes to the
                // proxy as a host name to resolve.
                ip = IPAddress.Parse(smtpServer.Server);
            }
            catch (System.Exception ep)
            {
                ip = null;
            }

            // Greeting: version 5, the method count and method 0 (no login), plus method 2 when
            // both proxy user and password are set.
            int sSize = 3;
            if (smtpServer.SocksProxyUser.Length > 0 && smtpServer.SocksProxyPassword.Length > 0)
            {
                sSize += 1;
            }

            ByteCursor seg = (ByteCursor)new byte[sSize];
            seg.SetCurrent(5);
            seg = ByteCursor.Increment(seg);
            seg.SetCurrent((byte)((sSize==4)?2:1));
            seg = ByteCursor.Increment(seg);
            seg.SetCurrent(0);
            seg = ByteCursor.Increment(seg);
            if (sSize == 4)
            {
                // Authentication required
                seg.SetCurrent((byte)2);
                seg = ByteCursor.Increment(seg);
            }

            _ModeNone(seg.Buffer, false);
            byte[] response = _GetBytes(2);

            // The second reply byte is the chosen method; 255 means the proxy accepted none of the
            // offered ones.
            if (response[1] == 255)
            {
                throw new ProxyServerException(255, "None of the authentication method was accepted by socks5 proxy server.");
            }

            if (response[1] == 2)
            {
                //Username/Password authentication protocol
                //+----+------+----------+------+----------+
                //|VER | ULEN |  UNAME   | PLEN |  PASSWD  |
                //+----+------+----------+------+----------+
                //| 1  |  1   | 1 to 255 |  1   | 1 to 255 |
                //+----+------+----------+------+----------+
                if (smtpServer.SocksProxyUser.Length == 0 || smtpServer.SocksProxyPassword.Length == 0)
                {
                    throw new ProxyServerException(2, "User authentication is required by socks5 proxy server.");
                }

                // Login packet: version + ULEN + user + PLEN + password = user length + password
                // length + 3. Both lengths are written as single bytes.
                sSize = smtpServer.SocksProxyUser.Length + smtpServer.SocksProxyPassword.Length + 3;
                seg = (ByteCursor)new byte[sSize];
                seg.SetCurrent(0x01);
                seg = ByteCursor.Increment(seg);
                seg.SetCurrent((byte)smtpServer.SocksProxyUser.Length);
                seg = ByteCursor.Increment(seg);
                Buffer.BlockCopy(System.Text.Encoding.ASCII.GetBytes(smtpServer.SocksProxyUser),0,seg.Buffer,seg.Position,smtpServer.SocksProxyUser.Length);
                seg = ByteCursor.Advance(seg,smtpServer.SocksProxyUser.Length);
                seg.SetCurrent((byte)smtpServer.SocksProxyPassword.Length);
                seg = ByteCursor.Increment(seg);
                Buffer.BlockCopy(System.Text.Encoding.ASCII.GetBytes(smtpServer.SocksProxyPassword), 0, seg.Buffer, seg.Position, smtpServer.SocksProxyPassword.Length);
                seg = ByteCursor.Advance(seg, smtpServer.SocksProxyPassword.Length);

                _ModeNone(seg.Buffer, false);

                response = _GetBytes(2);

                // A second reply byte of 0 means the login was accepted.
                if (response[1] != 0)
                {
                    throw new ProxyServerException(response[1], "Socks5 Proxy Bad Username/Password.");
                }
            }

            // The port bytes are written in reverse below, giving high byte first on a
            // little-endian host.
            byte[] portByte = BitConverter.GetBytes((ushort)smtpServer.Port);
            if (ip != null)
            {
                // An address request is 6 + address length bytes: version, command, reserved,
                // type, the address and two port bytes, which makes 10 for IPv4 and 22 for IPv6.
                byte[] ipByte = ip.GetAddressBytes();
                //IPv4 or IPv6
                if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    //IPv4
                    seg = (ByteCursor)new byte[6 + ipByte.Length];
                    // version
                    seg.SetCurrent(0x05);
                    seg = ByteCursor.Increment(seg);
                    // command establish a connection
                    seg.SetCurrent(0x01);
                    seg = ByteCursor.Increment(seg);
                    // reserved
                    seg.SetCurrent(0x00);
                    seg = ByteCursor.Increment(seg);
                    // appended address type

                    seg.SetCurrent(0x01);
                    seg = ByteCursor.Increment(seg);
                    Buffer.BlockCopy(ipByte, 0, seg.Buffer, seg.Position, ipByte.Length);
                    seg = ByteCursor.Advance(seg, ipByte.Length);
                    for (int i = portByte.Length - 1; i >= 0; i--)
                    {
                        seg.SetCurrent(portByte[i]);
                        seg = ByteCursor.Increment(seg);
                    }
                }
                else if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                {
                    //ipv6
                    seg = (ByteCursor)new byte[6 + ipByte.Length];
                    // version
                    seg.SetCurrent(0x05);
                    seg = ByteCursor.Increment(seg);
                    // command establish a connection
                    seg.SetCurrent(0x01);
                    seg = ByteCursor.Increment(seg);
                    // reserved
                    seg.SetCurrent(0x00);
                    seg = ByteCursor.Increment(seg);
                    // appended address type
                    seg.SetCurrent(0x04);
                    seg = ByteCursor.Increment(seg);
                    Buffer.BlockCopy(ipByte, 0, seg.Buffer, seg.Position, ipByte.Length);
                    seg = ByteCursor.Advance(seg, ipByte.Length);
                    for (int i = portByte.Length - 1; i >= 0; i--)
                    {
                        seg.SetCurrent(portByte[i]);
                        seg = ByteCursor.Increment(seg);
                    }
                }
                else
                {
                    throw new System.Exception("Unknown dest AddressFamily.");
                }
            }
            else
            {
                //DOMAIN
                sSize = 7 + smtpServer.Server.Length;
                // A host-name request adds one length byte before the name, giving 7 + name
                // length; "mail.example.com" (16 characters) gives 23 bytes.
                seg = (ByteCursor)new byte[sSize];
                // version
                seg.SetCurrent(0x05);
                seg = ByteCursor.Increment(seg);
                // command establish a connection
                seg.SetCurrent(0x01);
                seg = ByteCursor.Increment(seg);
                // reserved
                seg.SetCurrent(0x00);
                seg = ByteCursor.Increment(seg);
                // appended address type
                seg.SetCurrent(0x03);
                seg = ByteCursor.Increment(seg);
                // The name length is one byte, so the name must be at most 255 characters.
                seg.SetCurrent((byte)smtpServer.Server.Length);
                seg = ByteCursor.Increment(seg);
                Buffer.BlockCopy(System.Text.Encoding.ASCII.GetBytes(smtpServer.Server),0,seg.Buffer,seg.Position, smtpServer.Server.Length);
                seg = ByteCursor.Advance(seg, smtpServer.Server.Length);
                for (int i = portByte.Length - 1; i >= 0; i--)
                {
                    seg.SetCurrent(portByte[i]);
                    seg = ByteCursor.Increment(seg);
                }
            }

             _ModeNone(seg.Buffer, false);
            // Reads the fixed reply part plus one more byte: version, status, reserved, address
            // type and the first byte of the bound address; status 0 means success.
            response = _GetBytes(5);
            int errCode = response[1];
            if (errCode != 0)
            {
                switch(errCode)
                {
                    case 1:
                        throw new ProxyServerException(errCode, "General SOCKS server failure.");
                    case 2:
                        throw new ProxyServerException(errCode, "Connection not allowed by ruleset.");
                    case 3:
                        throw new ProxyServerException(errCode, "Network unreachable.");
                    case 4:
                        throw new ProxyServerException(errCode, "Host unreachable.");
                    case 5:
                        throw new ProxyServerException(errCode, "Connection refused.");
                    case 6:
                        throw new ProxyServerException(errCode, "TTL expired.");
                    case 7:
                        throw new ProxyServerException(errCode, "Command not supported.");
                    case 8:
                        throw new ProxyServerException(errCode, "Address type not supported.");
                    default:
                        throw new ProxyServerException(errCode, "Unknown error with socks5 proxy server.");
                }
            }

            // The rest of the bound address is still on the socket: IPv4 leaves 3 address bytes
            // plus 2 port bytes (5), and IPv6 leaves 15 + 2 (17).
            if (response[3] == 1)
            {
                //IPv4
                sSize = 5;
            }
            else if (response[3] == 4)
            {
                //IPv6
                sSize = 17;
            }
            else
            {
                //Domain name: length byte already read, rest of name plus port
                sSize = response[4] + 2;
            }

            // Consumed and discarded, which leaves the stream at the SMTP greeting.
            response = _GetBytes(sSize);
        }

        private void _HttpConnect(SmtpServer smtpServer, SocksProxyProtocol proto, bool connect, bool firstAuth)
        {
            // Opens a tunnel through an HTTP proxy with CONNECT host:port. A 200 reply finishes at
            // once. A 4xx reply that offers Proxy-Authenticate, with proxy credentials configured,
            // leads to a retry with Basic or NTLM authorization, and anything else is thrown as
            // ProxyServerException. If the proxy says Proxy-Connection: Close, a fresh socket to
            // the proxy is opened before authenticating.
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Format("CONNECT {0}:{1} HTTP/1.1\r\n",smtpServer.Server,smtpServer.Port));
            sb.Append("User-Agent: EAGetMail Client\r\n");
            sb.Append(string.Format("Host: {0}:{1}\r\n",smtpServer.Server,smtpServer.Port));
            sb.Append("Content-Length: 0\r\n");
            sb.Append("Proxy-Connection: Keep-Alive\r\n");
            // host keeps the request lines without the final blank line, so the authorized retries
            // can append Proxy-Authorization and then end the head.
            string host = sb.ToString();
            sb.Append("\r\n");

            this.Send(sb.ToString());

            int nStatus = 0;
            string strResponse="";
            HeaderCollection headers = _ReceiveHeader(ref nStatus, ref strResponse, true);

            if (nStatus == 200)
            {
                return;
            }
            else if (smtpServer.SocksProxyUser.Length == 0 || smtpServer.SocksProxyPassword.Length == 0)
            {
                // Without both proxy user and password, any status other than 200 is final.
                throw new ProxyServerException(nStatus, strResponse);
            }
            else if (nStatus < 400 || nStatus >= 500)
            {
                //Error
                throw new ProxyServerException(nStatus, strResponse);
            }

            // Every Proxy-Authenticate value is joined with spaces, so "NTLM" and "Basic realm=x"
            // become "NTLM Basic realm=x ", which is then upper-cased for matching.
            int nCount = headers.Count;
            string szProxyAuth = "";
            bool bAuthFound = false;

            for (int i = 0; i < nCount; i++)
            {
                HeaderItem item = headers[i] as HeaderItem;
                if (string.Compare("Proxy-Authenticate", item.HeaderKey, true) == 0)
                {
                    szProxyAuth += item.HeaderValue;
                    szProxyAuth += " ";
                    bAuthFound = true;
                }
            }

            if (bAuthFound == false)
            {
                throw new ProxyServerException(nStatus, strResponse);
            }

            szProxyAuth = szProxyAuth.ToUpper();            
            int nIndex = headers.SearchKey("Proxy-Connection");
            if (nIndex != -1)
            {
                string szVal = (headers[nIndex] as HeaderItem).HeaderValue.Trim(" \t\r\n;:".ToCharArray());
                if (string.Compare(szVal, "Close",true) == 0)
                {
                    // Reconnect and authenticate
                    Close();
                    // The socket was just closed, which also resets m_securing; the authorized
                    // CONNECT below goes out on this new socket to the proxy.
                    _Connect(smtpServer.SocksProxyServer, smtpServer.SocksProxyPort);
                }
            }

            // Basic is checked before NTLM, so it wins when the proxy offers both.
            if (szProxyAuth.IndexOf("BASIC ") != -1)
            {
                //Basic AUTHENTICATION
                byte[] authen = new byte[smtpServer.SocksProxyUser.Length + smtpServer.SocksProxyPassword.Length + 1];
                // Basic credentials are "user:password" in ASCII, base64-encoded; "u:p" becomes
                // "dTpw".
                Buffer.BlockCopy(System.Text.Encoding.ASCII.GetBytes(smtpServer.SocksProxyUser), 0, authen, 0, smtpServer.SocksProxyUser.Length);
                authen[smtpServer.SocksProxyUser.Length] = (byte)':';

                Buffer.BlockCopy(System.Text.Encoding.ASCII.GetBytes(smtpServer.SocksProxyPassword), 0, authen, smtpServer.SocksProxyUser.Length + 1, smtpServer.SocksProxyPassword.Length);

                sb = new StringBuilder();
                sb.Append(host);
                sb.Append(string.Format("Proxy-Authorization: Basic {0}\r\n",Convert.ToBase64String(authen)));
                sb.Append("\r\n");
                m_previousCommand = sb.ToString();
                // Sent through _SendHidden, so the credentials appear as asterisks in the
                // transcript.
                _SendHidden(m_previousCommand);

                headers = _ReceiveHeader(ref nStatus, ref strResponse, true);
                if (nStatus != 200)
                {
                    throw new ProxyServerException(nStatus, strResponse);
                }
            }
            else if (szProxyAuth.IndexOf("NTLM ") != -1)
            {
                //NTLM authentication
                IntPtr pPackageName = System.Runtime.InteropServices.Marshal.StringToBSTR("NTLM");
                // The NTLM path follows _AUTH: query the package token size, build an identity
                // from the proxy login, then two _GenClientContext rounds. Each token is sent as
                // "Proxy-Authorization: NTLM <base64>" on the head kept in host.
                IntPtr output = IntPtr.Zero;
                IntPtr pszUsername = IntPtr.Zero;
                IntPtr pDomain = IntPtr.Zero;
                IntPtr pszPassword = IntPtr.Zero;
                IntPtr input = IntPtr.Zero;
                SecurityNativeMethods.CredentialState ctx;
                ctx = new SecurityNativeMethods.CredentialState();
                ctx.IsInitialized = false;
                ctx.IsComplete = false;
                ctx.IsDelegated = false;
                Exception exception = null;
                bool handlerIsNull = true;

                handlerIsNull = false;
                IntPtr ptr = IntPtr.Zero;

                try
                {
                    // retrieve the max token size of the security package
                    IntPtr ptrPackageInfo = IntPtr.Zero;
                    // This query always uses the W entry point, while _GenClientContext still
                    // follows m_no_ipv6.
                    if (SecurityNativeMethods.QuerySecurityPackageInfoW(pPackageName, ref ptrPackageInfo) != (int)SecurityNativeMethods.NoFlags)
                    {
                        throw new Win32Exception();
                    }

                    SecurityNativeMethods.SecurityPackageInfo pi = (SecurityNativeMethods.SecurityPackageInfo)(Marshal.PtrToStructure(ptrPackageInfo, typeof(SecurityNativeMethods.SecurityPackageInfo)));
                    UInt32 maxTokenSize = pi.MaxTokenSize;
                    output = Marshal.AllocHGlobal((int)maxTokenSize);
                    SecurityNativeMethods.FreeContextBuffer(ptrPackageInfo);

                    // prepare NTLM Negotiate to send to to proxy
                    SecurityNativeMethods.AuthIdentity auth;
                    auth = new SecurityNativeMethods.AuthIdentity();
                    auth.IdentityFlags = (uint)SecurityNativeMethods.MaxTokenRetries;

                    string strUser = smtpServer.SocksProxyUser;
                    string strPassword = smtpServer.SocksProxyPassword;

                    // use the provided credentials if specified

                    string user = strUser;
                    string domain = "";

                    // Same domain/user split as in _AUTH: a slash or backslash gives domain first,
                    // an @ gives user first.
                    int pos = strUser.IndexOfAny("\\/".ToCharArray());
                    if (pos != -1)
                    {
                        domain = strUser.Substring(0, pos);
                        user = strUser.Substring(pos + 1);
                    }
                    else
                    {
                        pos = strUser.IndexOf("@");
                        if (pos != -1)
                        {
                            user = strUser.Substring(0, pos);
                            domain = strUser.Substring(pos + 1);
                        }
                    }

                    // Here pDomain holds the user name and pszUsername holds the domain; they go
                    // into User and UserPointer just as in _AUTH.
                    pDomain = Marshal.StringToBSTR(user);
                    pszUsername = (domain.Length == 0)?IntPtr.Zero:Marshal.StringToBSTR(domain);
                    pszPassword = Marshal.StringToBSTR(strPassword);

                    auth.User = pDomain;
                    auth.UserLength = (uint)user.Length;
                    auth.UserPointer = pszUsername;
                    auth.DomainLength = (uint)domain.Length;
                    auth.Password = pszPassword;
                    auth.PasswordLength = (uint)strPassword.Length;

                    // allocate unmanaged buffer for the identity and copy it
                    ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SecurityNativeMethods.AuthIdentity)));
                    Marshal.StructureToPtr(auth, ptr, handlerIsNull);

                    // As in _AUTH, "NTLM"/"NTLM" drops the identity buffer so no explicit
                    // credentials are passed.
                    if (strUser.ToUpper() == "NTLM" && strPassword.ToUpper() == "NTLM")
                    {
                        Marshal.FreeHGlobal(ptr);
                        ptr = IntPtr.Zero;
                    }

                    bool done = false;
                    uint outLen = maxTokenSize;

                    _GenClientContext(ref ctx, ptr, IntPtr.Zero, 0, output, ref outLen, ref done, pPackageName);

                    byte[] out1 = new byte[(int)outLen];
                    Marshal.Copy(output, out1, 0, (int)outLen);

                    sb = new StringBuilder();
                    sb.Append(host);
                    sb.Append(string.Format("Proxy-Authorization: NTLM {0}\r\n", Convert.ToBase64String(out1)));
                    sb.Append("\r\n");

                    m_previousCommand = sb.ToString();
                    Send(m_previousCommand);

                    // The proxy must answer the first token with a 4xx reply that carries its
                    // challenge; any other status ends the attempt.
                    headers = _ReceiveHeader(ref nStatus, ref strResponse, true);

                    if (nStatus < 400 || nStatus >= 500)
                        throw new ProxyServerException(nStatus, strResponse);

                    pos = headers.SearchKey("Proxy-Authenticate");
                    if (pos < 0)
                        throw new ProxyServerException(nStatus, strResponse);

                    string szHeaderVal = (headers[pos] as HeaderItem).HeaderValue.Trim("\r\n \t".ToCharArray());
                    // The "NTLM" prefix is removed case-insensitively, leaving only the base64
                    // challenge.
                    if (string.Compare(szHeaderVal, 0, "NTLM", 0, "NTLM".Length, true) == 0)
                    {
                        szHeaderVal = szHeaderVal.Substring("NTLM".Length).Trim("\r\n \t".ToCharArray());
                    }
                    byte[] in1 = Convert.FromBase64String(szHeaderVal);
                    input = Marshal.AllocHGlobal(in1.Length);
                    Marshal.Copy(in1, 0, input, in1.Length);

                    outLen = maxTokenSize;
                    // The second round continues the same context with the decoded challenge and
                    // writes the answer token.
                    _GenClientContext(ref ctx, ptr, input, (uint)in1.Length, output, ref outLen, ref done, pPackageName);

                    out1 = new byte[(int)outLen];
                    Marshal.Copy(output, out1, 0, (int)outLen);

                    sb = new StringBuilder();
                    sb.Append(host);
                    sb.Append(string.Format("Proxy-Authorization: NTLM {0}\r\n", Convert.ToBase64String(out1)));
                    sb.Append("\r\n");

                    m_previousCommand = sb.ToString();
                    Send(m_previousCommand);

                    headers = _ReceiveHeader(ref nStatus, ref strResponse, true);
                    // Only 200 means the tunnel is open.
                    if (nStatus != 200) throw new ProxyServerException(nStatus, strResponse);
                }
                catch (Exception ep)
                {
                    exception = ep;
                }

                //release unmanaged buffers

                if (ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptr);
                    ptr = IntPtr.Zero;
                }

                if (input != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(input);
                    input = IntPtr.Zero;
                }

                if (pDomain != IntPtr.Zero)
                {
                    Marshal.FreeBSTR(pDomain);
                    pDomain = IntPtr.Zero;
                }

                if (pszUsername != IntPtr.Zero)
                {
                    Marshal.FreeBSTR(pszUsername);
                    pszUsername = IntPtr.Zero;
                }

                if (pszPassword != IntPtr.Zero)
                {
                    Marshal.FreeBSTR(pszPassword);
                    pszPassword = IntPtr.Zero;
                }

                if (output != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(output);
                    output = IntPtr.Zero;
                }

                // The context is deleted before the credential is freed, matching the cleanup in
                // _AUTH.
                if (ctx.IsDelegated)
                {
                    SecurityNativeMethods.DeleteSecurityContext(ref ctx.ContextHandle);
                    ctx.IsDelegated = false;
                }

                if (ctx.IsComplete)
                {
                    SecurityNativeMethods.FreeCredentialsHandle(ref ctx.CredentialHandle);
                    ctx.IsComplete = false;
                }

                if (pPackageName != IntPtr.Zero)
                {
                    Marshal.FreeBSTR(pPackageName);
                    pPackageName = IntPtr.Zero;
                }

                // Rethrown only after every native buffer and handle above has been released.
                if (exception != null)
                {
                    throw exception;
                }
            }
            else
            {
                // A proxy offering neither Basic nor NTLM ends the connect here.
                throw new ProxyServerException(nStatus, strResponse);
            }
        }

        private string _ReceiveUtill(string szTerminator)
        {
            // Waits until szTerminator shows up in the socket's receive queue and returns all text
            // peeked so far, without consuming it. Each round peeks up to nSizeWant bytes and
            // widens the window by 256 whenever more data has arrived, so a long head is
            // eventually seen whole. OnIdle runs while nothing is readable, and the loop throws on
            // timeout or when the peer closes.
            System.DateTime begin = System.DateTime.Now;
            int nRead = 0;
            int nSizeWant=256;
            int nLastSize = 0;
            while (true)
            {
                System.DateTime now = System.DateTime.Now;
                // Ticks are 100 ns, so dividing by 10,000,000 gives whole seconds; with the
                // default 60, the check throws once 61 seconds have passed.
                long secs = (now.Ticks-begin.Ticks)/10000000;
                if (secs > this.m_timeout)
                {
                    throw new System.Net.Sockets.SocketException(10060);
                }

                // A zero-timeout poll returns at once; the 5 ms sleep below keeps the wait from
                // spinning.
                bool ret = m_sock.Poll(0, System.Net.Sockets.SelectMode.SelectRead);
                if (ret == false)
                {
                    if (OnIdle != null)
                    {
                        bool cancel = false;
                        OnIdle(this, ref cancel);
                        if (cancel) throw new SmtpTerminatedException();
                    }

                    Thread.Sleep(5);
                    continue;
                }
            
                byte[] buffer = new byte[nSizeWant];
                // Peek leaves the bytes queued, so _ReceiveHeader can later consume exactly the
                // head with _GetBytes.
                nRead = m_sock.Receive(buffer, 0, nSizeWant, System.Net.Sockets.SocketFlags.Peek);

                // A readable socket that yields 0 bytes has been closed by the peer.
                if (nRead == 0)
                {
                    throw new System.Net.Sockets.SocketException(10064);
                }

                string strTemp = System.Text.Encoding.ASCII.GetString(buffer, 0, nRead);

                if (strTemp.IndexOf(szTerminator) != -1)
                {
                    return strTemp;
                }

                // The window grows only after new data arrived: if 256 bytes are peeked with no
                // terminator, the next peek asks for 512.
                if (nLastSize != nRead)
                {
                    nLastSize = nRead;
                    nSizeWant += 256;
                }
            }
        }

        /// <summary>
        /// Send an email via the smtp service queue; not supported on this platform.
        /// </summary>
        /// <param name="server">smtp server info</param>
        /// <param name="mail">The email to be send</param>
        public void SendMailToQueue(SmtpServer server, SmtpMail mail)
        {
            // This method throws NotSupportedException on every call.
            throw new System.NotSupportedException("SendMailToQueue is not supported in .NET Compact Framework!");
        }

        /// <summary>
        /// Terminate the send mail job in queue of smtp service; not supported on this platform.
        /// </summary>
        /// <param name="MessageID">The email's message-id to be cancel.</param>
        public void CancelMailInQueue(string MessageID)
        {
            // This method throws NotSupportedException on every call.
            throw new System.NotSupportedException("CancelMailInQueue is not supported in .NET Compact Framework!");
        }

        ///<summary>
        /// Connect to smtp server and login.
        /// </summary>
        /// <param name="server">The smtp server that will be connected</param>
        /// <seealso cref="Quit"/>
        public void Connect(SmtpServer server)
        {
            // The session works on server.Copy(), so changes such as forcing EHLO for STARTTLS are
            // made on the copy held in m_server.
            m_server = server.Copy();
            m_sendingMail = false;

            // A non-empty proxy host routes through _Socks4Authentication, which handles every
            // proxy protocol; otherwise the socket connects straight to the server.
            if (server.SocksProxyServer.Length > 0)
            {
                _Socks4Authentication(m_server, m_server.ProxyProtocol);
            }
            else
            {
                _Connect(m_server.Server, m_server.Port);
            }

            SmtpConnectType ctype = m_server.ConnectType;

            // ConnectNormal: greeting, then HELO/EHLO with login, and no encryption.
            if (ctype == SmtpConnectType.ConnectNormal)
            {
                _ReceiveWelcome();
                _ConnectHelo(m_server, true);
                return;
            }
            else if (ctype == SmtpConnectType.ConnectSSLAuto)
            {
                // SSLAuto uses STARTTLS on ports 25 and 587 and direct TLS on any other port; port
                // 465, for example, gets direct TLS.
                ctype = (
                         (m_server.Port == 25) || (server.Port == 587)
                        ) ? 
                        SmtpConnectType.ConnectSTARTTLS : SmtpConnectType.ConnectDirectSSL;
            }

            if (ctype == SmtpConnectType.ConnectDirectSSL)
            {                
                // Direct TLS runs the handshake before the greeting, which then arrives encrypted.
                // m_securing is set only after the handshake, and from then on Send and
                // _SecureReceive go through the TLS layer.
                _Secure(null);
                m_securing = true;

                _ReceiveWelcome();
                _ConnectHelo(m_server, true);
                return;
            }
            else if (ctype == SmtpConnectType.ConnectSTARTTLS)
            {
                _ReceiveWelcome();
                // STARTTLS is an extension, so EHLO is forced, and the first greeting skips the
                // login.
                m_server.EHLO = true;
                _ConnectHelo(m_server, false);

                //Send StartTLS command and do SSL/TLS authentication
                string id = "";
                string response = "";
                this.Send("STARTTLS\r\n");
                this._ReceiveResponse(ref id, ref response);
                if (id[0] != '2')
                {
                    SmtpServerException ep = new SmtpServerException(id, response);
                    ep.SmtpConversation = m_smtpConversation.ToString();
                    ep.Server = m_server.Copy();
                    ep.PreviousCommand = m_previousCommand;
                    throw ep;
                }

                // After the handshake the greeting is repeated, this time with the login, over the
                // encrypted link.
                _Secure(null);
                m_securing = true;

                _ConnectHelo(m_server, true);
            }
        }

        protected void _ReceiveWelcome()
        {
            // wait for 220
            string id = "";
            string response = "";
            this._ReceiveResponse(ref id, ref response);
            if (id[0] != '2')
            {
                SmtpServerException ep = new SmtpServerException(id, response);
                ep.SmtpConversation = m_smtpConversation.ToString();
                ep.Server = m_server.Copy();
                ep.PreviousCommand = m_previousCommand;
                throw ep;
            }
        }

        /// <summary>
        /// Setup SSL/TLS secure connection
        /// </summary>
        /// <param name="clientcert">Client certificate, or null.</param>
        private void _Secure(Certificate clientcert)
        {
            // raise secure event
            if (OnSecuring != null)
            {
                // OnSecuring can cancel before any TLS resource is acquired.
                bool cancel = false;
                OnSecuring(this, ref cancel);
                if (cancel)
                {
                    throw new SmtpTerminatedException();
                }
            }

            int ret = 0;
            // Scratch block passed as the last argument of AcquireCredentialsHandleW and freed
            // after the call.
            IntPtr pAuthData = Marshal.AllocHGlobal(3 * Marshal.SizeOf(typeof(SecurityNativeMethods.AuthIdentity)));
            Exception exception = null;

            // Both flags start false, so a failure here leaves Close with nothing to free from
            // this attempt.
            m_hasCredential = false;
            m_hasSecurityContext = false;

            bool ftmp = true;
            ftmp = false;

            try
            {
                // With a client certificate that has a native context, m_creds points at an
                // unmanaged slot holding that context pointer.
                if (clientcert != null)
                {
                    if (clientcert.Context != IntPtr.Zero)
                    {
                        m_creds.Flags = 1;
                        m_creds.CertificatePointer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IntPtr)));
                        Marshal.WriteIntPtr(m_creds.CertificatePointer, clientcert.Context);
                    }
                }

                // The fields of m_creds are set from SecurityNativeMethods constants as they
                // stand; CredentialPointer points at an unmanaged int holding PackageVersionFlags.
                m_creds.Version = SecurityNativeMethods.ContextFlagReplay;
                m_creds.MinimumProtocol = SecurityNativeMethods.ContextFlagSuppliedCredentials | SecurityNativeMethods.ContextFlagSecondary | SecurityNativeMethods.SignatureFlagB;
                m_creds.KeyStrength = 1;
                m_creds.CredentialPointer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(uint)));
                Marshal.WriteInt32(m_creds.CredentialPointer, (int)SecurityNativeMethods.PackageVersionFlags);
                m_creds.ValidationFlags = SecurityNativeMethods.ContextConfidentiality | SecurityNativeMethods.ContextSequenceDetect;


                IntPtr pData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SecurityNativeMethods.SchannelCredential)));

                // The structure is marshalled to unmanaged memory for the native call, read back
                // into m_creds afterwards, and then that memory is freed.
                Marshal.StructureToPtr(m_creds, pData, ftmp);


                IntPtr ptrSecurity = Marshal.StringToBSTR(SecurityNativeMethods.ProviderName);

                ret = SecurityNativeMethods.AcquireCredentialsHandleW(IntPtr.Zero, ptrSecurity, SecurityNativeMethods.CredentialOutbound,
                   IntPtr.Zero,
                   pData,
                   IntPtr.Zero,
                   IntPtr.Zero,
                   ref m_credshandle,
                   pAuthData);

                Marshal.FreeBSTR(ptrSecurity);

                m_creds = (SecurityNativeMethods.SchannelCredential)(Marshal.PtrToStructure(pData, typeof(SecurityNativeMethods.SchannelCredential)));

                Marshal.FreeHGlobal(pData);

                // Any status other than NoFlags fails, and m_hasCredential is set only on success.
                if (ret != (int)SecurityNativeMethods.NoFlags)
                {
                    throw new Win32Exception(ret);
                }

                m_hasCredential = true;
            }
            catch (Exception ep)
            {
                exception = ep;
            }

            
            Marshal.FreeHGlobal(pAuthData);

            if (exception != null)
            {
                throw exception;
            }

            // The handshake can start only once the credential handle exists.
            _HandshakeSecure();
        }

        /// <summary>
        /// Do secure handshake
        /// </summary>
        private void _HandshakeSecure()
        {
            // Starts the TLS handshake with one InitializeSecurityContextW call that uses the
            // server host name as target and has no input. The first handshake message it yields
            // is sent raw with _ModeNone, and _HandshakeSecureWork then drives the remaining
            // rounds. The call must report StatusContinueNeeded; any other status is thrown as
            // Win32Exception.
            uint outflags = 0;
            uint contextAttributes = 0;

            int ret = 0;
            IntPtr pAuthData = Marshal.AllocHGlobal(3 * Marshal.SizeOf(typeof(SecurityNativeMethods.AuthIdentity)));
            Exception exception = null;

            bool ftmp = true;
            ftmp = false;

            try
            {
                IntPtr pSecBuff = IntPtr.Zero;
                IntPtr pBuffer = IntPtr.Zero;
                SecurityNativeMethods.SecurityBufferDesc pDesc = new SecurityNativeMethods.SecurityBufferDesc();
                SecurityNativeMethods.SecurityBuffer secBuf = new SecurityNativeMethods.SecurityBuffer();
                secBuf.LowPart = 0;
                secBuf.ExpiryPointer = IntPtr.Zero;
                secBuf.HighPart = SecurityNativeMethods.ProtocolSsl2;

                pBuffer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SecurityNativeMethods.SecurityBuffer)));
                Marshal.StructureToPtr(secBuf, pBuffer, ftmp);

                pDesc.BufferType = 1;
                pDesc.BufferSize = SecurityNativeMethods.ProtocolNone;
                pDesc.BufferPointer = pBuffer;

                pSecBuff = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SecurityNativeMethods.SecurityBufferDesc)));
                Marshal.StructureToPtr(pDesc, pSecBuff, ftmp);

                // The same request flags are used for every later round in _HandshakeSecureWork.
                outflags = SecurityNativeMethods.MessageFlagReplay |
                            SecurityNativeMethods.MessageFlagConfidentiality |
                            SecurityNativeMethods.MessageFlagPadding |
                            SecurityNativeMethods.MessageFlagBufferLimit |
                            SecurityNativeMethods.MessageFlagExtended |
                            SecurityNativeMethods.MessageFlagStreamLimit;

                // The server host name from m_server is passed as the target name of the new
                // context.
                IntPtr ptrInBuffer = Marshal.StringToBSTR(m_server.Server);
                ret = SecurityNativeMethods.InitializeSecurityContextW(
                                ref m_credshandle,
                                IntPtr.Zero,
                                ptrInBuffer,
                                outflags,
                                0,
                                SecurityNativeMethods.MessageFlagConnection,
                                IntPtr.Zero,
                                0,
                                ref m_ctxhandle,
                                pSecBuff,
                                ref contextAttributes,
                                pAuthData);

                Marshal.FreeBSTR(ptrInBuffer);

                pDesc = (SecurityNativeMethods.SecurityBufferDesc)(Marshal.PtrToStructure(pSecBuff, typeof(SecurityNativeMethods.SecurityBufferDesc)));
                secBuf = (SecurityNativeMethods.SecurityBuffer)Marshal.PtrToStructure(pDesc.BufferPointer, typeof(SecurityNativeMethods.SecurityBuffer));


                // The descriptor memory is freed right after the output buffer has been read back;
                // the token is an SSPI buffer, released with FreeContextBuffer after it is copied.
                Marshal.FreeHGlobal(pSecBuff);
                Marshal.FreeHGlobal(pBuffer);

                pSecBuff = IntPtr.Zero;
                pBuffer = IntPtr.Zero;


                if (ret != (int)SecurityNativeMethods.StatusContinueNeeded)
                {
                    throw new Win32Exception(ret);
                }

                byte[] outData = new byte[(long)secBuf.LowPart];

                if (secBuf.ExpiryPointer != IntPtr.Zero && secBuf.LowPart != 0)
                {
                    Marshal.Copy(secBuf.ExpiryPointer, outData, 0, (int)secBuf.LowPart);
                    SecurityNativeMethods.FreeContextBuffer(secBuf.ExpiryPointer);
                    // With bLog false, handshake bytes are neither logged nor reported through
                    // OnSendCommand.
                    _ModeNone(outData, false);
                }
            }
            catch (Exception ep)
            {
                exception = ep;
            }

            Marshal.FreeHGlobal(pAuthData);

            if (exception != null)
            {
                throw exception;
            }

            _HandshakeSecureWork(null);
        }

        private byte[] _Encrypt(byte[] data)
        {
            // Encrypts data and sends it record by record. For each chunk it lays out header,
            // message and trailer in one unmanaged block of HeaderSize + MaximumMessageSize +
            // TrailerSize bytes, describes them with four buffers, calls EncryptMessage, and sends
            // the header + message + trailer lengths it reports back. Logging, OnSendCommand and
            // progress events happen per chunk, as in _ModeNone, and the last encrypted record is
            // returned.
            int sent = 0;
            int spos = 0;
            int rest = data.Length;
            int total = rest;
            int secBuffLen = Marshal.SizeOf(typeof(SecurityNativeMethods.SecurityBuffer));
            Exception exception = null;

            byte[] encryptedBuf = new byte[0];

            bool ftmp = true;
            ftmp = false;

            try
            {
                SecurityNativeMethods.SecurityContextSizes trailer = new SecurityNativeMethods.SecurityContextSizes();
                IntPtr ptrSizes = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SecurityNativeMethods.SecurityContextSizes)));
                Marshal.StructureToPtr(trailer, ptrSizes, ftmp);
                // Queries the context's header, trailer and maximum message sizes, which fix the
                // layout of every record below.
                sent = SecurityNativeMethods.QueryContextAttributes(ref m_ctxhandle, SecurityNativeMethods.MessageFlagIntegrity, ptrSizes);

                trailer = (SecurityNativeMethods.SecurityContextSizes)(Marshal.PtrToStructure(ptrSizes, typeof(SecurityNativeMethods.SecurityContextSizes)));
                Marshal.FreeHGlobal(ptrSizes);

                if (sent < 0)
                {
                    throw new Win32Exception(sent);
                }

                uint nTotalSize = trailer.HeaderSize + trailer.MaximumMessageSize + trailer.TrailerSize;

                while (total > 0)
                {
                    IntPtr ptrBuf = Marshal.AllocHGlobal((int)nTotalSize);
                    IntPtr ptrMessage = _IncPtr(ptrBuf, (int)trailer.HeaderSize);
                    int nCount = total;

                    // Chunks stay one byte under MaximumMessageSize; with a maximum of 16384, a
                    // 40000-byte payload goes out as 16383, 16383 and 7234.
                    if (total > trailer.MaximumMessageSize - 1)
                    {
                        nCount = (int)trailer.MaximumMessageSize - 1;
                    }

                    Marshal.Copy(data, spos, ptrMessage, nCount);

                    string tmpbuf;

                    if (!m_sendingMail)
                    {
                        tmpbuf = m_hideLog ? "******\r\n" : System.Text.Encoding.Default.GetString(data, spos, nCount);
                        m_smtpConversation.Append(tmpbuf);
                        _Log(tmpbuf);
                    }

                    if (OnSendCommand != null)
                    {
                        byte[] temp = new byte[nCount];
                        Buffer.BlockCopy(data, spos, temp, 0, nCount);

                        bool cancel = false;
                        OnSendCommand(this,
                                        temp,
                                        m_sendingMail,
                                        ref cancel);
                        if (cancel)
                        {
                            throw new SmtpTerminatedException();
                        }
                    }

                    SecurityNativeMethods.SecurityBufferDesc pDesc;
                    pDesc = new SecurityNativeMethods.SecurityBufferDesc();

                    IntPtr ptrSecBuf = Marshal.AllocHGlobal(4 * secBuffLen);

                    int count = 0;
                    SecurityNativeMethods.SecurityBuffer secBuf;
                    secBuf = new SecurityNativeMethods.SecurityBuffer();
                    // Buffer layout: the header at ptrBuf, the message right after it, the trailer
                    // right after the message, and an empty fourth buffer.
                    secBuf.LowPart = trailer.HeaderSize;
                    secBuf.ExpiryPointer = ptrBuf;
                    secBuf.HighPart = SecurityNativeMethods.ProtocolTls12;
                    Marshal.StructureToPtr(secBuf, _IncPtr(ptrSecBuf, count * secBuffLen), ftmp);
                    count++;

                    secBuf = new SecurityNativeMethods.SecurityBuffer();
                    secBuf.LowPart = (uint)nCount;
                    secBuf.ExpiryPointer = ptrMessage;
                    secBuf.HighPart = SecurityNativeMethods.ProtocolTls1;
                    Marshal.StructureToPtr(secBuf, _IncPtr(ptrSecBuf, count * secBuffLen), ftmp);
                    count++;

                    secBuf = new SecurityNativeMethods.SecurityBuffer();
                    secBuf.LowPart = trailer.TrailerSize;
                    secBuf.ExpiryPointer = _IncPtr(ptrMessage, nCount);
                    secBuf.HighPart = SecurityNativeMethods.ProtocolTls11;
                    Marshal.StructureToPtr(secBuf, _IncPtr(ptrSecBuf, count * secBuffLen), ftmp);
                    count++;

                    secBuf = new SecurityNativeMethods.SecurityBuffer();
                    secBuf.LowPart = 0;
                    secBuf.ExpiryPointer = IntPtr.Zero;
                    secBuf.HighPart = SecurityNativeMethods.ProtocolDefault;
                    Marshal.StructureToPtr(secBuf, _IncPtr(ptrSecBuf, count * secBuffLen), ftmp);
                    count++;

                    pDesc.BufferType = 4;
                    pDesc.BufferPointer = ptrSecBuf;
                    pDesc.BufferSize = SecurityNativeMethods.ProtocolNone;

                    try
                    {
                        // m_no_ipv6 picks the entry point; if the default one throws, the flag
                        // flips and EncryptMessage is retried once.
                        sent = m_no_ipv6?
                              SecurityNativeMethods.EncryptMessage(ref m_ctxhandle, 0, ref pDesc, 0)
                              :
                              SecurityNativeMethods.EncryptMessageNative(ref m_ctxhandle, 0, ref pDesc, 0);
                    }
                    catch (Exception ep)
                    {
                        if (m_no_ipv6) throw ep;
                        m_no_ipv6 = true;
                        sent = SecurityNativeMethods.EncryptMessage(ref m_ctxhandle, 0, ref pDesc, 0);
                    }

                    // On failure both native blocks are freed before the Win32Exception is thrown.
                    if (sent < 0)
                    {
                        Marshal.FreeHGlobal(ptrBuf);
                        Marshal.FreeHGlobal(ptrSecBuf);
                        throw new Win32Exception(sent);
                    }

                    count = 0;
                    int len = 0;
                    // The record length is the sum of the three updated buffer lengths. Since the
                    // buffers are contiguous, the record is the first len bytes of ptrBuf.
                    for (; count < 3; count++)
                    {
                        secBuf = (SecurityNativeMethods.SecurityBuffer)Marshal.PtrToStructure(_IncPtr(ptrSecBuf, count * secBuffLen), typeof(SecurityNativeMethods.SecurityBuffer));
                        len += (int)secBuf.LowPart;
                    }

                    encryptedBuf = new byte[len];
                    Marshal.Copy(ptrBuf, encryptedBuf, 0, len);
                    Marshal.FreeHGlobal(ptrBuf);
                    Marshal.FreeHGlobal(ptrSecBuf);
                    _ModeNone(encryptedBuf, false);

                    // Progress counts plaintext bytes, capped at m_dataSize; the 5 end-of-data
                    // bytes that Send appends push the raw sum past the size, which the cap
                    // absorbs.
                    if (OnSendingDataStream != null && m_sendingMail)
                    {
                        m_bytesSent += nCount;
                        if (m_bytesSent >= m_dataSize)
                        {
                            m_bytesSent = m_dataSize;
                        }

                        bool cancel = false;
                        OnSendingDataStream(this, m_bytesSent, m_dataSize, ref cancel);
                        if (cancel)
                        {
                            throw new SmtpTerminatedException();
                        }
                    }

                    spos += nCount;
                    total -= nCount;
                }
            }
            catch (Exception exp)
            {
                exception = exp;
            }

            if (exception != null)
            {
                throw exception;
            }

            return encryptedBuf;
        }

        private byte[] _Decrypt(byte[] data, int len)
        {
            // Decrypts one TLS record from the first len bytes of data. It returns an empty array
            // when DecryptMessage reports StatusUnsupportedFunction, which _SecureReceive answers
            // by reading more bytes. Otherwise it copies the buffer marked ProtocolTls1 out as
            // plaintext and stores any buffer marked ProtocolSsl3 in m_additionalBytes for the
            // next call.
            int sent = 0;
            int secBuffLen = Marshal.SizeOf(typeof(SecurityNativeMethods.SecurityBuffer));
            Exception exception = null;

            byte[] decryptedBuf = new byte[0];

            bool ftmp = true;
            ftmp = false;

            try
            {
                // The unmanaged copy holds 128 KiB, and _SecureReceive reads at most that many
                // bytes, so len stays within it.
                int BufferLen = 1024 * 128;

                SecurityNativeMethods.SecurityBufferDesc pDesc;
                SecurityNativeMethods.SecurityBuffer secBuf;

                IntPtr ptrSecBuf = Marshal.AllocHGlobal(4 * secBuffLen);
                IntPtr ptrBuf = Marshal.AllocHGlobal(BufferLen);

                Marshal.Copy(data, 0, ptrBuf, len);

                secBuf = new SecurityNativeMethods.SecurityBuffer();
                secBuf.LowPart = (uint)len;
                secBuf.ExpiryPointer = ptrBuf;
                secBuf.HighPart = SecurityNativeMethods.ProtocolTls1;
                Marshal.StructureToPtr(secBuf, ptrSecBuf, ftmp);

                // Three empty buffers give DecryptMessage places to describe the plaintext, the
                // trailer and any extra bytes; decryption happens in place inside ptrBuf.
                for (int i = 1; i <= 3; i++)
                {
                    secBuf = new SecurityNativeMethods.SecurityBuffer();
                    secBuf.LowPart = 0;
                    secBuf.ExpiryPointer = IntPtr.Zero;
                    secBuf.HighPart = SecurityNativeMethods.ProtocolDefault;
                    Marshal.StructureToPtr(secBuf, _IncPtr(ptrSecBuf, i * secBuffLen), ftmp);
                }

                pDesc = new SecurityNativeMethods.SecurityBufferDesc();
                pDesc.BufferType = 4;
                pDesc.BufferPointer = ptrSecBuf;
                pDesc.BufferSize = SecurityNativeMethods.ProtocolNone;

                uint qop = 0;
                try
                {
                    // m_no_ipv6 picks the entry point; if the default one throws, the flag flips
                    // and DecryptMessage is retried once.
                    sent = m_no_ipv6?
                           SecurityNativeMethods.DecryptMessage(ref m_ctxhandle, ref pDesc, 0, ref qop)
                           :
                           SecurityNativeMethods.DecryptMessageNative(ref m_ctxhandle, ref pDesc, 0, ref qop);
                }
                catch (Exception ep)
                {
                    if (m_no_ipv6) throw ep;

                    m_no_ipv6 = true;
                    sent = SecurityNativeMethods.DecryptMessage(ref m_ctxhandle, ref pDesc, 0, ref qop);
                }

                if (sent == (int)SecurityNativeMethods.StatusUnsupportedFunction)
                {
                    Marshal.FreeHGlobal(ptrSecBuf);
                    Marshal.FreeHGlobal(ptrBuf);
                    return decryptedBuf;
                }
                else if (sent < 0)
                {
                    Marshal.FreeHGlobal(ptrSecBuf);
                    Marshal.FreeHGlobal(ptrBuf);
                    throw new Win32Exception(sent);
                }

                // The output buffers are scanned by type rather than by position, since SSPI
                // decides which slot holds what.
                for (int count = 0; count < 4; count++)
                {
                    secBuf = (SecurityNativeMethods.SecurityBuffer)Marshal.PtrToStructure(_IncPtr(ptrSecBuf, count * secBuffLen), typeof(SecurityNativeMethods.SecurityBuffer));
                    if (secBuf.HighPart == SecurityNativeMethods.ProtocolTls1)
                    {
                        decryptedBuf = new byte[(long)secBuf.LowPart];
                        Marshal.Copy(secBuf.ExpiryPointer, decryptedBuf, 0, (int)secBuf.LowPart);
                    }
                    else if (secBuf.HighPart == SecurityNativeMethods.ProtocolSsl3)
                    {
                        m_additionalBytes = new byte[(long)secBuf.LowPart];
                        Marshal.Copy(secBuf.ExpiryPointer, m_additionalBytes, 0, (int)secBuf.LowPart);
                    }
                }

                Marshal.FreeHGlobal(ptrSecBuf);

                Marshal.FreeHGlobal(ptrBuf);
            }
            catch (Exception exp)
            {
                exception = exp;
            }

            if (exception != null)
            {
                throw exception;
            }

            return decryptedBuf;
        }

        private static IntPtr _IncPtr(IntPtr ptr, int nCount)
        {
            // Adds a byte offset to a native pointer, using 32-bit or 64-bit arithmetic according
            // to the process's pointer size.
            if (Marshal.SizeOf(typeof(IntPtr)) == Marshal.SizeOf(typeof(int)))
            {
                int nVal = (ptr.ToInt32() + (int)nCount);
                return new IntPtr(nVal);
            }
            else
            {
                long nVal = (ptr.ToInt64() + (long)nCount);
                return new IntPtr(nVal);
            }
        }

        private void _HandshakeSecureWork(object oCtxt)
        {
            // Drives the TLS handshake to its end. Each round passes the server bytes buffered so
            // far to InitializeSecurityContextW, sends any token it produces, and keeps bytes SSPI
            // did not consume. The loop repeats while the status asks to continue, needs more
            // input or reports incomplete credentials. On NoFlags the context is marked complete,
            // and any bytes past the handshake go to m_additionalBytes for _SecureReceive.
            bool ftmp = true;
            ftmp = false;
            // bufferIn holds the server bytes not yet consumed, up to 128 KiB, and uEventRead is
            // how many of them are valid.
            int bufferLen = 1024 * 128;

            byte[] bufferIn = new byte[bufferLen+1];

            uint isoutflags = 0;
            uint contextAttributes = 0;
            int secBuffLen = Marshal.SizeOf(typeof(SecurityNativeMethods.SecurityBuffer));
            int ret = 0;
            IntPtr extra = Marshal.AllocHGlobal(3 * Marshal.SizeOf(typeof(SecurityNativeMethods.AuthIdentity)));

            Exception exception = null;

            IntPtr tokenMem = IntPtr.Zero;
            IntPtr inBuffersPtr = IntPtr.Zero;
            IntPtr inDescPtr = IntPtr.Zero;
            IntPtr outDescPtr = IntPtr.Zero;
            IntPtr outBufferPtr = IntPtr.Zero;

            isoutflags = SecurityNativeMethods.MessageFlagReplay |
                            SecurityNativeMethods.MessageFlagConfidentiality |
                            SecurityNativeMethods.MessageFlagPadding |
                            SecurityNativeMethods.MessageFlagBufferLimit |
                            SecurityNativeMethods.MessageFlagExtended |
                            SecurityNativeMethods.MessageFlagStreamLimit;

            try
            {
                int uEventRead = 0;
                ret = (int)SecurityNativeMethods.StatusContinueNeeded;

                while ((ret == (int)SecurityNativeMethods.StatusContinueNeeded) ||
                        (ret == (int)SecurityNativeMethods.StatusUnsupportedFunction) ||
                        (ret == (int)SecurityNativeMethods.StatusIncompleteCredentials))
                {
                    // New bytes are read when nothing is buffered or when SSPI reported the input
                    // incomplete (StatusUnsupportedFunction), and they are appended after the
                    // bytes already held.
                    if (uEventRead == 0 || ret == (int)SecurityNativeMethods.StatusUnsupportedFunction)
                    {
                        int len = _Receive(bufferIn, uEventRead, bufferLen - uEventRead);
                        uEventRead += len;
                    }

                    if (tokenMem != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(tokenMem);
                        tokenMem = IntPtr.Zero;
                    }

                    // A fresh native copy is made each round, because the buffered bytes change
                    // between rounds.
                    tokenMem = Marshal.AllocHGlobal(uEventRead);
                    Marshal.Copy(bufferIn, 0, tokenMem, uEventRead);

                    SecurityNativeMethods.SecurityBuffer inBuffer = new SecurityNativeMethods.SecurityBuffer();
                    inBuffer.HighPart = SecurityNativeMethods.ProtocolSsl2;
                    inBuffer.ExpiryPointer = tokenMem;
                    inBuffer.LowPart = (uint)uEventRead;

                    if (inBuffersPtr != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(inBuffersPtr);
                        inBuffersPtr = IntPtr.Zero;
                    }

                    // The input is the buffered bytes as a ProtocolSsl2 buffer plus an empty
                    // second buffer, which SSPI fills to report unread extra bytes.
                    inBuffersPtr = Marshal.AllocHGlobal(2 * secBuffLen);
                    Marshal.StructureToPtr(inBuffer, inBuffersPtr, ftmp);

                    inBuffer = new SecurityNativeMethods.SecurityBuffer();
                    inBuffer.HighPart = SecurityNativeMethods.ProtocolDefault;
                    inBuffer.ExpiryPointer = IntPtr.Zero;
                    inBuffer.LowPart = 0;
                    Marshal.StructureToPtr(inBuffer, _IncPtr(inBuffersPtr, secBuffLen), ftmp);

                    SecurityNativeMethods.SecurityBufferDesc inDesc = new SecurityNativeMethods.SecurityBufferDesc();
                    inDesc.BufferType = 2;
                    inDesc.BufferPointer = inBuffersPtr;
                    inDesc.BufferSize = SecurityNativeMethods.ProtocolNone;

                    if (inDescPtr != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(inDescPtr);
                        inDescPtr = IntPtr.Zero;
                    }

                    inDescPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SecurityNativeMethods.SecurityBufferDesc)));
                    Marshal.StructureToPtr(inDesc, inDescPtr, ftmp);

                    SecurityNativeMethods.SecurityBufferDesc outDesc = new SecurityNativeMethods.SecurityBufferDesc();
                    SecurityNativeMethods.SecurityBuffer outBuffer = new SecurityNativeMethods.SecurityBuffer();
                    outBuffer.LowPart = 0;
                    outBuffer.ExpiryPointer = IntPtr.Zero;
                    outBuffer.HighPart = SecurityNativeMethods.ProtocolSsl2;

                    if (outBufferPtr != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(outBufferPtr);
                        outBufferPtr = IntPtr.Zero;
                    }

                    outBufferPtr = Marshal.AllocHGlobal(secBuffLen);
                    Marshal.StructureToPtr(outBuffer, outBufferPtr, ftmp);

                    outDesc.BufferType = 1;
                    outDesc.BufferSize = SecurityNativeMethods.ProtocolNone;
                    outDesc.BufferPointer = outBufferPtr;

                    if (outDescPtr != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(outDescPtr);
                        outDescPtr = IntPtr.Zero;
                    }

                    outDescPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SecurityNativeMethods.SecurityBufferDesc)));
                    Marshal.StructureToPtr(outDesc, outDescPtr, ftmp);

                    // The current context is passed by pointer and read back after the call.
                    IntPtr ctxPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SecurityNativeMethods.SecurityHandle)));
                    Marshal.StructureToPtr(m_ctxhandle, ctxPtr, ftmp);

                    SecurityNativeMethods.SecurityHandle tempCtxtHandle = new SecurityNativeMethods.SecurityHandle();

                    ret = SecurityNativeMethods.InitializeSecurityContextW(ref m_credshandle,
                                                           ctxPtr,
                                                           IntPtr.Zero,
                                                           isoutflags,
                                                           0,
                                                           SecurityNativeMethods.MessageFlagConnection,
                                                           inDescPtr,
                                                           0,
                                                           ref tempCtxtHandle,
                                                           outDescPtr,
                                                           ref contextAttributes,
                                                           extra);

                    m_ctxhandle = (SecurityNativeMethods.SecurityHandle)Marshal.PtrToStructure(ctxPtr, typeof(SecurityNativeMethods.SecurityHandle));
                    Marshal.FreeHGlobal(ctxPtr);

                    // The output token is sent whenever SSPI produced one. This also happens on a
                    // failure status when contextAttributes has MessageFlagBufferLimit set, so
                    // that data reaches the server before the exception below.
                    if (ret == (int)SecurityNativeMethods.NoFlags ||
                        ret == (int)SecurityNativeMethods.StatusContinueNeeded ||
                        (ret < 0 && (contextAttributes & SecurityNativeMethods.MessageFlagBufferLimit) > 0))
                    {
                        outDesc = (SecurityNativeMethods.SecurityBufferDesc)Marshal.PtrToStructure(outDescPtr, typeof(SecurityNativeMethods.SecurityBufferDesc));
                        outBuffer = (SecurityNativeMethods.SecurityBuffer)Marshal.PtrToStructure(outDesc.BufferPointer, typeof(SecurityNativeMethods.SecurityBuffer));
                        if (outBuffer.LowPart > 0 && outBuffer.ExpiryPointer != IntPtr.Zero)
                        {
                            byte[] outData = new byte[(long)outBuffer.LowPart];
                            Marshal.Copy(outBuffer.ExpiryPointer, outData, 0, (int)outBuffer.LowPart);
                            SecurityNativeMethods.FreeContextBuffer(outBuffer.ExpiryPointer);
                            _ModeNone(outData, false);
                        }
                    }

                    if (ret != (int)SecurityNativeMethods.StatusUnsupportedFunction)
                    {
                        // NoFlags ends the handshake. m_hasSecurityContext tells Close to delete
                        // the context, and bytes past the handshake, reported in the second input
                        // buffer, are kept for _SecureReceive.
                        if (ret == (int)SecurityNativeMethods.NoFlags)
                        {
                            m_hasSecurityContext = true;
                            inDesc = (SecurityNativeMethods.SecurityBufferDesc)Marshal.PtrToStructure(inDescPtr, typeof(SecurityNativeMethods.SecurityBufferDesc));
                            inBuffer = (SecurityNativeMethods.SecurityBuffer)Marshal.PtrToStructure(_IncPtr(inDesc.BufferPointer, secBuffLen), typeof(SecurityNativeMethods.SecurityBuffer));
                            if (inBuffer.HighPart == SecurityNativeMethods.ProtocolSsl3 && inBuffer.LowPart > 0)
                            {
                                m_additionalBytes = new byte[(long)inBuffer.LowPart];
                                // Extra bytes are the last LowPart bytes of bufferIn: with 3000
                                // bytes buffered and 200 extra, offsets 2800 to 2999 are copied.
                                Buffer.BlockCopy(bufferIn, (int)(uEventRead - inBuffer.LowPart),
                                                        m_additionalBytes,
                                                        0,
                                                        (int)inBuffer.LowPart);
                                break;
                            }

                            m_additionalBytes = new byte[0];
                            break;
                        }

                        if (ret < 0)
                        {
                            throw new Win32Exception(ret);
                        }

                        // Incomplete credentials are treated like continue, with the same buffered
                        // input.
                        if (ret == (int)SecurityNativeMethods.StatusIncompleteCredentials)
                        {
                            ret = (int)SecurityNativeMethods.StatusContinueNeeded;
                        }
                        else
                        {
                            // On continue, unread extra bytes move to the front of bufferIn and
                            // become the next round's input without a new read; with none,
                            // uEventRead becomes 0, which forces a read.
                            inDesc = (SecurityNativeMethods.SecurityBufferDesc)Marshal.PtrToStructure(inDescPtr, typeof(SecurityNativeMethods.SecurityBufferDesc));
                            inBuffer = (SecurityNativeMethods.SecurityBuffer)Marshal.PtrToStructure(_IncPtr(inDesc.BufferPointer, secBuffLen), typeof(SecurityNativeMethods.SecurityBuffer));
                            if (inBuffer.HighPart == SecurityNativeMethods.ProtocolSsl3 && inBuffer.LowPart > 0)
                            {
                                m_additionalBytes = new byte[(long)inBuffer.LowPart];

                                Buffer.BlockCopy(bufferIn, (int)(uEventRead - inBuffer.LowPart),
                                                            m_additionalBytes, 0, (int)inBuffer.LowPart);

                                uEventRead = (int)inBuffer.LowPart;

                                Buffer.BlockCopy(m_additionalBytes, 0, bufferIn, 0, uEventRead);
                                m_additionalBytes = new byte[0];
                            }
                            else
                            {
                                uEventRead = 0;
                            }
                        }
                    }
                }
            }
            catch (Exception ep)
            {
                exception = ep;
            }

            // Every native buffer of the last round is freed here, and the stored exception is
            // rethrown after that.
            if (tokenMem != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(tokenMem);
                tokenMem = IntPtr.Zero;
            }

            if (inBuffersPtr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(inBuffersPtr);
                inBuffersPtr = IntPtr.Zero;
            }

            if (inDescPtr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(inDescPtr);
                inDescPtr = IntPtr.Zero;
            }

            if (outDescPtr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(outDescPtr);
                outDescPtr = IntPtr.Zero;
            }

            if (outBufferPtr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(outBufferPtr);
                outBufferPtr = IntPtr.Zero;
            }

            if (extra != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(extra);
                extra = IntPtr.Zero;
            }

            if (exception != null)
            {
                throw exception;
            }
        }

        public int Timeout
        {
            // Seconds without incoming data before a receive throws; _Receive and _ReceiveUtill
            // use it, while the connect wait in _Connect does not.
            get
            {
                return this.m_timeout;
            }
            set
            {
                this.m_timeout = value;
            }
        }

        protected void _Connect(string server, int port)
        {
            // Opens a TCP connection to server:port, clearing per-session state first. A literal
            // IP is used as given; a host name is resolved, and each of its addresses is tried in
            // order. Failures in socket creation, bind or connect move on to the next address, and
            // the last one is rethrown. m_server must already be set, since its description begins
            // the transcript.
            Close();

            // The transcript, the last command and the failed recipients all start empty for the
            // new session.
            m_smtpConversation.Remove(0, m_smtpConversation.Length);
            m_previousCommand = "";
            m_recipientFailed.Clear();

            m_smtpConversation.Append("Resolving server ...\r\n");
            m_smtpConversation.Append(m_server.ToConversationString());
            m_smtpConversation.Append("\r\n");
            _Log(m_smtpConversation.ToString());

            IPAddress ip = null;
            IPHostEntry ipEntry = null;

            try
            {
                ip = IPAddress.Parse(server);
            }
            catch(Exception tmp)
            {
                ip = null;
            }

            if (ip == null)
            {
                // Only a name that does not parse as an IP address goes to DNS; with a literal IP,
                // total stays 1.
                ipEntry = Dns.GetHostEntry(server);
            }

            int i = 0;
            int total = 1;
            if (ipEntry != null)
            {
                total = ipEntry.AddressList.Length;
            }

            for (i = 0; i < total; i++)
            {
                if (ipEntry != null)
                {
                    ip = ipEntry.AddressList[i];
                }

                try
                {
                    string outstring = string.Format("Create socket {0},{1},{2} ...\r\n", ip.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                    m_smtpConversation.Append(outstring);
                    _Log(outstring);

                    m_sock = new Socket(ip.AddressFamily, SocketType.Stream, ProtocolType.Tcp);

                    // The local bind is skipped for addresses of another family, so an IPv4 bind
                    // endpoint does not block an IPv6 target.
                    if (m_bindEndPoint != null && m_bindEndPoint.AddressFamily == ip.AddressFamily)
                    {
                        m_sock.Bind(m_bindEndPoint);
                    }
                }
                catch (System.Exception ep)
                {
                    string outstring = string.Format("{0}\r\n", ep.Message);
                    m_smtpConversation.Append(outstring);
                    _Log(outstring);

                    // Creation or bind failures try the next address; on the last address the
                    // error is rethrown.
                    if (i == total - 1) throw ep;
                    continue;
                }

                try
                {
                    m_smtpConversation.Append("Start to connecting ... \r\n");
                    _Log("Start to connecting ... \r\n");

                    string outstring1 = string.Format("{0}, {1}\r\n", ip.ToString(), port);

                    m_smtpConversation.Append(outstring1);
                    _Log(outstring1);

                    m_ipep = new IPEndPoint(ip, port);

                    IAsyncResult result1 = m_sock.BeginConnect(m_ipep, null, null);
                    // Waits in 100 ms steps so OnIdle can cancel; a cancel closes the half-open
                    // socket before throwing SmtpTerminatedException.
                    while (!result1.AsyncWaitHandle.WaitOne(100, false))
                    {
                        if (OnIdle != null)
                        {
                            bool cancel = false;
                            OnIdle(this, ref cancel);

                            if (cancel)
                            {
                                try
                                {
                                    Close();
                                }
                                catch (System.Exception ex)
                                {
                                }

                                throw new SmtpTerminatedException();
                            }
                        }
                    }

                    // EndConnect raises the connect error, if any, which moves the loop on to the
                    // next address.
                    m_sock.EndConnect(result1);

                    m_smtpConversation.Append("Connected\r\n\r\n");
                    _Log("Connected\r\n\r\n");
                }
                catch (SmtpTerminatedException ep)
                {
                    // A user cancel stops at once instead of trying further addresses.
                    throw ep;
                }
                catch (System.Exception ep)
                {
                    if (i == total - 1)
                        throw ep;
                    continue;
                }

                break;
            }

            // OnConnected can still cancel after the TCP connection succeeded.
            if (OnConnected != null)
            {
                bool cancel = false;
                OnConnected(this, ref cancel);

                if (cancel)
                {
                    throw new SmtpTerminatedException();
                }
            }
        }

        private void _ReceiveResponse(ref string id, ref string response)
        {
            // Reads one whole SMTP reply, which may span several lines. Lines read "code-text"
            // while more follow and "code text" on the last, so reading goes on until a line whose
            // first separator is a space. For example, "250-SIZE 100\r\n250 OK\r\n" gives id "250"
            // and the full text as response.
            string readstring = "";

            id = "";
            response = "";

            // read all 

            while (true)
            {
                // Each new chunk is appended, and all lines are rescanned from the start.
                readstring += this.ReceiveUtill("\n");

                string[] theone = readstring.Split("\n".ToCharArray());

                foreach (string s in theone)
                {
                    string refined = s.Trim("\r\n".ToCharArray());

                    if (refined.Length == 0)
                    {
                        continue;
                    }

                    // A line without '-' or ' ' cannot be parsed, so it yields id "500" with the
                    // text read so far.
                    int index = refined.IndexOfAny("- ".ToCharArray());
                    if (index == -1)
                    {
                        id = "500";
                        response = readstring;
                        return;
                    }
                    else
                    {
                        if (refined[index] == ' ')
                        {
                            id = refined.Substring(0, index);
                            // A line that starts with a space has an empty code, which is turned
                            // into "500".
                            if (id.Length == 0)
                            {
                                id = "500";
                            }
                            response = readstring;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Send smtp command
        /// </summary>
        /// <param name="data">command string</param>
        public void Send(string data)
        {
            // Encoding.ASCII turns any non-ASCII character into '?'.
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(data);
            Send(bytes);
        }

        /// <summary>
        /// Hides one line from the transcript and log; the finally block clears the flag even when
        /// Send throws.
        /// </summary>
        private void _SendHidden(string data)
        {
            m_hideLog = true;
            try
            {
                this.Send(data);
            }
            finally
            {
                m_hideLog = false;
            }
        }

        /// <summary>
        /// Send a stream of bytes via this connection
        /// </summary>
        /// <param name="data">the stream of bytes to be sent</param>
        public void Send(byte[] data)
        {
            // Splits data into chunks and passes each to _SendSecure. Chunks are 8191 bytes on a
            // plain link and 16380 bytes once TLS is on. While the message body is sent, the last
            // chunk gets "\r\n.\r\n" appended; a 20000-byte body on a plain link goes out as 8191,
            // 8191 and 3618 + 5 bytes.
            int sent = 0;
            int rest = data.Length;
            int dwMaxSize = m_dwChunkSize;

            if (this.m_securing == true)
            {
                dwMaxSize = 16380; //maximum message size
            }

            int toBeSend = 0;
            while (rest > 0)
            {
                if (rest > dwMaxSize)
                {
                    toBeSend = dwMaxSize;
                }
                else
                {
                    toBeSend = rest;
                }

                // Only the final chunk of a body qualifies, since rest fits in one chunk only
                // then.
                if (m_sendingMail && rest <= toBeSend)
                {
                    // must be append '\r\n.\r\n' at the tail
                    byte[] appended = new byte[5] { 13, 10, 46,13, 10};
                    byte[] body = new byte[toBeSend+5];

                    Buffer.BlockCopy(data, sent, body, 0,  toBeSend);
                    Buffer.BlockCopy(appended, 0, body,  toBeSend, 5);

                    this._SendSecure(body);
                    sent += body.Length;
                    // Subtracting the 5 appended bytes makes rest negative, which ends the loop.
                    rest -= body.Length;

                    // The terminator is logged separately, because the body itself is kept out of
                    // the transcript.
                    m_smtpConversation.Append("\r\n.\r\n");
                    _Log("\r\n.\r\n");

                    if (OnSendCommand != null)
                    {
                        bool cancel = false;
                        OnSendCommand(this,
                                        appended,
                                        false,
                                        ref cancel);
                        if (cancel)
                        {
                            throw new SmtpTerminatedException();
                        }
                    }
                }
                else
                {
                    byte[] body = new byte[toBeSend];
                    Buffer.BlockCopy(data, sent,body,0,toBeSend);

                    this._SendSecure(body);
                    sent += body.Length;
                    rest -= body.Length;
                }
            }
        }

        private void _SendSecure(byte[] data)
        {
            // Without TLS the bytes go straight to the socket with logging on; with TLS, _Encrypt
            // logs, encrypts and sends them.
            if (this.m_securing == false)
            {
                _ModeNone(data, true);
            }
            else
            {
                _Encrypt(data);
            }
        }

        private void _ModeNone(byte[] data, bool bLog)
        {
            // Writes data to the socket in slices of at most 8191 bytes. With bLog true it logs
            // each slice, unless a body is being sent, raises OnSendCommand and reports body
            // progress. With bLog false, as for handshake and encrypted records, it skips logging
            // and OnSendCommand. OnIdle also fires after every 11 slices.
            int sent = 0;
            int rest = data.Length;
            int dwMaxSize = m_dwChunkSize;

            int toBeSend = 0;
            int idleCount = 0;
            while (rest > 0)
            {
                if (rest > dwMaxSize)
                {
                    toBeSend = dwMaxSize;
                }
                else
                {
                    toBeSend = rest;
                }

               string tmpbuf;

                if (!m_sendingMail)
                {
                   if (bLog)
                   {
                        tmpbuf = m_hideLog ? "******\r\n" : System.Text.Encoding.Default.GetString(data, sent, toBeSend);
                        m_smtpConversation.Append(tmpbuf);
                        _Log(tmpbuf);
                   }
                }

                if (OnSendCommand != null)
                {
                    if (bLog)
                    {
                        byte[] temp = new byte[toBeSend];
                        Buffer.BlockCopy(data, sent, temp, 0, toBeSend);

                        bool cancel = false;

                        OnSendCommand(this,
                                        temp,
                                        m_sendingMail,
                                        ref cancel);
                        if (cancel)
                        {
                            throw new SmtpTerminatedException();
                        }
                    }
                }

                // Socket.Send may accept fewer bytes than offered; v moves the position forward,
                // so the remainder goes out in the next round.
                int v = m_sock.Send(data, sent, toBeSend, SocketFlags.None);

                // Plain-link body progress: counted from the bytes the socket accepted and capped
                // at m_dataSize, since the 5 terminator bytes also pass through here.
                if (OnSendingDataStream != null && bLog != false && m_sendingMail)
                {
                    m_bytesSent += v;
                    if (m_bytesSent >= m_dataSize)
                    {
                        m_bytesSent = m_dataSize;
                    }

                    bool cancel = false;
                    OnSendingDataStream(this, m_bytesSent, m_dataSize, ref cancel);
                    if (cancel)
                    {
                        throw new SmtpTerminatedException();
                    }
                }
                else if (OnSendingDataStream != null && m_sendingMail && bLog == false)
                {
                    if (OnIdle != null)
                    {
                        bool cancel = false;
                        OnIdle(this, ref cancel);
                        if (cancel)
                        {
                            throw new SmtpTerminatedException();
                        }
                    }
                }

                // OnIdle fires every 11 slices, so a long send still gives the caller a chance to
                // cancel.
                idleCount++;
                if (idleCount > 10)
                {
                    if (OnIdle != null)
                    {
                        bool cancel = false;
                        OnIdle(this, ref cancel);
                        if (cancel)
                        {
                            throw new SmtpTerminatedException();
                        }
                    }
                    idleCount = 0;
                }

                sent += v;
                rest -= v;
            }
        }

        private byte[] _SecureReceive()
        {
            // Returns the next non-empty block of received data, decrypted when TLS is on. On an
            // encrypted link, bytes left over from the last record or handshake are decrypted
            // before the socket is read. A partial record makes _Decrypt return nothing, and more
            // bytes are then appended and decryption is tried again. Every block returned is
            // logged and passed to OnReceiveResponse.
            int dwMaxSize = 1024 * 128;

            byte[] bytes = new byte[dwMaxSize + 1];

            int nRead = 0;
            int rest = 0;

            byte[] data = new byte[0];

            bool retbool;
            int n;
            do
            {
                retbool = true;
                // Leftover bytes are taken first and cleared, and no socket read happens in that
                // round.
                if (m_securing && m_additionalBytes.Length > 0)
                {
                    nRead = m_additionalBytes.Length;
                    rest = m_additionalBytes.Length;
                    Buffer.BlockCopy(m_additionalBytes, 0, bytes, 0, rest);
                    m_additionalBytes = new byte[0];

                    retbool = false;
                }

                n = 0;

                if (retbool)
                {
                    // New bytes are appended after those already held, so a partial record grows
                    // until it can be decrypted.
                    n = _Receive(bytes, nRead, dwMaxSize - rest);
                    nRead += n;
                    rest += n;
                }
                else
                {
                    retbool = true;
                }

                if (m_securing)
                {
                    data = _Decrypt(bytes, rest);
                }
                else
                {
                    // On a plain link the data is simply the bytes just read.
                    data = new byte[n];
                    Buffer.BlockCopy(bytes, 0, data, 0, n);
                }
            }
            while (data.Length <= 0);

            // Received text is logged in full in the system default encoding.
            string szBuffer = System.Text.Encoding.Default.GetString(data, 0, data.Length);

            //log text
            m_smtpConversation.Append(szBuffer);
            _Log(szBuffer);

            if (OnReceiveResponse != null)
            {
                bool cancel = false;
                OnReceiveResponse(this, data, ref cancel);
                if (cancel)
                {
                    throw new SmtpTerminatedException();
                }
            }

            return data;
        }

        private int _Receive(byte[] data, int nStart, int nSize)
        {
            // Waits until the socket is readable, then performs one receive into data at nStart.
            // It throws after m_timeout seconds of silence, raises OnIdle while waiting, and
            // throws if the peer has closed (0 bytes).
            System.DateTime begin = System.DateTime.Now;
            int nRead = 0;

            while (true)
            {
                System.DateTime now = System.DateTime.Now;
                long secs = (now.Ticks - begin.Ticks) / 10000000;
                if (secs > this.m_timeout)
                {
                    throw new System.Net.Sockets.SocketException(10060);
                }

                // A 10-microsecond poll plus the 1 ms sleep below keep the wait short while still
                // letting OnIdle run between checks.
                bool ret = m_sock.Poll(10, System.Net.Sockets.SelectMode.SelectRead);
                if (ret == true)
                {
                    break;
                }

                if (OnIdle != null)
                {
                    bool cancel = false;
                    OnIdle(this, ref cancel);

                    if (cancel)
                    {
                        throw new SmtpTerminatedException();
                    }
                }

                Thread.Sleep(1);
            }

            nRead = m_sock.Receive(data, nStart, nSize, SocketFlags.None);

            // Zero bytes from a readable socket means the peer closed the connection.
            if (nRead == 0)
            {
                throw new System.Net.Sockets.SocketException(10064);
            }

            if (nRead < 0)
            {
                throw new System.Net.Sockets.SocketException(10060);
            }

            return nRead;
        }

        public string ReceiveUtill(string terminator)
        {
            // Gathers received blocks until one ends with terminator, and returns them all joined
            // as ASCII text. A block counts only if it is longer than the terminator and its tail
            // matches; "250 OK\r\n" ends a wait for "\n".
            StringBuilder builder = new StringBuilder();

            while (true)
            {
                byte[] data = _SecureReceive();
                string szTemp = System.Text.Encoding.ASCII.GetString(data, 0, data.Length);

                builder.Append(szTemp);

                if (szTemp.Length > terminator.Length)
                {
                    string szEndStr = szTemp.Substring(szTemp.Length - terminator.Length);
                    if (0 == string.Compare(szEndStr, terminator))
                    {
                        break;
                    }
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Close smtp connection
        /// </summary>
        public void Close()
        {
            //close SSL/TLS
            try
            {
                // TLS handles are released before the socket is closed, and each flag is cleared,
                // so a second Close does nothing. Errors are swallowed, so Close can run from
                // Quit, the finalizer or error paths.
                if (m_hasSecurityContext)
                {
                    SecurityNativeMethods.DeleteSecurityContext(ref m_ctxhandle);
                    m_ctxhandle.LowerHandle = IntPtr.Zero;
                    m_ctxhandle.UpperHandle = IntPtr.Zero;

                    m_hasSecurityContext = false;
                }

                if (m_hasCredential)
                {
                    SecurityNativeMethods.FreeCredentialsHandle(ref m_credshandle);
                    m_credshandle.LowerHandle = IntPtr.Zero;
                    m_credshandle.UpperHandle = IntPtr.Zero;

                    m_hasCredential = false;
                }

                // Clearing m_securing makes a later connection on this instance start on a plain
                // socket.
                m_securing = false;

                if (m_sock != null)
                {
                    m_sock.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                    m_sock.Close();
                    m_sock = null;
                }
            }
            catch (System.Exception ep)
            {
            }
        }


        /// <summary>
        /// Shutdown smtp connection
        /// </summary>
        public void Shutdown()
        {
            // Stops both directions of the socket without closing it or freeing TLS handles, so
            // pending socket calls on the worker end while Close stays with the worker.
            try
            {
                if (this.m_sock != null)
                {
                    this.m_sock.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                }
            }
            catch (System.Exception ep)
            {
            }
        }
        
        /// <summary>
        /// The State object StartTestRecipients method, handles the asynchronous.
        /// </summary>
        /// <param name="server">SMTP server</param>
        /// <param name="mail">SMTP mail</param>
        /// <param name="callback">StartConnect callback</param>
        /// <param name="state">CallBack state</param>
        public SmtpClientAsyncResult BeginTestRecipients(
                                        SmtpServer server,
                                        SmtpMail mail,
                                        System.AsyncCallback callback,
                                        object state)
        {
            // Runs a recipient test on a background worker: the async result gets a null body, so
            // the worker stops after RCPT TO. The worker client receives a copy of this client's
            // settings and event handlers.
            SmtpClientAsyncResult ar = new SmtpClientAsyncResult(
                                                            null,
                                                            mail.From,
                                                            mail.Recipients,
                                                            server,
                                                            callback,
                                                            state);

            // Event fields can be assigned directly here because the code is inside the declaring
            // class; later changes to this client's handlers do not reach the worker.
            ar.m_smtp.LogFileName  = this.LogFileName;
            ar.m_smtp.OnAuthorized = this.OnAuthorized;
            ar.m_smtp.OnConnected = this.OnConnected;
            ar.m_smtp.OnIdle = this.OnIdle;
            ar.m_smtp.OnQuit = this.OnQuit;
            ar.m_smtp.OnRcptToError = this.OnRcptToError;
            ar.m_smtp.OnReceiveResponse = this.OnReceiveResponse;
            ar.m_smtp.OnSecuring = this.OnSecuring;
            ar.m_smtp.OnSendCommand = this.OnSendCommand;
            ar.m_smtp.OnSendingDataStream = this.OnSendingDataStream;
            ar.m_smtp.RcptToErrorContinue = this.RcptToErrorContinue;
            ar.m_smtp.Timeout = this.Timeout;
            ar.m_smtp.Tag = this.Tag;
            ar.m_smtp.DnsServerIP = this.DnsServerIP;
            ar.m_smtp.BindEndPoint = this.BindEndPoint;

            // A background thread does not keep the process alive, so the caller must call the End
            // method to see the outcome.
            Thread trd = new Thread(new ThreadStart(ar.ThreadProc));
            trd.IsBackground = true;
            trd.Start();

            return ar;
        }

        /// <summary>
        /// The State object StartSendEmail method, handles the asynchronous.
        /// </summary>
        /// <param name="server">SMTP server</param>
        /// <param name="mail">raw Email stream</param>
        /// <param name="from">From</param>
        /// <param name="recipients">Recipients</param>
        /// <param name="callback">StartConnect callback</param>
        /// <param name="state">CallBack state</param>
        public SmtpClientAsyncResult BeginSendRawMail(
                        SmtpServer server,
                        byte[] mail,
                        MailAddress from,
                        AddressCollection recipients,
                        System.AsyncCallback callback,
                        object state)
        {
            // Sends a raw message on a background worker that has this client's settings and
            // handlers.
            SmtpClientAsyncResult ar = new SmtpClientAsyncResult(
                                                            mail,
                                                            from,
                                                            recipients,
                                                            server,
                                                            callback,
                                                            state);

            ar.m_smtp.LogFileName = this.LogFileName;
            ar.m_smtp.OnAuthorized = this.OnAuthorized;
            ar.m_smtp.OnConnected = this.OnConnected;
            ar.m_smtp.OnIdle = this.OnIdle;
            ar.m_smtp.OnQuit = this.OnQuit;
            ar.m_smtp.OnRcptToError = this.OnRcptToError;
            ar.m_smtp.OnReceiveResponse = this.OnReceiveResponse;
            ar.m_smtp.OnSecuring = this.OnSecuring;
            ar.m_smtp.OnSendCommand = this.OnSendCommand;
            ar.m_smtp.OnSendingDataStream = this.OnSendingDataStream;
            ar.m_smtp.RcptToErrorContinue = this.RcptToErrorContinue;
            ar.m_smtp.Timeout = this.Timeout;
            ar.m_smtp.Tag = this.Tag;
            ar.m_smtp.DnsServerIP = this.DnsServerIP;
            ar.m_smtp.BindEndPoint = this.BindEndPoint;

            Thread trd = new Thread(new ThreadStart(ar.ThreadProc));
            trd.IsBackground = true;
            trd.Start();

            return ar;
        }
        
        /// <summary>
        /// The State object StartSendEmail method, handles the asynchronous.
        /// </summary>
        /// <param name="server">SMTP server</param>
        /// <param name="mail">SMTP mail</param>
        /// <param name="callback">StartConnect callback</param>
        /// <param name="state">CallBack state</param>
        public SmtpClientAsyncResult BeginSendMail(
                        SmtpServer server,
                        SmtpMail mail,
                        System.AsyncCallback callback,
                        object state)
        {
            // Sends a mail on a background worker. The body is the encoded content, and the sender
            // is the return path when set, otherwise From.
            SmtpClientAsyncResult ar = new SmtpClientAsyncResult(
                                                            mail.EncodedContent,
                                                            (mail.ReturnPath.Address.Length == 0) ?
                                                              mail.From : mail.ReturnPath,
                                                            mail.Recipients,
                                                            server,
                                                            callback,
                                                            state);

            // The mail's DSN setting goes onto the async result's server object, so the worker's
            // RCPT TO uses it.
            ar.m_server.DeliveryNotification = mail.DeliveryNotification;
            ar.m_smtp.LogFileName = this.LogFileName;
            ar.m_smtp.OnAuthorized = this.OnAuthorized;
            ar.m_smtp.OnConnected = this.OnConnected;
            ar.m_smtp.OnIdle = this.OnIdle;
            ar.m_smtp.OnQuit = this.OnQuit;
            ar.m_smtp.OnRcptToError = this.OnRcptToError;
            ar.m_smtp.OnReceiveResponse = this.OnReceiveResponse;
            ar.m_smtp.OnSecuring = this.OnSecuring;
            ar.m_smtp.OnSendCommand = this.OnSendCommand;
            ar.m_smtp.OnSendingDataStream = this.OnSendingDataStream;
            ar.m_smtp.RcptToErrorContinue = this.RcptToErrorContinue;
            ar.m_smtp.Timeout = this.Timeout;
            ar.m_smtp.Tag = this.Tag;
            ar.m_smtp.DnsServerIP = this.DnsServerIP; 
            ar.m_smtp.BindEndPoint = this.BindEndPoint;

            Thread trd = new Thread(new ThreadStart(ar.ThreadProc));
            trd.IsBackground = true;
            trd.Start();

            return ar;
        }

        /// <summary>
        /// EndSendEmail method, handles the end of the asynchronous.
        /// </summary>
        /// <param name="ar">Return by StartConnect(, AsyncCallback, Object)</param>
        public void EndSendMail(SmtpClientAsyncResult ar)
        {
            // Check if ar is valid and is not already ended
            if (ar.IsCompleted == false)
            {
                // Called before completion, it shuts down the worker's socket so the pending work
                // ends, then throws InvalidOperationException; the caller must wait for
                // IsCompleted first.
                ar.m_smtp.Shutdown();
                throw new InvalidOperationException();
            }

            // A completed worker's stored exception is rethrown here, so failures reach the caller
            // as with the synchronous methods.
            if (ar.m_ep != null)
            {
                throw ar.m_ep;
            }
        }

        /// <summary>
        /// EndTestRecipients method, handles the end of the asynchronous.
        /// </summary>
        /// <param name="ar">Return by StartConnect(, AsyncCallback, Object)</param>
        public void EndTestRecipients(SmtpClientAsyncResult ar)
        {
            // Check if ar is valid and is not already ended
            if (ar.IsCompleted == false)
            {
                // Same rule as EndSendMail: shut down and throw when still running; otherwise
                // rethrow any stored exception.
                ar.m_smtp.Shutdown();
                throw new InvalidOperationException();
            }

            if (ar.m_ep != null)
            {
                throw ar.m_ep;
            }
        }
    }
}
