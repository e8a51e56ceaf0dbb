/*
 * Represents one track in the validation list view, either a standalone audio file path or a track
 * inside a cue sheet, and holds its status, test result and message. Setting a status moves the
 * item into that status's group, refreshes its icon and style, and raises StatusChanged. Sub-items
 * built on StatusSubItemBase listen to that event and redraw their own cells. ApplyValidation
 * turns a finished check into a final status, and GetStatusText, BuildToolTip and GetDisplayPath
 * derive display text from the stored state.
 */
using System;
using System.Windows.Forms;

namespace TrackListing
{
    using FSLib;
    using FSLib.FileFormats.Cue;

    using LoselessAudioValidator.Lib;

    using FSLib.Windows;

    using Startup;

    using ResourceStrings;

    using Configuration;

    using TrackStates;
    using ValidationDetails;
    using ItemViews;
    using FileTypes;
    using StatusTextSubItems;
    using SmoothnessSubItems;
    using ListViewResources;
    using FormatSubItems;
    using DetailSubItems;
    using ChecksumSubItems;
    using OffsetSubItems;
    using ConfidenceSubItems;
    using ProgressSubItems;
    using ErrorSubItems;
    using ToolTipSubItems;

    internal class TrackListItem : ListViewItem
    {
        public event EventHandler StatusChanged;
        /// <summary>
        /// Copies the delegate to a local so a handler removed between the null check and the call
        /// cannot cause a null invocation.
        /// </summary>
        public virtual void OnStatusChanged()
        {
            var h = StatusChanged;
            if (h != null)
            {
                h(this, EventArgs.Empty);
            }
        }

        TrackStatus _status;

        public TrackStatus GetStatus()
        {
            return _status;
        }
        public void SetStatus(TrackStatus value)
        {
            // The group is assigned before the equality check, so passing the current status still
            // re-places the item in its group. The icon refresh and StatusChanged fire only on a
            // real change.
            Group = GroupCatalog.StatusGroups[value];
            if (value == _status)
            {
                return;
            }
            _status = value;
            UpdateIconAndStyle();
            OnStatusChanged();
        }

        /// <summary>
        /// Pending, Queued and Processing count as unfinished; every other status, Error included,
        /// counts as completed.
        /// </summary>
        public bool IsCompleted()
        {
            return GetStatus() != TrackStatus.Pending
                && GetStatus() != TrackStatus.Queued
                && GetStatus() != TrackStatus.Processing;
        }

        TrackDetails _details;

        public TrackDetails GetDetails()
        {
            return _details;
        }

        private void SetDetails(TrackDetails value)
        {
            _details = value;
        }

        private string _textFilePath;
        public string GetFilePath()
        {
            return _textFilePath;
        }
        /// <summary>
        /// A non-empty path clears the cue sheet, so the item refers to one source; a null or empty
        /// path leaves the cue sheet in place.
        /// </summary>
        public void SetFilePath(string value)
        {
            _textFilePath = value;
            if (!string.IsNullOrEmpty(_textFilePath))
            {
                _cueFile = null;
            }
        }

        private CueFile _cueFile;
        public CueFile GetCueFile()
        {
            return _cueFile;
        }
        /// <summary>
        /// A non-null cue sheet clears the plain path, mirroring SetFilePath.
        /// </summary>
        public void SetCueFile(CueFile value)
        {
            _cueFile = value;
            if (_cueFile != null)
            {
                _textFilePath = null;
            }
        }

        private TrackCommand _command;
        public TrackCommand GetTrackCommand()
        {
            return _command;
        }
        public void SetTrackCommand(TrackCommand value)
        {
            _command = value;
        }

        AucdTestResult _testResult;
        public AucdTestResult GetTestResult()
        {
            return _testResult;
        }

        string _message;
        public string GetValidationMessage()
        {
            return _message;
        }
        private void SetValidationMessage(string value)
        {
            _message = value;
        }

        /// <summary>
        /// Queued, Processing and any other unlisted status give an empty string. The result-based
        /// cases read GetTestResult, so they rely on ApplyValidation having stored a result.
        /// </summary>
        public string GetStatusText()
        {
            switch (GetStatus())
            {
                case TrackStatus.Pending:
                    return StringResources.LocalizedText41();
                case TrackStatus.Error:
                    return StringResources.LocalizedText38().FormatWith(GetValidationMessage());
                case TrackStatus.NotCdda:
                    return StringResources.LocalizedText39().FormatWith(GetTestResult().Possibility);
                case TrackStatus.Cdda:
                    return StringResources.LocalizedText37().FormatWith(GetTestResult().Possibility);
                case TrackStatus.LowConfidence:
                    return StringResources.LocalizedText40().FormatWith(GetTestResult().Result.ToString(), GetTestResult().Possibility.ToString());
                default:
                    return "";
            }
        }

        /// <summary>
        /// Starts from the plain path. For a cue track it uses the cue sheet's path, or its
        /// embedded path plus a suffix text when that path is empty, then adds a line with the
        /// track's audio file and start time. A cue item therefore needs a track command here.
        /// </summary>
        public string BuildToolTip()
        {
            var s = GetFilePath();
            if (GetCueFile() != null)
            {
                s = GetCueFile().FilePath;
                if (string.IsNullOrEmpty(s))
                {
                    s = GetCueFile().EmbeddedPath + StringResources.LocalizedText42();
                }
                s += Environment.NewLine + StringResources.LocalizedText11().FormatWith(GetTrackCommand().File.AudioFile, GetTrackCommand().StartTime);
            }
            return StringResources.LocalizedText15() + s + Environment.NewLine + StringResources.LocalizedText43() + GetStatusText();
        }

