/*
 * Read-only view model for one asset tag: it wraps the mapped model, reports that nothing can be
 * written, and can copy the tag's fields to the clipboard as text.
 */
using System;
using System.Text;
using Elronex.AlphaControl.Domain.Models.G1TagModels;
using Elronex.Device.G1.TagWriter.Messages;
using Elronex.AlphaControl.Properties;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.AssetTags
{
    public class AssetTagViewModel : ViewModelBase, IAssetTagViewModel, IG1TagDetailsViewModel
    {
        private readonly AssetTagModel _assetTag;

        public AssetTagModel AssetTag
        {
            get { return _assetTag; }
        }

        public AssetTagViewModel(AssetTagModel assetTag)
        {
            _assetTag = assetTag;
        }

        public bool CanWrite
        {
            get { return false; }
        }

        /// <summary>
        /// The empty accessors discard subscriptions, so handlers are never stored or raised.
        /// </summary>
        public event EventHandler<CanWriteEventArgs> CanWriteChanged
        {
            add { }
            remove { }
        }

        public G1TagContents TagForWriting { get { return null; } }

        public void CopyToClipboard()
        {
            StringBuilder builder = new StringBuilder();

            // Each line is a label, a tab and a value; the Trim on the whole result removes the
            // final newline.
            builder.AppendLine(String.Format("{0}\t{1}", "Serial Number:", AssetTag.SerialNumber.Trim()));
            // BuildDate is appended with its default string formatting and is not trimmed.
            builder.AppendLine(String.Format("{0}\t{1}", "Build Date:", AssetTag.BuildDate));
            builder.AppendLine(String.Format("{0}\t{1}", "Part Number:", AssetTag.PartNumber.Trim()));
            builder.AppendLine(String.Format("{0}\t{1}", "Component Type:", AssetTag.ComponentType.Trim()));
            builder.AppendLine(String.Format("{0}\t{1}", "Sales Order Number:", AssetTag.SalesOrderNumber.Trim()));
            builder.AppendLine(String.Format("{0}\t{1}", "Production Site:", AssetTag.ProductionSite.Trim()));
            builder.AppendLine(String.Format("{0}\t{1}", "Shift Number:", AssetTag.ShiftNumber.Trim()));

            // WPF clipboard access requires an STA thread, such as the UI thread.
            System.Windows.Clipboard.SetText(builder.ToString().Trim(), System.Windows.TextDataFormat.UnicodeText);
        }
    }
}
