using System;

namespace EASendMail
{
    /// <summary>
    /// ProxyServerException occurred when proxy server error has been found.
    /// </summary>
    public class ProxyServerException : Exception
    {
        /// <summary>
        /// ProxyServerException constructor
        /// </summary>
        /// <param name="errorCode"> Returned from proxy server </param>
        /// <param name="errorMessage"> Returned from proxy server </param>
        public ProxyServerException(int errorCode, string errorMessage)
        {
            // The proxy's code and text are kept exactly as given; Message returns the stored
            // text.
            m_errorCode = errorCode;
            m_errorMessage = errorMessage;
        }

        protected int m_errorCode;

        /// <summary>
        /// Error ID from proxy server
        /// </summary>
        public int ErrorCode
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
        /// Starts empty so Message is never null unless a null is passed in.
        /// </summary>
        protected string m_errorMessage = "";

        /// <summary>
        /// Returned from proxy server
        /// </summary>
        public override string Message
        {
            get
            {
                // Message is replaced by the proxy's own text, so the base exception message is
                // never shown.
                return m_errorMessage;
            }
        }

        /// <summary>
        /// Returned from proxy server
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
    }
}
