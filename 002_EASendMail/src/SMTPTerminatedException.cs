using System;

namespace EASendMail
{
	/// <summary>
	/// SmtpTerminatedException occurred when email sending operation was cancelled.
	/// </summary>
	public class SmtpTerminatedException : Exception
	{
        ///<summary>
        ///SmtpTerminatedException constructor
        /// </summary>
        public SmtpTerminatedException()
        {
        }

		/// <summary>
		/// When email sending operation was cancelled.
		/// </summary>
        public override string Message
        {
            get
            {
                // The text is fixed; this exception carries no further details.
                return "Operation was cancelled!";
            }
        }	}
}
