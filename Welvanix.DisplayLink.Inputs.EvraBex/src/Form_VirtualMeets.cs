/*
 * Drives the docked status window for the external meet client. A thread-pool timer polls Internet
 * reachability and the owner's pipe connection, then marshals the results onto the UI thread. The
 * download button either fetches the client zip to the temp folder or, when the executable already
 * exists, launches it. The completion handler wipes and refills the install folder, checks the
 * executable's SHA-256 against a .sha file beside it, and starts the client. The auto-start check
 * box writes straight to the owner's settings, and another button rewrites a 2-pool template to
 * read from this module.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using LanviTia.VirtualMeets.Common;
using WeifenLuo.WinFormsUI.Docking;
using LanviTia.AutomaticUpdates;
using System.Diagnostics;
using Ionic.Zip;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Welvanix.DisplayLink.CentralCore;
using Welvanix.DisplayLink.Graphics.Templates;
using System.Runtime.InteropServices;
using Timer = System.Threading.Timer;

namespace Welvanix.DisplayLink.Inputs.EvraBex
{
    public partial class Form_VirtualMeets : DockContent
    {
        /// <summary>
        /// The input module that created this window; it supplies the pipe server and the settings
        /// manager.
        /// </summary>
        private readonly EvraBexInput _owner;

        /// <summary>
        /// Fires first after 2 seconds and then every 5 seconds, on a thread-pool thread; the
        /// designer's Dispose disposes it.
        /// </summary>
        private readonly Timer _statusTimer;
        /// <summary>
        /// A new client is created for each download; the field keeps it, with its progress and
        /// completion handlers attached, for the length of the transfer.
        /// </summary>
        private WebClient _webClient;
        /// <summary>
        /// Temp path the zip is written to; the completion handler reads it and then deletes it.
        /// </summary>
        private string _downloadFilename;

        /// <summary>
        /// Matches StatusTimerCallback's signature, so the method can be passed to BeginInvoke.
        /// </summary>
        private delegate void StatusTimerCallbackDelegate(object state);

        private readonly string _vmClientPath;
        /// <summary>
        /// Set after a poll sees the pipe connected. It makes the not-running status appear once,
        /// when the connection drops, rather than on every disconnected poll; before any
        /// connection, the text set in the constructor stays.
        /// </summary>
        private bool _wasConnected;

        /// <summary>
        /// Hides the blinking caret in the read-only status boxes.
        /// </summary>
        [DllImport("user32.dll")]
        static extern bool HideCaret(IntPtr hWnd);

        /// <summary>
        /// Maps source item codes to this module's codes. Identity entries keep the code but still
        /// qualify the item for the source-class change, while the MM_ entries are renamed to SCBD_
        /// names. Codes missing from the map, such as the team scores, are left unconverted.
        /// </summary>
        private Dictionary<string, string> _itemCodeReplacements = new Dictionary<string, string>()
        {
            { "SCBD_SW_EV", "SCBD_SW_EV" },
            { "SCBD_SW_HT", "SCBD_SW_HT" },
            { "SCBD_SW_LN", "SCBD_SW_LN" },
            { "SCBD_SW_TM", "SCBD_SW_TM" },
            { "SCBD_SW_PL", "SCBD_SW_PL" },
            { "SCBD_SW_SPL", "SCBD_SW_SPL" },          // Pool 2
            { "MM_SW_NM", "SCBD_SW_NM" },
            { "MM_SW_AF", "SCBD_SW_AF" },
            { "MM_SW_ET", "SCBD_SW_ET" },
            { "MM_SW_MT", "SCBD_SW_MT" },           // Pool 2
            { "SCBD_SW_RUN", "SCBD_SW_RUN" }
        };

        /// <summary>
        /// InitializeComponent runs first because HideCaret needs the text boxes' handles, and
        /// reading Handle creates them if needed.
        /// </summary>
        public Form_VirtualMeets(EvraBexInput owner)
        {
            InitializeComponent();

            _owner = owner;

            _statusTimer = new Timer(StatusTimerCallback, null, new TimeSpan(0, 0, 2), new TimeSpan(0, 0, 5));

            // user32 exists only on Windows.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                HideCaret(txtInternetStatus.Handle);
                HideCaret(txtClientStatus.Handle);
            }

            _vmClientPath = Path.Combine(VirtualMeetConstants.ExeLocation, "VirtualMeetClient.exe");

            // Without the executable, the button offers a download and the status reads NOT
            // INSTALLED in red; with it, the button offers to start the client.
            if (!File.Exists(_vmClientPath))
            {
                btnDownload.Text = "Download Client";
                txtClientStatus.Text = "NOT INSTALLED";
                txtClientStatus.BackColor = System.Drawing.Color.FromArgb(255, 200, 200);
            }
            else
            {
                btnDownload.Text = "Start Client";
            }
        }

        /// <summary>
        /// Timer callbacks arrive on a pool thread, so the first pass re-queues the method onto the
        /// UI thread and returns, and the second pass does the work. BeginInvoke does not wait, so
        /// the timer thread is not held while the Internet check runs.
        /// </summary>
        private void StatusTimerCallback(object state)
        {
            if (InvokeRequired)
            {
                // It's on a different thread, so use Invoke.

                StatusTimerCallbackDelegate d = StatusTimerCallback;

                BeginInvoke(d, state);
                return;
            }

            // Otherwise, it's the same thread, just update UI element.

            if (AutomaticUpdateCheck.IsInternetConnected())
            {
                txtInternetStatus.Text = "CONNECTED";
                txtInternetStatus.BackColor = System.Drawing.Color.FromArgb(200, 255, 200);
            }
            else
            {
                txtInternetStatus.Text = "DISCONNECTED";
                txtInternetStatus.BackColor = System.Drawing.Color.FromArgb(255, 200, 200);
            }

            // A null pipe server, as under an editor host, counts as not connected.
            if (_owner.VirtualMeetPipeServer?.IsConnected == true)
            {
                _wasConnected = true;
                txtClientStatus.Text = "RUNNING";
                txtClientStatus.BackColor = System.Drawing.Color.FromArgb(200, 255, 200);
            }
            else if (_wasConnected)
            {
                _wasConnected = false;
                txtClientStatus.Text = "INSTALLED, NOT RUNNING";
                txtClientStatus.BackColor = System.Drawing.Color.FromArgb(255, 200, 14);
                // The button goes back to Start Client only if the executable is still on disk.
                if (File.Exists(_vmClientPath))
                {
                    btnDownload.Text = "Start Client";
                }
            }
        }

        /// <summary>
        /// With the executable missing, this starts an async download of the latest client package
        /// into the temp folder. Otherwise it hides the button and launches the client, unless a
        /// process of that name already runs. The bar is reset to 0 of 100 because progress arrives
        /// as percentages.
        /// </summary>
        private void btnDownload_Click(object sender, EventArgs e)
        {
            if (!File.Exists(_vmClientPath))
            {
                _webClient = new WebClient();

                _webClient.DownloadProgressChanged += _webClient_DownloadProgressChanged;
                _webClient.DownloadFileCompleted += _webClient_DownloadFileCompleted;

                prgDownload.Visible = true;
                prgDownload.Value = 0;
                prgDownload.Maximum = 100;

                lblProgressStatus.Text = "Downloading:";
                lblProgressStatus.Visible = true;

                Uri source = new Uri(AutomaticUpdateCheck.GetLatestDownload("VirtualMeetClient", UpdateType.Core));

                // The URL path's own file name is kept, so a source ending in /client.zip saves as
                // client.zip in the temp folder.
                _downloadFilename = Path.Combine(Path.GetTempPath(),Path.GetFileName(source.LocalPath));

                _webClient.DownloadFileAsync(source, _downloadFilename);
            }
            else
            {
                btnDownload.Visible = false;

                // Client is downloaded, so let's... start it?

                if (Process.GetProcessesByName("VirtualMeetClient").Length == 0)
                {
                    Process.Start(_vmClientPath);
                }
            }
        }

        /// <summary>
        /// WebClient raises this on the UI thread, because the download began from a click handler,
        /// so controls are updated directly. A cancelled or failed download hides the progress UI
        /// and stops. Otherwise the handler recreates the install folder, extracts and deletes the
        /// zip, checks the hash and starts the client, with DoEvents letting the bar repaint during
        /// this synchronous work.
        /// </summary>
        private void _webClient_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Cancelled || e.Error != null)
            {
                prgDownload.Visible = false;
                lblProgressStatus.Visible = false;
                MessageBox.Show("Download Failed");
                return;
            }

            prgDownload.Value = 0;     // Reset Download bar to zero

            lblProgressStatus.Text = "Installing:";

            Application.DoEvents();

            // Clear any existing files - we'll start fresh

            if (Directory.Exists(VirtualMeetConstants.ExeLocation))
            {
                Directory.Delete(VirtualMeetConstants.ExeLocation, true);
            }

            Directory.CreateDirectory(VirtualMeetConstants.ExeLocation);

            // The Maximum is the entry count plus 5, so each later step adds one unit. With 10
            // entries, extraction reaches 10, and the zip deletion, hash start, hash done,
            // executable found and client start then take it to 15.
            using (ZipFile zip = ZipFile.Read(_downloadFilename))
            {
                // Set the install bar to the count of files in the zip plus 5 (checksum, verify & start)

                prgDownload.Maximum = zip.Count + 5;

                foreach (ZipEntry e2 in zip)
                {
                    prgDownload.Value++;
                    Application.DoEvents();
                    e2.Extract(VirtualMeetConstants.ExeLocation, ExtractExistingFileAction.OverwriteSilently);
                }
            }

            prgDownload.Value++;
            Application.DoEvents();

            File.Delete(_downloadFilename);

            // Calculate Checksum from EXE and compare

            string checkfile = Path.ChangeExtension(_vmClientPath, ".sha");

            // Both files must exist; otherwise the install is reported as corrupted and the
            // handler returns without starting anything.
            if (File.Exists(_vmClientPath) && File.Exists(checkfile))
            {
                prgDownload.Value++;
                Application.DoEvents();

                string hash = File.ReadAllText(checkfile).Trim();

                string downloadHash = string.Empty;

                using (FileStream fs = File.OpenRead(_vmClientPath))
                {
                    using (SHA256CryptoServiceProvider sha = new SHA256CryptoServiceProvider())
                    {
                        // BitConverter gives upper-case hex, and the comparison below ignores
                        // case, so a .sha file written in lower case still matches.
                        downloadHash = BitConverter.ToString(sha.ComputeHash(fs)).Replace("-", string.Empty);
                        prgDownload.Value++;
                        Application.DoEvents();
                    }
                }

                // On a mismatch the executable is deleted, so the File.Exists check below skips
                // starting it.
                if (!string.Equals(downloadHash, hash, StringComparison.InvariantCultureIgnoreCase))
                {
                    File.Delete(_vmClientPath);
                    MessageBox.Show("Download Failed (Mismatched Checksum)");
                }

                // The .sha file is removed whether or not the hash matched.
                File.Delete(checkfile);
            }
            else
            {
                MessageBox.Show("Download Failed (Corrupted)");
                return;
            }

            if (File.Exists(_vmClientPath))
            {
                prgDownload.Value++;

                btnDownload.Visible = false;
                lblProgressStatus.Visible = false;

                Application.DoEvents();

                // Client is downloaded, so let's... start it?

                if (Process.GetProcessesByName("VirtualMeetClient").Length == 0)
                {
                    prgDownload.Value++;
                    Process.Start(_vmClientPath);
                }
            }

            prgDownload.Visible = false;
        }

        /// <summary>
        /// ProgressPercentage runs from 0 to 100, matching the Maximum set before the download
        /// started.
        /// </summary>
        private void _webClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            prgDownload.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Saves on every change. Load sets Checked from the settings, which raises this event when
        /// the stored value is true and writes that same value back.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            _owner.SettingsManager.Settings.AutoStartVirtualMeetClient = (sender as CheckBox)?.Checked == true;
            _owner.SettingsManager.SaveSettings();
        }

        private void Form_VirtualMeets_Load(object sender, EventArgs e)
        {
            chkAutoStart.Checked = _owner.SettingsManager.Settings.AutoStartVirtualMeetClient;
        }

        /// <summary>
        /// Starts NDI live video on the first active graphics output, or does nothing when there is
        /// none.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            var core = DisplayLinkCore.GetDisplayLinkCore();
            core.ActiveGraphicsOutputs.FirstOrDefault()?.StartLiveVideoNdi();
        }

        /// <summary>
        /// After confirmation, loads the chosen .tpl file and rewrites each data text item whose
        /// source class matches the aquatic source and whose code is in the map. Items from Source
        /// 2 move to Source 1 with RepeatOffset 1, which GetDataItem passes on as the repeat
        /// offset. The result is saved beside the original under a new name, and the original file
        /// is not written.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            if (DialogResult.No == MessageBox.Show("This conversion process will create a copy of an existing\r\n2-Pool template and alter the settings for the applicable\r\n template items so that they receive data from the Virtual\r\n Meets system.\r\n\r\nWould you like to proceed?", "Convert Template", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                return;
            }

            OpenFileDialog ofd = new OpenFileDialog
            {
                Filter = "Template Files (*.tpl)|*.tpl",
                Title = "Open Template...",
                Multiselect = false,
                RestoreDirectory = true,
                InitialDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "DisplayLink Library"),
            };

            if (ofd.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            Template template = Template.LoadFromFile(ofd.FileName);

            foreach (DataTextTemplateItem ti in template.Items.OfType<DataTextTemplateItem>())
            {
                if (ti.SourceClass == "WELVANIX Aquatic Sports" && _itemCodeReplacements.ContainsKey(ti.Code))
                {
                    ti.SourceClass = "EvraBex";
                    ti.Code = _itemCodeReplacements[ti.Code];
                    if (ti.Source == 2)
                    {
                        ti.Source = 1;
                        ti.RepeatOffset = 1;
                    }
                }
            }

            // Save to new filename

            string path = Path.GetDirectoryName(ofd.FileName);
            // For example, Meet.tpl becomes Meet_virtual.tpl in the same folder.
            string file = Path.GetFileNameWithoutExtension(ofd.FileName) + "_virtual.tpl";
            string fullfile = Path.Combine(path, file);

            template.SaveToFile(fullfile);

            MessageBox.Show($"Template Converted for Virtual Meets and saved as \r\n{file}\r\n\r\nPlease double check that your template is configure to\r\n your liking and that one half is set to Timer 1,\r\nPool 1 and one half is set to Timer 1, Pool 2.");
        }
    }
}
