/*
 * Pairs a device entry with its list position, used as the status index.
 */
namespace GX2FtpUpdateLib.GX2 {
  public class GX2UpdateTask {
    public int Index { get; private set; }
    public GX2UpdateEntry Entry { get; private set; }

    public GX2UpdateTask(int index, GX2UpdateEntry entry) {
      Index = index;
      Entry = entry;
    }
  } 
}
