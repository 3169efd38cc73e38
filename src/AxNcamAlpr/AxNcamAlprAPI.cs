/*
 * Wraps the native plate-recognition control behind one shared instance. InitializeLib must run
 * first: it starts the engine, reads its parameters, overlays them with the saved config and
 * writes them back. Each Recognition call then adjusts the working image width if needed, loads
 * the image file, runs detection and then classification, and copies the native result into a
 * LicensePlateRecognitionResult. It also writes plate, confidence and time to the main form's
 * labels, which needs the UI thread, so callers on other threads use RecognitionInvoke.
 * _nEngineParam is the state shared between calls.
 */
using Japanese.ALPR.Server.AxNcamAlpr.Models;
using Japanese.ALPR.Server.Base;
using AxAxNcamAlprLib;
using System;
using System.Runtime.InteropServices;

namespace Japanese.ALPR.Server.AxNcamAlpr
{
    public class AxNcamAlprAPI
    {
        AxAxNcamAlpr _axNcamAlpr;
        /// <summary>
        /// Managed copy of the engine's parameters, kept matching what the engine last accepted.
        /// </summary>
        NEngineParam _nEngineParam;
        /// <summary>
        /// Byte size of the native parameter layout, used to size every unmanaged buffer passed to
        /// the engine.
        /// </summary>
        int _nEngineParamSize;

        //Singleton instance
        static AxNcamAlprAPI _instance;

        public void InitializeLib(AxAxNcamAlpr axNcamAlpr)
        {
            _axNcamAlpr = axNcamAlpr;
            // Any non-zero engine result stops startup here, before any parameters are read.
            if (_axNcamAlpr.InitializeLib() != Const.NALPR_SUCCESS)
                throw new Exception("Initialize AxAxNcamAlpr Lib Fail!");
            
            GetEngineParam();
        }

        private void GetEngineParam()
        {
            // The buffer is sized from the marshalled layout, not the managed one, and is freed on
            // every path below.
            _nEngineParamSize = Marshal.SizeOf(typeof(NEngineParam));
            IntPtr ptr = Marshal.AllocHGlobal(_nEngineParamSize);
            if (_axNcamAlpr.vGetEngineParam(ptr.ToInt64()) != Const.NALPR_SUCCESS)
            {
                Marshal.FreeHGlobal(ptr);
                throw new Exception("Get NEngineParam Fail");
            }
            // The engine has filled the buffer; its bytes are copied into the managed struct
            // before the config overlay.
            _nEngineParam = (NEngineParam)Marshal.PtrToStructure(ptr, typeof(NEngineParam));

            //Load with cache config
            AxNcamConfig.Load(ref _nEngineParam);

            // The merged values go back into the same buffer so the engine receives defaults plus
            // any overrides from the file.
            Marshal.StructureToPtr(_nEngineParam, ptr, false);
            if (_axNcamAlpr.vSetEngineParam(ptr.ToInt64()) != Const.NALPR_SUCCESS)
            {
                Marshal.FreeHGlobal(ptr);
                throw new Exception("Set NEngineParam Fail");
            }
            else
                Marshal.FreeHGlobal(ptr);
        }

