/*
 * Maps a MemberInfoState value to one of seven templates supplied through properties, typically
 * set in XAML. The item must be a boxed MemberInfoState; any other item type fails the cast and
 * falls back to the base selector, as do null items and values outside the listed cases. A
 * template property that was never assigned yields null for its state.
 */
#region Usings
using System.Windows;
using System.Windows.Controls;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
#endregion Usings

namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
	public class MemberInfoStateTemplateSelector: DataTemplateSelector
	{
		public DataTemplate BeeperTemplate { get; set; }
		public DataTemplate CompanionTemplate { get; set; }
		public DataTemplate RepeaterTemplate { get; set; }
		public DataTemplate DefaultTemplate { get; set; }
		public DataTemplate WarningTemplate { get; set; }
		public DataTemplate AlarmTemplate { get; set; }
		public DataTemplate UnknownTemplate { get; set; }

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			if (item == null)
				return base.SelectTemplate(item, container);
			// The try block catches the InvalidCastException thrown when the bound item is not a
			// MemberInfoState.
			try
			{
				switch ((MemberInfoState)item)
				{
					case MemberInfoState.Unknown:
						return UnknownTemplate;
					// None maps to DefaultTemplate rather than a dedicated template.
					case MemberInfoState.None:
						return DefaultTemplate;
					case MemberInfoState.Warning:
						return WarningTemplate;
					case MemberInfoState.Alarm:
						return AlarmTemplate;
					case MemberInfoState.Repeater:
						return RepeaterTemplate;
					case MemberInfoState.Beeper:
						return BeeperTemplate;
					case MemberInfoState.Companion:
						return CompanionTemplate;
					default:
						return base.SelectTemplate(item, container);
				}
			}
			catch
			{
				return base.SelectTemplate(item, container);
			}
		}
	}
}
