using System;

namespace EASendMail
{
	/// <summary>
	/// SmtpServerException occurred when smtp server error has been found.
	/// </summary>
	public class SmtpServerException : Exception
	{
        /// <summary>
        /// The server is not set by the constructor; it stays null unless the Server setter assigns
        /// it.
        /// </summary>
        protected SmtpServer m_server = null;

		/// <summary>
		/// The SMTP reply code is kept as a string, exactly as the server returned it.
		/// </summary>
		protected string m_errorCode = "";

        protected string m_errorMessage = "";

        /// <summary>
        /// PreviousCommand and SmtpConversation start empty and are filled in through their setters
        /// after construction.
        /// </summary>
        protected string m_previousCommand = "";

        protected string m_smtpConversation = "";

		/// <summary>
		/// SmtpServerException constructor
		/// </summary>
		/// <param name="errorCode"> Returned from SMTP server </param>
        /// <param name="errorMessage"> Returned from SMTP server </param>
		public SmtpServerException(string errorCode, string errorMessage)
		{
            m_errorCode = errorCode;
			m_errorMessage = errorMessage;
		}

		/// <summary>
		/// Error ID from SMTP
		/// </summary>
		public string ErrorCode
		{
			set
			{
				m_errorCode = value;
			}
			get
			{
				return m_errorCode;
			}
		}

		/// <summary>
		/// Error information from SMTP
		/// </summary>
		public override string Message
		{
            get
            {
                // Message returns the server's own reply text in place of the base exception
                // message.
                return m_errorMessage;
            }
		}

		/// <summary>
		/// Error information from SMTP server
        /// </summary>
        public string ErrorMessage
		{
			set
			{
				m_errorMessage = value;
			}
			get
			{
				return m_errorMessage;
			}
		}

        /// <summary>
        /// Previous request command
        /// </summary>
        public string PreviousCommand
		{
            set
            {
                m_previousCommand = value;
            }
            get
            {
                return m_previousCommand;
            }
		}

		/// <summary>
		/// The full SMTP server information in SmtpServer class
		/// </summary>
        public SmtpServer Server
		{
			set
			{
				m_server = value;
			}
            get
            {
                return m_server;
            }
		}

        /// <summary>
        /// The SMTP conversation before the exception occurred
        /// </summary>
        public string SmtpConversation
        {
            set
            {
                m_smtpConversation = value;
            }
            get
            {
                return m_smtpConversation;
            }
        }
	}
}
