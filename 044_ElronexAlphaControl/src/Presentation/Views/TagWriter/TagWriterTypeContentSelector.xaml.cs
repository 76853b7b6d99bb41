/*
 * Picks a data template for a tag-writer list item by the item's runtime model type, testing the
 * types in a fixed order and falling back to the base selector for anything unrecognised.
 */
using Elronex.AlphaControl.Domain.Models;
using System.Windows;
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter
{
    public class TagWriterTypeContentSelector : DataTemplateSelector
    {
        public DataTemplate AlphaTagWriterTemplate { get; set; }

        public DataTemplate SlsTagWriterTemplate { get; set; }

        public DataTemplate G1TagWriterTemplate { get; set; }

        public DataTemplate M1TagWriterTemplate { get; set; }

        public DataTemplate BluetoothLogDeviceTemplate { get; set; }

        public DataTemplate BluetoothModuleTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The first matching check wins, so if one model type derives from another, the more
            // derived type must be tested earlier.
            if (item is AlphaTagWriterDeviceModel)
                return this.AlphaTagWriterTemplate;
            if (item is M1TagWriterDeviceModel)
                return this.M1TagWriterTemplate;
            if (item is SlsTagWriterDeviceModel)
                return this.SlsTagWriterTemplate;
            if (item is G1TagWriterDeviceModel)
                return this.G1TagWriterTemplate;
            if (item is BluetoothModuleModel)
                return this.BluetoothModuleTemplate;
            // A null item fails every type test and reaches the base call, as does any other
            // unlisted type.
            return item is BluetoothDeviceModel ? this.BluetoothLogDeviceTemplate : base.SelectTemplate(item, container);
        }
    }
}
