/*
 * Checks that WebClientExtended keeps cookies between downloads. A local HttpListener answers two
 * requests: the first response sets a session cookie, and for the second it records the request's
 * Cookie header. The test expects that header to be sent back.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace GhostSaver.Tests
{
    public class WebClientExtendedTests
    {
        [Fact]
        public void Download_SendsCookieThatTheSiteSet()
        {
            // Binding a TcpListener to port 0 makes the system pick a free port. It is stopped at
            // once so HttpListener can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string url = string.Format("http://127.0.0.1:{0}/", port);

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            string secondCookie = null;
            Task server = Task.Run(() =>
            {
                for (int i = 0; i < 2; i++)
                {
                    HttpListenerContext ctx = listener.GetContext();
                    if (i == 0)
                        ctx.Response.AppendHeader("Set-Cookie", "ASP.NET_SessionId=s42; path=/");
                    else
                        secondCookie = ctx.Request.Headers["Cookie"];
                    byte[] body = Encoding.UTF8.GetBytes("page" + i);
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.Close();
                }
            });
            try
            {
                WebClientExtended client = new WebClientExtended();
                Assert.Equal("page0", client.DownloadString(url));
                client.Method = "GET";
                Assert.Equal("page1", client.DownloadString(url));
                // The timeout keeps a hung server task from blocking the test. The cookie is
                // asserted only after this wait.
                server.Wait(5000);
            }
            finally
            {
                // Closing the listener in finally makes a still-pending GetContext fail, so the
                // server task cannot wait forever.
                listener.Close();
            }

            Assert.Equal("ASP.NET_SessionId=s42", secondCookie);
        }
    }
}
