/*
 * Edits the preferred base station id written to an M1 tag, held as a hex string with a limit of
 * 0xFFFFFF. The view binds PreferredBaseStationId and asks IDataErrorInfo for errors; each such
 * query runs the validation chain and recomputes CanWrite, which is announced through
 * CanWriteChanged. OnTagWriterStateChanged records the attached transponder and enables writing
 * and the reset only for CodeSl2 tags. DisplayTag loads an id read from a tag, TagForWriting turns
 * the text back into a write request, and ResetPreferredBasestation hands the reset to the parent.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Elronex.AlphaControl.Services.Validation;
using Elronex.Device.SLS.TagWriter.Messages;
using Tag.MultiIsoInterface.Tag;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.PreferredBaseStationTag
{

    /// <summary>
    /// <para>allowed range: 0x1 to 0xFFFFFF</para>
    /// </summary>
    public class PreferredBaseStationTagViewModel : ViewModelBase, IPreferredBaseStationTagViewModel, IDataErrorInfo
    {
        private string _preferredId;
        private IValidationHelper _validation;
        /// <summary>
        /// This stays set until the first indexer query, so the first rendering shows no error.
        /// </summary>
        private bool _isFirstValidation = true;
        private bool _canWrite;
        private bool _canResetPreferredBasestation;
        private ITransponderInfo _transponderInfo;
        private readonly IPreferredBaseStationTagParentViewModel _parent;

        /// <summary>
        /// The setter raises CanWriteChanged on every assignment, even when the value is the same.
        /// </summary>
        public bool CanWrite
        {
            get
            {
                return _canWrite;
            }
            set
            {
                _canWrite = value;
                this.OnCanWriteChanged(_canWrite);
            }
        }

        public bool CanResetToDefaults
        {
            get
            {
                return true;
            }
        }

        public bool CanResetPreferredBasestation
        {
            get { return _canResetPreferredBasestation; }
            set
            {
                _canResetPreferredBasestation = value;
                NotifyOfPropertyChange(() => CanResetPreferredBasestation);
            }
        }

        public M1TagConfigurationWriteRequest TagForWriting
        {
            get
            {
                // The text is parsed as hex, so "FF" becomes 255, and an empty or blank id sends a
                // configuration without a preferred base id. Both branches read the transponder
                // serial, so a transponder must have been reported first.
                if (!String.IsNullOrWhiteSpace(_preferredId))
                    return new M1TagConfigurationWriteRequest()
                    {
                        configuration = new M1TagConfiguration()
                        {
                            PreferredBaseId = UInt32.Parse(_preferredId, System.Globalization.NumberStyles.HexNumber)
                        },
                        tag_id = _transponderInfo.SerialNumber
                    };
                else
                    return new M1TagConfigurationWriteRequest()
                    {
                        configuration = new M1TagConfiguration()
                        {
                        },
                        tag_id = _transponderInfo.SerialNumber
                    };
            }
        }

        public string Header
        {
            get
            {
                return "";
            }
        }

        public string PreferredBaseStationId
        {
            get { return _preferredId; }
            set
            {
                _preferredId = value;
                NotifyOfPropertyChange<string>(() => PreferredBaseStationId);
                // CanWrite depends on validating this id, so the view is told to query it again.
                NotifyOfPropertyChange(() => CanWrite);
            }
        }

        public event EventHandler<CanWriteEventArgs> CanWriteChanged;

        private void OnCanWriteChanged(bool canWrite)
        {
            if (null != this.CanWriteChanged)
                this.CanWriteChanged(this, new CanWriteEventArgs(canWrite));
        }

        public PreferredBaseStationTagViewModel(IPreferredBaseStationTagParentViewModel parent)
        {
            _parent = parent;
            InitializeValidation();
        }

        public void OnTagWriterStateChanged(ITransponderInfo transponderInfo)
        {
            _transponderInfo = transponderInfo;
            // The reset needs only a CodeSl2 tag. CanWrite also needs Error to return null, and
            // reading Error runs the whole validation.
            CanResetPreferredBasestation = null != _transponderInfo &&
                                           TransponderType.CodeSl2 == _transponderInfo.TransponderType;
            CanWrite = null == this.Error &&
                            null != _transponderInfo &&
                            TransponderType.CodeSl2 == _transponderInfo.TransponderType;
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

                // An empty column name stands for the whole object, so the full error text is
                // used.
                if (String.IsNullOrWhiteSpace(columnName))
                    result = this.Error;
                else
                {
                    _validation.Validate(columnName);
                    result = _validation.GetErrorsAsString(columnName);
                }

                // Reading an error also sets CanWrite, so editing the id enables or disables
                // writing without waiting for a new transponder event.
                CanWrite = String.IsNullOrEmpty(result) &&
                            null != _transponderInfo &&
                            TransponderType.CodeSl2 == _transponderInfo.TransponderType;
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
            // The rules are chained in this order: a value is required, it must match the hex
            // pattern, and its hex value must lie between 1 and 0xFFFFFF.
            _validation = this.WithValidations()
                              .ValidateThat<IsRequired, String>(() => PreferredBaseStationId, Properties.Resources.AlphaTagPreferredBaseStationRequired)
                              .AndThat<MatchRegularExpression, String>(() => PreferredBaseStationId, "[0-9A-F]", Properties.Resources.AlphaTagPreferredBaseStationNumericOnly)
                              .AndThat<IsHexStringInRangeOrEmpty, String>(() => PreferredBaseStationId, 1,
                                                                                                          0xFFFFFF, Properties.Resources.AlphaTagPreferredBaseStationOutOfRange);
        }
        #endregion

        public void DisplayTag(M1TagConfiguration configuration)
        {
            // Zero means no preferred station and shows an empty box. Other ids are padded to six
            // upper-case hex digits, so 0x1A2B shows as 001A2B.
            if (configuration.PreferredBaseId > 0)
            {
                PreferredBaseStationId = String.Format("{0:X6}", configuration.PreferredBaseId);
            }
            else
            {
                PreferredBaseStationId = String.Empty;
            }
        }

        public void ResetToDefaults()
        {
            // Clearing the id makes TagForWriting build a configuration without a preferred base
            // id.
            this.PreferredBaseStationId = null;
        }

        public void ResetPreferredBasestation()
        {
            _parent.ResetPreferredBasestation();
        }
    }
}
