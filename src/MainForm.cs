/*
 * Main window that hosts the recognition control, starts the engine and the HTTP server, and hides
 * to the tray. The constructor publishes the form in Global before anything can use it. Load then
 * starts the engine, reads the port, starts the server and sets up the tray icon, in that order,
 * and closing the form stops the server. The Test button runs one recognition on a chosen file
 * directly on the UI thread.
 */
using Japanese.ALPR.Server.AxNcamAlpr;
using Japanese.ALPR.Server.Properties;
using AxAxNcamAlprLib;
using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using Japanese.ALPR.Server.WebServer;
using NextIT.WebServer.Core;

namespace Japanese.ALPR.Server
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Exposed so AxNcamAlprAPI can write results onto the form.
        /// </summary>
        public Label LicensePlateLabel => licensePlateLabel;
        public Label ConfidenceLabel => confidenceLabel;
        public Label TimeLabel => timeLabel;

        private MyWebServer _myWebServer;
        /// <summary>
        /// Used when the WebPort app setting is absent.
        /// </summary>
        private int _webPort = 2812;

        public MainForm()
        {
            InitializeComponent();
            Base.Global.mainForm = this;
            this.Load += MainForm_Load;
            this.FormClosing += MainForm_FormClosing;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Unsubscribes first so the setup runs only once.
                this.Load -= MainForm_Load;

                // If a step throws, the later ones are skipped and only a message box reports it;
                // e.g. an engine start failure leaves no server running.
                AxNcamAlprAPI.Instance.InitializeLib(axNcamAlpr);
                ReadAppConfig();
                StartWebServer();

                InitNotifyIcon();
                this.SizeChanged += MainForm_SizeChanged;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void ReadAppConfig()
        {
            if (ConfigurationManager.AppSettings["WebPort"] != null)
            {
                // A value that is not a number makes int.Parse throw, which lands in
                // MainForm_Load's catch before the server starts.
                _webPort = int.Parse(ConfigurationManager.AppSettings["WebPort"]);
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            StopWebServer();
        }

        #region "Xu ly NotifyIcon"

        private void InitNotifyIcon()
        {
            notifyIcon.Icon = Resources.fuji;
            notifyIcon.Text = this.Text + " - Port " + _webPort.ToString();

            notifyIcon.ContextMenuStrip = new ContextMenuStrip();
            notifyIcon.ContextMenuStrip.Items.Add("Exit", null, this.CloseApp_Clicked);
            notifyIcon.MouseDoubleClick += NotifyIcon_MouseDoubleClick;
            ShowNotifyIcon();
        }

        /// <summary>
        /// Leaves only the tray icon showing; reached at startup and whenever the window is
        /// minimized.
        /// </summary>
        private void ShowNotifyIcon()
        {
            notifyIcon.Visible = true;
            this.Visible = false;
            this.ShowInTaskbar = false;
            this.Hide();
        }

        private void NotifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Set during the restore so MainForm_SizeChanged, which can fire while the window is
            // still minimized, does not hide it again.
            isDblClicked = true;
            notifyIcon.Visible = false;
            this.Visible = true;
            this.ShowInTaskbar = true;
            this.Show();
            this.WindowState = FormWindowState.Normal;
            this.BringToFront();
            isDblClicked = false;
        }
        private bool isDblClicked = false;
        private void MainForm_SizeChanged(object sender, EventArgs e)
        {
            if (isDblClicked)
                return;
            if (this.WindowState == FormWindowState.Minimized)
            {
                ShowNotifyIcon();
            }
        }

        private void CloseApp_Clicked(object sender, EventArgs e)
        {
            // Application.Exit does not dispose the form; a tray icon left to the finalizer hangs
            // Mono at exit.
            notifyIcon.Dispose();
            Application.Exit();
        }

        #endregion "Xu ly NotifyIcon"

        #region "Xu ly WebServer"

        private void StartWebServer()
        {
            //web server
            _myWebServer = new MyWebServer();
            _myWebServer.Start(_webPort);
            apiUrlTextBox.Text = @"http://localhost:" + _webPort.ToString() + "/api/recognition";
        }

        private void StopWebServer()
        {
            // Null-conditional because startup may have failed before StartWebServer created the
            // server.
            _myWebServer?.Stop();
        }

        #endregion "Xu ly WebServer"

        private void testButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "JPG (*.jpg)|*.jpg|PNG(*.png)|*.png";

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    using (Image img = System.Drawing.Image.FromFile(openFileDialog.FileName))
                    {
                        // Widths under 10 pixels are rejected before the engine sees the file.
                        if(img.Width < 10)
                        {
                            throw new Exception("Load image fail");
                        }
                        // Called directly because a click handler already runs on the UI thread;
                        // the labels show the result, so the return value is not used.
                        AxNcamAlprAPI.Instance.Recognition(openFileDialog.FileName, img.Width);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

    }
}
