/*
 * An attached property for WPF lists: when the bound index changes, the ListBox scrolls the item
 * at that index into view.
 */
using System.Windows;
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Behaviours {
  /// <summary>
  /// Attached property: setting BringIndexIntoView on a list scrolls the item at that index into view.
  /// </summary>
  public static class ScrollView {
    /// <summary>
    /// The default of -1 selects no item, and the property binds two-way by default so a view model
    /// can both set and read it.
    /// </summary>
    public static readonly DependencyProperty BringIndexIntoViewProperty =
      DependencyProperty.RegisterAttached("BringIndexIntoView", typeof (int), typeof (ScrollView),
                                          new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnBringIndexIntoViewChanged));

    public static int GetBringIndexIntoView(DependencyObject element) {
      return (int) element.GetValue(BringIndexIntoViewProperty);
    }

    public static void SetBringIndexIntoView(DependencyObject element, int value) {
      element.SetValue(BringIndexIntoViewProperty, value);
    }

    private static void OnBringIndexIntoViewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
      var list = d as ListBox;
      var index = (int) e.NewValue;
      // Elements that are not a ListBox and indexes outside 0..Count-1 are ignored. The callback
      // fires only on a change, so setting the same index again does not scroll.
      if (list != null && index >= 0 && index < list.Items.Count) {
        list.ScrollIntoView(list.Items[index]);
      }
    }
  }
}
