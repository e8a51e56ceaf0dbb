/*
 * Cuts a whole-second range out of a WAV file into a new file. Opening a source shows its format
 * in the info box and fits the start and end spinners to its length. The clip button only picks
 * the destination path. The save menu item becomes usable once both paths are set; it hands both
 * paths and the two times to a WavCutter and disables the form. The cutter's finished, error and
 * progress events then report back, and the first two re-enable the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using FSLib.FileFormats.Wav;
using FSLib.FileFormats;
using System.IO;
using Text2;

namespace LoselessAudioValidator.Dialogs
{
    public class WavSplitter : Form
    {
        public WavSplitter()
        {
            // The controls must exist before the handlers below are attached to them. The save
            // item stays disabled until EnableSaveCrop sees both paths.
            InitializeComponent();
            this.saveClipToolStripMenuItem.Enabled = false;
            this.openToolStripMenuItem.Click += new EventHandler(this.openToolStripMenuItem_Click);
            this.splitWaveButton.Click += new EventHandler(this.splitButton_Click);
            this.startTimeNumberUpDown1.ValueChanged += new EventHandler(this.startTimeNumberUpDown_ValueChanged);
            this.saveClipToolStripMenuItem.Click += new EventHandler(this.saveCropToolStripMenuItem_Click);
        }

        /// <summary>
        /// Starts the cut with the current paths and times. Each click creates a new WavCutter that
        /// replaces the one in m_wavCutter, and its three events are wired before CutAsync is
        /// called.
        /// </summary>
        private void saveCropToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The start comes from startTimeNumberUpDown1 and the end from
            // endTimeNumberUpDown1, both truncated to whole seconds.
            this.m_wavCutter = new WavCutter(this.srcPath, this.dstPath, new TimeSpan(0, 0, (int)this.startTimeNumberUpDown1.Value), new TimeSpan(0, 0, (int)this.endTimeNumberUpDown1.Value));
            this.m_wavCutter.CutProcessError += new EventHandler<CutProcessErrorEventArgs>(this.OnOperationFailed);
            this.m_wavCutter.CutProcessFinished += new EventHandler(this.OnOperationSucceed);
            this.m_wavCutter.CutProgressChanged += new EventHandler<CutProgressChangedEventArgs>(this.OnProgressChanged);
            this.statusLabel.Text = StringTable.NhLMyhZo4(3272);
            this.progressBar1.Value = 0;
            this.m_wavCutter.CutAsync();
            // The whole form stays disabled until OnOperationFailed or OnOperationSucceed sets
            // Enabled back to true, so a second cut cannot be started from this form meanwhile.
            this.Enabled = false;
        }

        private void EnableSaveCrop()
        {
            // True only when neither path is null or empty. It is called after each path is
            // chosen, so the item follows whichever choice comes second.
            this.saveClipToolStripMenuItem.Enabled = (!string.IsNullOrEmpty(this.srcPath) && !string.IsNullOrEmpty(this.dstPath));
        }

        /// <summary>
        /// Reads the source's channels, sample rate, length, sample count and bits per sample into
        /// infoTextBox, then fits the spinners to the length. For a 10.7-second file the length is
        /// truncated to 10, so start may run from 0 to 9 and end from 1 to 10, with end set to 10.
        /// </summary>
        private void EnableSetting()
        {
            this.clipGroupBox.Enabled = true;
            WavFile wavFile = new WavFile(this.srcPath, OpenMode.ReadOnly);
            this.infoTextBox.Text = (StringTable.NhLMyhZo4(3294) + wavFile.WaveFormat.WaveFormat.Channels.ToString() + StringTable.NhLMyhZo4(3308) + wavFile.WaveFormat.WaveFormat.SampleRate.ToString() + StringTable.NhLMyhZo4(3326) + wavFile.Time.TotalSeconds.ToString() + StringTable.NhLMyhZo4(3348) + wavFile.SampleCount.ToString() + StringTable.NhLMyhZo4(3370) + wavFile.WaveFormat.BitsPerSmaple.ToString());
            this.m_totalTimeInSeccond = (int)wavFile.Time.TotalSeconds;
            this.startTimeNumberUpDown1.Value = 0;
            this.startTimeNumberUpDown1.Maximum = this.m_totalTimeInSeccond - 1;
            // End's Maximum is raised before its Value is set to the length, so that assignment
            // stays within the spinner's range.
            this.endTimeNumberUpDown1.Maximum = this.m_totalTimeInSeccond;
            this.endTimeNumberUpDown1.Value = this.m_totalTimeInSeccond;
            this.endTimeNumberUpDown1.Minimum = 1;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.splitWaveLable = new System.Windows.Forms.Label();
            this.srcWavFileNameLabel = new System.Windows.Forms.Label();
            this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.splitWaveMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.progressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.clipGroupBox = new System.Windows.Forms.GroupBox();
            this.endTimeNumberUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.startTimeNumberUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.toWavTimeLabel = new System.Windows.Forms.Label();
            this.destFileNameLabel = new System.Windows.Forms.Label();
            this.clipTimeLable = new System.Windows.Forms.Label();
            this.clipTimeLable2 = new System.Windows.Forms.Label();
            this.splitWaveButton = new System.Windows.Forms.Button();
            this.destWavFileNameLabel = new System.Windows.Forms.Label();
            this.infoTextBox = new System.Windows.Forms.TextBox();
            this.saveClipToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timeLabel = new System.Windows.Forms.Label();
            this.timeLabel2 = new System.Windows.Forms.Label();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.mainMenuStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.clipGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.endTimeNumberUpDown1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startTimeNumberUpDown1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitWaveLable
            // 
            this.splitWaveLable.AutoSize = true;
            this.splitWaveLable.Location = new System.Drawing.Point(18, 50);
            this.splitWaveLable.Name = "splitWaveLable";
            this.splitWaveLable.Size = new System.Drawing.Size(29, 12);
            this.splitWaveLable.TabIndex = 0;
            this.splitWaveLable.Text = "源：";
            // 
            // srcWavFileNameLabel
            // 
            this.srcWavFileNameLabel.AutoSize = true;
            this.srcWavFileNameLabel.Location = new System.Drawing.Point(85, 50);
            this.srcWavFileNameLabel.Name = "srcWavFileNameLabel";
            this.srcWavFileNameLabel.Size = new System.Drawing.Size(77, 12);
            this.srcWavFileNameLabel.TabIndex = 0;
            this.srcWavFileNameLabel.Text = "[未打开WAV]";
            // 
            // mainMenuStrip
            // 
            this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.splitWaveMenu,
            this.saveClipToolStripMenuItem});
            this.mainMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.mainMenuStrip.Name = "mainMenuStrip";
            this.mainMenuStrip.Size = new System.Drawing.Size(543, 25);
            this.mainMenuStrip.TabIndex = 1;
            this.mainMenuStrip.Text = "menuStrip1";
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel,
            this.progressBar1});
            this.statusStrip.Location = new System.Drawing.Point(0, 264);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(543, 22);
            this.statusStrip.TabIndex = 2;
            this.statusStrip.Text = "statusStrip1";
            // 
            // splitWaveMenu
            // 
            this.splitWaveMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem});
            this.splitWaveMenu.Name = "splitWaveMenu";
            this.splitWaveMenu.Size = new System.Drawing.Size(58, 21);
            this.splitWaveMenu.Text = "文件(&F)";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
            this.openToolStripMenuItem.Text = "打开WAV(&O)";
            // 
            // statusLabel
            // 
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(326, 17);
            this.statusLabel.Spring = true;
            this.statusLabel.Text = "准备就绪";
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressBar1
            // 
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(200, 16);
            // 
            // clipGroupBox
            // 
            this.clipGroupBox.Controls.Add(this.endTimeNumberUpDown1);
            this.clipGroupBox.Controls.Add(this.startTimeNumberUpDown1);
            this.clipGroupBox.Controls.Add(this.clipTimeLable2);
            this.clipGroupBox.Controls.Add(this.timeLabel2);
            this.clipGroupBox.Controls.Add(this.timeLabel);
            this.clipGroupBox.Controls.Add(this.clipTimeLable);
            this.clipGroupBox.Controls.Add(this.toWavTimeLabel);
            this.clipGroupBox.Controls.Add(this.splitWaveButton);
            this.clipGroupBox.Controls.Add(this.destFileNameLabel);
            this.clipGroupBox.Enabled = false;
            this.clipGroupBox.Location = new System.Drawing.Point(12, 153);
            this.clipGroupBox.Name = "clipGroupBox";
            this.clipGroupBox.Size = new System.Drawing.Size(519, 99);
            this.clipGroupBox.TabIndex = 4;
            this.clipGroupBox.TabStop = false;
            this.clipGroupBox.Text = "剪切";
            // 
            // endTimeNumberUpDown1
            // 
            this.endTimeNumberUpDown1.Location = new System.Drawing.Point(282, 65);
            this.endTimeNumberUpDown1.Name = "endTimeNumberUpDown1";
            this.endTimeNumberUpDown1.Size = new System.Drawing.Size(74, 21);
            this.endTimeNumberUpDown1.TabIndex = 4;
            this.endTimeNumberUpDown1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // startTimeNumberUpDown1
            // 
            this.startTimeNumberUpDown1.Location = new System.Drawing.Point(75, 65);
            this.startTimeNumberUpDown1.Name = "startTimeNumberUpDown1";
            this.startTimeNumberUpDown1.Size = new System.Drawing.Size(74, 21);
            this.startTimeNumberUpDown1.TabIndex = 4;
            this.startTimeNumberUpDown1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // toWavTimeLabel
            // 
            this.toWavTimeLabel.AutoSize = true;
            this.toWavTimeLabel.Location = new System.Drawing.Point(6, 35);
            this.toWavTimeLabel.Name = "toWavTimeLabel";
            this.toWavTimeLabel.Size = new System.Drawing.Size(53, 12);
            this.toWavTimeLabel.TabIndex = 0;
            this.toWavTimeLabel.Text = StringTable.NhLMyhZo4(3738);
            // 
            // destFileNameLabel
            // 
            this.destFileNameLabel.AutoSize = true;
            this.destFileNameLabel.Location = new System.Drawing.Point(73, 35);
            this.destFileNameLabel.Name = "destFileNameLabel";
            this.destFileNameLabel.Size = new System.Drawing.Size(53, 12);
            this.destFileNameLabel.TabIndex = 0;
            this.destFileNameLabel.Text = StringTable.NhLMyhZo4(3772);
            // 
            // clipTimeLable
            // 
            this.clipTimeLable.AutoSize = true;
            this.clipTimeLable.Location = new System.Drawing.Point(6, 69);
            this.clipTimeLable.Name = "clipTimeLable";
            this.clipTimeLable.Size = new System.Drawing.Size(53, 12);
            this.clipTimeLable.TabIndex = 0;
            this.clipTimeLable.Text = StringTable.NhLMyhZo4(3936);
            // 
            // clipTimeLable2
            // 
            this.clipTimeLable2.AutoSize = true;
            this.clipTimeLable2.Location = new System.Drawing.Point(213, 69);
            this.clipTimeLable2.Name = "clipTimeLable2";
            this.clipTimeLable2.Size = new System.Drawing.Size(53, 12);
            this.clipTimeLable2.TabIndex = 0;
            this.clipTimeLable2.Text = "结束(秒):";
            // 
            // splitWaveButton
            // 
            this.splitWaveButton.Location = new System.Drawing.Point(428, 31);
            this.splitWaveButton.Name = "splitWaveButton";
            this.splitWaveButton.Size = new System.Drawing.Size(85, 20);
            this.splitWaveButton.TabIndex = 3;
            this.splitWaveButton.Text = StringTable.NhLMyhZo4(3818);
            this.splitWaveButton.UseVisualStyleBackColor = true;
            // 
            // destWavFileNameLabel
            // 
            this.destWavFileNameLabel.AutoSize = true;
            this.destWavFileNameLabel.Location = new System.Drawing.Point(18, 75);
            this.destWavFileNameLabel.Name = "destWavFileNameLabel";
            this.destWavFileNameLabel.Size = new System.Drawing.Size(53, 12);
            this.destWavFileNameLabel.TabIndex = 0;
            this.destWavFileNameLabel.Text = "剪切到：";
            // 
            // infoTextBox
            // 
            this.infoTextBox.Location = new System.Drawing.Point(87, 72);
            this.infoTextBox.Multiline = true;
            this.infoTextBox.Name = "infoTextBox";
            this.infoTextBox.ReadOnly = true;
            this.infoTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.infoTextBox.Size = new System.Drawing.Size(437, 81);
            this.infoTextBox.TabIndex = 5;
            // 
            // saveClipToolStripMenuItem
            // 
            this.saveClipToolStripMenuItem.Name = "saveClipToolStripMenuItem";
            this.saveClipToolStripMenuItem.Size = new System.Drawing.Size(59, 21);
            this.saveClipToolStripMenuItem.Text = "保存剪切...";
            // 
            // timeLabel
            // 
            this.timeLabel.AutoSize = true;
            this.timeLabel.Location = new System.Drawing.Point(156, 69);
            this.timeLabel.Name = "timeLabel";
            this.timeLabel.Size = new System.Drawing.Size(29, 12);
            this.timeLabel.TabIndex = 0;
            this.timeLabel.Text = "时长";
            // 
            // timeLabel2
            // 
            this.timeLabel2.AutoSize = true;
            this.timeLabel2.Location = new System.Drawing.Point(362, 69);
            this.timeLabel2.Name = "timeLabel2";
            this.timeLabel2.Size = new System.Drawing.Size(29, 12);
            this.timeLabel2.TabIndex = 0;
            this.timeLabel2.Text = "秒";
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "WAV file(*.wav)|*.wav|All file(*.*)|*.*";
            this.openFileDialog.Title = "打开源WAV文件";
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.Filter = "WAV file(*.wav)|*.wav|All file(*.*)|*.*";
            this.saveFileDialog.Title = "保存剪切后的WAV文件";
            // 
            // WavClip
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(543, 286);
            this.Controls.Add(this.infoTextBox);
            this.Controls.Add(this.clipGroupBox);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.srcWavFileNameLabel);
            this.Controls.Add(this.destWavFileNameLabel);
            this.Controls.Add(this.splitWaveLable);
            this.Controls.Add(this.mainMenuStrip);
            this.MainMenuStrip = this.mainMenuStrip;
            this.Name = "WavClip";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WAV剪切工具";
            this.mainMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.clipGroupBox.ResumeLayout(false);
            this.clipGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.startTimeNumberUpDown1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.endTimeNumberUpDown1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The source is taken only on OK. EnableSetting opens the file at srcPath, so it must
            // run after srcPath is stored.
            if (this.openFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.srcPath = this.openFileDialog.FileName;
                this.srcWavFileNameLabel.Text = Path.GetFileName(this.srcPath);
                this.EnableSaveCrop();
                this.EnableSetting();
            }
        }

        private void splitButton_Click(object sender, EventArgs e)
        {
            // Choosing a destination cuts nothing; it only records dstPath and may enable the save
            // item.
            if (this.saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.dstPath = this.saveFileDialog.FileName;
                this.destFileNameLabel.Text = Path.GetFileName(this.dstPath);
                this.EnableSaveCrop();
            }
        }

        /// <summary>
        /// Keeps the end at least one second after the start. With a start of 3, the end is raised
        /// to at least 4 and cannot go below 4.
        /// </summary>
        private void startTimeNumberUpDown_ValueChanged(object sender, EventArgs e)
        {
            int minimumEnd = (int)this.startTimeNumberUpDown1.Value + 1;
            if (this.endTimeNumberUpDown1.Value < minimumEnd)
            {
                // Value is raised before Minimum, so the current value is never below the new
                // Minimum when that Minimum is set.
                this.endTimeNumberUpDown1.Value = minimumEnd;
            }
            this.endTimeNumberUpDown1.Minimum = minimumEnd;
        }

        private void OnOperationFailed(object sender, CutProcessErrorEventArgs e)
        {
            // The cutter's error message is shown as the status text.
            this.statusLabel.Text = e.Message;
            this.Enabled = true;
        }

        private void OnOperationSucceed(object sender, EventArgs e)
        {
            this.statusLabel.Text = StringTable.NhLMyhZo4(4220);
            this.Enabled = true;
        }

        private void OnProgressChanged(object sender, CutProgressChangedEventArgs e)
        {
            // Percentage is assigned directly to the bar. InitializeComponent sets no range for
            // it, so the control's default range of 0 to 100 applies.
            this.progressBar1.Value = e.Percentage;
        }

        /// <summary>
        /// Source WAV path; null until a file is opened.
        /// </summary>
        private string srcPath;

        private string dstPath;

        /// <summary>
        /// Source length in whole seconds, truncated; set by EnableSetting and used for the spinner
        /// limits.
        /// </summary>
        private int m_totalTimeInSeccond;

        /// <summary>
        /// Cutter for the most recent save; replaced on each save click.
        /// </summary>
        private WavCutter m_wavCutter;

        private IContainer components;

        private Label splitWaveLable;

        private Label srcWavFileNameLabel;

        private MenuStrip mainMenuStrip;

        private ToolStripMenuItem splitWaveMenu;

        private ToolStripMenuItem openToolStripMenuItem;

        private StatusStrip statusStrip;

        private ToolStripStatusLabel statusLabel;

        private ToolStripProgressBar progressBar1;

        private ToolStripMenuItem saveClipToolStripMenuItem;

        private GroupBox clipGroupBox;

        private NumericUpDown endTimeNumberUpDown1;

        private NumericUpDown startTimeNumberUpDown1;

        private Label toWavTimeLabel;

        private Label destFileNameLabel;

        private Label clipTimeLable;

        private Label clipTimeLable2;

        private Button splitWaveButton;

        private Label destWavFileNameLabel;

        private TextBox infoTextBox;

        private Label timeLabel;

        private Label timeLabel2;

        private OpenFileDialog openFileDialog;

        private SaveFileDialog saveFileDialog;
    }
}
