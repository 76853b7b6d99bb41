/*
 * Holds one asset tag model for display and copies its fields to the clipboard as
 * "label<TAB>value" lines. The public constructor uses ClipboardWrapper; the internal one accepts
 * any IClipboard.
 */
using System.Text;
using System.Windows;
using Elronex.AlphaControl.Domain.Models;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AssetTag.AssetTags
{
    public class AssetTagContentViewModel: ViewModelBase, IAssetTagContentViewModel
    {
        private readonly IAssetTagModel _assetTag;
        private readonly IClipboard _clipboard;

        public IAssetTagModel AssetTag => _assetTag;

        public AssetTagContentViewModel(IAssetTagModel assetTag) : this(assetTag, new ClipboardWrapper())
        {
        }

        internal AssetTagContentViewModel(IAssetTagModel assetTag, IClipboard clipboard)
        {
            _assetTag = assetTag;
            _clipboard = clipboard;
        }

        public void CopyToClipboard()
        {
            var tableText = new StringBuilder();
            // Each string field is trimmed before it is written; BuildDate uses its default text
            // form.
            tableText.AppendLine($"Serial Number:\t{AssetTag.SerialNumber.Trim()}");
            tableText.AppendLine($"Build Date:\t{AssetTag.BuildDate}");
            tableText.AppendLine($"Part Number:\t{AssetTag.PartNumber.Trim()}");
            tableText.AppendLine($"Component Type:\t{AssetTag.ComponentType.Trim()}");
            tableText.AppendLine($"Sales Order Number:\t{AssetTag.SalesOrderNumber.Trim()}");
            tableText.AppendLine($"Production Site:\t{AssetTag.ProductionSite.Trim()}");
            tableText.AppendLine($"Shift Number:\t{AssetTag.ShiftNumber.Trim()}");


            // The final Trim removes the newline after the last line, so a serial "A1 " becomes
            // "Serial Number:\tA1" and the text ends with the shift line.
            _clipboard.SetText(tableText.ToString().Trim(), TextDataFormat.UnicodeText);
        }
    }
}
