/*
 * Starts the real MainForm once for every test in the "app" collection and gives the tests a way
 * to reach it, both over HTTP and on its UI thread. The constructor runs the form on its own STA
 * thread, waits for its Load event, then polls the server until it answers, so no test posts
 * before the listener is up. OnForm marshals reads and writes of controls onto that UI thread,
 * Post sends JSON to the recognition endpoint, and PlateImage with Encode builds the images the
 * tests post. KeepingSettings lets tests rewrite axncam.conf and restores it afterwards.
 */
using Japanese.ALPR.Server;
using Newtonsoft.Json.Linq;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZXing;
using ZXing.QrCode;
using ZXing.Rendering;

namespace Japanese.ALPR.Server.Tests
{
    /// <summary>
    /// Runs the real MainForm as Program does, once for all tests: the form and the engine API
    /// are singletons.
    /// </summary>
    public class AppFixture : IDisposable
    {
        public const string Url = "http://localhost:2812";
        /// <summary>
        /// The QR text in reading order (area, class, kana, number), which the engine control
        /// splits on whitespace into its four fields.
        /// </summary>
        public const string Plate = "品川 300 さ 12-34";

        public MainForm Form { get; private set; }
        public HttpClient Http { get; } = new HttpClient();

        /// <summary>
        /// Waits up to 30 seconds for Load, then retries the root URL every 100 ms; once i reaches
        /// 100 the exception filter is false and the last failure is thrown out of the constructor.
        /// </summary>
        public AppFixture()
        {
            var ready = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                Form = new MainForm();
                Form.Load += (s, e) => ready.Set();
                Application.Run(Form);
            });
            // An STA thread is needed for Windows Forms and the ActiveX control; running it in the
            // background keeps it from holding the test process open.
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            Assert.True(ready.Wait(TimeSpan.FromSeconds(30)), "the form did not load");
            for (int i = 0; ; i++)
            {
                try
                {
                    Http.GetAsync(Url + "/").Result.EnsureSuccessStatusCode();
                    break;
                }
                catch (Exception) when (i < 100)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public T OnForm<T>(Func<T> func)
        {
            // Control.Invoke blocks until the function has run on the form's thread and returns
            // its result as object, hence the cast.
            return (T)Form.Invoke(func);
        }

        /// <summary>
        /// POSTs a JSON body to the API and gives the status and the parsed answer.
        /// </summary>
        public (int status, string text) Post(JObject body)
        {
            var content = new StringContent(body.ToString(), Encoding.UTF8, "application/json");
            var response = Http.PostAsync(Url + "/api/recognition", content).Result;
            return ((int)response.StatusCode, response.Content.ReadAsStringAsync().Result);
        }

        /// <summary>
        /// A QR code holding the text, drawn on the background colour.
        /// </summary>
        public static Bitmap PlateImage(string text, Color background)
        {
            var writer = new BarcodeWriter
            {
                Format = BarcodeFormat.QR_CODE,
                Options = new QrCodeEncodingOptions { CharacterSet = "UTF-8", Width = 200, Height = 200, Margin = 2 },
                Renderer = new BitmapRenderer { Background = background },
            };
            // A 200 by 200 code with a 2-module margin, wide enough for the engine control's
            // minimum detection width with the default parameters.
            return writer.Write(text);
        }

        /// <summary>
        /// Runs a test on the program's axncam.conf and puts the file back afterwards.
        /// </summary>
        public static void KeepingSettings(Action<string> test)
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "axncam.conf");
            var saved = File.ReadAllText(path);
            try
            {
                test(path);
            }
            finally
            {
                // Writes the saved text back even when the test throws, so later tests and runs
                // see the original settings.
                File.WriteAllText(path, saved);
            }
        }

        public static byte[] Encode(Image image, ImageFormat format)
        {
            using (var ms = new MemoryStream())
            {
                image.Save(ms, format);
                return ms.ToArray();
            }
        }

        public void Dispose()
        {
            // Close must run on the form's own thread, which ends Application.Run there.
            Form.Invoke(new Action(Form.Close));
            Http.Dispose();
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }
}
