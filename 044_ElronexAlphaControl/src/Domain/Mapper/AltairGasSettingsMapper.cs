/*
 * Maps Altair gas sensor defaults between the domain GasDefaultsModel and the database
 * AltairGasSetting entity. Most properties copy straight across. The range fields change names
 * (RangeMaximum and RangeMinimum against RangeMax and RangeMin), and Decimals is narrowed to a
 * byte on its way into the database.
 */
using Elronex.AlphaControl.Domain.Models;
using System;

namespace Elronex.AlphaControl.Domain.Mapper
{
    public static class AltairGasSettingsMapper
    {
        public static Elronex.AlphaService.Database.AltairGasSetting ToDatabaseObject(this GasDefaultsModel model)
        {
            return new Elronex.AlphaService.Database.AltairGasSetting
            {
                Decimals = System.Convert.ToByte(model.Decimals),
                GasDimension = model.GasDimension,
                GasNumber = model.GasNumber,
                GasType = model.GasType,
                ID = model.ID,
                Multiplier = model.Multiplier,
                RangeMax = model.RangeMaximum,
                RangeMin = model.RangeMinimum,
                SensorName = model.SensorName,
                ShortName = model.ShortName,
                IsActive = model.IsActive,
            };
        }

        public static GasDefaultsModel ToViewObject(this Elronex.AlphaService.Database.AltairGasSetting dbEntity)
        {
            return new GasDefaultsModel()
            {
                Decimals = dbEntity.Decimals,
                GasDimension = dbEntity.GasDimension,
                GasNumber = dbEntity.GasNumber,
                GasType = dbEntity.GasType,
                ID = dbEntity.ID,
                Multiplier = dbEntity.Multiplier,
                RangeMaximum = dbEntity.RangeMax,
                RangeMinimum = dbEntity.RangeMin,
                SensorName = dbEntity.SensorName,
                ShortName = dbEntity.ShortName,
                IsActive = dbEntity.IsActive,

            };
        }


    }
}
