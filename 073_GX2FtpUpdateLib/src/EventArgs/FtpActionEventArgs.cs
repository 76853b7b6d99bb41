/*
 * Event data that hands one GX2UpdateEntry to subscribers through a readonly field.
 */
using GX2FtpUpdateLib.GX2;

namespace GX2FtpUpdateLib.EventArgs {
  public class FtpActionEventArgs : System.EventArgs {
    public readonly GX2UpdateEntry GX2TestStand;

    public FtpActionEventArgs(GX2UpdateEntry gx2TestStand) {
      GX2TestStand = gx2TestStand;
    }
  }
}
