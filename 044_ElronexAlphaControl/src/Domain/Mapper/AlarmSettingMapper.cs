/*
 * Copies alarm settings field by field between the domain AlarmSettingModel and the database
 * AlarmSetting entity, with one extension method for each direction. Both methods list the same
 * eleven properties, so a round trip carries the same values back. A property added to either type
 * must be added to both initializers, or it is silently dropped during conversion.
 */
using Elronex.AlphaControl.Domain.Models;

namespace Elronex.AlphaControl.Domain.Mapper
{
    public static class AlarmSettingMapper
    {
        /// <summary>
        /// Returns a new entity on every call and leaves the model unchanged.
        /// </summary>
        public static Elronex.AlphaService.Database.AlarmSetting ToDatabaseObject(this AlarmSettingModel model)
        {
            return new Elronex.AlphaService.Database.AlarmSetting
            {
                Alarm = model.Alarm,
                AlarmType = model.AlarmType,
                ID = model.ID,
                CanModifyAlarm = model.CanModifyAlarm,
                CanModifyCloseMessage = model.CanModifyCloseMessage,
                CanModifyPlaySound = model.CanModifyPlaySound,
                CanModifyShowMessage = model.CanModifyShowMessage,
                CloseMessage = model.CloseMessage,
                PlaySound = model.PlaySound,
                ResourceKey = model.ResourceKey,
                ShowMessage = model.ShowMessage
            };
        }

        /// <summary>
        /// Reverse of ToDatabaseObject, covering the same eleven properties.
        /// </summary>
        public static AlarmSettingModel ToViewObject(this Elronex.AlphaService.Database.AlarmSetting dbEntity)
        {

            return new AlarmSettingModel()
            {
                Alarm = dbEntity.Alarm,
                AlarmType = dbEntity.AlarmType,
                ID = dbEntity.ID,
                CanModifyAlarm = dbEntity.CanModifyAlarm,
                CanModifyCloseMessage = dbEntity.CanModifyCloseMessage,
                CanModifyPlaySound = dbEntity.CanModifyPlaySound,
                CanModifyShowMessage = dbEntity.CanModifyShowMessage,
                CloseMessage = dbEntity.CloseMessage,
                PlaySound = dbEntity.PlaySound,
                ResourceKey = dbEntity.ResourceKey,
                ShowMessage = dbEntity.ShowMessage
            };
        }

    }
}
