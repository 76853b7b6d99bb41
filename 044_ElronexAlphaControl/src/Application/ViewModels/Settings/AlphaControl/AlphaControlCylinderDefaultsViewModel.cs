/*
 * Lists, edits and saves cylinder pressure defaults, which are BottleSetting rows shown as
 * CylinderPressureDefaultsModel through BottleSettingMapper, on top of the generic
 * DataViewModelBase. The global PressureThresholdCompliance setting drives both what loads and
 * what may change. In En mode only EN-standard rows load, and new, save and delete are all
 * refused. In every other mode only non-EN rows load and editing follows the base rules. After a
 * save that marks a row as default, a second pass clears IsDefault on every other row of the same
 * visible set, so the new default replaces the earlier one there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.ViewModels.Filtering;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Foundation.Extensions;
using Elronex.AlphaService.Database;
using Elronex.Library;
using Elronex.Library.Settings;

namespace Elronex.AlphaControl.Application.ViewModels.Settings.AlphaControl;

[PartCreationPolicy(CreationPolicy.NonShared)]
[Export]
public class AlphaControlCylinderDefaultsViewModel : DataViewModelBase<BottleSetting, CylinderPressureDefaultsModel>
{
    public AlphaControlCylinderDefaultsViewModel()
    {
        // Fills the list as soon as the view model is created.
        InitDataCollection(false);
    }

    #region Overrides of DataViewModelBase

    /// <summary>
    /// Runs the base add step first, then moves keyboard focus to the Description field of the
    /// attached view. The focus coroutine is executed at once rather than yielded, and only the
    /// base results are returned to the caller.
    /// </summary>
    public override IEnumerable<IResult> AddNewRecord()
    {
        var parent = base.AddNewRecord();
        var setFocus = ServiceLocator.Instance.Resolve<ICoRoutineFactory>().SetFocus("Description", (DependencyObject)GetView());
        setFocus.Execute();
        return parent;
    }

    #endregion

    /// <summary>
    /// En makes the list read-only; the same check guards delete, new and save below so the
    /// buttons stay consistent.
    /// </summary>
    public bool CanEditDetails =>
        ServiceLocator.Instance.Resolve<IGlobalSettingMapper>().PressureThresholdCompliance !=
        PressureThresholdCompliance.En;

    #region Overrides of DataViewModelBase

    protected override bool CheckCanDelete()
    {
        // The compliance check comes first and short-circuits, so in En mode the base delete rule
        // is never consulted. The setting is resolved on every call, so a mode change applies at
        // the next check.
        return ServiceLocator.Instance.Resolve<IGlobalSettingMapper>().PressureThresholdCompliance !=
               PressureThresholdCompliance.En && base.CheckCanDelete();
    }

    #endregion

    /// <summary>
    /// Also requires CheckCanSave, so a new record can be started only when a save would currently
    /// be allowed.
    /// </summary>
    public bool CanNew =>
        ServiceLocator.Instance.Resolve<IGlobalSettingMapper>().PressureThresholdCompliance !=
        PressureThresholdCompliance.En && CheckCanSave();

    #region Overrides of DataViewModelBase

    protected override bool CheckCanSave()
    {
        return ServiceLocator.Instance.Resolve<IGlobalSettingMapper>().PressureThresholdCompliance !=
               PressureThresholdCompliance.En && base.CheckCanSave();
    }

    protected override IEnumerable<Expression<Func<BottleSetting, bool>>> GetWherePredicate(
        ExpressionTarget expressionTarget)
    {
        // Only database queries are filtered. For any other ExpressionTarget nothing is yielded,
        // so no restriction applies there.
        if (expressionTarget.Equals(ExpressionTarget.Database))
        {
            // En mode shows only EN cylinders, every other mode shows only non-EN ones, so
            // each standard keeps its own default.
            if (ServiceLocator.Instance.Resolve<IGlobalSettingMapper>().PressureThresholdCompliance ==
                PressureThresholdCompliance.En)
            {
                yield return record => record.BottleStandardID == BottleStandard.EN;
            }
            else
            {
                yield return record => record.BottleStandardID != BottleStandard.EN;
            }
        }
    }

    protected override void OnBeforeSave(CylinderPressureDefaultsModel source, BottleSetting destination,
        Elronex.AlphaService.Database.AlphaControl context)
    {
        // Copies the editable fields onto the row before the base save runs, so that save persists
        // the new values. BottleStandardID is copied too, so the saved row may fall outside the
        // set shown in the current mode.
        destination.IsDefault = source.IsDefault;
        destination.Description = source.Description;
        destination.Pressure = source.Pressure;
        destination.PressureDrop = source.PressureDrop;
        destination.PressureZero = source.PressureZero;
        destination.BottleStandardID = source.BottleStandardID;
        base.OnBeforeSave(source, destination, context);
    }

    protected override void OnAfterSave(CylinderPressureDefaultsModel source, BottleSetting destination,
        Elronex.AlphaService.Database.AlphaControl context)
    {
        // Runs only when the saved row is the default. Example: in non-EN mode, saving row B as
        // default clears the flag on a non-EN row A, while EN rows keep theirs.
        if (destination.IsDefault)
        {
            // A separate repository does the clearing. It is disposed at the end of this block.
            using (var db = new DatabaseRepository<BottleSetting>(true))
            {
                // Rows other than the saved one are tested in memory against every predicate
                // GetWherePredicate yields for the database, compiled per row. This keeps the
                // clearing inside the same standard group as the list.
                db.Select(item => item.ID != destination.ID)
                    .Where(item => GetWherePredicate(ExpressionTarget.Database)
                        .All(pred => pred.Compile().Invoke(item))).ToList()
                    .ForEach(item => item.IsDefault = false);
                // Commits the cleared flags in this repository, apart from the main save's
                // context.
                db.SaveChanges();
            }
        }

        base.OnAfterSave(source, destination, context);
    }

    protected override BottleSetting ConvertToDatabaseObject(CylinderPressureDefaultsModel viewObject)
    {
        return BottleSettingMapper.ToDatabaseObject(viewObject);
    }

    protected override CylinderPressureDefaultsModel ConvertToViewObject(BottleSetting databaseObject)
    {
        return BottleSettingMapper.ToViewObject(databaseObject);
    }

    protected override CylinderPressureDefaultsModel CreateEmptyViewObject()
    {
        return CylinderPressureDefaultsModel.Empty();
    }

    protected override Func<BottleSetting, dynamic> GetDataOrdering()
    {
        return setting => setting.Description;
    }

    protected override bool GetFilterResultForItem(BottleSetting item, string searchPhrase)
    {
        // Search is a case-insensitive substring match on Description.
        return item.Description.Contains(searchPhrase, StringComparison.OrdinalIgnoreCase);
    }

    #endregion
}
