/*
 * Lays out its children as grids of uniformly scaled item cells, one grid per group, placed side
 * by side. The groups come from the ItemsSource ListCollectionView of the enclosing
 * PivotItemsControl, which is found through the TemplatedParent chain. ArrangeOverride runs a
 * fixed pipeline: attach ItemData to new children, sync the GroupInfo list with the view's groups,
 * compute each group's best rows, columns and scale, align the groups to a common grid, then
 * compute each item's target location and scale. Children are not placed directly. They are
 * arranged at the origin, and a rendering listener calls the Animator each frame until no item
 * reports it is still running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Threading;
using Elronex.AlphaControl.Presentation.Controls.PivotViewer.Data;

namespace Elronex.AlphaControl.Presentation.Controls.PivotViewer
{
    public class PivotPanel : Panel
    {
        /// <summary>
        /// Drives per-frame animation. Its Rendering event calls
        /// CompositionTargetListenerOnRendering. It is started after an arrange pass that resized
        /// no frame, and stopped once no item is animating.
        /// </summary>
        private readonly CompositionTargetRenderingListener listener =
            new CompositionTargetRenderingListener();

        /// <summary>
        /// Holds one GroupInfo per view group, indexed in parallel with the view's groups
        /// (groups[i] gets the items of the view's i-th group). When the view has no groups, it
        /// holds a single frameless GroupInfo that contains every child.
        /// </summary>
        private readonly IList<GroupInfo> groups = new List<GroupInfo>();

        /// <summary>
        /// Base, unscaled width of an item cell. Each child is arranged at this size, and the
        /// layout expresses its displayed size as ItemData.TargetScale. AffectsArrange makes a
        /// change rerun ArrangeOverride.
        /// </summary>
        public static readonly DependencyProperty ItemWidthProperty =
            DependencyProperty.Register("ItemWidth", typeof(double), typeof(PivotPanel),
                new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsArrange));

        public static readonly DependencyProperty ItemHeightProperty =
            DependencyProperty.Register("ItemHeight", typeof(double), typeof(PivotPanel),
                new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsArrange));

        /// <summary>
        /// Setup is called once with each new child's ItemData. Animate is called for every child
        /// on each rendered frame, and its bool result keeps the rendering listener running.
        /// </summary>
        public static readonly DependencyProperty AnimatorProperty =
            DependencyProperty.Register("Animator", typeof(IItemAnimation), typeof(PivotPanel),
                new FrameworkPropertyMetadata(new ItemAnimationBusiness(),
                    FrameworkPropertyMetadataOptions.AffectsArrange));

        /// <summary>
        /// Per-child ItemData holding the current and target location and scale. A child without it
        /// has not yet been seen by SetupChildren.
        /// </summary>
        private static readonly DependencyProperty DataProperty =
            DependencyProperty.RegisterAttached("Data", typeof(ItemData), typeof(PivotPanel));

        /// <summary>
        /// Applied on every side of each item, so adjacent items end up 10 apart.
        /// </summary>
        private Thickness marginBetweenItems = new Thickness(5);

        /// <summary>
        /// Gap between neighbouring groups and between the outer groups and the panel edges.
        /// </summary>
        private Size marginBetweenGroups = new Size(15, 15);

        /// <summary>
        /// Slot size shared by every group. LayoutGroups computes it, and ArrangeGroups reuses it
        /// in the same pass.
        /// </summary>
        private Size groupSize;
        /// <summary>
        /// The view whose Invalidated event is subscribed. It is kept so GetGroups can unsubscribe
        /// when the source changes.
        /// </summary>
        private PivotListCollectionView _pivotListCollectionView;

        public PivotPanel()
        {
            listener.Rendering += CompositionTargetListenerOnRendering;
            listener.WireParentLoadedUnloaded(this);
        }

        ~PivotPanel()
        {
            if (_pivotListCollectionView != null)
            {
                _pivotListCollectionView.Invalidated -= PivotListCollectionViewOnInvalidated;
                _pivotListCollectionView = null;
            }
        }

        public double ItemWidth
        {
            get { return (double)GetValue(ItemWidthProperty); }
            set { SetValue(ItemWidthProperty, value); }
        }

        public double ItemHeight
        {
            get { return (double)GetValue(ItemHeightProperty); }
            set { SetValue(ItemHeightProperty, value); }
        }

        public IItemAnimation Animator
        {
            get { return (IItemAnimation)GetValue(AnimatorProperty); }
            set { SetValue(AnimatorProperty, value); }
        }

        /// <summary>
        /// Children are measured with the full available size, but the panel asks for only 1x1. The
        /// real layout is done in ArrangeOverride against finalSize.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            foreach (UIElement child in Children)
            {
                child.Measure(availableSize);
            }

            return new Size(1, 1);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // Skips the pipeline when there are no children. On a first pass, groups is still
            // empty, and AlignGroups' Max and First would throw on it.
            if (Children.Count == 0)
            {
                return finalSize;
            }

            var maxItemSize = new Size(ItemWidth, ItemHeight);

            // Order matters. ItemData must exist before the arrange step writes targets into it;
            // groups must be filled before LayoutGroups divides by their count; and AlignGroups
            // must adjust the Rows, Columns and Scale from CalculateLayout before Arrange uses
            // them.
            SetupChildren();

            GroupChildren();

            LayoutGroups(finalSize, maxItemSize);

            AlignGroups();

            ArrangeGroups(maxItemSize);

            // A resized frame has not yet been laid out at its new size, so the content rectangle
            // read in this pass is stale. A background InvalidateVisual schedules another pass,
            // and the flags are cleared so that the next pass can start the animation.
            if (groups.Any(group => group.IsFrameResized))
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new ThreadStart(InvalidateVisual));

                foreach (var groupInfo in groups)
                {
                    groupInfo.IsFrameResized = false;
                }
            }
            else
            {
                listener.StartListening();
            }

            return finalSize;
        }

        /// <summary>
        /// Gives each unseen child an ItemData and makes its Transform the child's RenderTransform,
        /// so the animated values move the child, then lets the Animator set it up. Children seen
        /// before get IsNew cleared, so the arrange step stops resetting their current location.
        /// </summary>
        private void SetupChildren()
        {
            foreach (UIElement child in Children)
            {
                var data = (ItemData)child.GetValue(DataProperty);
                if (data == null)
                {
                    data = new ItemData { IsNew = true };

                    child.SetValue(DataProperty, data);
                    child.RenderTransform = data.Transform;
                    // Starts at the origin. ArrangeTop, ArrangeBottom or ArrangeCentered then
                    // replaces this with the centre of the item's target cell while IsNew is set.
                    data.CurrentLocation = ProcessNewChild(child);

                    Animator.Setup(data);
                }
                else
                {
                    data.IsNew = false;
                }
            }
        }

        private Point ProcessNewChild(UIElement child)
        {
            return new Point(0, 0);
        }

        /// <summary>
        /// Frame stays null when no PivotItemsControl is found or its template yields no
        /// FrameworkElement. A frameless group then uses its whole slot as its item area.
        /// </summary>
        private GroupInfo CreateGroupInfo(CollectionViewGroup collectionViewGroup)
        {
            var resultGroup = new GroupInfo();

            // Only create a group if the template is defined (e.g. container is a PivotViewer)
            var pivotControl = FindPivotItemsControl(this);
            resultGroup.Frame = pivotControl?.CreatePivotGroupFromTemplate(collectionViewGroup) as FrameworkElement;

            return resultGroup;
        }

        /// <summary>
        /// Syncs groups with the view's current groups and reuses the GroupInfo objects, including
        /// their frames, for groups that still exist.
        /// </summary>
        private void GroupChildren()
        {
            var newGroups = GetGroups().ToList();

            // Without view groups, the list collapses to a single frameless GroupInfo. The reset,
            // including clearing GroupHost, runs only when the list is not already in that state,
            // so repeated passes keep the same object.
            if (newGroups.Any() == false)
            {
                if (groups.Count != 1 || groups[0].Frame != null)
                {
                    groups.Clear();
                    groups.Add(new GroupInfo());

                    if (GroupHost != null)
                    {
                        GroupHost.Children.Clear();
                    }
                }

                // Items is a lazy query over Children, so each enumeration sees the children
                // present at that time.
                groups[0].Items = Children.Cast<UIElement>();
                return;
            }

            // initial creation when no groups are defined yet
            if (groups.Count == 1 && groups[0].Frame == null)
            {
                groups.RemoveAt(0);
            }

            //remove old groups
            foreach (var swapGroup in groups.Where(group => !newGroups.Contains(group.ViewGroup)).ToList())
            {
                if (swapGroup.Frame != null && GroupHost != null)
                {
                    GroupHost.Children.Remove(swapGroup.Frame);
                }

                groups.Remove(swapGroup);
            }

            //add new groups
            foreach (var group in newGroups.Where(group => groups.All(existingGroup => existingGroup.ViewGroup != group)))
            {
                GroupInfo groupInfo = CreateGroupInfo(group);
                // Frame was already assigned in CreateGroupInfo, so this setter can bind the
                // frame's DataContext to the group.
                groupInfo.ViewGroup = group;
                groups.Insert(newGroups.IndexOf(group), groupInfo);
            }
            
            // pivotControl is not null here, because GetGroups returns groups only through a
            // PivotItemsControl. Each data item is mapped lazily to its generated container.
            var pivotControl = FindPivotItemsControl(this);
            for (int i = 0; i < newGroups.Count; i++)
            {
                groups[i].Items = newGroups[i].Items.Select(item => (UIElement)pivotControl.ItemContainerGenerator.ContainerFromItem(item));
            }
        }

        /// <summary>
        /// Example: finalSize 800x600 with 3 groups gives a width of (800 - 4*15)/3 ≈ 246.7 and a
        /// height of 600 - 30 = 570. Max(0, …) keeps the size non-negative on a tiny panel.
        /// </summary>
        private void LayoutGroups(Size finalSize, Size maxItemSize)
        {
            groupSize = new Size(
                Math.Max(0, (finalSize.Width - (groups.Count + 1) * marginBetweenGroups.Width) / groups.Count),
                Math.Max(0, finalSize.Height - 2 * marginBetweenGroups.Height));

            foreach (GroupInfo group in groups)
            {
                group.CalculateLayout(groupSize, marginBetweenItems, maxItemSize);
            }
        }

        /// <summary>
        /// Uses the first group with the most cells as the reference, smallestControls. No group's
        /// Scale may exceed the reference's. For Top and Bottom alignment, Rows and Columns are
        /// raised to at least the reference's, so every grid gets the same calculatedSize width and
        /// the same left edge. Otherwise they are lowered to at most the reference's.
        /// </summary>
        private void AlignGroups()
        {
            int maxCells = groups.Max(group => group.Rows * group.Columns);
            GroupInfo smallestControls = groups.First(group => group.Rows * group.Columns == maxCells);

            var pivotControl = FindPivotItemsControl(this);
            foreach (GroupInfo group in groups)
            {
                // The pivot control's alignment applies only when the view is grouped; ungrouped
                // layouts are always centred.
                group.VerticalContentAlignment = pivotControl != null && GetGroups().Any()
                                                     ? pivotControl.VerticalGroupedItemsAlignment
                                                     : VerticalAlignment.Center;

                group.Scale = Math.Min(group.Scale, smallestControls.Scale);

                if (pivotControl != null && pivotControl.VerticalGroupedItemsAlignment == VerticalAlignment.Bottom)
                {
                    group.Rows = Math.Max(group.Rows, smallestControls.Rows);
                    group.Columns = Math.Max(group.Columns, smallestControls.Columns);
                }
                else if (pivotControl != null && pivotControl.VerticalGroupedItemsAlignment == VerticalAlignment.Top)
                {
                    group.Rows = Math.Max(group.Rows, smallestControls.Rows);
                    group.Columns = Math.Max(group.Columns, smallestControls.Columns);
                }
                else
                {
                    group.Rows = Math.Min(group.Rows, smallestControls.Rows);
                    group.Columns = Math.Min(group.Columns, smallestControls.Columns);
                }
            }
        }

        /// <summary>
        /// Places slots left to right along the top margin. With a slot width of 246.7, the first
        /// slot is at (15,15) and the second at (276.7,15).
        /// </summary>
        private void ArrangeGroups(Size maxItemSize)
        {
            var currentGroupLocation = new Point(marginBetweenGroups.Width, marginBetweenGroups.Height);

            foreach (GroupInfo group in groups)
            {
                group.Arrange(currentGroupLocation, groupSize, marginBetweenItems, maxItemSize);

                currentGroupLocation.Offset(groupSize.Width + marginBetweenGroups.Width, 0);
            }
        }

        private void CompositionTargetListenerOnRendering(object sender, EventArgs e)
        {
            bool running = false;
            foreach (UIElement child in Children)
            {
                // The non-short-circuit | makes every child's Animate run on each frame, even
                // after one has returned true.
                running = (Animator.Animate((ItemData)child.GetValue(DataProperty)) | running);
            }

            if (!running)
            {
                listener.StopListening();
            }
        }

        /// <summary>
        /// Climbs TemplatedParent links, not visual or logical parents, until it reaches a
        /// PivotItemsControl or null.
        /// </summary>
        private PivotItemsControl FindPivotItemsControl(FrameworkElement frameworkElement)
        {
            if (frameworkElement == null)
            {
                return null;
            }

            if (frameworkElement is PivotItemsControl)
            {
                return frameworkElement as PivotItemsControl;
            }

            return FindPivotItemsControl(frameworkElement.TemplatedParent as FrameworkElement);
        }

        /// <summary>
        /// Besides returning the groups, this call moves the Invalidated subscription to the
        /// current PivotListCollectionView. An ItemsSource that is not a ListCollectionView yields
        /// no groups, which gives the ungrouped layout.
        /// </summary>
        private IEnumerable<CollectionViewGroup> GetGroups()
        {
            var pivotControl = FindPivotItemsControl(this);
            var listCollectionView = pivotControl?.ItemsSource as ListCollectionView;

            // Subscribes whenever the source turns out to be a different PivotListCollectionView,
            // detaching from the previous one.
            var pivotListCollectionView = listCollectionView as PivotListCollectionView;
            if (_pivotListCollectionView != pivotListCollectionView)
            {
                if (_pivotListCollectionView != null)
                {
                    _pivotListCollectionView.Invalidated -= PivotListCollectionViewOnInvalidated;
                }

                _pivotListCollectionView = pivotListCollectionView;

                if (_pivotListCollectionView != null)
                {
                    _pivotListCollectionView.Invalidated += PivotListCollectionViewOnInvalidated;
                }
            }

            // A ListCollectionView reports null Groups when it has no group descriptions.
            if (listCollectionView != null && listCollectionView.Groups != null)
            {
                return listCollectionView.Groups.OfType<CollectionViewGroup>();
            }

            return Enumerable.Empty<CollectionViewGroup>();
        }

        /// <summary>
        /// Null when no PivotItemsControl is found, so callers check for null before clearing or
        /// removing frames.
        /// </summary>
        private Panel GroupHost
        {
            get
            {
                var parent = FindPivotItemsControl(this);
                return parent?.GroupHost;
            }
        }

        /// <summary>
        /// Layout state of one group: its item sequence, its grid dimensions and scale, and an
        /// optional frame element whose named content part bounds the item area.
        /// </summary>
        private class GroupInfo
        {
            private const string PART_GroupContent = "PART_GroupContent";
            private const string PART_GroupHeader = "PART_GroupHeader";

            private CollectionViewGroup _viewGroup;

            private FrameworkElement _framePartContent;
            private FrameworkElement _framePartHeader;

            public int Rows { get; set; }

            public int Columns { get; set; }

            public double Scale { get; set; }

            public VerticalAlignment VerticalContentAlignment { get; set; }

            public IEnumerable<UIElement> Items { get; set; }

            public CollectionViewGroup ViewGroup
            {
                get { return _viewGroup; }
                set
                {
                    if (_viewGroup != value)
                    {
                        _viewGroup = value;
                        UpdateGroupBinding();
                    }
                }
            }

            public bool IsFrameResized { get; set; }

            public FrameworkElement Frame { get; set; }

            /// <summary>
            /// Looked up lazily and cached once found.
            /// </summary>
            public FrameworkElement FramePartContent
            {
                get
                {
                    if (_framePartContent == null && Frame != null)
                    {
                        _framePartContent = Frame.FindChildControlByName<FrameworkElement>(PART_GroupContent);
                    }

                    return _framePartContent;
                }
            }

            public FrameworkElement FramePartHeader
            {
                get
                {
                    if (_framePartHeader == null && Frame != null)
                    {
                        _framePartHeader = Frame.FindChildControlByName<FrameworkElement>(PART_GroupHeader);
                    }

                    return _framePartHeader;
                }
            }

            /// <summary>
            /// Runs only when ViewGroup changes, and binds only if a Frame exists at that moment.
            /// </summary>
            private void UpdateGroupBinding()
            {
                // Bind the created Content to the corresponding CollectionViewGroup (for AttributeGroupNames)
                if (Frame != null)
                {
                    Frame.SetBinding(FrameworkElement.DataContextProperty, new Binding { Source = _viewGroup });
                }
            }

            /// <summary>
            /// Tries column counts from 1 up to the item count and keeps the count that gives the
            /// largest scale, stopping at the first count where the scale drops. Example: 6 items,
            /// a 300x200 area, 100x100 cells and margins of 5. One column gives 0.23, two give
            /// 0.57, three give 0.9 (2 rows), and four give 0.65, which stops the loop. The result
            /// is 3 columns, 2 rows and a scale of 0.9. Starting Scale at double.MinValue makes the
            /// first try always win.
            /// </summary>
            public void CalculateLayout(Size finalSize, Thickness margin, Size maxItemSize)
            {
                int calculatedColumns = Columns = 1;
                int items = Rows = Items.Count();
                Scale = double.MinValue;

                // Set group frame size
                ArrangeFrame(null, finalSize);

                // Determine the area that should be filled with the items
                Rect groupRect = GetGroupRectangle(finalSize);

                // From there, use the size of the group part instead of the assigned rectangle
                finalSize = groupRect.Size;

                do
                {
                    int rows = (int)Math.Ceiling((decimal)items / calculatedColumns);

                    double availableWidth = finalSize.Width - (calculatedColumns * (margin.Left + margin.Right));
                    double availableHeight = finalSize.Height - (rows * (margin.Top + margin.Bottom));
                    var targetRatio = new Point(availableWidth / (calculatedColumns * maxItemSize.Width), availableHeight / (rows * maxItemSize.Height));
                    double newScale = Math.Min(targetRatio.X, targetRatio.Y);

                    if (Scale > newScale)
                    {
                        break;
                    }

                    Scale = newScale;
                    Rows = rows;
                    Columns = calculatedColumns;

                    calculatedColumns++;
                } while (calculatedColumns <= items);

                // Clamps a negative scale, which results when the margins alone exceed the
                // available space.
                Scale = Math.Max(0, Scale);
            }

            public void Arrange(Point offset, Size groupSize, Thickness margin, Size maxItemSize)
            {
                // Full grid block including margins. In the example, 3 × (5+90+5) = 300 by 2 ×
                // (5+90+5) = 200.
                var calculatedSize = new Size(
                    Columns * (margin.Left + (maxItemSize.Width * Scale) + margin.Right),
                    Rows * (margin.Top + (maxItemSize.Height * Scale) + margin.Bottom));
                var itemSize = new Size(maxItemSize.Width * Scale, maxItemSize.Height * Scale);

                // Set group frame size
                ArrangeFrame(offset, groupSize);

                // Determine the area that should be filled with the items
                Rect groupRect = GetGroupRectangle(groupSize);

                // From there, use the size of the group part instead of the assigned group size
                groupSize = groupRect.Size;

                // Calculate correct offset according to actual group rect
                offset.Offset(groupRect.Left, groupRect.Top);

                switch (VerticalContentAlignment)
                {
                    case VerticalAlignment.Top:
                        ArrangeTop(offset, groupSize, margin, maxItemSize, calculatedSize, itemSize);
                        break;
                    case VerticalAlignment.Bottom:
                        ArrangeBottom(offset, groupSize, margin, maxItemSize, calculatedSize, itemSize);
                        break;
                    default:
                        ArrangeCentered(offset, groupSize, margin, maxItemSize, calculatedSize, itemSize);
                        break;
                }
            }

            private void ArrangeFrame(Point? offset, Size groupSize)
            {
                if (Frame == null)
                {
                    return;
                }

                // Replaces any other transform, so the cast below is valid. The frame is
                // positioned by this transform, not by Arrange.
                if (!(Frame.RenderTransform is TranslateTransform))
                {
                    Frame.RenderTransform = new TranslateTransform();
                }

                if (offset.HasValue)
                {
                    // Offset the group frame
                    ((TranslateTransform)Frame.RenderTransform).SetToPoint(offset.Value);
                }

                if (Frame.Width != groupSize.Width || Frame.Height != groupSize.Height)
                {
                    // Set size of the group frame
                    Frame.Width = groupSize.Width;
                    Frame.Height = groupSize.Height;
                    IsFrameResized = true;
                }
            }

            /// <summary>
            /// Falls back to the whole slot at the origin when there is no frame, no content part,
            /// or a content part not yet laid out (ActualWidth + ActualHeight under 0.1). Otherwise
            /// it returns the content part's bounds relative to the frame.
            /// </summary>
            private Rect GetGroupRectangle(Size groupSize)
            {
                if (Frame == null)
                {
                    return new Rect(0, 0, groupSize.Width, groupSize.Height);
                }

                FrameworkElement contentPart = Frame.FindChildControlByName<FrameworkElement>(PART_GroupContent);

                if (contentPart == null)
                {
                    return new Rect(0, 0, groupSize.Width, groupSize.Height);
                }

                if (contentPart.ActualHeight + contentPart.ActualWidth < 0.1)
                {
                    return new Rect(0, 0, groupSize.Width, groupSize.Height);
                }

                return new Rect(contentPart.TranslatePoint(new Point(0, 0), Frame), new Size(contentPart.ActualWidth, contentPart.ActualHeight));
            }

            /// <summary>
            /// Fills cells row by row, wrapping at Columns. Each child is arranged unscaled at the
            /// origin, and its visible position comes from TargetLocation and TargetScale. A new
            /// item's current location is set to the centre of its cell.
            /// </summary>
            private void ArrangeCentered(Point offset, Size groupSize, Thickness margin, Size maxItemSize, Size calculatedSize, Size itemSize)
            {
                // Start of the first item: margin.Left and the group offset plus the a delta to center the result
                var currentLocation = new Point(offset.X + (groupSize.Width - calculatedSize.Width) / 2, offset.Y + (groupSize.Height - calculatedSize.Height) / 2);
                int column = 0;
                int row = 0;

                foreach (UIElement child in Items)
                {
                    var targetPoint = new Point(currentLocation.X + margin.Left + column * (itemSize.Width + margin.Left + margin.Right), currentLocation.Y + margin.Top + row * (itemSize.Height + margin.Top + margin.Bottom));

                    var itemData = (ItemData)child.GetValue(DataProperty);
                    if (itemData != null)
                    {
                        itemData.TargetLocation = targetPoint;
                        itemData.TargetScale = new Point(Scale, Scale);

                        if (itemData.IsNew)
                        {
                            itemData.CurrentLocation = new Point(targetPoint.X + itemSize.Width / 2, targetPoint.Y + itemSize.Height / 2);
                        }
                    }

                    child.Arrange(new Rect(new Point(0, 0), maxItemSize));

                    column++;

                    if (column >= Columns)
                    {
                        column = 0;
                        row++;
                    }
                }
            }

            /// <summary>
            /// Same cell filling as ArrangeCentered, but rows start at the top edge of the content
            /// area.
            /// </summary>
            private void ArrangeTop(Point offset, Size groupSize, Thickness margin, Size maxItemSize, Size calculatedSize, Size itemSize)
            {
                // Start of the first item:
                var currentLocation = new Point(offset.X + (groupSize.Width - calculatedSize.Width) / 2, offset.Y);
                int column = 0;
                int row = 0;

                foreach (UIElement child in Items)
                {
                    var targetPoint = new Point(
                        currentLocation.X + margin.Left + (column * (itemSize.Width + margin.Left + margin.Right)),
                        currentLocation.Y + margin.Top + (row * (itemSize.Height + margin.Top + margin.Bottom))
                        );

                    var itemData = (ItemData)child.GetValue(DataProperty);
                    if (itemData != null)
                    {
                        itemData.TargetLocation = targetPoint;
                        itemData.TargetScale = new Point(Scale, Scale);

                        if (itemData.IsNew)
                        {
                            itemData.CurrentLocation = new Point(targetPoint.X + itemSize.Width / 2, targetPoint.Y + itemSize.Height / 2);
                        }
                    }

                    child.Arrange(new Rect(new Point(0, 0), maxItemSize));

                    column++;

                    if (column >= Columns)
                    {
                        column = 0;
                        row++;
                    }
                }
            }

            /// <summary>
            /// Rows stack upward from the bottom edge, so the first items fill the bottom row.
            /// </summary>
            private void ArrangeBottom(Point offset, Size groupSize, Thickness margin, Size maxItemSize, Size calculatedSize, Size itemSize)
            {
                // Start of the first item:
                var currentLocation = new Point(offset.X + (groupSize.Width - calculatedSize.Width) / 2, offset.Y + groupSize.Height);
                int column = 0;
                int row = 0;

                foreach (UIElement child in Items)
                {
                    // Example: with the bottom at 200, 90-high cells and margins of 5, row 0's top
                    // is 200-5-90 = 105, and row 1's top is 200-5-180-10 = 5.
                    var targetPoint = new Point(
                        currentLocation.X + margin.Left + (column * (itemSize.Width + margin.Left + margin.Right)),
                        currentLocation.Y - margin.Bottom - ((row + 1) * itemSize.Height) - (row * (margin.Top + margin.Bottom))
                        );

                    var itemData = (ItemData)child.GetValue(DataProperty);
                    if (itemData != null)
                    {
                        itemData.TargetLocation = targetPoint;
                        itemData.TargetScale = new Point(Scale, Scale);

                        if (itemData.IsNew)
                        {
                            itemData.CurrentLocation = new Point(targetPoint.X + itemSize.Width / 2, targetPoint.Y + itemSize.Height / 2);
                        }
                    }

                    child.Arrange(new Rect(new Point(0, 0), maxItemSize));

                    column++;

                    if (column >= Columns)
                    {
                        column = 0;
                        row++;
                    }
                }
            }
        }

        /// <summary>
        /// InvalidateVisual also invalidates arrange, so the groups are rebuilt from the view on
        /// the next pass.
        /// </summary>
        private void PivotListCollectionViewOnInvalidated(object sender, EventArgs eventArgs)
        {
            InvalidateVisual();
        }
    }
}
