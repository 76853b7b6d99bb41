/*
 * Drives a tag that combines a Bluetooth audio pairing with a personnel record. Device selection
 * and pairing-tag handling are inherited from the Bluetooth pairing view model. Personnel lookup
 * is handed to a composed PersonnelTagSearchViewModel, which receives the ID and last-name text
 * and loads its records when this view model activates. Writing needs a valid device and a
 * writable search model, and the written contents merge the selected device with the selected
 * personnel record.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.ComboTag
{
    using System;
    using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.BluetooothAudioPairingTag;
    using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.PersonnelTags;
    using Elronex.AlphaControl.Domain.AlphaService;
    using Elronex.AlphaControl.Domain.Mapper;
    using Elronex.AlphaControl.Domain.Models.G1TagModels;
    using Elronex.Device.G1.TagWriter.Messages;

    using ELRONEX.BluetoothPairingTag;
    using ELRONEX.PersonnelTag;

    using Caliburn.Micro;

    public class ComboTagHomeViewModel : BluetooothAudioPairingTagHomeViewModel, IComboTagViewModel, IBluetooothAudioPairingTagViewModel, IG1TagDetailsViewModel, IBluetoothOwner, ICanWriteOwner
    {
        private PersonnelModel _personnel;


        public PersonnelTagSearchViewModel PersonnelSearchModel { get; private set; }
        /// <summary>
        /// Gets a value indicating whether this tag is a valid tag ready for writing
        /// </summary>
        public override bool CanWrite 
        {
            get
            {
                // All three must hold: the stored flag, a valid selected device, and a selected
                // personnel record as reported by the search model's own CanWrite.
                return canwrite && HasValidDevice && PersonnelSearchModel.CanWrite;
            }
        }


        public void SetCanWrite(bool canWrite)
        {
            CanWrite = canWrite;
            // Listeners receive the stored flag canwrite, not the combined result of the CanWrite
            // getter.
            OnCanWriteChanged(this.canwrite);
        }

        public ComboTagHomeViewModel(IBluetooothAudioPairingParentTagViewModel parent, IBlockableDeviceLocatorFactory deviceLocatorFactory, IEventAggregator messenger) : 
            base(parent, deviceLocatorFactory, messenger)
        {
            // The search model is built once per instance and receives this view model as its
            // constructor argument.
            PersonnelSearchModel = new PersonnelTagSearchViewModel(this);
        }
        public void IdTextChanged(string text)
        {
            PersonnelSearchModel.IdTextChanged(text);
        }

        public void LastNameTextChanged(string text)
        {
            PersonnelSearchModel.LastNameTextChanged(text);
        }

        public PersonnelModel Personnel
        {
            get
            {
                return _personnel;
            }
            private set
            {
                _personnel = value;
                NotifyOfPropertyChange(() => Personnel);
            }
        }

        /// <summary>
        /// Gets tag contents to write
        /// </summary>
        public override G1TagContents TagForWriting
        {
            get
            {
                if (!CanWrite)
                {
                    return null;
                }

                // Reached only when CanWrite is true, so both the selected device and the selected
                // personnel record are present to be mapped and merged.
                return SelectedDevice.ToModel().ToTagContents(PersonnelSearchModel.SelectedRecord.ToModel());
            }
        }


        #region Event Handlers

        /// <summary>
        /// Invoked when a tag read is complete
        /// </summary>
        /// <param name="tagData">the results found on the tag</param>
        public void FoundData(Tuple<PairingTag, Personnel> tagData)
        {
            FoundPairingTag = tagData.Item1;
            // Item2 is mapped to a model before assignment, and the Personnel setter raises the
            // property change for the view.
            Personnel = tagData.Item2.ToPersonnelModel();
        }

        #region ViewModelBase overrides

        protected override void OnActivate()
        {
            base.OnActivate();
            // Personnel records are requested on every activation, after the base activation has
            // run.
            PersonnelSearchModel.GetPersonnelRecords();
        }

        #endregion
        #endregion
        /// <summary>
        /// The explicit interface member forwards to the base implementation, so calls made through
        /// IBluetoothOwner raise change notifications on this view model.
        /// </summary>
        void IBluetoothOwner.NotifyOfPropertyChange<TProperty>(System.Linq.Expressions.Expression<Func<TProperty>> property)
        {
            base.NotifyOfPropertyChange<TProperty>(property);
        }
    }
}
