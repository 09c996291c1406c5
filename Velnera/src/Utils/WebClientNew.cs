using System;
using System.Net;

namespace Utils
{
    /// <summary>
    /// A WebClient whose requests time out after Timeout milliseconds.
    /// </summary>
    public class WebClientNew : WebClient
    {
        public int Timeout { get; set; } = 100000;

        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest request = base.GetWebRequest(address);
            request.Timeout = Timeout;
            return request;
        }
    }
}
