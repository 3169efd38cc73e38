/*
 * Handles the recognition endpoint for POST requests. It reads the image from the request body
 * fields, writes it to a fixed file beside the executable, runs recognition on the UI thread and
 * returns an APIResponse as JSON. Both success and recognition failure return JSON, told apart by
 * the APIResponse flag. A wrong method or a missing image field gets a different response.
 */
using Japanese.ALPR.Server.AxNcamAlpr;
using Japanese.ALPR.Server.AxNcamAlpr.Models;
using NextIT.WebServer.Core.Base;
using NextIT.WebServer.Core.Controlllers;
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;

namespace Japanese.ALPR.Server.WebServer
{
    public class RecognitionController : BaseController
    {
        static RecognitionController _instance;

        public FQHttpResponse Recognition(HttpListenerContext context)
        {
            if (context.Request.HttpMethod == "POST")
            {
                return LicensePlateRecognitionProc(context);
            }
            return FQHttpResponse.MethodNotAllowed();
        }

        private FQHttpResponse LicensePlateRecognitionProc(HttpListenerContext context)
        {
            var dicRequest = GetRequestData(context);
            // Either field is accepted; when both are present base64Data is used.
            if (!dicRequest.ContainsKey("base64Data") && !dicRequest.ContainsKey("imgData"))
            {
                return FQHttpResponse.BadRequest("Vui lòng truyền base64Data(base64) hoặc imgData(byte)");
            }

            APIResponse result = null;
            try
            {
                //Synchronization
                lock (_lockCS)
                {
                    // Inside the lock because every request saves to and reads from the same file
                    // name, so only one request at a time gets through saving and recognition. The
                    // starting 220 is always replaced by the decoded image's width.
                    int imgWidth = 220;
                    string imgName = "ja.recognition.jpg";
                    // base64Data is decoded from base64, while imgData is turned into bytes as
                    // UTF-16 text.
                    byte[] bytes = dicRequest.ContainsKey("base64Data") ? Convert.FromBase64String(dicRequest["base64Data"]) : System.Text.Encoding.Unicode.GetBytes(dicRequest["imgData"]);

                    using (MemoryStream ms = new MemoryStream(bytes, 0, bytes.Length))
                    {
                        using(Image img = Image.FromStream(ms))
                        {
                            // The engine loads images only from a file, so the decoded image is
                            // saved before recognition.
                            img.Save(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, imgName));
                            imgWidth = img.Width;
                        }
                    }

                    String file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, imgName);
                    LicensePlateRecognitionResult recognitionResult = AxNcamAlprAPI.Instance.RecognitionInvoke(file, imgWidth);

                    result = new APIResponse(true, recognitionResult);
                }
            }
            catch (Exception ex)
            {
                result = new APIResponse(false, ex.Message);
            }

            return FQHttpResponse.Json(result);
        }

        /// <summary>
        /// Lazy creation is not locked; two first calls at once could make two instances, which
        /// share one static lock.
        /// </summary>
        public static RecognitionController Instance
        {
            get
            {
                if (_instance is null)
                    _instance = new RecognitionController();
                return _instance;
            }
        }

        /// <summary>
        /// Static, so it serializes requests even if more than one controller instance exists.
        /// </summary>
        static object _lockCS = new object();
    }
}
