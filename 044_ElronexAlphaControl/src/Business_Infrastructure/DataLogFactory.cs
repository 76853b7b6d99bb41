/*
 * Creates the IDataLog implementation for a datalog type. The domain-model overload first maps its
 * enum to the database enum and then uses the same switch.
 */
using static Elronex.AlphaControl.Domain.Models.DatalogModel;
using Elronex.AlphaService.Database.Models;
using DatalogType = Elronex.AlphaService.Database.Models.DatalogType;

namespace Elronex.AlphaControl.Business_Infrastructure
{
  public static class DataLogFactory
  {
    public static IDataLog GetDataLog(DatalogType logType)
    {
      switch (logType)
      {
        // M7 and alphaScout share AlphaLinkLog, which is told which of the two it handles.
        case DatalogType.M7:
        case DatalogType.alphaScout:
          return new AlphaLinkLog(logType);

        case DatalogType.G1:
          return new G1Log(Library.ServiceLocator.Instance);

        case DatalogType.SingleLineScout:
          return new SlsLog();

        case DatalogType.M1:
          return new M1Log();

        // Unlisted database types yield null, so callers of this overload must check.
        default:
          return null;
      }
    }

    public static IDataLog GetDataLog(Domain.Models.DatalogModel.DatalogType logType)
    {
      return GetDataLog(ConvertDatalogType(logType));
    }

    private static DatalogType ConvertDatalogType(Domain.Models.DatalogModel.DatalogType logType)
    {
      switch (logType)
      {
        case Domain.Models.DatalogModel.DatalogType.M7:
          return DatalogType.M7;

        case Domain.Models.DatalogModel.DatalogType.G1:
          return DatalogType.G1;

        case Domain.Models.DatalogModel.DatalogType.SingleLineScout:
          return DatalogType.SingleLineScout;

        case Domain.Models.DatalogModel.DatalogType.M1:
          return DatalogType.M1;

        // Unmapped domain values become alphaScout, so the domain overload always gets a non-null
        // log.
        default:
          return DatalogType.alphaScout;
      }
    }
  }
}
