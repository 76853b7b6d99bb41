/*
 * Defines two tag-writer rows: one edits the team name stored on a tag, the other sends a
 * companion message. The team name row loads known names from the combo box repository when it is
 * constructed. It checks that the encoded name fits MAX_LENGTH_TEAM_NAME bytes, and on Write it
 * either writes directly or first asks for confirmation when the name is too long. InternalWrite
 * saves the name to the repository, logging any failure, and then passes a truncated name to the
 * base Write. The companion row is always writable and sends an empty message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaTag
{
    using Caliburn.Micro;

    using Elronex.AlphaControl.Application.Coroutines;
    using Elronex.AlphaControl.Application.ViewModels.Dialogs;
    using Elronex.AlphaControl.Domain.Repositories;
    using Elronex.AlphaControl.Properties;
    using Elronex.AlphaControl.Services;
    using Elronex.AlphaControl.Services.Validation;

    using Elronex.Device.TagWriter.Messages;
    using Elronex.Library;
    using Elronex.Library.Extensions;

    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IAlphaTagSubViewModel))]
    [AlphaTagMessage(typeof(AlphaTagTeamName))]
    public sealed class AlphaTagTeamNameViewModel : AlphaTagSubViewModel, IDataErrorInfo
    {
        /// <summary>
        /// This is a limit in bytes as produced by MessageHelper.StringToByteArray. The indexer and
        /// Write use it, and InternalWrite applies it as a character count when truncating.
        /// </summary>
        private static int MAX_LENGTH_TEAM_NAME = 10;

        private string _teamName;

        /// <summary>
        /// Marks the row as a favourite, places it at list index 1, allows Reset, and fills
        /// TeamNames from the repository immediately.
        /// </summary>
        [ImportingConstructor]
        public AlphaTagTeamNameViewModel(IEventAggregator messenger) : base(messenger)
        {
            _getDisplayName = displayName => Resources.AlphaTagTeamNameName;
            _getDescription = description => Resources.AlphaTagTeamNameDescription;
                IsWriteableMessage = true;
                IsFavorite = true;
                this.ListIndex = 1;
                CanReset = true;
            // CanReset is an auto-property, so its change is announced by hand.
            this.NotifyOfPropertyChange(() => CanReset);
            this.SetComboBox();
        }

        public string TeamName
        {
            get
            {
                return _teamName;
            }

            set
            {
                _teamName = value;
                this.NotifyOfPropertyChange(() => this.TeamName);
                // CanWrite depends on the name, so it is re-announced on every change.
                this.NotifyOfPropertyChange(() => this.CanWrite);
            }
        }

        public IEnumerable<string> TeamNames { get; set; }

        #region Base
        /// <summary>
        /// Replaces the base rule entirely and ignores IsWriteableMessage. A null name gives false.
        /// A name of only spaces such as "  " fails the middle clause, while an empty name passes
        /// it. Finally, the indexer must report no length error.
        /// </summary>
        public override bool CanWrite
        {
            get
            {
                return _teamName != null && (string.IsNullOrEmpty(_teamName) || !string.IsNullOrWhiteSpace(_teamName))
                       && string.IsNullOrWhiteSpace(this["TeamName"]);
            }
        }

        #region Validation
        public string Error => null;

        public string this[string columnName]
        {
            get
            {
                string result = null;
                // Only the TeamName column is checked, and empty names pass. An 11-byte name gives
                // 10 - 11 = -1 < 0 and so an error; exactly 10 bytes is accepted.
                if ("TeamName".Equals(columnName) && !string.IsNullOrEmpty(TeamName))
                {
                    var byteCount = MessageHelper.StringToByteArray(TeamName).Length;
                    if (MAX_LENGTH_TEAM_NAME - byteCount < 0)
                    {
                        result = Resources.TooManyCharactersEntered;
                    }
                }

                return result;
            }
        }
        #endregion

        /// <summary>
        /// A name within the byte limit is written at once. Otherwise a warning dialog shows the
        /// name and the limit, and only an answer that was not cancelled proceeds to InternalWrite.
        /// </summary>
        public override void Write()
        {
            if (MessageHelper.StringToByteArray(TeamName).Length <= AlphaTagTeamNameViewModel.MAX_LENGTH_TEAM_NAME)
            {
                InternalWrite();
                return;
            }

            ServiceLocator.Instance.Resolve<ICoRoutineFactory>()
                .ConfirmationDialog(
                    Resources.MessageTagWriterTextTooLongHeader,
                    string.Format(Resources.MessageTagWriterTextToolLongDescription, TeamName, AlphaTagTeamNameViewModel.MAX_LENGTH_TEAM_NAME),
                    ConfirmationDialogIcon.Warning)
                .Execute(args =>
                {
                    if (!args.WasCancelled)
                    {
                        InternalWrite();
                    }
                });
        }

        public override void Reset()
        {
            // The empty name is sent to the tag before the local property is cleared.
            Write(new AlphaTagTeamName { name = string.Empty });
            TeamName = string.Empty;
        }

        public override void SetData(object messageData)
        {
            var data = messageData as AlphaTagTeamName;
            // Any message that is not an AlphaTagTeamName sets the name to null, which makes
            // CanWrite false.
            TeamName = data == null ? null : data.name;
        }
        #endregion

        private void SetComboBox()
        {
            using (var unitOfWork = ServiceLocator.Instance.Resolve<IComboBoxContentRepository>())
            {
                // The repository is disposed right after the fetch, and TeamNames keeps what
                // GetAll returned.
                TeamNames = unitOfWork.TeamNames.GetAll();
            }
        }

        public void SaveData()
        {
            // Nothing is inserted when an existing name starts with the current one. For example,
            // with "Alpha" stored, entering "Al" is skipped.
            if (TeamNames.Any(name => name.StartsWith(TeamName)))
                return;
            using (var unitOfWork = ServiceLocator.Instance.Resolve<IComboBoxContentRepository>())
            {
                // Only a successful insert updates the list: the trimmed name is added, the array
                // is sorted with LogicalStringComparer, and the result is wrapped in a new
                // BindableCollection that the notification hands to the view.
                if (unitOfWork.TeamNames.Insert(TeamName))
                {
                    var tempList = TeamNames.ToList();
                    tempList.Add(TeamName.Trim());
                    var tempArray = tempList.ToArray();
                    Array.Sort(tempArray, LogicalStringComparer.Default);
                    TeamNames = new BindableCollection<string>(tempArray);
                    this.NotifyOfPropertyChange(() => this.TeamNames);
                }
            }
        }

        /// <summary>
        /// Repository errors are logged and swallowed, so a database failure never stops the tag
        /// write that follows.
        /// </summary>
        private void InternalWrite()
        {
            try
            {
                SaveData();
            }
            catch (Exception ex)
            {
                Logger.ErrorException("Failed saving teamname name to db", ex);
            }

            // The name is cut to its first MAX_LENGTH_TEAM_NAME characters before it is written.
            Write(new AlphaTagTeamName { name = TeamName.GetFirstChars(MAX_LENGTH_TEAM_NAME) });
        }
    }

    /// <summary>
    /// Row for the companion message at list index 3. It holds no editable data and does not
    /// override SetData.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IAlphaTagSubViewModel))]
    [AlphaTagMessage(typeof(AlphaTagCompanion))]
    public sealed class AlphaTagCompanionViewModel : AlphaTagSubViewModel
    {
        [ImportingConstructor]
        public AlphaTagCompanionViewModel(IEventAggregator messenger) : base(messenger)
        {
            _getDisplayName = displayName => Resources.AlphaTagCompanionName;
            _getDescription = description => Resources.AlphaTagCompanionDescription;
                IsWriteableMessage = true;
                this.ListIndex = 3;
        }

        public override bool CanWrite
        {
            get
            {
                return true; // Always has to be send; otherwise alpha will disable from startscreen.
            }
        }

        /// <summary>
        /// Sends an empty companion message through the base Write.
        /// </summary>
        public override void Write()
        {
            Write(new AlphaTagCompanion());
        }
    }
}
