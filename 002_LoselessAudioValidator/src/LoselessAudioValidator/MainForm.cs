/*
 * The main window lists tracks and runs validation and copying away from the window thread. Adding
 * files turns each path into one TrackListItem row, or into one row per cue track. Validating
 * queues every row not yet completed and works through them on one background thread; a cue track
 * is first cut into a temporary WAV, which AucdTester then examines. Copying runs a FileCopyWorker
 * on its own background thread. Worker threads reach the window through Invoke, which waits, for
 * row changes, and through BeginInvoke, which does not wait, for the status bar and error boxes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Conversion;
using FSLib.App.SimpleUpdater;
using FSLib.FileFormats;
using FSLib.FileFormats.Cue;
using FSLib.FileFormats.Wav;
using LoselessAudioValidator.Dialogs;
using LoselessAudioValidator.Lib;
using Startup;
using TrackListing;
using TrackStates;

namespace LoselessAudioValidator
{
    /// <summary>
    /// The main window: the track list grouped by status, a status bar, and a menu entry for each
    /// job. Each menu handler asks for its input and hands it to a method that does the work.
    /// </summary>
    internal class MainForm : Form
    {
        public MainForm()
        {
            InitializeComponent();
            foreach (var group in GroupCatalog.StatusGroups.Values)
            {
                this.trackListView.Groups.Add(group);
            }
            // The menu items are created in InitializeComponent, so wiring must come after it;
            // before that these fields are null.
            this.addFilesToolStripMenuItem.Click += new EventHandler(this.addFilesToolStripMenuItem_Click);
            this.copyFileToolStripMenuItem.Click += new EventHandler(this.copyFileToolStripMenuItem_Click);
            this.validateToolStripMenuItem.Click += new EventHandler(this.validateToolStripMenuItem_Click);
            this.wavCutterToolStripMenuItem.Click += new EventHandler(this.wavCutterToolStripMenuItem_Click);
            this.checkUpdatesToolStripMenuItem.Click += new EventHandler(this.checkUpdatesToolStripMenuItem_Click);
        }

        public IEnumerable<TrackListItem> GetTracks()
        {
            // Cast throws if any row is not a TrackListItem; AddTrack is the only place here that
            // adds rows.
            return this.trackListView.Items.Cast<TrackListItem>();
        }

        /// <summary>
        /// Adds one row per file; a cue sheet, or a FLAC file with a cue sheet inside, adds one row
        /// per track of that sheet instead.
        /// </summary>
        public void AddFiles(IEnumerable<string> paths)
        {
            foreach (var path in paths)
            {
                var extension = Path.GetExtension(path).ToLowerInvariant();
                if (extension == ".cue" || extension == ".flac")
                {
                    var cueFile = new CueFile(path);
                    foreach (var track in cueFile.Tracks)
                    {
                        // The suffix is the two-digit track number: track 3 gets " #03" and track
                        // 12 gets " #12".
                        AddTrack(new TrackListItem(cueFile, track), string.Format(" #{0:00}", track.Number));
                    }
                    // A .cue or .flac path whose sheet has no tracks falls through and is added as
                    // one plain row.
                    if (cueFile.Tracks.Count > 0)
                    {
                        continue;
                    }
                }
                AddTrack(new TrackListItem(path), "");
            }
        }

        private void AddTrack(TrackListItem item, string suffix)
        {
            item.Text = Path.GetFileName(item.GetDisplayPath()) + suffix;
            this.trackListView.Items.Add(item);
        }

        /// <summary>
        /// Validates every row not yet completed, in list order, on a background thread, which is
        /// returned. Rows change only on the window's thread.
        /// </summary>
        public Thread ValidatePending()
        {
            // Call this on the window thread, since it reads the list and sets row status. The
            // list is a snapshot, so rows added later wait for the next call.
            var items = GetTracks().Where(o => !o.IsCompleted()).ToList();
            items.ForEach(o => o.SetStatus(TrackStatus.Queued));
            var thread = new Thread(() =>
            {
                // ValidateTrack catches errors from cutting and testing, so one bad track does not
                // end the loop.
                items.ForEach(ValidateTrack);
                ShowStatus("Validation finished.", 100);
            });
            thread.IsBackground = true;
            thread.Start();
            return thread;
        }

        /// <summary>
        /// A cue track is tested on a temporary WAV file of just that track.
        /// </summary>
        private void ValidateTrack(TrackListItem item)
        {
            // Invoke blocks until the window thread has applied the change, so the row shows
            // Processing before any work begins.
            Invoke(new Action(() => item.SetStatus(TrackStatus.Processing)));
            string trackFile = null;
            try
            {
                var source = item.GetDisplayPath();
                if (item.GetCueFile() != null)
                {
                    // GetTempFileName already creates the file. trackFile is set before cutting,
                    // so the finally block removes the file even when CutTrack throws.
                    trackFile = Path.GetTempFileName();
                    CutTrack(item, trackFile);
                    source = trackFile;
                }
                var tester = new AucdTester();
                tester.SrcFile = source;
                // ShowStatus posts to the window thread, so this handler works on whatever thread
                // raises the event.
                tester.ProgressChanged += (o, e) => ShowStatus(e.ActionMessage, e.CurrentCount);
                tester.RunTest();
                Invoke(new Action(() => item.ApplyValidation(tester.Success, tester.Result, tester.ErrorInfo)));
            }
            catch (Exception e)
            {
                // Any exception, whether from cutting or testing, becomes a failed result with no
                // test result and the exception's message.
                Invoke(new Action(() => item.ApplyValidation(false, null, e.Message)));
            }
            finally
            {
                if (trackFile != null)
                {
                    File.Delete(trackFile);
                }
            }
        }

        /// <summary>
        /// Cuts the track from its start to the next track's start in the same audio file, or to
        /// the end of the data, and waits for the cutter.
        /// </summary>
        private static void CutTrack(TrackListItem item, string target)
        {
            var tracks = item.GetCueFile().Tracks;
            var track = item.GetTrackCommand();
            // This is the track after this one in sheet order, or null when this is the last: with
            // tracks 1, 2, 3, track 2 gives 3 and track 3 gives null.
            var next = tracks.SkipWhile(o => o != track).Skip(1).FirstOrDefault();
            var source = item.GetDisplayPath();
            // If track 2 starts at 03:10 and track 3 at 07:45 in the same file, the cut runs from
            // 03:10 to 07:45. If track 3 lies in another file, the cut runs to the end of the WAV
            // data.
            var end = next != null && next.File == track.File ? next.StartTime : new WavFile(source, OpenMode.ReadOnly).Time;
            var cutter = new WavCutter(source, target, track.StartTime, end);
            string error = null;
            // The event turns the asynchronous cut into a blocking one, which the validation
            // thread needs before it can test the cut file.
            using (var done = new ManualResetEvent(false))
            {
                cutter.CutProcessFinished += (o, e) => done.Set();
                cutter.CutProcessError += (o, e) =>
                {
                    // The message is stored before the event is set, so it is in place when
                    // WaitOne returns.
                    error = e.Message;
                    done.Set();
                };
                cutter.CutAsync();
                done.WaitOne();
            }
            if (error != null)
            {
                // Thrown so that ValidateTrack's catch records the cut failure as a failed
                // validation.
                throw new IOException(error);
            }
        }

        /// <summary>
        /// Copies a file on a background thread, which is returned; an error shows in a message box.
        /// </summary>
        public Thread CopyFile(string source, string destination)
        {
            var worker = new FileCopyWorker();
            worker.SetSourcePath(source);
            worker.SetDestinationPath(destination);
            worker.ProgressChanged += (o, e) => ShowStatus(e.ActionMessage, e.CurrentCount);
            worker.RunCompleted += (o, e) => ShowStatus("Copied to " + destination, 100);
            var thread = new Thread(() =>
            {
                try
                {
                    worker.CopyWithProgress();
                }
                catch (Exception e)
                {
                    // BeginInvoke lets the copy thread end without waiting for the user to close
                    // the box.
                    BeginInvoke(new Action(() => MessageBox.Show(this, e.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error)));
                }
            });
            thread.IsBackground = true;
            thread.Start();
            return thread;
        }

        /// <summary>
        /// Safe from any thread: the values are taken now and shown on the window's thread.
        /// </summary>
        private void ShowStatus(string message, int percentage)
        {
            BeginInvoke(new Action(() =>
            {
                this.statusLabel.Text = message;
                // ProgressBar.Value throws outside its range, which is 0 to 100 by default, so
                // reports are clamped: 130 shows as 100 and -5 shows as 0.
                this.progressBar.Value = Math.Max(0, Math.Min(100, percentage));
            }));
        }

        private void addFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    AddFiles(this.openFileDialog.FileNames);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void copyFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only the first selected row is copied; with nothing selected, nothing happens.
            var item = this.trackListView.SelectedItems.Cast<TrackListItem>().FirstOrDefault();
            if (item == null)
            {
                return;
            }
            this.saveFileDialog.FileName = Path.GetFileName(item.GetDisplayPath());
            if (this.saveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                // This copies the whole file at the display path; for a cue track, that is the
                // same path CutTrack cuts the track from.
                CopyFile(item.GetDisplayPath(), this.saveFileDialog.FileName);
            }
        }

        private void validateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ValidatePending();
        }

        private void wavCutterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new WavSplitter().Show(this);
        }

        private void checkUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppStartup.SetInfoEnabled(true);
            Updater.CheckUpdateSimple();
        }

        private void InitializeComponent()
        {
            this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.addFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.validateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wavCutterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.trackListView = new System.Windows.Forms.ListView();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.mainMenuStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenuStrip
            // 
            this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenu,
            this.toolsMenu});
            this.mainMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.mainMenuStrip.Name = "mainMenuStrip";
            this.mainMenuStrip.Size = new System.Drawing.Size(984, 24);
            this.mainMenuStrip.TabIndex = 0;
            // 
            // fileMenu
            // 
            this.fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addFilesToolStripMenuItem,
            this.copyFileToolStripMenuItem});
            this.fileMenu.Name = "fileMenu";
            this.fileMenu.Text = "&File";
            // 
            // addFilesToolStripMenuItem
            // 
            this.addFilesToolStripMenuItem.Name = "addFilesToolStripMenuItem";
            this.addFilesToolStripMenuItem.Text = "&Add files...";
            // 
            // copyFileToolStripMenuItem
            // 
            this.copyFileToolStripMenuItem.Name = "copyFileToolStripMenuItem";
            this.copyFileToolStripMenuItem.Text = "&Copy selected file to...";
            // 
            // toolsMenu
            // 
            this.toolsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.validateToolStripMenuItem,
            this.wavCutterToolStripMenuItem,
            this.checkUpdatesToolStripMenuItem});
            this.toolsMenu.Name = "toolsMenu";
            this.toolsMenu.Text = "&Tools";
            // 
            // validateToolStripMenuItem
            // 
            this.validateToolStripMenuItem.Name = "validateToolStripMenuItem";
            this.validateToolStripMenuItem.Text = "&Validate";
            // 
            // wavCutterToolStripMenuItem
            // 
            this.wavCutterToolStripMenuItem.Name = "wavCutterToolStripMenuItem";
            this.wavCutterToolStripMenuItem.Text = "&WAV cutter...";
            // 
            // checkUpdatesToolStripMenuItem
            // 
            this.checkUpdatesToolStripMenuItem.Name = "checkUpdatesToolStripMenuItem";
            this.checkUpdatesToolStripMenuItem.Text = "Check for &updates";
            // 
            // trackListView
            // 
            this.trackListView.Columns.Add("File", 200);
            this.trackListView.Columns.Add("Type", 70);
            this.trackListView.Columns.Add("Format", 60);
            this.trackListView.Columns.Add("Status", 70);
            this.trackListView.Columns.Add("Detail", 120);
            this.trackListView.Columns.Add("Cut-off (Hz)", 90);
            this.trackListView.Columns.Add("Start", 100);
            this.trackListView.Columns.Add("Confidence", 75);
            this.trackListView.Columns.Add("Progress", 65);
            this.trackListView.Columns.Add("Error", 150);
            this.trackListView.Columns.Add("Nonlinearity", 80);
            this.trackListView.Columns.Add("Smoothness", 80);
            this.trackListView.Columns.Add("", 20);
            this.trackListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trackListView.FullRowSelect = true;
            this.trackListView.HideSelection = false;
            this.trackListView.Name = "trackListView";
            this.trackListView.ShowItemToolTips = true;
            this.trackListView.TabIndex = 1;
            this.trackListView.View = System.Windows.Forms.View.Details;
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel,
            this.progressBar});
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.TabIndex = 2;
            // 
            // statusLabel
            // 
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Spring = true;
            this.statusLabel.Text = "Ready";
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressBar
            // 
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(200, 16);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Audio and cue sheets|*.wav;*.flac;*.ape;*.tta;*.tak;*.wv;*.cue|All files (*.*)|*.*";
            this.openFileDialog.Multiselect = true;
            this.openFileDialog.Title = "Add files";
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.Filter = "All files (*.*)|*.*";
            this.saveFileDialog.Title = "Copy the file to";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 461);
            this.Controls.Add(this.trackListView);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.mainMenuStrip);
            this.MainMenuStrip = this.mainMenuStrip;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Lossless Audio Validator";
            this.mainMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private MenuStrip mainMenuStrip;

        private ToolStripMenuItem fileMenu;

        private ToolStripMenuItem addFilesToolStripMenuItem;

        private ToolStripMenuItem copyFileToolStripMenuItem;

        private ToolStripMenuItem toolsMenu;

        private ToolStripMenuItem validateToolStripMenuItem;

        private ToolStripMenuItem wavCutterToolStripMenuItem;

        private ToolStripMenuItem checkUpdatesToolStripMenuItem;

        private ListView trackListView;

        private StatusStrip statusStrip;

        private ToolStripStatusLabel statusLabel;

        private ToolStripProgressBar progressBar;

        private OpenFileDialog openFileDialog;

        private SaveFileDialog saveFileDialog;
    }
}
