/*
 * Describes one loaded data log by id, device serial, load time and device log type.
 */
using System;

namespace Elronex.AlphaControl.Domain.Models
{
    public class DatalogModel : ValidationModelBase, IModelView
    {
        public Guid ID { get; set; }
        public string SerialNumber { get; set; }
        public DateTime DateLoaded { get; set; }
        public DatalogType LogType { get; set; }

        /// <summary>
        /// Values start at 1, so default(DatalogType) is 0, which names no member.
        /// </summary>
        public enum DatalogType
        {
            alphaScout = 1,
            G1 = 2,
            M7 = 3,
            SingleLineScout = 4,
            M1=5
        }
    }
}
