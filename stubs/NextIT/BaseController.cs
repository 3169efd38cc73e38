// Replaces the maker's NextIT.WebServer.Core library, which is not available here: only the
// members that the program calls, on Newtonsoft.Json.
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace NextIT.WebServer.Core.Controlllers
{
    public abstract class BaseController
    {
        /// <summary>
        /// The fields of the JSON object in the request body; an empty body gives none.
        /// </summary>
        protected Dictionary<string, string> GetRequestData(HttpListenerContext context)
        {
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            return JsonConvert.DeserializeObject<Dictionary<string, string>>(body) ?? new Dictionary<string, string>();
        }
    }
}
