/*
 * Home view for personnel tags that adds showing, editing, deleting and creating records on top of
 * the search behaviour it inherits. Each navigation action converts the database row to a model,
 * has the factory build the target view model and asks the parent to switch to it. Deleting first
 * runs a confirmation coroutine. If that is not cancelled, it removes the row from the database
 * and then from the selection, the full list and the filtered results. TagForWriting uses the
 * selected record when the inherited CanWrite allows it.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.PersonnelTags
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Elronex.AlphaControl.Application.Coroutines;
    using Elronex.AlphaControl.Domain.Mapper;
    using Elronex.AlphaControl.Domain.Models.G1TagModels;
    using Elronex.AlphaService.Database;
    using Elronex.Device.G1.TagWriter.Messages;
    using Caliburn.Micro;
    using Properties;

    /// <summary> Execute Actions that are available on this view.
    /// View Details
    /// Edit Details
    /// Delete Details
    /// Create New
    /// </summary>
    public class PersonnelTagHomeViewModel : PersonnelTagSearchViewModel, IG1PersonnelTagViewModel, IG1TagDetailsViewModel
    {
        private readonly IG1TagsViewModelFactory _viewModelFactory;

        /// <summary>
        /// The parameterless base constructor runs here, so the inherited owner stays null and
        /// CanWrite changes reach listeners only through CanWriteChanged.
        /// </summary>
        public PersonnelTagHomeViewModel(
            IG1TagsViewModelFactory viewModelFactory, 
            IG1PersonnelTagsViewModelParent parent)
        {
            _viewModelFactory = viewModelFactory;
            PersonnelMainViewModel = parent;
        }

        public void ShowDetails(G1Personnel personnel)
        {
            PersonnelMainViewModel.SwitchTo(_viewModelFactory.CreatePersonnelDetails(personnel.ToModel(), PersonnelMainViewModel));
        }

        public void EditDetails(G1Personnel personnel)
        {
            PersonnelMainViewModel.SwitchTo(_viewModelFactory.CreateEditPersonnel(personnel.ToModel(), false, PersonnelMainViewModel));
        }

        public void DeletePersonnel(G1Personnel personnel)
        {
            var message = String.Format(Resources.G1ConfirmDeleteRecordMessage, personnel);
            var routine = new MessengerConfirmationRoutine(Resources.G1ConfirmDeleteRecordHeader, message);
            // The delete runs in the completion callback, and only when the confirmation was not
            // cancelled.
            Coroutine.BeginExecute(routine.GetEnumerator(), null, (sender, args) =>
            {
                if (!args.WasCancelled)
                {
                    using (var db = NewDatabaseRepository<G1Personnel>())
                    {
                        var dbPersonnel = db.Attach(personnel);
                        db.Delete(dbPersonnel);
                        db.SaveChanges();

                        // Clearing the selection also sets the inherited CanWrite to false.
                        if (SelectedRecord != null && SelectedRecord.ID == personnel.ID)
                        {
                            SelectedRecord = null;
                        }

                        lock (_allPersonnel)
                        {
                            _allPersonnel.Remove(personnel);
                        }

                        if (FilteredResults.Contains(personnel))
                        {
                            FilteredResults.Remove(personnel);
                        }
                    }

                    // Recomputed from the full list, so an emptied list shows the no-records state
                    // even while a filter is active.
                    NoRecordsAvailable = _allPersonnel.Count == 0;
                }
            });
        }

        public void CreateNew()
        {
            // Starts from a new empty row converted to a model, with isNew true to mark it as a
            // create.
            PersonnelMainViewModel.SwitchTo(_viewModelFactory.CreateEditPersonnel(new G1Personnel().ToModel(), true, PersonnelMainViewModel));
        }

        public IG1PersonnelTagsViewModelParent PersonnelMainViewModel { get; private set; }

        public G1TagContents TagForWriting
        {
            get 
            {
                if (!CanWrite) { return null; }

                var selectedRecord = base.SelectedRecord;
                return selectedRecord != null ? selectedRecord.ToModel().ToTagContents() : null;
            }
        }
    }
}
