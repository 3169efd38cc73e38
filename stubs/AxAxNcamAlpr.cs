// Stand-in for the vendor's ActiveX plate-recognition engine control, which cannot be had here
// (there is no COM, and no package reads Japanese plates). It lets the program's own code run: its
// "plate" is a QR code whose text is the plate in reading order, "area class kana number"
// (e.g. "品川 300 さ 12-34"), read with ZXing.Net. Return codes are those of the program's Const.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using ZXing;

namespace AxAxNcamAlprLib
{
    public class AxAxNcamAlpr : PictureBox
    {
        const int SUCCESS = 0, ERROR_LOADIMAGE = 2, ERROR_FUNCTION = 3;
        const int PLATE_COLOR_PRIVATE = 1, PLATE_COLOR_BUSINESS = 2;

        // The engine's parameter block, 18 ints in the order of the program's NEngineParam:
        // iUseAlgorithm1, iAlgo1BlockSize[4], iUseAlgorithm2, iAlgo2StepNum, iAlgo2RangeMin,
        // iAlgo2RangeMax, iUseAlgorithm3, iAlgo3StepNum, iAlgo3RangeMin, iAlgo3RangeMax,
        // iWorkImageWidth, iScoreMode, iDetectMinScore, iDetectMinWidth, iDetectTimeout.
        // Only iWorkImageWidth and iDetectMinWidth are used here.
        const int WORK_IMAGE_WIDTH = 13, DETECT_MIN_WIDTH = 16;
        int[] _param;

        // The layout of the program's NNumberData: four 16-byte ANSI texts, then five floats and
        // the ints that follow them.
        const int NUMBER_DATA_SIZE = 132, ACC_OFFSET = 64, PLATE_COLOR_OFFSET = 88;

        Bitmap _image, _work;
        Result _code;
        string[] _fields;

        public AxHost.State OcxState { get; set; }

        public int InitializeLib()
        {
            _param = new int[] { 1, 16, 24, 32, 48, 1, 4, 64, 192, 0, 4, 64, 192, 640, 0, 50, 40, 1000 };
            return SUCCESS;
        }

        public int vGetEngineParam(long p)
        {
            Marshal.Copy(_param, 0, new IntPtr(p), _param.Length);
            return SUCCESS;
        }

        public int vSetEngineParam(long p)
        {
            Marshal.Copy(new IntPtr(p), _param, 0, _param.Length);
            return SUCCESS;
        }

        public int LoadImageFromFile(string file)
        {
            try
            {
                // Copied out of the stream so the file is not held open.
                using (var ms = new MemoryStream(File.ReadAllBytes(file)))
                using (var img = Image.FromStream(ms))
                {
                    _image?.Dispose();
                    _image = new Bitmap(img);
                }
                return SUCCESS;
            }
            catch (Exception)
            {
                return ERROR_LOADIMAGE;
            }
        }

        public int GetLoadImageSize(ref int width, ref int height)
        {
            if (_image == null)
                return ERROR_LOADIMAGE;
            width = _image.Width;
            height = _image.Height;
            return SUCCESS;
        }

        public int ResetROI()
        {
            return _image == null ? ERROR_LOADIMAGE : SUCCESS;
        }

        public int DrawImage()
        {
            if (_image == null)
                return ERROR_LOADIMAGE;
            var old = Image;
            SizeMode = PictureBoxSizeMode.Zoom;
            Image = new Bitmap(_image);
            old?.Dispose();
            return SUCCESS;
        }

        public int CreateImageForProcessing()
        {
            if (_image == null || _param[WORK_IMAGE_WIDTH] <= 0)
                return ERROR_FUNCTION;
            int width = _param[WORK_IMAGE_WIDTH];
            int height = Math.Max(1, _image.Height * width / _image.Width);
            _work?.Dispose();
            _work = new Bitmap(_image, width, height);
            return SUCCESS;
        }

        public int DetectNumberPlate()
        {
            _code = null;
            if (_work == null)
                return ERROR_FUNCTION;
            var reader = new BarcodeReader();
            reader.Options.PossibleFormats = new[] { BarcodeFormat.QR_CODE };
            reader.Options.CharacterSet = "UTF-8";
            reader.Options.TryHarder = true;
            var code = reader.Decode(_work);
            if (code == null)
                return ERROR_FUNCTION;
            var xs = code.ResultPoints.Select(point => point.X).ToArray();
            if (xs.Max() - xs.Min() < _param[DETECT_MIN_WIDTH])
                return ERROR_FUNCTION;
            _code = code;
            return SUCCESS;
        }

        public int ClassifyNumberPlate()
        {
            if (_code == null)
                return ERROR_FUNCTION;
            _fields = _code.Text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            return _fields.Length == 4 ? SUCCESS : ERROR_FUNCTION;
        }

        public int vGetNumberData(long p)
        {
            if (_fields == null || _fields.Length != 4)
                return ERROR_FUNCTION;
            var data = new byte[NUMBER_DATA_SIZE];
            // The code reads area, class, kana, number; the block holds number, class, kana, area.
            WriteText(data, 0, _fields[3]);
            WriteText(data, 16, _fields[1]);
            WriteText(data, 32, _fields[2]);
            WriteText(data, 48, _fields[0]);
            // A decoded code is read in full: fAccNumber, fAccClass, fAccKana, fAccArea, fAccTotal.
            for (int i = 0; i < 5; i++)
                BitConverter.GetBytes(100f).CopyTo(data, ACC_OFFSET + i * 4);
            BitConverter.GetBytes(PlateColor()).CopyTo(data, PLATE_COLOR_OFFSET);
            Marshal.Copy(data, 0, new IntPtr(p), data.Length);
            return SUCCESS;
        }

        static void WriteText(byte[] data, int offset, string text)
        {
            var bytes = Encoding.Default.GetBytes(text);
            Array.Copy(bytes, 0, data, offset, Math.Min(bytes.Length, 15));
        }

        /// <summary>
        /// Business plates are green: green dominates the processing image's mean colour.
        /// </summary>
        int PlateColor()
        {
            var rect = new Rectangle(0, 0, _work.Width, _work.Height);
            var bits = _work.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            var pixels = new byte[bits.Stride * bits.Height];
            Marshal.Copy(bits.Scan0, pixels, 0, pixels.Length);
            _work.UnlockBits(bits);
            long blue = 0, green = 0, red = 0;
            for (int i = 0; i < pixels.Length; i += 4)
            {
                blue += pixels[i];
                green += pixels[i + 1];
                red += pixels[i + 2];
            }
            return green > red && green > blue ? PLATE_COLOR_BUSINESS : PLATE_COLOR_PRIVATE;
        }
    }
}
