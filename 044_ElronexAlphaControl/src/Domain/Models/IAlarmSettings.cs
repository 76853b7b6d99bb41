/*
 * Lets a type expose its AlarmSettingModel through one read-only Settings property.
 */
namespace Elronex.AlphaControl.Domain.Models
{
    public interface IAlarmSettings
    {
        AlarmSettingModel Settings { get; }
    }
}
