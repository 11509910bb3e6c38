/*
 * Extends WebClient so that each request it creates uses one shared cookie container and an
 * optional HTTP method override, which lets cookies from one response go out with later requests.
 * GetWebRequest stores the request it builds in a field. Both GetWebResponse overrides read that
 * field and ignore their argument, so they rely on GetWebRequest having just run for the same
 * request.
 */
using System;
using System.Net;

namespace GhostSaver
{
    public class WebClientExtended : WebClient
    {
        private CookieContainer myContainer;
        private HttpWebRequest myRequest;

        private string myMethod;

        public string Method
        {
            get { return myMethod; }
            set { myMethod = value; }
        }

        public CookieContainer Cookies
        {
            get
            {
                if (myContainer == null)
                {
                    // Created on first read, so requests made before any assignment still share
                    // one container.
                    myContainer = new CookieContainer();
                }
                return myContainer;
            }
            set { myContainer = value; }
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            myRequest = (HttpWebRequest) base.GetWebRequest(address);
            // A null Method keeps whatever method the base class chose.
            myRequest.Method = Method ?? myRequest.Method;
            myRequest.CookieContainer = Cookies;
            return myRequest;
        }

        protected override WebResponse GetWebResponse(WebRequest request)
        {
            return myRequest.GetResponse();
        }

        protected override WebResponse GetWebResponse(WebRequest request, IAsyncResult result)
        {
            return myRequest.EndGetResponse(result);
        }
    }
}
