/*
 * Both QueryServers overloads always throw NotSupportedException, so no DNS lookup of a domain's
 * mail servers is done here.
 */
using System;
namespace EASendMail
{
	public class DnsQueryEx
	{
		public DnsQueryEx()
		{}

		public static SmtpServer[] QueryServers(string domain, string dnsServerIP)
		{
			throw new NotSupportedException("Direct sending email is not supported in .NET Compact Framework!");
		}

        public static SmtpServer[] QueryServers(string domain)
        {
			throw new NotSupportedException("Direct sending email is not supported in .NET Compact Framework!");
        }
	}
}
