/*
 * A grid row that can be hidden through its Visible property. Changing Visible recoerces Height,
 * and the coercion forces a zero height while Visible is false. Coercion leaves the set Height
 * untouched, so turning Visible back on restores it: a row set to Auto goes to 0 and back to Auto.
 */
using System.Windows;
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.Telemetry.Tiles
{
    public class RowDefinitionExtended : RowDefinition
    {
        public static DependencyProperty VisibleProperty;

        static RowDefinitionExtended()
        {
            VisibleProperty = DependencyProperty.Register("Visible", typeof(bool), typeof(RowDefinitionExtended),
                new PropertyMetadata(true, OnVisibleChanged));

            // CoerceHeight is registered only for this type, which is why the cast inside it
            // always holds.
            HeightProperty.OverrideMetadata(typeof(RowDefinitionExtended),
                new FrameworkPropertyMetadata(new GridLength(1, GridUnitType.Star), null, CoerceHeight));
        }

        public bool Visible
        {
            get { return (bool)GetValue(VisibleProperty); }
            set { SetValue(VisibleProperty, value); }
        }

        public static void SetVisible(DependencyObject obj, bool nVisible)
        {
            obj.SetValue(VisibleProperty, nVisible);
        }

        public static bool GetVisible(DependencyObject obj)
        {
            return (bool)obj.GetValue(VisibleProperty);
        }

        static void OnVisibleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            obj.CoerceValue(HeightProperty);
        }

        static object CoerceHeight(DependencyObject obj, object nValue)
        {
            if (!((RowDefinitionExtended)obj).Visible)
            {
                return new GridLength(0);
            }

            return nValue;
        }
    }
}
