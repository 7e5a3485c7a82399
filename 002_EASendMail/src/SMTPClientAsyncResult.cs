/*
 * Runs one SMTP send on a worker thread and reports the outcome through the IAsyncResult pattern.
 * The constructor captures the message bytes, sender, recipients, server and callback. ThreadProc
 * then connects, sends and quits, and on success or failure it marks completion, sets the wait
 * handle and invokes the callback. A failure is stored in m_ep instead of being thrown, so a
 * caller woken by AsyncWaitHandle has to check it. The handle starts unsignalled and is never
 * reset here.
 */
using System;
using System.Threading;

namespace EASendMail
{
	/// <summary>
	/// SMTPClientAsyncResult class implements
	///  IAsyncResult interface
	/// </summary>
	public class SmtpClientAsyncResult : IAsyncResult 
	{
		protected internal object			m_state;
		protected internal SmtpClient		m_smtp = new SmtpClient();
		protected internal ManualResetEvent	m_waitHandle = new ManualResetEvent(false);
		protected internal Exception		m_ep;
        protected internal byte[]           m_data;
        protected MailAddress               m_from;
        protected AddressCollection         m_recipients;
        protected event System.AsyncCallback m_callback;
		protected internal SmtpServer		m_server;
		protected bool						m_completed;
		
		/// <summary>
		/// Constructor
		/// </summary>
		public SmtpClientAsyncResult (byte[] data, MailAddress from, AddressCollection recipients, SmtpServer server, System.AsyncCallback callback, object state)
		{
			if (server == null)
            {
                m_server = new SmtpServer("");
            }
            else
            {
                m_server = server.Copy();
            }
            m_from = from.Copy();
            m_recipients = recipients;            
            m_data = data;
			m_state = state;
			m_callback = callback;
		}

        public AddressCollection Recipients
        {
            get
            {
                    return m_recipients.Copy();
            }
        }

		/// <summary>
		/// Send Email on Thread OnAsyncCallBack
		/// </summary>
		protected internal void ThreadProc()
		{
			try
			{
                // An empty recipient list fails before any connection is opened and goes through
                // the catch path below.
                if (m_recipients.Count == 0)
                {
                    throw new Exception("No recipient found!");
                }

				//connect to smtp server
				if (m_server == null || m_server.Server.Length == 0)
                {
                    // When the server address is empty, _Connect is given the first recipient,
                    // cast to MailAddress, along with the server.
                    m_smtp._Connect(m_recipients[0] as MailAddress, m_server);
                }
				else
				{
                    m_smtp.Connect(m_server);					
				}

				//send mail
				m_smtp.SendMail(m_data, m_from, m_recipients);
					
				//disconnect
				m_smtp.Quit();
				
				//dispatch a signal
				m_completed = true;
                // m_completed is set before the handle is signalled, so a woken waiter already
                // sees IsCompleted as true. The callback runs afterwards on this same thread.
                m_waitHandle.Set();
				if (m_callback != null)
				{
					m_callback(this);
				}
							
			}
			catch (Exception ep)
			{
				// On failure the exception is kept in m_ep, the connection is closed, waiters
				// are released and then the callback is called.
				m_ep = ep;
				m_smtp.Close();
                m_completed = true;
                m_waitHandle.Set();
				if (m_callback != null)
				{
					m_callback(this);
				}
							
			}
		}

        public SmtpClient SmtpClientInstance
        {
            get
            {
                return this.m_smtp;
            }
        }

        #region IAsyncResult Members

        public object AsyncState
        {
            get
            {
                return m_state;
            }
        }

        public WaitHandle AsyncWaitHandle
        {
            get
            {
                return m_waitHandle;
            }
        }

        public bool CompletedSynchronously
        {
            get
            {
                // This is false because the work happens in ThreadProc and never inside the
                // constructor.
                return false;
            }
        }

        public bool IsCompleted
        {
            get
            {
                return m_completed;
            }
        }

        #endregion
    }

}
