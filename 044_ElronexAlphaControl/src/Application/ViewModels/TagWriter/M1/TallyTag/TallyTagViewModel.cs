/*
 * Edits the tally serial number written to an M1 tally tag on an ISO15693 transponder. The view
 * binds SerialNumber and asks IDataErrorInfo for errors; each query runs the validation chain and
 * recomputes CanWrite, which raises CanWriteChanged. OnTagWriterStateChanged records the
 * transponder, DisplayTag loads a tally that was read from a tag, and TagForWriting builds the
 * write request from the current text. ModLrr_GetSerialNumberAsHexValue packs the last six digits
 * of the serial into one number.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Elronex.AlphaControl.Services.Validation;
using Elronex.Device.SLS.TagWriter.Messages;
using Tag.MultiIsoInterface.Tag;
using Elronex.AlphaControl.Application.Coroutines;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.TallyTag
{
    public class TallyTagViewModel : ViewModelBase, 
                                     ITallyTagViewModel, 
                                     IM1TagDetailsViewModel,
                                     IDataErrorInfo
    {
        private string _serialNumber;
        private IValidationHelper _validation;
        /// <summary>
        /// This stays set until the first indexer query, so the first rendering shows no error.
        /// </summary>
        private bool _isFirstValidation = true;
        private bool _canWrite;
        private ITransponderInfo _transponderInfo;
        private readonly ITallyTagParentViewModel _parent;

        public bool CanWrite
        {
            get
            {
                return _canWrite;
            }
            // Every assignment raises CanWriteChanged, even when the value is unchanged.
            set
            {
                _canWrite = value;
                this.OnCanWriteChanged(_canWrite);
            }
        }

        public string SerialNumber
        {
            get { return _serialNumber; }
            set
            {
                _serialNumber = value;
                NotifyOfPropertyChange<string>(() => SerialNumber);
                NotifyOfPropertyChange(() => CanWrite);
            }
        }

        public M1TagConfigurationWriteRequest TagForWriting
        {
            get
            {
                // With no transponder there is no tag id to address, so null is returned instead
                // of a request.
                if (null != _transponderInfo)
                {
                    return new M1TagConfigurationWriteRequest()
                    {
                        tally = String.IsNullOrWhiteSpace(_serialNumber)
                                    ? new M1TagTally()
                                    : new M1TagTally()
                                      {
                                          SerialNumber = _serialNumber
                                      },
                        tag_id = _transponderInfo.SerialNumber
                    };
                }
                else
                {
                    return null;
                }
            }
        }

        public string Header
        {
            get 
            {
                return "";
            }
        }

        public event EventHandler<CanWriteEventArgs> CanWriteChanged;

        public TallyTagViewModel(ITallyTagParentViewModel parent)
        {
            _parent = parent;
            InitializeValidation();
        }

        #region IDataErrorInfo implementation

        public string Error
        {
            get
            {
                _validation.Validate();
                return _validation.GetErrorsAsString();
            }
        }

        public string this[string columnName]
        {
            get
            {
                string result;

                if (String.IsNullOrWhiteSpace(columnName))
                    result = this.Error;
                else
                {
                    _validation.Validate(columnName);
                    result = _validation.GetErrorsAsString(columnName);
                }

                // Writing needs an ISO15693 tag and no error for the queried column, so each edit
                // updates CanWrite.
                CanWrite = null != _transponderInfo &&
                           TransponderType.ISO15693 == _transponderInfo.TransponderType &&
                           String.IsNullOrEmpty(result);
                NotifyOfPropertyChange(() => CanWrite);

                // we don't want the GUI to display the validation error
                // the first time the View gets rendered
                // so we return null, but only the first time that happens
                if (_isFirstValidation)
                {
                    _isFirstValidation = false;
                    return null;
                }

                return result;
            }
        }

        private void InitializeValidation()
        {
            // The serial is required and the pattern needs six digits at its end, so "ABC123456"
            // fits the pattern and "ABC12345" does not. Both rules report the same format message.
            _validation = this.WithValidations()
                              .ValidateThat<IsRequired, String>(() => SerialNumber, Properties.Resources.M1TallyTagSerialnumberFormat)
                              .AndThat<MatchRegularExpression, String>(() => SerialNumber, @".*[0-9]{6}$", Properties.Resources.M1TallyTagSerialnumberFormat);
        }
        #endregion

        private void OnCanWriteChanged(bool canWrite)
        {
            if (null != this.CanWriteChanged)
            {
                this.CanWriteChanged(this, new CanWriteEventArgs(canWrite));
            }
        }


        public void DisplayTag(M1TagTally tally)
        {
            SerialNumber = tally.SerialNumber;
        }

        public void OnTagWriterStateChanged(ITransponderInfo transponderInfo)
        {
            _transponderInfo = transponderInfo;
            // Unlike the indexer, this uses the whole-object Error, so a failure in any rule keeps
            // writing disabled.
            CanWrite = null != _transponderInfo &&
                           TransponderType.ISO15693 == _transponderInfo.TransponderType &&
                           null == this.Error;
        }

        public bool CanResetToDefaults
        {
            get
            {
                return true;
            }
        }

        public void ResetToDefaults()
        {
            // Null clears the serial, and TagForWriting then sends an empty tally.
            this.SerialNumber = null;
        }

        /// <summary>
        /// Scans from the end and places each decimal digit in its own hex nibble, skipping
        /// non-digits and stopping after six digits. For example, "AB123456" gives 0x123456, which
        /// is 1193046. The serial number must not be null, since its Length is read.
        /// </summary>
        public UInt32 ModLrr_GetSerialNumberAsHexValue()
        {
            var serialNumber = this._serialNumber;
            uint result = 0;
            var length = this._serialNumber.Length;
            UInt32 factor = 1;
            UInt32 digitCount = 0;
            for (var i = length; i > 0; --i)
            {
                var digit = serialNumber[i - 1];
                if (Char.IsDigit(digit))
                {
                    result += ((UInt32)(digit - '0') * factor);
                    // After the sixth digit the loop stops before shifting the factor, so at most
                    // 24 bits are used.
                    if (++digitCount >= 6)
                        break;
                    factor *= 0x10;
                }
            }
            return result;
        }
    }
}
