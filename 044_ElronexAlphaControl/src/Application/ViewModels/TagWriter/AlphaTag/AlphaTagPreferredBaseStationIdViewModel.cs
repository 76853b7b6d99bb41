/*
 * Tag row that edits the preferred base station id as a two-digit hexadecimal string. SetData
 * turns the received number into that string, Write parses it back, and Reset writes zero.
 * Validation rules built at construction drive the IDataErrorInfo members, and every indexer query
 * also updates CanWrite.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq.Expressions;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaTag
{
    using Caliburn.Micro;

    using Elronex.AlphaControl.Properties;
    using Elronex.AlphaControl.Services.Validation;

    using Elronex.Device.TagWriter.Messages;
    using Elronex.Library.Extensions;

    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IAlphaTagSubViewModel))]
    [AlphaTagMessage(typeof(AlphaTagPreferredBaseStation))]
    public sealed class AlphaTagPreferredBaseStationIdViewModel : AlphaTagSubViewModel, IDataErrorInfo
    {
        private string _preferredId;

        private IValidationHelper _validation;

        [ImportingConstructor]
        public AlphaTagPreferredBaseStationIdViewModel(IEventAggregator messenger) : base(messenger)
        {
            _getDisplayName = displayName => Resources.AlphaTagPreferredBaseStationId;
            _getDescription = description => Resources.AlphaTagPreferredBaseStationIdDescription;
                IsWriteableMessage = true;
                this.ListIndex = 5;
                CanReset = true;
            this.InitializeValidation();
        }

        #region Overrides of ViewModelBase

        /// <summary>
        /// The validation helper is released before base disposal runs.
        /// </summary>
        public override void Dispose(bool disposing, bool disposed)
        {
            _validation.SafeDispose();
            base.Dispose(disposing, disposed);
        }

        #endregion

        public override void SetData(object messageData)
        {
            // X2 pads to at least two digits and the substring keeps the last two. For example, 5
            // becomes "05", and 0x1A3 becomes "1A3" and then "A3". A null message or another
            // message type makes this line throw.
            string hexString = $"{((AlphaTagPreferredBaseStation)messageData).basestation_id:X2}";
            PreferredBaseStationId = hexString.Substring(hexString.Length - 2, 2);
        }

        public override void Write()
        {
            // The text is read as hexadecimal, so "A3" gives 163. Text that int.Parse cannot read
            // makes it throw.
            Write(new AlphaTagPreferredBaseStation { basestation_id = int.Parse(_preferredId, NumberStyles.HexNumber) });
        }

        public override void Reset()
        {
            // Zero is written to the tag while the local id keeps its current value.
            Write(new AlphaTagPreferredBaseStation { basestation_id = 0 });
        }

        public string PreferredBaseStationId
        {
            get
            {
                return _preferredId;
            }

            set
            {
                _preferredId = value;
                this.NotifyOfPropertyChange(() => this.PreferredBaseStationId);
                this.NotifyOfPropertyChange(() => this.CanWrite);
            }
        }

        public string Error
        {
            get
            {
                // Runs every rule and then collects all error texts.
                _validation.Validate();
                return _validation.GetErrorsAsString();
            }
        }

        /// <summary>
        /// Lets the very first indexer query report no error, so no message shows before the user
        /// has typed.
        /// </summary>
        private bool isFirstValidation = true;

        public string this[string columnName]
        {
            get
            {
                string result;
                if (string.IsNullOrWhiteSpace(columnName))
                {
                    result = Error;
                }
                else
                {
                    _validation.Validate(columnName);
                    result = _validation.GetErrorsAsString(columnName);
                }

                // Every validation query sets CanWrite from the real result, including the first
                // call whose error text is hidden.
                CanWrite = string.IsNullOrEmpty(result);
                this.NotifyOfPropertyChange(() => CanWrite);

                if (isFirstValidation)
                {
                    isFirstValidation = false;
                    return null;
                }

                return result;
            }
        }

        private void InitializeValidation()
        {
            // Chains three rules on PreferredBaseStationId: it is required, it must match the
            // pattern [0-9A-F], and read as hex it must lie between 1 and 255.
            _validation = this.WithValidations()
                .ValidateThat<IsRequired, string>(() => PreferredBaseStationId, Resources.AlphaTagPreferredBaseStationRequired)
                .AndThat<MatchRegularExpression, string>(() => PreferredBaseStationId, "[0-9A-F]", Resources.AlphaTagPreferredBaseStationNumericOnly)
                .AndThat<IsHexStringInRangeOrEmpty, string>(() => PreferredBaseStationId, 1, 255, Resources.AlphaTagPreferredBaseStationOutOfRange);
        }

    }
}
