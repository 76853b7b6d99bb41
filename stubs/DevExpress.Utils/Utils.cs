// Stand-in for DevExpress.Utils (not served): the location point and three-state flag the reports set.
namespace DevExpress.Utils
{
    /// <summary>A control's location in report units.</summary>
    public struct PointFloat
    {
        public PointFloat(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }

        public float Y { get; set; }
    }

    public enum DefaultBoolean
    {
        True,
        False,
        Default
    }
}
