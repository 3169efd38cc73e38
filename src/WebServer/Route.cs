/*
 * Maps request paths to handlers by prefix. Any path starting with /api/recognition, such as
 * /api/recognition/test, goes to the recognition controller. Other paths starting with / get a
 * plain welcome text, and the rest get 404.
 */
using NextIT.WebServer.Core.Base;
using System.Net;

namespace Japanese.ALPR.Server.WebServer
{
    public static class Route
    {
        public static FQHttpResponse Process(HttpListenerContext context)
        {
            string absolutePath = context.Request.Url.AbsolutePath;

            if (absolutePath.StartsWith("/api/recognition"))
            {
                return RecognitionController.Instance.Recognition(context);
            }

            if (absolutePath.StartsWith("/"))
            {
                return FQHttpResponse.Ok("Welcome to http://vendor.example");
            }

            return FQHttpResponse.NotFound();
        }
    }
}
