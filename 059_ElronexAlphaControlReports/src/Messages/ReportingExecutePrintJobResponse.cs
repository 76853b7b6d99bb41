/*
 * protobuf-net contract for a print-job reply that carries the exported report bytes and their
 * export format; fields it does not know are kept in an extension object.
 */
using ProtoBuf;

namespace Elronex.AlphaControl.Reports.Messages
{
  [ProtoContract(Name = "ReportingExecutePrintJobResponse")]
  public class ReportingExecutePrintJobResponse : IExtensible
  {
    private byte[] _report_buffer;
    private ReportExportFormat _export_format;
    private IExtension extensionObject;

    public ReportingExecutePrintJobResponse()
    {
    }

    /// <summary>
    /// Field 1, written as a length-prefixed byte string.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = "report_buffer", DataFormat = DataFormat.Default)]
    public byte[] report_buffer
    {
      get
      {
        return this._report_buffer;
      }
      set
      {
        this._report_buffer = value;
      }
    }

    /// <summary>
    /// Field 2; with TwosComplement the enum value is written as a plain varint.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = "export_format", DataFormat = DataFormat.TwosComplement)]
    public ReportExportFormat export_format
    {
      get
      {
        return this._export_format;
      }
      set
      {
        this._export_format = value;
      }
    }

    /// <summary>
    /// When createIfMissing is true, creates the extension store on first use and keeps it in
    /// extensionObject for later calls.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }

}
