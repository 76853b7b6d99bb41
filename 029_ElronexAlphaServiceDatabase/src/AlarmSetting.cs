namespace Elronex.AlphaService.Database
{
    using System;
    using System.Diagnostics;

    using Elronex.Library;

    /// <summary>
    /// Represents the AlarmSettings database Table
    /// </summary>
    [Serializable]
    [DebuggerDisplay("ID = {ID}")]
    public class AlarmSetting : IDbEntityWithID, ICloneable<AlarmSetting>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AlarmSetting()
        {
            // Each new setting gets its own random ID, so a row is identified before it is saved;
            // Clone copies that ID instead of making a new one.
            ID = Guid.NewGuid();
        }

        /// <summary>
        /// ID property
        /// </summary>
        public Guid ID { get; set; }

        /// <summary>
        /// AlarmType property
        /// </summary>
        public AlarmSettingAlarmType AlarmType { get; set; }

        /// <summary>
        /// ResourceKey property
        /// </summary>
        public string ResourceKey { get; set; }

        /// <summary>
        /// ShowMessage property
        /// </summary>
        public bool ShowMessage { get; set; }

        /// <summary>
        /// CanModifyShowMessage property
        /// </summary>
        public bool CanModifyShowMessage { get; set; }

        /// <summary>
        /// CloseMessage property
        /// </summary>
        public bool CloseMessage { get; set; }

        /// <summary>
        /// CanModifyCloseMessage property
        /// </summary>
        public bool CanModifyCloseMessage { get; set; }

        /// <summary>
        /// Alarm property
        /// </summary>
        public bool Alarm { get; set; }

        /// <summary>
        /// CanModifyAlarm property
        /// </summary>
        public bool CanModifyAlarm { get; set; }

        /// <summary>
        /// PlaySound property
        /// </summary>
        public bool PlaySound { get; set; }

        /// <summary>
        /// CanModifyPlaySound property
        /// </summary>
        public bool CanModifyPlaySound { get; set; }

        /// <summary>
        /// clone
        /// </summary>
        /// <returns></returns>
        public AlarmSetting Clone()
        {
            // Builds a field-by-field copy with the same ID, so the clone stands for the same
            // database row rather than a new one.
            return new AlarmSetting
            {
                ID = ID,
                AlarmType = AlarmType,
                ResourceKey = ResourceKey,
                ShowMessage = ShowMessage,
                CanModifyShowMessage = CanModifyShowMessage,
                CloseMessage = CloseMessage,
                CanModifyCloseMessage = CanModifyCloseMessage,
                Alarm = Alarm,
                CanModifyAlarm = CanModifyAlarm,
                PlaySound = PlaySound,
                CanModifyPlaySound = CanModifyPlaySound
            };
        }
    }
}