        #region Constructor

        /// <summary>
        /// 构造路径
        /// </summary>
        public TrackListItem(string filepath)
        {
            // Assigned directly rather than through SetFilePath; the cue field is already null on
            // a new item.
            _textFilePath = filepath;
            InitializeSubItems();
            SetStatus(TrackStatus.Pending);
        }

        public TrackListItem(CueFile cueFile, TrackCommand trackCommand)
        {
            _cueFile = cueFile;
            SetTrackCommand(trackCommand);
            InitializeSubItems();
            SetStatus(TrackStatus.Pending);

        }

        /// <summary>
        /// This SetStatus runs before any sub-item exists, so no sub-item hears it; the
        /// constructors set Pending again once the sub-items have subscribed.
        /// </summary>
        private void InitializeSubItems()
        {
            SetStatus(TrackStatus.Pending);

            // Sub-items are appended after the item's own text at index 0, and the list view
            // matches them to columns by position, so reordering here shifts the columns.
            Array.ForEach(new ListViewSubItem[]{
                new FileTypeItem(this),
                new FormatSubItem(this),
                new StatusTextSubItem(this),
                new DetailSubItem(this)
            }, o =>
                SubItems.Add(o)
            );
            AddDetailSubItems();
            UpdateIconAndStyle();

        }

        public void AddDetailSubItems()
        {
            Array.ForEach(new ListViewSubItem[] {
                new ChecksumSubItem(this),
                new OffsetSubItem(this) ,
                new ConfidenceSubItem(this),   
                new ProgressSubItem(this) ,
                new ErrorSubItem(this) ,
                new NonlinearityPhaseItem(this),
                new SmoothnessSubItem(this) , 
                new ToolTipSubItem(this)
            }, o => SubItems.Add(o));

        }

        /// <summary>
        /// Queued has no case and keeps the initial Unkonwn image, the same as Pending.
        /// </summary>
        internal void UpdateIconAndStyle()
        {
            ImageType imageType = ImageType.Unkonwn;
            switch (GetStatus())
            {
                case TrackStatus.Pending:
                    imageType = ImageType.Unkonwn;
                    break;
                case TrackStatus.Processing:
                    imageType = ImageType.ImagePicture;
                    break;
                case TrackStatus.Error:
                    imageType = ImageType.WarningGreen;
                    break;
                case TrackStatus.NotCdda:
                    imageType = ImageType.ImageForbitError;
                    break;
                case TrackStatus.Cdda:
                    imageType = ImageType.ImageQuestionGreen;
                    break;
                case TrackStatus.LowConfidence:
                    imageType = ImageType.ImageAlbumDeleteView;
                    break;
            }
            ListViewResource.SwitchListViewItemIcon(this, imageType);
            ListViewResource.SwitchListViewItemStyle(this, imageType);
        }


        #endregion

        /// <summary>
        /// Plain items show their path. Cue items show the embedded path, or the track's audio file
        /// name when the embedded path is empty.
        /// </summary>
        public string GetDisplayPath()
        {
            if (GetCueFile() == null)
            {
                return GetFilePath();
            }
            if (string.IsNullOrEmpty(GetCueFile().EmbeddedPath))
            {
                return GetTrackCommand().File.AudioFile;
            }
            return GetCueFile().EmbeddedPath;
        }

        /// <summary>
        /// On failure only the message, tooltip and Error status change, so any earlier test result
        /// stays stored. On success the message is cleared and the result is saved before
        /// SetStatus, because status-change handlers such as the status text and smoothness cells
        /// read it. Possibility is compared to the configured threshold. With a threshold of 80, a
        /// CDDA result with Possibility 85 becomes Cdda and one with 60 becomes LowConfidence; a
        /// non-CDDA result becomes NotCdda or LowConfidence the same way.
        /// </summary>
        public void ApplyValidation(bool success, AucdTestResult testResult, string message)
        {
            SetValidationMessage(success ? "" : message);
            if (!success)
            {
                ToolTipText = StringResources.LocalizedText46().FormatWith(message);
                SetStatus(TrackStatus.Error);
            }
            else
            {
                _testResult = testResult;
                if (testResult.Result == AucdTestResultType.CDDA)
                {
                    SetStatus(testResult.Possibility >= AppSettingsStore.AppSettings.GetPossibilityThreshold() ? TrackStatus.Cdda : TrackStatus.LowConfidence);
                    ToolTipText = StringResources.LocalizedText44().FormatWith(testResult.Possibility);
                }
                else
                {
                    ToolTipText = StringResources.LocalizedText45().FormatWith(testResult.Possibility, testResult.Result.ToString());
                    SetStatus(testResult.Possibility >= AppSettingsStore.AppSettings.GetPossibilityThreshold() ? TrackStatus.NotCdda : TrackStatus.LowConfidence);
                }
            }

        }
    }
}
