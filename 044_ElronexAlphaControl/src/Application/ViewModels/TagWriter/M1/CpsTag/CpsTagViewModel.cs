/*
 * Edits the CPS mode volume for a tag and builds the write request that the tag writer view reads.
 * Transponder updates store the current tag and set CanWrite, which raises CanWriteChanged to
 * listeners. TagForWriting then packs CPS mode on, the chosen volume and the tag's serial number.
 * The volume starts at 50 percent through ResetToDefaults. DisplayTag loads a volume read from a
 * tag and falls back to 50 for values the enum does not define.
 */
using System;
using Caliburn.Micro;
using Elronex.Device.SLS.TagWriter.Messages;
using Tag.MultiIsoInterface.Tag;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.CpsTag
{
    public class CpsTagViewModel : ViewModelBase, ICpsTagViewModel
    {
        private const CpsModeVolume DEFAULT_VOLUME = CpsModeVolume.Percent50;
        private ITransponderInfo _transponderInfo;
        private bool _canWrite;
        private readonly ICpsTagParentViewModel _parent;
        private CpsModeVolume _volume;

        /// <summary>
        /// Each member's value is the percentage itself, so the uint cast in TagForWriting sends
        /// 10, 25 or 50.
        /// </summary>
        public enum CpsModeVolume : uint
        {
            Percent10 = 10,
            Percent25 = 25,
            Percent50 = 50
        }

        public event EventHandler<CanWriteEventArgs> CanWriteChanged;

        public string Header => string.Empty;

        public bool CanWrite
        {
            get { return _canWrite; }
            set
            {
                _canWrite = value;
                // CanWrite is reported through the CanWriteChanged event instead of
                // NotifyOfPropertyChange, and the event fires on every set, whether or not the
                // value changed.
                OnCanWriteChanged(_canWrite);
            }
        }

        public CpsModeVolume Volume
        {
            get => _volume;
            set
            {
                _volume = value;
                NotifyOfPropertyChange(() => Volume);
                NotifyOfPropertyChange(() => CanWrite);
            }
        }

        /// <summary>
        /// Used by tag writer view to get the value for the tag
        /// </summary>
        public M1TagConfigurationWriteRequest TagForWriting
        {
            get
            {                
                // With no transponder this returns null, so nothing can be written. Example:
                // Volume Percent25 on a tag gives a request with CpsMode true, Volume 25 and
                // tag_id set to that tag's SerialNumber.
                return _transponderInfo != null ? 
                    new M1TagConfigurationWriteRequest { cpsMode = new TagCpsMode { CpsMode = true, Volume = (uint)_volume }, tag_id = _transponderInfo.SerialNumber } : 
                    null;
            }
        }

        public CpsTagViewModel(ICpsTagParentViewModel parent)
        {
            _parent = parent;
            ResetToDefaults();
        }

        private void OnCanWriteChanged(bool canWrite)
        {
            var handler = CanWriteChanged;
            if (handler != null) handler(this, new CanWriteEventArgs(canWrite));
        }

        public void DisplayTag(TagCpsMode cpsMode)
        {
            Volume = SetValidVolume(cpsMode.Volume);
        }        

        /// <summary>
        /// Example: a read value of 25 becomes Percent25, while 30 or 0 are not defined in the enum
        /// and become Percent50.
        /// </summary>
        private CpsModeVolume SetValidVolume(uint volume)
        {
            return Enum.IsDefined(typeof(CpsModeVolume), volume) ? (CpsModeVolume)volume : CpsModeVolume.Percent50;
        }

        public void OnTagWriterStateChanged(ITransponderInfo transponderInfo)
        {
            _transponderInfo = transponderInfo;
            // Only a CodeSl2 tag is writable here; a Srix4K, or no tag at all, makes CanWrite
            // false.
            CanWrite = _transponderInfo != null && _transponderInfo.TransponderType == TransponderType.CodeSl2;
        }

        public bool CanResetToDefaults => true;

        public void ResetToDefaults()
        {
            Volume = CpsModeVolume.Percent50;
        }
    }
}