        private bool ReSetEngineParamByImageWidth(int imgWidth)
        {
            // Widths within 29 pixels of the current one keep the engine setting; e.g. with 640
            // set, 660 returns at once, while 670 sends 670 to the engine.
            if (imgWidth < _nEngineParam.iWorkImageWidth + 30 && imgWidth > _nEngineParam.iWorkImageWidth - 30)
                return true;
            IntPtr ptr = Marshal.AllocHGlobal(_nEngineParamSize);
            // The cached struct is updated before the call and gets its old width back if the
            // engine rejects the new one.
            int oldWidth = _nEngineParam.iWorkImageWidth;
            _nEngineParam.iWorkImageWidth = imgWidth;
            Marshal.StructureToPtr(_nEngineParam, ptr, false);

            if (_axNcamAlpr.vSetEngineParam(ptr.ToInt64()) != Const.NALPR_SUCCESS)
            {
                _nEngineParam.iWorkImageWidth = oldWidth;
                Marshal.FreeHGlobal(ptr);
                return false;
            }
            else
                Marshal.FreeHGlobal(ptr);
            return true;
        }
        /// <summary>
        /// On any failure the labels show "Not recognized" and 0.0% with the current time, and the
        /// exception is passed on to the caller.
        /// </summary>
        public LicensePlateRecognitionResult Recognition(String fileName, int imgWidth)
        {
            try
            {
                if (!ReSetEngineParamByImageWidth(imgWidth))
                    throw new Exception("ReSetEngineParamByImageWidth fail");

                if (_axNcamAlpr.LoadImageFromFile(fileName) != Const.NALPR_SUCCESS)
                    throw new Exception("LoadImageFromFile fail");
                DetectNumberPlate();
                var result = ClassifyNumberPlate();
                Global.mainForm.LicensePlateLabel.Text = result.LicensePlate;
                Global.mainForm.ConfidenceLabel.Text = result.Confidence.ToString() + "%";
                Global.mainForm.TimeLabel.Text = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
                return result;
            }
            catch (Exception ex)
            {
                Global.mainForm.LicensePlateLabel.Text = "Not recognized";
                Global.mainForm.ConfidenceLabel.Text = "0.0%";
                Global.mainForm.TimeLabel.Text = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
                throw ex;
            }
        }

        /// <summary>
        /// Form.Invoke blocks until Recognition has run on the UI thread; a failure comes back as a
        /// new Exception carrying only the original message.
        /// </summary>
        public LicensePlateRecognitionResult RecognitionInvoke(String fileName, int imgWidth)
        {
            string errMsg = null;
            LicensePlateRecognitionResult result = null;
            Global.mainForm.Invoke(new Action(() => { try { result = Recognition(fileName, imgWidth); } catch (Exception ex) { errMsg = ex.Message; } }));

            if (errMsg != null) 
                throw new Exception(errMsg);

            return result;
        }

        /// <summary>
        /// Steps run in this order and each must succeed; the first failure throws with that step's
        /// name, and a failed detection surfaces as "Not found number plate".
        /// </summary>
        private void DetectNumberPlate()
        {
            int imgWidth = 0, imgHeight = 0;
            if (_axNcamAlpr.GetLoadImageSize(ref imgWidth, ref imgHeight) != Const.NALPR_SUCCESS)
                throw new Exception("GetLoadImageSize fail");

            if (_axNcamAlpr.ResetROI() != Const.NALPR_SUCCESS)
                throw new Exception("ResetROI fail");

            if (_axNcamAlpr.DrawImage() != Const.NALPR_SUCCESS)
                throw new Exception("DrawImage fail");

            if (_axNcamAlpr.CreateImageForProcessing() != Const.NALPR_SUCCESS)
                throw new Exception("CreateImageForProcessing fail");

            if (_axNcamAlpr.DetectNumberPlate() != Const.NALPR_SUCCESS)
                throw new Exception("Not found number plate");
        }
        /// <summary>
        /// Must follow DetectNumberPlate; the engine writes its result into an unmanaged buffer,
        /// which is copied into a managed struct and then freed.
        /// </summary>
        private LicensePlateRecognitionResult ClassifyNumberPlate()
        {
            if (_axNcamAlpr.ClassifyNumberPlate() != Const.NALPR_SUCCESS)
                throw new Exception("ClassifyNumberPlate fail");

            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(NNumberData)));
            if (_axNcamAlpr.vGetNumberData(ptr.ToInt64()) != Const.NALPR_SUCCESS)
            {
                Marshal.FreeHGlobal(ptr);
                throw new Exception("vGetNumberData fail!");
            }
            LicensePlateRecognitionResult result = new LicensePlateRecognitionResult((NNumberData)Marshal.PtrToStructure(ptr, typeof(NNumberData)));
            Marshal.FreeHGlobal(ptr);
            return result;
        }

        #region Singleton 

        /// <summary>
        /// Created on first access; nothing locks the check.
        /// </summary>
        public static AxNcamAlprAPI Instance
        {
            get
            {
                if (_instance is null)
                    _instance = new AxNcamAlprAPI();
                return _instance;
            }
        }

        #endregion Singleton 
    }
}
