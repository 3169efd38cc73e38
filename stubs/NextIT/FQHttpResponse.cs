// Replaces the maker's NextIT.WebServer.Core library, which is not available here: only the
// members that the program calls.
using Newtonsoft.Json;

namespace NextIT.WebServer.Core.Base
{
    /// <summary>
    /// What SimpleHttpServer writes back: status, content type and a UTF-8 body.
    /// </summary>
    public class FQHttpResponse
    {
        public const string PlainText = "text/plain; charset=utf-8";

        public int StatusCode { get; private set; }
        public string ContentType { get; private set; }
        public string Body { get; private set; }

        public FQHttpResponse(int statusCode, string contentType, string body)
        {
            StatusCode = statusCode;
            ContentType = contentType;
            Body = body;
        }

        public static FQHttpResponse Ok(string text)
        {
            return new FQHttpResponse(200, PlainText, text);
        }

        public static FQHttpResponse NotFound()
        {
            return new FQHttpResponse(404, PlainText, "Not Found");
        }

        public static FQHttpResponse MethodNotAllowed()
        {
            return new FQHttpResponse(405, PlainText, "Method Not Allowed");
        }

        public static FQHttpResponse BadRequest(string text)
        {
            return new FQHttpResponse(400, PlainText, text);
        }

        public static FQHttpResponse Json(object value)
        {
            return new FQHttpResponse(200, "application/json; charset=utf-8", JsonConvert.SerializeObject(value, Formatting.Indented));
        }
    }
}
