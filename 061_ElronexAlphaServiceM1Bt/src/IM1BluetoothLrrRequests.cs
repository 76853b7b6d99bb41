namespace Elronex.AlphaService.M1.Bt
{
    /// <summary>
    /// Marks a firmware program request that updates the long range radio.
    /// </summary>
    public interface IM1BluetoothLrrUpdateRequest
    {
    }

    /// <summary>
    /// Marks the third step of a long range radio update.
    /// </summary>
    public interface IM1BluetoothLrrStep3Request
    {
    }
}
