/*
 * Chooses a data template by asking Caliburn.Micro's ViewLocator for the view type matching the
 * item's model type and building a template that instantiates that view.
 */
#region Usings
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
#endregion Usings

namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
	public class DetailsTemplateSelector: DataTemplateSelector
	{
		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			if (item == null)
				return base.SelectTemplate(item, container);

			var viewType = ViewLocator.LocateTypeForModelType(item.GetType(), container, null);
			// When no view is located, or the item is null, selection falls back to the base
			// implementation.
			if (viewType != null)
				return new DataTemplate(viewType) { VisualTree = new FrameworkElementFactory(viewType) };

			return base.SelectTemplate(item, container);
		}
	}
}
