namespace Elronex.AlphaService.Database
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// One bottle size of a bottle standard, with its volume in liters and cubic feet. Columns as in the installer's table definition.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("ID = {ID}")]
    public class BottleSize : IDbEntityWithID
    {
        public BottleSize()
        {
            this.ID = Guid.NewGuid();
        }

        public Guid ID { get; set; }
        public Guid BottleStandardId { get; set; }
        public string Name { get; set; }
        public double VolumeCubicFeet { get; set; }
        public double VolumeLiter { get; set; }
        public virtual BottleStandard BottleStandard { get; set; }
    }
}
