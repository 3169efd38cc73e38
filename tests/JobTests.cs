/*
 * Drives each job of the program end to end: recognising a posted image and showing the result,
 * answering other paths and methods, running the same recognition the test button uses, writing
 * and applying the engine settings file, and hiding the form when it is minimised. Tests that
 * touch controls or call the engine API do so through OnForm, on the form's UI thread.
 */
using Japanese.ALPR.Server.AxNcamAlpr;
using Japanese.ALPR.Server.AxNcamAlpr.Models;
using Newtonsoft.Json.Linq;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Japanese.ALPR.Server.Tests
{
    /// <summary>
    /// One test a job, through the running program.
    /// </summary>
    [Collection("app")]
    public class JobTests
    {
        readonly AppFixture _app;

        public JobTests(AppFixture app)
        {
            _app = app;
        }

        [Fact]
        public void PostedPlateIsRecognisedAndShown()
        {
            var png = AppFixture.Encode(AppFixture.PlateImage(AppFixture.Plate, Color.White), ImageFormat.Png);
            var (status, text) = _app.Post(new JObject { ["base64Data"] = Convert.ToBase64String(png) });

            Assert.Equal(200, status);
            var answer = JObject.Parse(text);
            Assert.True((bool)answer["Success"]);
            // The plate text is the four QR fields joined without spaces.
            Assert.Equal("品川300さ12-34", (string)answer["Data"]["LicensePlate"]);
            // The fields come back in reading order, although the engine control writes them into
            // its data block as number, class, kana, area.
            Assert.Equal(new[] { "品川", "300", "さ", "12-34" }, answer["Data"]["AreaPlates"].ToObject<string[]>());
            // A white background is not green-dominated, so the control reports the private colour
            // code, 1.
            Assert.Equal("1", (string)answer["Data"]["PlateColor"]);
            Assert.Equal("品川300さ12-34", _app.OnForm(() => _app.Form.LicensePlateLabel.Text));
        }

        [Fact]
        public void OtherPathsGetTheWelcomeAndOtherMethodsGet405()
        {
            Assert.Equal("Welcome to http://vendor.example", _app.Http.GetStringAsync(AppFixture.Url + "/any/path").Result);
            // A GET on the recognition endpoint is refused with 405 rather than getting the
            // welcome text.
            Assert.Equal(405, (int)_app.Http.GetAsync(AppFixture.Url + "/api/recognition").Result.StatusCode);
        }

        [Fact]
        public void TestButtonPathShowsPlateConfidenceAndTime()
        {
            var file = Path.Combine(Path.GetTempPath(), "alpr-test-button.png");
            AppFixture.PlateImage(AppFixture.Plate, Color.White).Save(file, ImageFormat.Png);

            var labels = _app.OnForm(() =>
            {
                // Called on the UI thread because Recognition drives the control and sets the
                // labels.
                AxNcamAlprAPI.Instance.Recognition(file, 200);
                return new[] { _app.Form.LicensePlateLabel.Text, _app.Form.ConfidenceLabel.Text, _app.Form.TimeLabel.Text };
            });

            Assert.Equal("品川300さ12-34", labels[0]);
            // The control reports 100 for every accuracy of a decoded code, shown here as "100%".
            Assert.Equal("100%", labels[1]);
            Assert.True(DateTime.TryParseExact(labels[2], "dd/MM/yyyy HH:mm:ss", null, System.Globalization.DateTimeStyles.None, out _));
        }

        [Fact]
        public void EngineSettingsAreWrittenOnFirstStartAndAppliedLater()
        {
            AppFixture.KeepingSettings(path =>
            {
                // With no file, Load gives false and writes the parameters it was given, array
                // fields included, as the new settings file.
                File.Delete(path);
                var defaults = new NEngineParam { iAlgo1BlockSize = new[] { 1, 2, 3, 4 }, iWorkImageWidth = 640, iDetectMinWidth = 40 };
                Assert.False(AxNcamConfig.Load(ref defaults));
                var written = JObject.Parse(File.ReadAllText(path));
                Assert.Equal(640, (int)written["iWorkImageWidth"]);
                Assert.Equal(new[] { 1, 2, 3, 4 }, written["iAlgo1BlockSize"].ToObject<int[]>());

                written["iDetectMinWidth"] = 77;
                File.WriteAllText(path, written.ToString());
                var param = new NEngineParam();
                // A readable file gives true, and its values, both edited and unedited, replace
                // those of the fresh NEngineParam.
                Assert.True(AxNcamConfig.Load(ref param));
                Assert.Equal(77, param.iDetectMinWidth);
                Assert.Equal(640, param.iWorkImageWidth);
            });
        }

        [Fact]
        public void MinimisingHidesTheFormIntoTheTray()
        {
            _app.OnForm(() =>
            {
                _app.Form.Show();
                _app.Form.WindowState = FormWindowState.Normal;
                return 0;
            });
            Assert.True(_app.OnForm(() => _app.Form.Visible));

            _app.OnForm(() => _app.Form.WindowState = FormWindowState.Minimized);

            // The form hides only after the change of window state is handled, so the test polls
            // for up to 5 seconds instead of checking at once.
            for (int i = 0; i < 50 && _app.OnForm(() => _app.Form.Visible); i++)
                System.Threading.Thread.Sleep(100);
            Assert.False(_app.OnForm(() => _app.Form.Visible));
        }
    }
}
