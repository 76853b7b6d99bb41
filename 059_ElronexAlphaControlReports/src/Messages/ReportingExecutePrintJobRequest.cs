/*
 * Protobuf-net message asking for a print job on one required report with an optional export
 * format, keeping unrecognised wire fields through IExtensible.
 */
using ProtoBuf;
using System.ComponentModel;

namespace Elronex.AlphaControl.Reports.Messages
{
  [ProtoContract(Name = "ReportingExecutePrintJobRequest")]
  public class ReportingExecutePrintJobRequest : IExtensible
  {
    private ServiceReport _report;
    private ReportExportFormat _export_format;
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired = true, Name = "report", DataFormat = DataFormat.TwosComplement)]
    public ServiceReport report
    {
      get => this._report;
      set => this._report = value;
    }

    /// <summary>
    /// Optional field 2; DefaultValue tells protobuf-net that Pdf is this field's default value.
    /// </summary>
    [ProtoMember(2, IsRequired = false, Name = "export_format", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(ReportExportFormat.Pdf)]
    public ReportExportFormat export_format
    {
      get => this._export_format;
      set => this._export_format = value;
    }

    /// <summary>
    /// Unknown fields are kept in extensionObject, which the library creates on first use when
    /// createIfMissing is true.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
  }
}
