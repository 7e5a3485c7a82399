using System;
using System.Text;

namespace EASendMail
{
    /// <summary>
    /// SMTP Server settings for delivery
    /// </summary>
    public class SmtpServer
    {
        /// <summary>
        /// server address, host name or IP address
        /// </summary>
        protected string m_server = "";

        /// <summary>
        /// MX (Mail Exchanger) Preference for SMTP serer
        /// </summary>
        protected short m_MXPreference = 0;

        /// <summary>
        /// default SMTP port number, 25, 587, 465
        /// </summary>
        protected int m_port = 25;

        /// <summary>
        /// connect type for SMTP delivery port
        /// </summary>
        protected SmtpConnectType m_connectType;

        /// <summary>
        /// authentication type for SMTP delivery
        /// </summary>
        protected SmtpAuthType m_authType;

        /// <summary>
        /// use ESMTP EHLO instead of SMTP HELO, default is false
        /// </summary>
        protected bool m_fehlo = false;

        /// <summary>
        /// User for SMTP authenticaiton
        /// </summary>
        protected String m_user = "";

        /// <summary>
        /// Password for SMTP Authentication
        /// </summary>
        protected String m_password = "";

        /// <summary>
        /// applied for standard SMTP Que
        /// </summary>
        protected String m_heloDomain = MimeEncodingHelper.GetLocalHostName();

        /// <summary>
        /// MAIL FROM address
        /// </summary>
        protected String m_mailfrom = "";

        private SocksProxyProtocol m_nProxyProtocol = SocksProxyProtocol.Socks5;

        private String m_szProxyName = "";

        private int m_nProxyPort = 1080;

        private String m_szProxyUser = "";

        private String m_szProxyPassword = "";

        private DeliveryNotificationOptions m_Notification;

        /// <summary>
        /// construct a SMTP Server class object
        /// </summary>
        /// <param name="server">SMTP server address</param>
        public SmtpServer(string server)
        {
            // Only the last space splits host from port, so "host 587" gives Server "host" and
            // Port 587. A null argument throws here, before any field changes.
            int nIndex = server.LastIndexOf(" ");
            if( nIndex != -1 )
            {
                Server = server.Substring(0,nIndex).Trim();
                // A tail that is not a number is ignored and the port stays at 25; the Port setter
                // also turns 0 into 25.
                try
                {
                    Port = int.Parse(server.Substring(nIndex+1).Trim());
                }
                catch(Exception)
                {
                }
            }
            else
            {
                // With no space, the whole string is taken as the host and the port stays at 25.
                Server = server;
            }
        }

        /// <summary>
        /// construct a SMTP Server class object
        /// </summary>
        /// <param name="server">SMTP server address</param>
        /// <param name="port">SMTP port number</param>
        public SmtpServer(string server, int port)
        {
            Server = server;
            // This writes the field directly, so unlike the Port setter a 0 here is kept as 0.
            m_port = port;
        }

        /// <summary>
        /// Goes through the parsing constructor, so a string such as "host 465" sets both host and
        /// port.
        /// </summary>
        public static implicit operator SmtpServer(string v)
        {
            SmtpServer server = new SmtpServer(v);
            return server;
        }


        /// <summary>
        /// socks proxy server
        /// </summary>
        public string SocksProxyServer
        {
            get { return m_szProxyName; }
            // Null is stored as an empty string, so readers can call Length without a null check.
            set { m_szProxyName = (value == null) ? "" : value; }
        }

        /// <summary>
        ///  socks proxy user name
        /// </summary>
        public string SocksProxyUser
        {
            get { return m_szProxyUser; }
            set { m_szProxyUser = (value == null) ? "" : value; }
        }

        /// <summary>
        /// socks proxy user password
        /// </summary>
        public string SocksProxyPassword
        {
            get { return m_szProxyPassword; }
            set { m_szProxyPassword = (value == null) ? "" : value; }
        }

        /// <summary>
        /// Socket proxy protocol
        /// </summary>
        public SocksProxyProtocol ProxyProtocol
        {
            get { return m_nProxyProtocol; }
            set { m_nProxyProtocol = value; }
        }

        /// <summary>
        /// socks proxy port
        /// </summary>
        public int SocksProxyPort
        {
            get { return m_nProxyPort; }
            set { m_nProxyPort = value; }
        }

        /// <summary>
        /// STMP Server
        /// </summary>
        public String Server
        {
            get{ return m_server; }
            // Null becomes an empty string, in line with the other text settings.
            set{ m_server = (value == null)? "" : value ; }
        }


        /// <summary>
        /// mail Exchanger preference
        /// </summary>
        public short MXPreference
        {
            get{ return m_MXPreference; }
            set
            {
                m_MXPreference = value;
            }
        }

