/*
 * Converts cylinder pressure settings between the domain CylinderPressureDefaultsModel and the
 * database BottleSetting entity. It also builds a telemetry ICylinder from a stored setting. The
 * two model mappings copy the same seven properties, while ToCylinder keeps only the pressures and
 * the description.
 */
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using System;

namespace Elronex.AlphaControl.Domain.Mapper
{
    public static class BottleSettingMapper
    {
        public static Elronex.AlphaService.Database.BottleSetting ToDatabaseObject(this CylinderPressureDefaultsModel model)
        {
            return new Elronex.AlphaService.Database.BottleSetting()
            {
                Description = model.Description,
                ID = model.ID,
                Pressure = model.Pressure,
                PressureDrop = model.PressureDrop,
                PressureZero = model.PressureZero,
                IsDefault = model.IsDefault,
                BottleStandardID = model.BottleStandardID,
            };
        }

        /// <summary>
        /// Inverse of ToDatabaseObject over the same seven properties.
        /// </summary>
        public static CylinderPressureDefaultsModel ToViewObject(this Elronex.AlphaService.Database.BottleSetting dbEntity)
        {
            return new CylinderPressureDefaultsModel()
            {
                Description = dbEntity.Description,
                ID = dbEntity.ID,
                Pressure = dbEntity.Pressure,
                PressureDrop = dbEntity.PressureDrop,
                PressureZero = dbEntity.PressureZero,
                IsDefault = dbEntity.IsDefault,
                BottleStandardID = dbEntity.BottleStandardID,
            };
        }
        public static ICylinder ToCylinder(this Elronex.AlphaService.Database.BottleSetting dbEntity)
        {
            VirtualCylinder cylinder = new VirtualCylinder();
            ((Cylinder)cylinder).AlarmPressure.Psi = Convert.ToDouble(dbEntity.PressureZero);
            ((Cylinder)cylinder).DeltaPressure.Psi = Convert.ToDouble(dbEntity.PressureDrop);
            ((Cylinder)cylinder).MaxPressure.Psi = Convert.ToDouble(dbEntity.Pressure);
            // The cylinder's name is taken from the setting's Description.
            cylinder.Name = dbEntity.Description;
            return cylinder;
        }

    }
}
