/*
 * Lays out the main menu's tiles in a wide arrangement and a tall one, and shows whichever fits
 * the view's aspect ratio. Each ItemGroup owns one inner grid and its tiles. InvalidateMenuItems
 * has every group re-flow its non-collapsed tiles, sizes the outer grids from the resulting used
 * rows and columns, and then gives auto-shrinking texts of equal default size one font size. The
 * outer-grid passes read positions written by the re-flow, so that order must stay.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Elronex.AlphaControl.Application.ViewModels;
using Elronex.AlphaControl.Foundation.Extensions;
using Elronex.AlphaControl.Presentation.Controls;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Presentation.Views
{
    /// <summary>
    /// Interaction logic for MainMenuView.xaml
    /// </summary>
    public partial class MainMenuView : UserControl, IMainMenuView
    {
        /// <summary>
        /// Horizontal groups are registered first and vertical ones after, because
        /// InvalidateMenuItems splits the list by position (first five, the rest); reordering
        /// shifts which outer grid a group sizes. Horizontal groups allow 2 columns (configuration
        /// 1) and vertical ones 4, and tile order here is placement order.
        /// </summary>
        public MainMenuView()
        {
            InitializeComponent();

            _groups.Add(new ItemGroup(GridMonitoringHorizontal, 2, 3, Orientation.Horizontal)
                .Add(MenuItemMonitoringHorizontal)
                .Add(MenuItemReportsHorizontal)
                .Add(MenuItemReplayHorizontal)
                .Add(MenuItemBaseStationsHorizontal)
                .Add(MenuItemAssetTagReaderHorizontal));
            _groups.Add(new ItemGroup(GridAlphaSystemHorizontal, 2, 3, Orientation.Horizontal)
                .Add(MenuItemAlphaTagWriterHorizontal)
                .Add(MenuItemAlphaLinkHorizontal)
                .Add(MenuItemSlsHorizontal));
            _groups.Add(new ItemGroup(GridG1Horizontal, 2, 3, Orientation.Horizontal)
                .Add(MenuItemG1TagWriterHorizontal)
                .Add(MenuItemG1ConfigsHorizontal)
                .Add(MenuItemG1RenameHorizontal)
                .Add(MenuItemG1LinkHorizontal)
                .Add(MenuItemG1FirmwareHorizontal));
            _groups.Add(new ItemGroup(GridM1Horizontal, 2, 3, Orientation.Horizontal)
                .Add(MenuItemM1TagWriterHorizontal)
                .Add(MenuItemM1TagWriterHorizontalSmall)
                .Add(MenuItemM1ConfigsHorizontal)
                .Add(MenuItemM1ConfigCloneHorizontal)
                .Add(MenuItemM1LinkHorizontal)
                .Add(MenuItemM1FirmwareHorizontal)
                .Add(MenuItemM1SwitchHorizontal));
            _groups.Add(new ItemGroup(GridConfigurationHorizontal, 1, 3, Orientation.Horizontal)
                .Add(MenuItemSettingsHorizontal)
                .Add(MenuItemCloudHorizontal)
                .Add(MenuItemAboutHorizontal));

            _groups.Add(new ItemGroup(GridMonitoringVertical, 4, 2, Orientation.Vertical)
                .Add(MenuItemMonitoringVertical)
                .Add(MenuItemReportsVertical)
                .Add(MenuItemReplayVertical)
                .Add(MenuItemBaseStationsVertical)
                .Add(MenuItemAssetTagReaderVertical));
            _groups.Add(new ItemGroup(GridAlphaSystemVertical, 4, 2, Orientation.Vertical)
                .Add(MenuItemAlphaTagWriterVertical)
                .Add(MenuItemAlphaLinkVertical)
                .Add(MenuItemSlsVertical));
            _groups.Add(new ItemGroup(GridG1Vertical, 4, 2, Orientation.Vertical)
                .Add(MenuItemG1TagWriterVertical)
                .Add(MenuItemG1ConfigVertical)
                .Add(MenuItemG1RenameVertical)
                .Add(MenuItemG1LinkVertical)
                .Add(MenuItemG1FirmwareVertical));
            _groups.Add(new ItemGroup(GridM1Vertical, 4, 2, Orientation.Vertical)
                .Add(MenuItemM1TagWriterVertical)
                .Add(MenuItemM1ConfigVertical)
                .Add(MenuItemM1ConfigCloneVertical)
                .Add(MenuItemM1LinkVertical)
                .Add(MenuItemM1FirmwareVertical)
                .Add(MenuItemM1SwitchVertical));
            _groups.Add(new ItemGroup(GridConfigurationVertical, 4, 2, Orientation.Vertical)
                .Add(MenuItemSettingsVertical)
                .Add(MenuItemCloudVertical)
                .Add(MenuItemAboutVertical));
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Width over height picks the layout: 1200×800 gives 1.5, horizontal; 600×900 gives
            // 0.67, vertical. Zero height with nonzero width gives infinity (horizontal), and both
            // zero give NaN, which fails the test and picks vertical.
            var layoutHorizontal = ActualWidth / ActualHeight >= 1;
            GridHorizontal.Visibility = layoutHorizontal
                ? Visibility.Visible
                : Visibility.Collapsed;
            GridVertical.Visibility = layoutHorizontal
                ? Visibility.Collapsed
                : Visibility.Visible;
        }

        /// <summary>
        /// Index 0–4 holds horizontal groups and 5–9 vertical ones, in constructor order.
        /// </summary>
        private readonly IList<ItemGroup> _groups = new List<ItemGroup>();

        public void InvalidateMenuItems()
        {
            foreach (var itemGroup in _groups)
                itemGroup.Invalidate();

            // This must follow the loop above, since UsedColumns and UsedRows read the Grid.Column
            // and Grid.Row values that Invalidate has just written.
            InvalidateGridHorizontal(_groups.Take(5));
            InvalidateGridVertical(_groups.Skip(5));

            var texts = this.GetChildrenByType<TextBlockAutoShrink>(item => true).ToList();
            texts
                .GroupBy(item => item.DefaultFontSize)
                .ForEach(group =>
                    {
                        // All texts sharing a DefaultFontSize take the smallest calculated size,
                        // so calculated sizes of 14, 12 and 13 all become 12.
                        var minFontSize = group.Min(item => item.CalculatedFontSize);
                        group.ForEach(item => item.FontSize = minFontSize);
                    });
        }

        /// <summary>
        /// Each group gets the next column of GridHorizontal, so it needs five column definitions.
        /// A visible group's star width equals its used columns, making a 2-column group twice as
        /// wide as a 1-column one; hidden groups get zero width.
        /// </summary>
        private void InvalidateGridHorizontal(IEnumerable<ItemGroup> groups)
        {
            var col = 0;
            foreach (var group in groups)
            {
                if (group.IsVisible)
                    GridHorizontal.ColumnDefinitions[col++].Width = new GridLength(group.UsedColumns, GridUnitType.Star);
                else
                    GridHorizontal.ColumnDefinitions[col++].Width = new GridLength(0);
            }
        }

        /// <summary>
        /// Each group takes two consecutive rows, an auto row then a star row weighted by its used
        /// rows, so ten row definitions are needed; hidden groups get zero for both.
        /// </summary>
        private void InvalidateGridVertical(IEnumerable<ItemGroup> groups)
        {
            const int rowHeight = 190;
            var row = 0;
            foreach (var group in groups)
            {
                if (group.IsVisible)
                    GridVertical.RowDefinitions[row++].Height = GridLength.Auto;
                else
                    GridVertical.RowDefinitions[row++].Height = new GridLength(0);
                if (group.IsVisible)
                    GridVertical.RowDefinitions[row++].Height = new GridLength(group.UsedRows, GridUnitType.Star);
                else
                    GridVertical.RowDefinitions[row++].Height = new GridLength(0);
                // The height is 190 per used row, so 2 rows give 380; this also runs for hidden
                // groups, where UsedRows is 0.
                group.ParentGrid.Height = rowHeight*group.UsedRows;
            }
        }

        private class ItemGroup
        {
            private readonly IList<UIElement> _elements = new List<UIElement>();

            public ItemGroup(Grid parentGrid, int availableColumns, int availableRows, Orientation orientation)
            {
                ParentGrid = parentGrid;
                AvailableColumns = availableColumns;
                AvailableRows = availableRows;
                Orientation = orientation;
            }

            public Grid ParentGrid { get; private set; }
            public int AvailableRows { get; set; }
            public int AvailableColumns { get; set; }
            public Orientation Orientation { get; set; }
            /// <summary>
            /// Both counts consider only non-collapsed tiles and are 0 when there are none.
            /// </summary>
            public int UsedRows
            {
                get
                {
                    return GetAffectedElements().Any()
                        ? GetAffectedElements().Max(element => (int)element.GetValue(Grid.RowProperty)) + 1
                        : 0;
                }
            }
            public int UsedColumns
            {
                get
                {
                    // This is the rightmost occupied edge, so a tile at column 1 with span 1 gives
                    // 2.
                    return GetAffectedElements().Any()
                        ? GetAffectedElements().Max(element =>
                            (int)element.GetValue(Grid.ColumnProperty) + (int)element.GetValue(Grid.ColumnSpanProperty))
                        : 0;
                }
            }

            public ItemGroup Add(UIElement item)
            {
                _elements.Add(item);
                // Returning the group lets the constructor chain Add calls.
                return this;
            }

            public bool IsVisible
            {
                // Hidden tiles still count as visible here; only Collapsed ones drop out.
                get { return _elements.Any(element => element.Visibility != Visibility.Collapsed); }
            }

            public void Invalidate()
            {
                var column = 0;
                var row = 0;
                foreach (var element in GetAffectedElements())
                {
                    var span = (int)element.GetValue(Grid.ColumnSpanProperty);
                    // Tiles go left to right and wrap when the next span would pass
                    // AvailableColumns. With 2 columns and spans 1, 1, 2, 1, they land at (col 0,
                    // row 0), (1, 0) and (0, 1), and then 2+1>2 wraps the last to (0, 2).
                    if (column + span > AvailableColumns)
                    {
                        column = 0;
                        row++;
                    }

                    element.SetValue(Grid.ColumnProperty, column);
                    element.SetValue(Grid.RowProperty, row);

                    // A single-span tile in column 0 shifts 2 units right and one in column 1
                    // shifts 2 left, while wider tiles keep their margin.
                    if (span == 1)
                    {
                        if (column == 0)
                        {
                            element.SetValue(MarginProperty, new Thickness(2, 0, -2, 0));
                        }
                        else if (column == 1)
                        {
                            element.SetValue(MarginProperty, new Thickness(-2, 0, 2, 0));
                        }
                    }

                    column += span;
                }

                // Horizontal groups leave their inner column widths unchanged.
                if (Orientation == Orientation.Vertical)
                {
                    InvalidateVertical();    
                }

                ParentGrid.Visibility = IsVisible ? Visibility.Visible : Visibility.Collapsed;
            }

            private IEnumerable<UIElement> GetAffectedElements()
            {
                return _elements.Where(element => element.Visibility != Visibility.Collapsed);
            }

            /// <summary>
            /// The first UsedColumns inner columns get a fixed width of 199 and the rest get zero.
            /// ParentGrid needs AvailableColumns column definitions.
            /// </summary>
            private void InvalidateVertical()
            {
                for (int i = 0; i < AvailableColumns; i++)
                {
                    if (UsedColumns >= i + 1)
                        ParentGrid.ColumnDefinitions[i].Width = new GridLength(200 - 1);
                    else
                        ParentGrid.ColumnDefinitions[i].Width = new GridLength(0);
                }
            }
        }
    }
}
