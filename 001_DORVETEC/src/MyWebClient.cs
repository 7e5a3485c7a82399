/*
 * A WebClient whose every request gives up after 5000 milliseconds, set on the request before it
 * is returned.
 */
using System;
using System.Net;

namespace DORVETEC {
    public class MyWebClient : WebClient {

        protected override WebRequest GetWebRequest(Uri uri) {
            WebRequest result = base.GetWebRequest(uri);
            result.Timeout = 5000;
            return result;
        }
    }
}
