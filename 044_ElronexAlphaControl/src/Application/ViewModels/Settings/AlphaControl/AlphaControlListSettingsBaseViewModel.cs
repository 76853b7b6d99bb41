using System.Linq;
using Caliburn.Micro;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaService.Database;

namespace Elronex.AlphaControl.Application.ViewModels.Settings.AlphaControl
{
    /// <summary>
    /// Shared list settings page: the entries of one list type, read from the combo box content table.
    /// </summary>
    public class AlphaControlListSettingsBaseViewModel : PropertyChangedBase
    {
        private readonly ListSettingType _listSettingType;

        public AlphaControlListSettingsBaseViewModel(ListSettingType listSettingType)
        {
            _listSettingType = listSettingType;
            RecordList = new BindableCollection<ListSettingModel>();
        }

        public BindableCollection<ListSettingModel> RecordList { get; private set; }

        public void ReloadDataCollection()
        {
            var contentName = ListSettingModel.Empty().ToDatabaseObject(_listSettingType).Name;
            using (var db = new DatabaseRepository<ComboBoxContent>(true, true, true))
            {
                RecordList.Clear();
                RecordList.AddRange(db.Query().Where(x => x.Name == contentName).ToList().Select(x => x.ToViewObject()));
            }
        }
    }
}
