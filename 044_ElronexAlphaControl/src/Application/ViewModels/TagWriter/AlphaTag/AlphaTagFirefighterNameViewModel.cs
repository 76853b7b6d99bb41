/*
 * Edits the firefighter name tag message. The user picks or types a name. IDataErrorInfo rejects a
 * name whose encoded bytes exceed the limit, and every name change re-raises CanWrite so the write
 * command follows that validation. Write saves the name to the combo box repository and then sends
 * an AlphaTagFirefighterName through the inherited Write overload. SetData fills the name from a
 * message that was read. The name list is loaded once in the constructor and is replaced as a
 * whole when a new name is saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Domain.Repositories;
using Elronex.AlphaControl.Services;
using Elronex.Device.TagWriter.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaTag
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IAlphaTagSubViewModel))]
    [AlphaTagMessage(typeof(AlphaTagFirefighterName))]
    public sealed class AlphaTagFirefighterNameViewModel : AlphaTagSubViewModel, IM7SubViewModel, IDataErrorInfo
    {
        private string _firefighterName;

        [ImportingConstructor]
        public AlphaTagFirefighterNameViewModel(IEventAggregator messenger) : base(messenger)
        {
            // The display name and description delegates ignore their argument and return fixed
            // resource strings.
            _getDisplayName = displayName => Properties.Resources.AlphaTagFireFighterNameName;
            _getDescription = description => Properties.Resources.AlphaTagFireFighterNameDescription;

            IsWriteableMessage = true;
            IsFavorite = true;
            // ListIndex 0 places this screen first when the parent orders its sub-view-models by
            // ListIndex.
            ListIndex = 0;
            SetComboBox();
        }

        /// <summary>
        /// The limit is in encoded bytes (0x12 = 18). It is checked against
        /// MessageHelper.StringToByteArray and passed to GetFirstChars when writing.
        /// </summary>
        private static int MAX_LENGTH_FIREFIGHTER_NAME = 0x12;

        public string FirefighterName
        {
            get
            {
                return _firefighterName;
            }
            set
            {
                _firefighterName = value;
                NotifyOfPropertyChange(() => FirefighterName);
                // CanWrite depends on both the name and its validation, so it is re-raised on
                // every change.
                NotifyOfPropertyChange(() => CanWrite);
            }
        }

        /// <summary>
        /// This auto-property raises no change notification itself, so SaveData notifies after
        /// replacing it.
        /// </summary>
        public IEnumerable<string> FirefighterNames
        {
            get;
            set;
        }

        public override bool CanWrite
        {
            get
            {
                // CanWrite needs a non-blank name and no error from the indexer. For example, a
                // name that encodes to 20 bytes gives 18 - 20 < 0, so the indexer returns an error
                // and CanWrite is false.
                return !string.IsNullOrWhiteSpace(_firefighterName) && string.IsNullOrWhiteSpace(this["FirefighterName"]);
            }
        }

        public string Error
        {
            get
            {
                // There is no object-level error; validation happens per property in the indexer.
                return null;
            }
        }

        public string this[string columnName]
        {
            get
            {
                string returnData = null; ;

                // Only FirefighterName is validated, and an empty or null name reports no error
                // here; CanWrite rejects it separately.
                if ("FirefighterName".Equals(columnName) && !string.IsNullOrEmpty(FirefighterName))
                {
                    var encodedFirefighterName = MessageHelper.StringToByteArray(FirefighterName);
                    if (MAX_LENGTH_FIREFIGHTER_NAME - encodedFirefighterName.Length < 0)
                    {
                        returnData = Properties.Resources.TooManyCharactersEntered;
                    }
                }
                return returnData;
            }
        }

        public override void Write()
        {
            // A name within the byte limit is written directly; a longer one needs the user to
            // confirm the truncation first.
            if (MessageHelper.StringToByteArray(FirefighterName).Length <= MAX_LENGTH_FIREFIGHTER_NAME)
            {
                InternalWrite();
            }
            else
            {
                // Show a confirm dialog to tell about truncating
                ServiceLocator.Instance.Resolve<ICoRoutineFactory>()
                .ConfirmationDialog(Properties.Resources.MessageTagWriterTextTooLongHeader, string.Format(Properties.Resources.MessageTagWriterTextToolLongDescription, FirefighterName, MAX_LENGTH_FIREFIGHTER_NAME), ConfirmationDialogIcon.Warning)
                .Execute(args =>
                {
                    // Cancelling the dialog writes nothing.
                    if (!args.WasCancelled)
                    {
                        InternalWrite();
                    }
                });
            }
        }

        public override void SetData(object messageData)
        {
            // Any other message type, or null, sets the name to null, which makes CanWrite false.
            var msg = messageData as AlphaTagFirefighterName;
            FirefighterName = msg?.name;
        }

        private void SetComboBox()
        {
            // The repository is disposed as soon as the list is fetched.
            using (var comboBoxRepository = ServiceLocator.Instance.Resolve<IComboBoxContentRepository>())
            {
                FirefighterNames = comboBoxRepository.FirefighterNames.GetAll();
            }
        }

        public void SaveData()
        {
            // A name is stored only when no existing entry starts with it. For example, typing
            // "AB" while "ABC" is saved adds nothing.
            if (!FirefighterNames.Any(name => name.StartsWith(FirefighterName)))
            {
                using (var comboBoxRepository = ServiceLocator.Instance.Resolve<IComboBoxContentRepository>())
                {
                    // The in-memory list grows only if the repository accepts the insert. The
                    // repository receives the untrimmed name, while the list receives the trimmed
                    // one.
                    if (comboBoxRepository.FirefighterNames.Insert(FirefighterName))
                    {
                        var _firefighterNames = FirefighterNames.ToList();
                        _firefighterNames.Add(FirefighterName.Trim());
                        var stringItems = _firefighterNames.ToArray();
                        // The list is sorted with LogicalStringComparer and wrapped in a new
                        // BindableCollection. The change is then raised by hand because the
                        // auto-property does not raise it.
                        Array.Sort(stringItems, LogicalStringComparer.Default);
                        FirefighterNames = new BindableCollection<string>(stringItems);
                        NotifyOfPropertyChange(() => FirefighterNames);
                    }
                }
            }
        }

        private void InternalWrite()
        {
            // A failure while saving to the database is logged and does not stop the tag write.
            try
            {
                SaveData();
            }
            catch (Exception e)
            {
                Logger.ErrorException("Failed saving firefighter name to db", e);
            }
            // The name sent is passed through GetFirstChars with the byte limit as its count.
            Write(new AlphaTagFirefighterName
            {
                name = FirefighterName.GetFirstChars(MAX_LENGTH_FIREFIGHTER_NAME)
            });
        }
    }
}
