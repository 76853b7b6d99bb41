/*
 * Items control that loads its own template: a grid with a canvas for group visuals under the
 * items presenter. It tracks a selected item from mouse clicks by hit-testing item layout slots.
 * Group visuals are made on request from a template selector, a plain template, or a dashed
 * rectangle as a last fallback. They are added to the canvas found by walking the visual tree. The
 * canvas exists only once the template has been applied, so group creation returns null before
 * that.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace Elronex.AlphaControl.Presentation.Controls.PivotViewer
{
    [TemplatePart(Name = "PART_GroupHeader", Type = typeof(FrameworkElement))]
    [TemplatePart(Name = "PART_GroupContent", Type = typeof(FrameworkElement))]
    public class PivotItemsControl : ItemsControl
    {
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
        public static readonly DependencyProperty SelectedItemProperty =
             DependencyProperty.Register("SelectedItem", typeof(object), typeof(PivotItemsControl), new PropertyMetadata(null));

        public static readonly DependencyProperty VerticalGroupedItemsAlignmentProperty =
            DependencyProperty.Register("VerticalGroupedItemsAlignment", typeof(VerticalAlignment), typeof(PivotItemsControl), new PropertyMetadata(VerticalAlignment.Center));

        public static readonly DependencyProperty PivotGroupTemplateProperty =
            DependencyProperty.Register("PivotGroupTemplate", typeof(DataTemplate), typeof(PivotItemsControl), new PropertyMetadata(null));

        public static readonly DependencyProperty PivotGroupTemplateSelectorProperty =
            DependencyProperty.Register("PivotGroupTemplateSelector", typeof(DataTemplateSelector), typeof(PivotItemsControl), new PropertyMetadata(null));

        /// <summary>
        /// ASCII-only markup: LoadControlTemplate encodes it as ASCII. The canvas must stay the
        /// first child of the Grid, because GroupHost finds it by position, not by name.
        /// </summary>
        private const string DefaultControlTemplate =
            "<ControlTemplate TargetType='ItemsControl'>" +
                "<Grid Background='{TemplateBinding Background}'>" +
                    "<Canvas x:Name='groupHost' Background='Transparent' />" +
                    "<ItemsPresenter />" +
                "</Grid>" +
            "</ControlTemplate>";

        public PivotItemsControl()
        {
            // Set in the constructor so the control has its group canvas without any style
            // supplying a template.
            SetValue(TemplateProperty, LoadControlTemplate(DefaultControlTemplate));
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public VerticalAlignment VerticalGroupedItemsAlignment
        {
            get { return (VerticalAlignment)GetValue(VerticalGroupedItemsAlignmentProperty); }
            set { SetValue(VerticalGroupedItemsAlignmentProperty, value); }
        }

        public DataTemplate PivotGroupTemplate
        {
            get { return (DataTemplate)GetValue(PivotGroupTemplateProperty); }
            set { SetValue(PivotGroupTemplateProperty, value); }
        }

        public DataTemplateSelector PivotGroupTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(PivotGroupTemplateSelectorProperty); }
            set { SetValue(PivotGroupTemplateSelectorProperty, value); }
        }

        internal Panel GroupHost
        {
            get
            {
                // Walks control → template root Grid → its first child, which is the canvas from
                // the default template. The result is null if any level has no children yet or if
                // that child is not a Panel.
                var templateRoot = VisualTreeHelper.GetChildrenCount(this) == 0
                    ? null
                    : VisualTreeHelper.GetChild(this, 0);
                return templateRoot == null ? null :
                    (VisualTreeHelper.GetChildrenCount(templateRoot) == 0
                        ? null
                        : VisualTreeHelper.GetChild(templateRoot, 0)) as Panel;
            }
        }

        /// <summary>
        /// Template choice: a non-null result from the selector wins, then PivotGroupTemplate. If
        /// neither yields content, a dashed black rectangle (4-on, 4-off dashes, 1px stroke) stands
        /// in.
        /// </summary>
        internal DependencyObject CreatePivotGroupFromTemplate(object item)
        {
            if (GroupHost == null)
                return null;
            var pivotGroupTemplateSelector = PivotGroupTemplateSelector;
            DataTemplate template = null;
            if (pivotGroupTemplateSelector != null)
                template = pivotGroupTemplateSelector.SelectTemplate(item, this);
            if (template == null)
                template = PivotGroupTemplate;
            var dependencyObject = LoadTemplateContent(template);
            if (dependencyObject == null)
                dependencyObject = new Rectangle
                {
                    Stroke = new SolidColorBrush(Color.FromRgb(0, 0, 0)),
                    StrokeThickness = 1,
                    StrokeDashArray = new DoubleCollection(new[] { 4d, 4d })
                };
            var uie = dependencyObject as UIElement;
            if (uie != null)
            {
                // Inserting at index 0 puts the newest group visual first among the canvas
                // children, so it draws beneath the earlier ones.
                GroupHost.Children.Insert(0, uie);
                // The redraw is queued at Background priority instead of run inline, so it happens
                // after the pending layout and input work.
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new ThreadStart(InvalidateVisual));
            }
            return dependencyObject;
        }

        internal DependencyObject LoadTemplateContent(DataTemplate template)
        {
            DependencyObject dependencyObject = null;
            if (template != null)
            {
                dependencyObject = template.LoadContent();
                if (dependencyObject == null)
                    try
                    {
                        // When LoadContent yields nothing, the template's DataType is treated as a
                        // Type to instantiate directly. Any failure (wrong type, no public
                        // parameterless constructor, non-DependencyObject) ends as null.
                        dependencyObject = (DependencyObject)Activator.CreateInstance((Type)template.DataType);
                    }
#pragma warning disable 168
                    catch (Exception e)
                    {
                        dependencyObject = null;
                    }
#pragma warning restore 168
            }
            return dependencyObject;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            SetSelectedItem(e.GetPosition(this));
            base.OnMouseLeftButtonUp(e);
        }

        /// <summary>
        /// With a position, the first container in index order whose layout slot contains it is
        /// selected. Without one, the first container with IsMouseOver is selected. If nothing
        /// matches, the selection is cleared to null. Containers not generated yet are skipped.
        /// </summary>
        protected void SetSelectedItem(Point? mousePosition)
        {
            for (var index = 0; index < Items.Count; ++index)
            {
                var element = ItemContainerGenerator.ContainerFromIndex(index) as FrameworkElement;
                if (element == null)
                    continue;
                if (mousePosition.HasValue || !element.IsMouseOver)
                {
                    if (!mousePosition.HasValue || !BoundsRelativeTo(element, this).Contains(mousePosition.Value))
                        continue;
                }
                SetValue(SelectedItemProperty, ItemContainerGenerator.ItemFromContainer(element));
                return;
            }
            SetValue(SelectedItemProperty, null);
        }

        private static Rect BoundsRelativeTo(FrameworkElement element, Visual relativeTo)
        {
            // The layout slot is in the parent's space. Transforming it to this control's space
            // makes it comparable with the mouse position from e.GetPosition(this).
            return element.TransformToVisual(relativeTo).TransformBounds(LayoutInformation.GetLayoutSlot(element));
        }

        private ControlTemplate LoadControlTemplate(string xaml)
        {
            using (var memoryStream = new MemoryStream(Encoding.ASCII.GetBytes(xaml)))
            {
                var parserContext = new ParserContext();
                // The empty prefix maps to the WPF presentation namespace and "x" to the XAML
                // language namespace, so the template string needs no xmlns attributes.
                parserContext.XmlnsDictionary.Add("", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
                parserContext.XmlnsDictionary.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
                return (ControlTemplate)XamlReader.Load(memoryStream, parserContext);
            }
        }
    }
}
