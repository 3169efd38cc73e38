/*
 * Covers the request and engine failures the recognition jobs depend on: a body with neither image
 * key, a body that does not decode to an image, an image with no readable code, imgData sent as
 * text, and a settings file that is not JSON. The first three go through the HTTP API and check
 * the status, the JSON Success flag, and for the no-plate case the form's labels too. The settings
 * test calls AxNcamConfig.Load directly and checks that a failed load leaves the caller's
 * parameters as they were.
 */
using Japanese.ALPR.Server.AxNcamAlpr;
using Japanese.ALPR.Server.AxNcamAlpr.Models;
using Newtonsoft.Json.Linq;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using Xunit;

namespace Japanese.ALPR.Server.Tests
{
    /// <summary>
    /// The error paths and branches that the jobs rest on.
    /// </summary>
    [Collection("app")]
    public class ErrorPathTests
    {
        readonly AppFixture _app;

        public ErrorPathTests(AppFixture app)
        {
            _app = app;
        }

        [Fact]
        public void PostWithoutImageKeyIsABadRequest()
        {
            var (status, text) = _app.Post(new JObject { ["other"] = "x" });

            Assert.Equal(400, status);
            Assert.Equal("Vui lòng truyền base64Data(base64) hoặc imgData(byte)", text);
        }

        [Fact]
        public void Base64DataThatIsNotAnImageFails()
        {
            // Bytes that are not an image still get status 200; the failure shows only as Success
            // false in the JSON envelope.
            var (status, text) = _app.Post(new JObject { ["base64Data"] = Convert.ToBase64String(Encoding.ASCII.GetBytes("not an image")) });

            Assert.Equal(200, status);
            Assert.False((bool)JObject.Parse(text)["Success"]);
        }

        [Fact]
        public void ImageWithoutPlateIsNotRecognised()
        {
            var blank = new Bitmap(200, 120);
            using (var g = Graphics.FromImage(blank))
                g.Clear(Color.White);

            var (_, text) = _app.Post(new JObject { ["base64Data"] = Convert.ToBase64String(AppFixture.Encode(blank, ImageFormat.Png)) });

            var answer = JObject.Parse(text);
            Assert.False((bool)answer["Success"]);
            Assert.Equal("Not found number plate", (string)answer["Data"]);
            // A failed detection also resets the form's plate and confidence labels.
            Assert.Equal("Not recognized", _app.OnForm(() => _app.Form.LicensePlateLabel.Text));
            Assert.Equal("0.0%", _app.OnForm(() => _app.Form.ConfidenceLabel.Text));
        }

        [Fact]
        public void ImgDataIsReadAsUtf16Text()
        {
            // A 24-bit black and white BMP: its bytes, read in pairs, are all valid UTF-16.
            var plate = AppFixture.PlateImage(AppFixture.Plate, Color.White);
            // Converting to 24 bits per pixel keeps the file's bytes to the header and the values
            // of black and white pixels.
            var bmp = AppFixture.Encode(plate.Clone(new Rectangle(0, 0, plate.Width, plate.Height), PixelFormat.Format24bppRgb), ImageFormat.Bmp);
            var text = Encoding.Unicode.GetString(bmp);
            // The round trip proves the string carries exactly the BMP's bytes, so a failure later
            // points at the program rather than at the encoding of the test data.
            Assert.Equal(bmp, Encoding.Unicode.GetBytes(text));

            var (_, answer) = _app.Post(new JObject { ["imgData"] = text });

            Assert.Equal("品川300さ12-34", (string)JObject.Parse(answer)["Data"]["LicensePlate"]);
        }

        [Fact]
        public void UnreadableSettingsFileLeavesTheParameters()
        {
            AppFixture.KeepingSettings(path =>
            {
                File.WriteAllText(path, "{ not json");
                var param = new NEngineParam { iWorkImageWidth = 640, iDetectMinWidth = 40 };

                // Load gives false on a file it cannot parse, and the parameters passed by ref
                // keep the values they had.
                Assert.False(AxNcamConfig.Load(ref param));
                Assert.Equal(640, param.iWorkImageWidth);
                Assert.Equal(40, param.iDetectMinWidth);
            });
        }
    }
}
