/*
 * Turns a stored DatalogRecord into the DatalogModel shown in the view. It reformats G1 serial
 * numbers and translates the database log-type enum into the model's own enum.
 */
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaService.Database.Models;
using System;

namespace Elronex.AlphaControl.Domain.Mapper
{
    public static class DatalogMapper
    {
        public static DatalogModel ToViewObject(this DatalogRecord dbEntity)
        {
            var serial = dbEntity.SerialNumber;
            // Only G1 logs whose serial parses as an unsigned 32-bit decimal are rewritten, as
            // eight upper-case hex digits; for example, "255" becomes "000000FF". Other log types,
            // non-numeric text, negative numbers and values above 4294967295 keep the stored
            // string.
            if (dbEntity.LogType == DatalogType.G1 && UInt32.TryParse(dbEntity.SerialNumber, out var serialValue))
            {
                serial = serialValue.ToString("X8");
            }
            return new DatalogModel()
            {
                ID = dbEntity.ID,
                DateLoaded = dbEntity.StartOfRecord,
                SerialNumber = serial,
                LogType = ConvertLogType(dbEntity.LogType)
            };
        }

        private static DatalogModel.DatalogType ConvertLogType(DatalogType dbLogType)
        {
            switch (dbLogType)
            {
                case DatalogType.G1:
                    return DatalogModel.DatalogType.G1;
                case DatalogType.M7:
                    return DatalogModel.DatalogType.M7;
                case DatalogType.SingleLineScout:
                    return DatalogModel.DatalogType.SingleLineScout;
                case DatalogType.M1:
                    return DatalogModel.DatalogType.M1;
                // Any log type not matched above falls back to alphaScout.
                default:
                    return DatalogModel.DatalogType.alphaScout;
            }
        }
    }
}
