/*
 * Manages Altair gas sensor definitions, stored as AltairGasSetting rows, in a DataViewModelBase
 * list that shows only active rows. A new record is saved directly as an active row. An edit marks
 * the existing row inactive and inserts a fresh active row carrying the edited values. A delete
 * only sets IsActive to false, so earlier rows stay in the table. The save hook keeps the model of
 * the row it made active in _gasModel, and OnSaveComplete then reselects it. Import replaces the
 * whole table from a Base64-encoded protobuf file, and Export writes the rows back in that same
 * format.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using Caliburn.Micro;
using Microsoft.Win32;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.ViewModels.Filtering;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Foundation.Extensions;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Database.Messages;
using Elronex.Library;
using Elronex.Library.Settings;
using ProtoBuf;

namespace Elronex.AlphaControl.Application.ViewModels.Settings.AlphaControl;

[PartCreationPolicy(CreationPolicy.NonShared)]
[Export]
public class AlphaControlGasDefaultsViewModel : DataViewModelBase<AltairGasSetting, GasDefaultsModel>
{
    /// <summary>
    /// Set when the view attaches and null before that. AddNewRecord uses null-conditional calls so
    /// it still works without a view.
    /// </summary>
    private IGasDefaultsView _gasDefaultsView;
    /// <summary>
    /// Model of the row made active by the last save that got past the early return. It is set in
    /// OnBeforeSave and read in OnSaveComplete. It is never reset, so it keeps its last value until
    /// such a save replaces it.
    /// </summary>
    private GasDefaultsModel _gasModel;
    /// <summary>
    /// Read once in the constructor, so a later change to the setting reaches only new instances.
    /// </summary>
    private readonly bool _canExport;

    #region Overrides of DataViewModelBase

    protected override IEnumerable<Expression<Func<AltairGasSetting, bool>>> GetWherePredicate(
        ExpressionTarget expressionTarget)
    {
        if (expressionTarget.Equals(ExpressionTarget.Database))
        {
            // Only active rows load, so rows deactivated by edit or delete stay stored but hidden.
            yield return record => record.IsActive;
        }
    }

    [ImportingConstructor]
    public AlphaControlGasDefaultsViewModel()
    {
        // Reads the Altair section into a fresh AltairSettings object before the list loads, so
        // _canExport is known before any button state is asked for.
        var settings = ServiceLocator.Instance.Resolve<ISettings>();
        var altairSettings = new AltairSettings();
        settings.Read(altairSettings);
        _canExport = altairSettings.ShowExportButton;
        InitDataCollection(false);
    }

    protected override bool CheckCanExport() => _canExport;

    /// <summary>
    /// Settings section named Altair. ShowExportButton defaults to false, so export stays off
    /// unless the setting is true.
    /// </summary>
    [Setting(Name = "Altair")]
    class AltairSettings
    {
        [Setting(DefaultValue = false)] public bool ShowExportButton { get; set; }
    }

    protected override void OnBeforeSave(GasDefaultsModel source, AltairGasSetting destination, Elronex.AlphaService.Database.AlphaControl context)
    {
        // With no unsaved changes nothing is copied or inserted, and the base OnBeforeSave is
        // skipped as well.
        if (!UnsavedDataAvailable) return;
        // For a new record the tracked destination row itself receives the values and is made
        // active.
        if (DataMode.Equals(ModuleDataMode.NewRecord))
        {
            // Convert.ToByte throws for a Decimals value outside 0 to 255, and that stops the
            // save.
            destination.Decimals = Convert.ToByte(source.Decimals);
            destination.Multiplier = source.Multiplier;
            destination.RangeMax = source.RangeMaximum;
            destination.RangeMin = source.RangeMinimum;
            destination.SensorName = source.SensorName;
            destination.ShortName = source.ShortName;
            destination.GasType = source.GasType;
            destination.GasNumber = source.GasNumber;
            destination.GasDimension = source.GasDimension;
            destination.IsActive = true;
            _gasModel = AltairGasSettingsMapper.ToViewObject(destination);
        }
        else
        {
            // Edit path: the existing row is only deactivated here. The edited values go into a
            // new active row that is inserted and committed through a separate repository before
            // the base save runs. Example: editing sensor X leaves the old X row inactive and adds
            // an active X row, and the filtered list then shows only the new one.
            destination.IsActive = false;
            using (var db = new DatabaseRepository<AltairGasSetting>(true))
            {
                var model = new AltairGasSetting
                {
                    Decimals = Convert.ToByte(source.Decimals),
                    Multiplier = source.Multiplier,
                    RangeMax = source.RangeMaximum,
                    RangeMin = source.RangeMinimum,
                    SensorName = source.SensorName,
                    ShortName = source.ShortName,
                    GasType = source.GasType,
                    GasNumber = source.GasNumber,
                    GasDimension = source.GasDimension,
                    IsActive = true
                };
                db.Insert(model);
                db.SaveChanges();
                // Built from the inserted row, so the reselection after the save targets the new
                // active row, not the deactivated one.
                _gasModel = AltairGasSettingsMapper.ToViewObject(model);
            }
        }

        base.OnBeforeSave(source, destination, context);
    }

    protected override void OnSaveComplete()
    {
        // Reselects the remembered row and raises the active-record change so the details show
        // that row. Nothing happens while no save has set _gasModel.
        if (_gasModel != null)
        {
            SetSelected(_gasModel);
            OnActiveRecordChanged(_gasModel);
        }
    }

    protected override AltairGasSetting ConvertToDatabaseObject(GasDefaultsModel viewObject)
    {
        return AltairGasSettingsMapper.ToDatabaseObject(viewObject);
    }

    protected override GasDefaultsModel ConvertToViewObject(AltairGasSetting databaseObject)
    {
        return AltairGasSettingsMapper.ToViewObject(databaseObject);
    }

    protected override GasDefaultsModel CreateEmptyViewObject()
    {
        return GasDefaultsModel.Empty();
    }

    protected override Func<AltairGasSetting, dynamic> GetDataOrdering()
    {
        return setting => setting.SensorName;
    }

    protected override bool GetFilterResultForItem(AltairGasSetting item, string searchPhrase)
    {
        return item.SensorName.Contains(searchPhrase, StringComparison.OrdinalIgnoreCase);
    }

    #endregion

    #region Overrides of DataViewModelBase

    public override IEnumerable<IResult> AddNewRecord()
    {
        // Scrolls the detail area to the top before the base add runs. Focus then moves to
        // SensorName; that coroutine runs at once, and only the base results are returned.
        _gasDefaultsView?.ContentScrollViewer?.ScrollToTop();
        var parent = base.AddNewRecord();
        var setFocus = ServiceLocator.Instance.Resolve<ICoRoutineFactory>().SetFocus("SensorName", (DependencyObject)GetView());
        setFocus.Execute();
        return parent;
    }

    protected override void DeleteFromDatabase(GasDefaultsModel viewObject)
    {
        // Soft delete: the model is mapped back to a row, marked inactive and updated. The row
        // drops out of the filtered list but stays in the table.
        using (var db = new DatabaseRepository<AltairGasSetting>(true))
        {
            var databaseModel = AltairGasSettingsMapper.ToDatabaseObject(viewObject);
            databaseModel.IsActive = false;
            db.Update(databaseModel);
            db.SaveChanges();
        }

        // Clears the selection, since the deleted row no longer appears among the active rows.
        SetSelected(null);
    }

    protected override void OnViewAttached(object view, object context)
    {
        // A direct cast, so a view that does not implement IGasDefaultsView throws
        // InvalidCastException here.
        _gasDefaultsView = (IGasDefaultsView)view;

        base.OnViewAttached(view, context);
    }

    #endregion

    #region Import/Export

    /// <summary>
    /// Imports a whole file as Base64 text and deserializes it as a protobuf list. Every existing
    /// row is deleted and each imported item is inserted, all committed by one SaveChanges. The
    /// list reloads only when that call reports changes. Example: an empty file against an empty
    /// table saves 0 changes and reports failure, while an empty file against a filled table
    /// deletes every row and reports success.
    /// </summary>
    public IEnumerable<IResult> Import()
    {
        var error = false;
        var canceled = false;
        try
        {
            var openFileDialog = new OpenFileDialog
            {
                DefaultExt = "*.gassettings",
                Filter = $"{Resources.SettingsGasSettings}|*.gassettings",
                Title = $"{Resources.SettingsImportFileGasSettings}"
            };

            if (openFileDialog.ShowDialog() == true)
            {
                using (var reader = File.OpenText(openFileDialog.FileName))
                {
                    var data = reader.ReadToEnd();
                    reader.Close();
                    using (var stream = new MemoryStream())
                    {
                        // Text that is not valid Base64 throws FormatException here, which the
                        // catch turns into the failure message.
                        var base64EncodedBytes = System.Convert.FromBase64String(data);
                        stream.Write(base64EncodedBytes, 0, base64EncodedBytes.Length);
                        // Rewinds the stream after writing; otherwise deserialization would start
                        // at the end and read nothing.
                        stream.Seek(0, SeekOrigin.Begin);
                        var altairGasSettings = Serializer.Deserialize<List<DatabaseAltairGasSetting>>(stream);

                        using (var db = new DatabaseRepository<AltairGasSetting>(true))
                        {
                            // Copies the rows into a list first, so the deletes do not change the
                            // sequence being enumerated.
                            var deleteModels = new List<AltairGasSetting>(db.SelectAll());
                            deleteModels.ForEach(item => db.Delete(item));

                            altairGasSettings.ForEach(item =>
                            {
                                // Imported rows keep the IDs from the file and are marked
                                // active.
                                var model = new AltairGasSetting
                                {
                                    ID = item.Guid,
                                    Decimals = (byte)item.decimals,
                                    GasDimension = item.gas_dimension,
                                    GasNumber = item.gas_number,
                                    GasType = item.gas_type,
                                    Multiplier = item.multiplier,
                                    RangeMax = item.range_max,
                                    RangeMin = item.range_min,
                                    SensorName = item.sensor_name,
                                    ShortName = item.short_name,
                                    IsActive = true
                                };
                                db.Insert(model);
                            });
                            if (db.SaveChanges() > 0)
                            {
                                InitDataCollection(false);
                            }
                            else
                            {
                                error = true;
                            }
                        }
                    }
                }
            }
            else
            {
                canceled = true;
            }
        }
        catch (Exception ex)
        {
            // Any exception, from the dialog, the file, decoding or the database, is reported only
            // through the failure message.
            error = true;
        }

        // Messages are yielded only after the try block, because C# does not allow yield return
        // inside a try that has a catch clause.
        if (canceled)
        {
            yield break;
        }

        if (error)
        {
            yield return new MessengerInfoRoutine(Resources.FileImportNotSuccessful);
        }
        else
        {
            yield return new MessengerInfoRoutine(Resources.FileImportSuccessful);
        }
    }

    public IEnumerable<IResult> Export()
    {
        // Cancelling the save dialog ends the coroutine without any message.
        var saveFileDialog = new SaveFileDialog
        {
            DefaultExt = "*.gassettings",
            Filter = $"{Resources.SettingsGasSettings}|*.gassettings",
            Title = $"{Resources.SettingsExportFileGasSettings}"
        };
        if (saveFileDialog.ShowDialog() == true)
        {
            var error = false;
            try
            {
                // Every row SelectAll returns is exported, with no IsActive filter applied. Each
                // becomes a DatabaseAltairGasSetting carrying its ID as a string and version 1.
                using (var db = new DatabaseRepository<AltairGasSetting>(true))
                {
                    var list = new List<DatabaseAltairGasSetting>();

                    db.SelectAll().ToList().ForEach(item =>
                    {
                        list.Add(new DatabaseAltairGasSetting
                        {
                            id = item.ID.ToString(),
                            decimals = item.Decimals,
                            gas_dimension = item.GasDimension,
                            gas_number = item.GasNumber,
                            gas_type = item.GasType,
                            multiplier = item.Multiplier,
                            range_max = item.RangeMax,
                            range_min = item.RangeMin,
                            sensor_name = item.SensorName,
                            short_name = item.ShortName,
                            version = 1
                        });
                    });

                    using (var stream = new MemoryStream())
                    {
                        Serializer.Serialize(stream, list);
                        // Base64 turns the binary protobuf data into plain text, the form Import
                        // reads back. File.CreateText replaces any file already at that path.
                        var exportString = System.Convert.ToBase64String(stream.ToArray());

                        // ReSharper disable once AssignNullToNotNullAttribute
                        using (var streamWriter = File.CreateText(saveFileDialog.FileName))
                        {
                            streamWriter.Write(exportString);
                            streamWriter.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception while reading, serializing or writing leads only to the failure
                // message.
                error = true;
            }

            if (error)
            {
                yield return new MessengerInfoRoutine(Resources.FileExportNotSuccessful);
            }
            else
            {
                yield return new MessengerInfoRoutine(Resources.FileExportSuccessful);
            }
        }
    }

    #endregion
}