        /// <summary>
        /// SMTP port number, default is 25
        /// </summary>
        public int Port
        {
            get{ return m_port; } 
            // Zero means "use the default", so Port never reads back as 0 once set through here.
            set{ m_port = (value == 0 )?25:value; }

        }

        /// <summary>
        /// Connect Type
        /// </summary>
        public SmtpConnectType ConnectType
        {
            get{ return m_connectType; } 
            set{ m_connectType = value; }
        }

        /// <summary>
        /// Notification level for Delivery Status Notification callback
        /// </summary>
        public DeliveryNotificationOptions DeliveryNotification 
        {
            get { return m_Notification; }
            set { m_Notification = value; }
        }


        /// <summary>
        /// authentication type
        /// </summary>
        public SmtpAuthType AuthType
        {
            get{ return m_authType; }
            set{ m_authType = value; }
        }


        /// <summary>
        /// use ESMTP EHLO instead of SMTP HELO, default is false
        /// </summary>
        public bool EHLO
        {
            get{ return m_fehlo; }
            set{ m_fehlo = value; }
        }

        /// <summary>
        /// User for SMTP authenticaiton
        /// </summary>
        public String User
        {
            get{ return m_user; }
            set{ m_user = (value == null)? "" : value; }
        }


        /// <summary>
        /// Password for SMTP Authentication
        /// </summary>
        public String Password
        {
            get{ return m_password; }
            set{ m_password = (value == null)? "" : value; }
        }


        /// <summary>
        /// applied for standard SMTP Que
        /// </summary>
        public String HeloDomain
        {
            get{ return m_heloDomain; }
            set{ m_heloDomain = (value == null)? "" : value; }
        }

        /// <summary>
        /// MAIL FROM address
        /// </summary>
        public String MailFrom
        {
            get{ return m_mailfrom; }
            set{ m_mailfrom = (value == null)? "" : value; }
        }

        /// <summary>
        /// A copy of current SmtpServer object.
        /// </summary>
        /// <returns></returns>
        public SmtpServer Copy()
        {
            // Every setting is copied again below, so the port parsed by the constructor is
            // replaced by the stored Port value.
            SmtpServer server = new SmtpServer(Server);

            server.User = User ;
            // Passing through the setter means a stored 0 port becomes 25 in the copy.
            server.Port = Port ;
            server.Password = Password ;
            server.MailFrom = MailFrom ;
            server.ConnectType = ConnectType;
            server.AuthType = AuthType ;
            server.EHLO = EHLO;
            server.MXPreference = MXPreference;
            server.HeloDomain = HeloDomain;
            server.SocksProxyServer = SocksProxyServer;
            server.SocksProxyPort = SocksProxyPort;
            server.SocksProxyUser = SocksProxyUser;
            server.SocksProxyPassword = SocksProxyPassword;
            server.ProxyProtocol = ProxyProtocol;
            // Add any new setting here as well, or copies will silently fall back to its default.
            server.DeliveryNotification = DeliveryNotification;
            return server;
        }

        /// <summary>
        /// Serialize SmtpServer object properties into a user-readable string
        /// </summary>
        public string ToConversationString()
        {
            // Lines end in CRLF so the text fits straight into a protocol log.
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Append(String.Format("Server: {0}\r\n", Server));
            strBuilder.Append(String.Format("Port: {0}\r\n", Port));
            strBuilder.Append(String.Format("ConnectType: {0}\r\n", ConnectType));
            strBuilder.Append(String.Format("AuthType: {0}\r\n", AuthType));
            strBuilder.Append(String.Format("User: {0}\r\n", User));
            // Only whether a password is set is shown; its text never appears in the output.
            strBuilder.Append(String.Format("Password: {0}\r\n", (Password.Length > 0) ? "******" : ""));
            strBuilder.Append(String.Format("EHLO: {0}\r\n", EHLO));
            strBuilder.Append(String.Format("HeloDomain: {0}\r\n", HeloDomain));
            strBuilder.Append(String.Format("MailFrom: {0}\r\n", MailFrom));
            strBuilder.Append(String.Format("SocksProxyServer: {0}\r\n", SocksProxyServer));
            strBuilder.Append(String.Format("SocksProxyPort: {0}\r\n", SocksProxyPort));
            strBuilder.Append(String.Format("SocksProxyUser: {0}\r\n", SocksProxyUser));
            // The proxy password is masked the same way, as six asterisks or empty.
            strBuilder.Append(String.Format("SocksProxyPassword: {0}\r\n", (SocksProxyPassword.Length > 0) ? "******" : ""));
            strBuilder.Append(String.Format("ProxyProtocol: {0}\r\n", ProxyProtocol));
            return strBuilder.ToString();
        }
    }
}
