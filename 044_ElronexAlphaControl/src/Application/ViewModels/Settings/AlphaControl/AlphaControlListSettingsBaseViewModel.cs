/*
 * Edits the entries of one list kind (teams, orders, levels, sectors or people), all kept in the
 * shared ComboBoxContent table and told apart by their Name column. The list kind is fixed at
 * construction. The overrides supply the DataViewModelBase with the filter, the conversions in
 * both directions and the save hooks. Each view object gets the names already in use, so a
 * duplicate can be spotted while editing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Elronex.AlphaControl.Application.ViewModels.Filtering;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaService.Database;

namespace Elronex.AlphaControl.Application.ViewModels.Settings.AlphaControl
{
    /// <summary>
    /// Shared list settings page: the entries of one list type in the combo box content table, added, renamed and
    /// deleted as the other settings pages edit their records.
    /// </summary>
    public class AlphaControlListSettingsBaseViewModel : DataViewModelBase<ComboBoxContent, ListSettingModel>
    {
        private readonly ListSettingType _listSettingType;

        public AlphaControlListSettingsBaseViewModel(ListSettingType listSettingType)
        {
            _listSettingType = listSettingType;
        }

        /// <summary>
        /// Called by SettingsSubViewItems right after construction so the page opens filled.
        /// </summary>
        public void ReloadDataCollection()
        {
            InitDataCollection(false);
        }

        protected override IEnumerable<Expression<Func<ComboBoxContent, bool>>> GetWherePredicate(ExpressionTarget expressionTarget)
        {
            // The Name that marks this list kind is taken from converting an empty model with it,
            // so the filter always uses the same Name the save path writes.
            var contentName = ListSettingModel.Empty().ToDatabaseObject(_listSettingType).Name;
            // Only the database query gets a filter; for the client target nothing is yielded.
            if (expressionTarget.Equals(ExpressionTarget.Database))
                yield return record => record.Name == contentName;
        }

        protected override ComboBoxContent ConvertToDatabaseObject(ListSettingModel viewObject)
        {
            return viewObject.ToDatabaseObject(_listSettingType);
        }

        protected override ListSettingModel ConvertToViewObject(ComboBoxContent databaseObject)
        {
            var model = databaseObject.ToViewObject();
            // The names of all the other entries; the record's own ID is left out, so its current
            // value is not counted as a clash with itself.
            model.KnownNames = DataCollection.Where(record => record.ID != databaseObject.ID).Select(record => record.Value).ToList();
            return model;
        }

        protected override ListSettingModel CreateEmptyViewObject()
        {
            var model = ListSettingModel.Empty();
            // A new entry has no ID yet, so every existing value counts as taken.
            model.KnownNames = DataCollection.Select(record => record.Value).ToList();
            return model;
        }

        protected override void OnBeforeSave(ListSettingModel source, ComboBoxContent destination, AlphaService.Database.AlphaControl context)
        {
            // Goes through the same conversion as a new record, so the Name column keeps this
            // page's list kind while the value is copied over.
            var entry = ConvertToDatabaseObject(source);
            destination.Name = entry.Name;
            destination.Value = entry.Value;

            base.OnBeforeSave(source, destination, context);
        }

        protected override void OnAfterSave(ListSettingModel source, ComboBoxContent destination, AlphaService.Database.AlphaControl context)
        {
            base.OnAfterSave(source, destination, context);

            // A new entry takes the ID the table gave it, so it is selected again after the reload.
            source.ID = destination.ID;
        }
    }
}
