/*
 * Control width mode: Default or Small.
 */
namespace Elronex.AlphaControl.Controls
{
    public enum DisplayWidth
    {
        Default,
        Small
    }
}
