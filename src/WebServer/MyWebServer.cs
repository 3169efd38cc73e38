/*
 * Plugs routing into the base HTTP server: every request it hands over is answered by
 * Route.Process.
 */
using NextIT.WebServer.Core.Base;
using NextIT.WebServer.Core;
using System.Net;

namespace Japanese.ALPR.Server.WebServer
{
    public class MyWebServer : SimpleHttpServer
    {
        protected override FQHttpResponse ProcessRequest(HttpListenerContext context)
        {
            return Route.Process(context);
        }
    }
}
