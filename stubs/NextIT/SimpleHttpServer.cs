// Replaces the maker's NextIT.WebServer.Core library, which is not available here: only the
// members that the program calls, on System.Net.HttpListener.
using NextIT.WebServer.Core.Base;
using System;
using System.Net;
using System.Text;
using System.Threading;

namespace NextIT.WebServer.Core
{
    public abstract class SimpleHttpServer
    {
        HttpListener _listener;

        protected abstract FQHttpResponse ProcessRequest(HttpListenerContext context);

        /// <summary>
        /// Listens on every address of the machine at the port; each request is handled on the
        /// thread pool.
        /// </summary>
        public void Start(int port)
        {
            _listener = new HttpListener();
            _listener.Prefixes.Add("http://+:" + port + "/");
            _listener.Start();
            var listener = _listener;
            new Thread(() => Listen(listener)) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener?.Close();
            _listener = null;
        }

        void Listen(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    // Stop closed the listener.
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        void Handle(HttpListenerContext context)
        {
            FQHttpResponse response;
            try
            {
                response = ProcessRequest(context);
            }
            catch (Exception ex)
            {
                response = new FQHttpResponse(500, FQHttpResponse.PlainText, ex.Message);
            }
            try
            {
                byte[] body = Encoding.UTF8.GetBytes(response.Body ?? "");
                context.Response.StatusCode = response.StatusCode;
                context.Response.ContentType = response.ContentType;
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // The client went away; nothing is left to answer.
            }
        }
    }
}
