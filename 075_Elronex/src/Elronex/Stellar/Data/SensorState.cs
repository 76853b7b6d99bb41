/*
 * Holds a sensor site number and its enabled flag and serializes them as two bytes. It compares by
 * value over both fields, so the operators, Equals and GetHashCode agree.
 */
namespace Elronex.Stellar.Data
{
  public sealed class SensorState
  {
    public SensorState(int sensorSite, bool enabled)
    {
      this.Site = sensorSite;
      this.Enabled = enabled;
    }

    public bool Enabled { get; private set; }

    public int Site { get; private set; }

    public byte[] ToByte()
    {
      byte enabled = this.Enabled ? (byte)1 : (byte)0;
      // Site is cast to a single byte, so only its low 8 bits are written. The enabled flag is
      // written as 1 or 0.
      return new byte[] { (byte)this.Site, enabled };
    }

    public static bool operator ==(SensorState sensorA, SensorState sensorB)
    {
      // Casting to object stops this operator from calling itself. Two nulls are equal, but a null
      // and a non-null are not.
      if ((object)sensorA == null || (object)sensorB == null)
      {
        return ReferenceEquals(sensorA, sensorB);
      }

      return sensorA.Enabled == sensorB.Enabled && sensorA.Site == sensorB.Site;
    }

    public static bool operator !=(SensorState sensorA, SensorState sensorB)
    {
      return !(sensorA == sensorB);
    }

    public override int GetHashCode()
    {
      return unchecked((this.Site * 397) ^ this.Enabled.GetHashCode());
    }

    public override bool Equals(object obj)
    {
      if (obj != null)
      {
        if (obj is SensorState)
        {
          return this == (obj as SensorState);
        }
      }

      return false;
    }
  }
}
