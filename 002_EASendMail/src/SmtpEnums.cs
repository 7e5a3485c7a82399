/*
 * Connection settings for SMTP: proxy protocol, authentication method and how TLS is negotiated.
 */
using System.Net.Sockets;

namespace EASendMail {
    public enum SocksProxyProtocol {
        Socks4 = 0,
        Socks5 = 1,
        Http = 2
    }

    public enum SmtpAuthType {
        /// <summary>
        /// AuthAuto is zero, so an unset field of this type holds it.
        /// </summary>
        AuthAuto = 0,
        AuthLogin = 1,
        AuthPlain = 2,
        AuthCRAM5 = 3,
        AuthNTLM = 4,
        AuthMSN = 5
    }

    public enum SmtpConnectType {
        ConnectNormal = 0,
        ConnectSSLAuto = 1,
        ConnectSTARTTLS = 2,
        ConnectDirectSSL = 3
    }
}
