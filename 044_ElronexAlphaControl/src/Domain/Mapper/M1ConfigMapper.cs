/*
 * Converts M1 system configurations between the database row and M1ConfigModel, and stores a
 * system pressure alarm inside the row's proto byte blob. On write, ToDatabase appends the alarm
 * as an 8-byte double followed by a 4-byte marker to the model's proto bytes. On read, GetAlarm
 * looks for the marker at the end, strips that trailer and returns the alarm, so the model holds
 * only the bare proto bytes. Rows without the marker read back with an alarm of 0.
 */
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaService.Database;
using System;
using Alpha = ELRONEX.Scba.M1;

namespace Elronex.AlphaControl.Domain.Mapper {
    public static class M1ConfigMapper {
        /// <summary>
        /// These are the sizes of the trailer parts: 8 bytes for the double from BitConverter and 4
        /// for the int marker. AddAlarm and GetAlarm both depend on these offsets.
        /// </summary>
        internal const int alarmLength = 8;
        internal const int indicatorLength = 4;

        /// <summary>
        /// A blob counts as carrying an alarm only when its last four bytes read back as this int.
        /// </summary>
        private const int alarmIndicator = 0x08ABCDEF;

        #region Model Mapper
        public static M1ConfigModel ToModel(this M1SystemConfig fromDb) {
            // Any exception returns null instead of propagating.
            try {
                double systemPressureAlarm;
                var bytes = fromDb.GetAlarm(out systemPressureAlarm);

                M1ConfigModel ret = new M1ConfigModel {
                    ID = fromDb.ID,
                    TagName = fromDb.TagName,
                    Description = fromDb.Description,
                    ProtoBytes = bytes
                };
                // An alarm of 0 or less, which includes rows without the trailer, falls back to
                // the model's PressureLedAlarm.
                ret.RawSystemPressureAlarm = systemPressureAlarm > 0 ? systemPressureAlarm : ret.PressureLedAlarm;

                return ret;
            } catch { }
            return null;
        }
        public static M1ConfigModel Clone(this M1ConfigModel original) {
            try {
                return new M1ConfigModel {
                    ID = original.ID,
                    TagName = original.TagName,
                    Description = original.Description,
                    SystemPressureAlarm = original.SystemPressureAlarm,
                    RawSystemPressureAlarm = original.RawSystemPressureAlarm,
                    ProtoBytes = original.ProtoBytes
                };
            } catch { }
            return null;
        }
        public static void Copy(this M1ConfigModel model, M1ConfigModel toCopy) {
            model.ID = toCopy.ID;
            model.TagName = toCopy.TagName;
            model.Description = toCopy.Description;
            model.RawSystemPressureAlarm = toCopy.RawSystemPressureAlarm;
            model.ProtoBytes = toCopy.ProtoBytes;
        }

        /// <summary>
        /// Both ToDatabase overloads append the trailer to the model's bare bytes. Loading with
        /// ToModel and saving again therefore keeps exactly one trailer.
        /// </summary>
        public static M1SystemConfig ToDatabase(this M1ConfigModel model) {
            return new M1SystemConfig {
                TagName = model.TagName,
                Description = model.Description,
                ProtoBytes = AddAlarm(model)
            };
        }
        public static M1SystemConfig ToDatabase(this M1ConfigModel model, M1SystemConfig fromDb) {
            fromDb.TagName = model.TagName;
            fromDb.Description = model.Description;
            fromDb.ProtoBytes = AddAlarm(model);
            return fromDb;
        }
        public static M1ConfigModel ToConfigModel(this ELRONEX.Scba.M1.SystemConfiguration proto) {
            return new M1ConfigModel(proto);
        }
        #endregion

        #region Proto Patch
        /// <summary>
        /// This overload patches a proto message directly: it serializes the message and appends
        /// the trailer.
        /// </summary>
        public static byte[] AddAlarm(ELRONEX.Scba.M1.SystemConfiguration fromDb, double systemPressureAlarm) {
            return AddAlarm(fromDb.GetBytes(), systemPressureAlarm);
        }
        private static byte[] AddAlarm(M1ConfigModel model) {
            return AddAlarm(model.ProtoBytes, model.RawSystemPressureAlarm);
        }
        private static byte[] AddAlarm(byte[] protoBytes, double systemPressureAlarm) {
            int protoLength = protoBytes.Length;

            byte[] alarmBytes = BitConverter.GetBytes(systemPressureAlarm);
            byte[] indicatorBytes = BitConverter.GetBytes(alarmIndicator);
            // For a 10-byte proto the result is 22 bytes: the proto at 0–9, the alarm at 10–17 and
            // the marker at 18–21. Both values use BitConverter's machine byte order, which
            // matches the reads in GetAlarm.
            var newArray = new byte[protoLength + alarmLength + indicatorLength];

            // Use the array with the M1 alarm.  Add the alarm bytes and
            // recreate the alarm indicator.
            Array.Copy(protoBytes, newArray, protoLength);
            Array.Copy(alarmBytes, 0, newArray, protoLength, alarmLength);
            Array.Copy(indicatorBytes, 0, newArray, protoLength + alarmLength, indicatorLength);

            return newArray;
        }
        public static byte[] GetAlarm(this M1SystemConfig fromDb, out double systemPressureAlarm) {
            var bytes = fromDb.ProtoBytes;
            var oldLength = bytes.Length;
            // A blob shorter than four bytes cannot hold the marker, so it is returned unchanged
            // with an alarm of 0.
            if (oldLength < 4) {
                systemPressureAlarm = 0;
                return bytes;
            }

            byte[] retBytes;
            var indicatorOffset = oldLength - indicatorLength;
            if (BitConverter.ToInt32(bytes, indicatorOffset) == alarmIndicator) {
                // A 22-byte blob gives indicatorOffset 18 and actualProtoLength 10. The alarm is
                // read from bytes 10–17, and the first 10 bytes are copied out as the proto.
                var actualProtoLength = indicatorOffset - alarmLength;
                retBytes = new byte[actualProtoLength];
                Array.Copy(bytes, retBytes, actualProtoLength);
                systemPressureAlarm = BitConverter.ToDouble(bytes, actualProtoLength);
            } else {
                // Without the marker, the whole blob is the proto, and the same array is returned.
                retBytes = bytes;
                systemPressureAlarm = 0;
            }

            return retBytes;
        }
        #endregion
    }
}
