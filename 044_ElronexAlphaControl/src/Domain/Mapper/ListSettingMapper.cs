/*
 * Converts between ListSettingModel and the ComboBoxContent rows that store list settings. The
 * ListSettingType picks the Name that groups the rows, and the model's Name is stored in Value.
 */
using Elronex.AlphaControl.Application.ViewModels.Settings.AlphaControl;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaService.Database;

namespace Elronex.AlphaControl.Domain.Mapper
{
  public static class ListSettingMapper
  {
    public static ComboBoxContent ToDatabaseObject(this ListSettingModel model, ListSettingType listSettingType)
    {
      var name = string.Empty;
      // A ListSettingType with no case here leaves name as an empty string, and the row is still
      // built.
      switch (listSettingType)
      {
        case ListSettingType.Teams:
          name = "TeamNames";
          break;
        case ListSettingType.Orders:
          name = "Orders";
          break;
        case ListSettingType.Sectors:
          name = "Sectors";
          break;
        case ListSettingType.People:
          name = "FirefighterNames";
          break;
        case ListSettingType.Keywords:
          name = "IncidentAlarmKeywords";
          break;
      }
      // Sequence is always 0, so this mapping sets no order for the list entries.
      return new ComboBoxContent()
      {
        ID = model.ID,
        Value = model.Name,
        Name = name,
        Sequence = 0
      };
    }

    /// <summary>
    /// Only ID and Value are read back. The Name that groups the rows and the Sequence are dropped.
    /// </summary>
    public static ListSettingModel ToViewObject(this ComboBoxContent databaseEntity) => new ListSettingModel()
    {
      ID = databaseEntity.ID,
      Name = databaseEntity.Value
    };
  }
}
