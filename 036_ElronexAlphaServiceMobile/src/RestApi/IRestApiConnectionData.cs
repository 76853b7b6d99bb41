namespace Elronex.AlphaService.Mobile.RestApi
{
    /// <summary>
    /// Connection values of the Rest Api functionality.
    /// </summary>
    public interface IRestApiConnectionData : IMobileConnectionData
    {
    }
}
