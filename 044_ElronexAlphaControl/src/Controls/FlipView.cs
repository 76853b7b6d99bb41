/*
 * Shows one item of ItemsSource at a time, built from ItemTemplateSelector or ItemTemplate, and
 * moves to the neighbouring item by mouse drag, stylus flick or the Next and Prior calls. A swipe
 * inserts the neighbour's visuals into a root Grid. It then overlays a Grid of two rectangles
 * painted with VisualBrushes of the current and the neighbour items. The rectangles follow the
 * pointer and are then animated either to complete the move or to snap back. When the storyboard
 * completes, the losing item and the overlay are removed, and SelectedItem is set from the
 * remaining item's DataContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Elronex.AlphaControl.Controls
{
    /// <summary>
    /// The root Grid is the only visual child. It holds one item at rest and, during a swipe, the
    /// neighbour at index 0, the current item at index 1 and the overlay Grid on top.
    /// </summary>
    public class FlipView : FrameworkElement
    {
        /// <summary>
        /// Setting this from outside rebuilds the visuals through ShowSelectedItem, which drops any
        /// swipe in progress.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof (object), typeof (FlipView),
                                        new PropertyMetadata(null, SelectedItemChangedCallback));

        /// <summary>
        /// The lock flag skips the rebuild when FinishTransition itself writes the new selection,
        /// because those visuals are already in place.
        /// </summary>
        private static void SelectedItemChangedCallback(DependencyObject dependencyObject,
                                                        DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var view = dependencyObject as FlipView;
            if (view != null && !view._lockSelectedItem)
                view.ShowSelectedItem();
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// The source is enumerated afresh on every check and neighbour lookup, so the items are
        /// not cached.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof (System.Collections.IEnumerable), typeof (FlipView),
                                        new PropertyMetadata(null, ItemsSourceChangedCallback));

        public System.Collections.IEnumerable ItemsSource
        {
            get { return (System.Collections.IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// A new source selects its first non-null item, or null when the source is null or holds
        /// no non-null items.
        /// </summary>
        private static void ItemsSourceChangedCallback(DependencyObject dependencyObject,
                                                       DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var view = dependencyObject as FlipView;
            if (view != null)
                view.First();
        }

        public static readonly DependencyProperty ItemTemplateProperty =
            DependencyProperty.Register("ItemTemplate", typeof (DataTemplate), typeof (FlipView), new PropertyMetadata(null));

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate) GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        /// <summary>
        /// A template returned by the selector wins over ItemTemplate, which is used only when the
        /// selector is unset or returns null.
        /// </summary>
        public static readonly DependencyProperty ItemTemplateSelectorProperty =
            DependencyProperty.Register("ItemTemplateSelector", typeof (DataTemplateSelector), typeof (FlipView),
                                        new PropertyMetadata(null));

        public DataTemplateSelector ItemTemplateSelector
        {
            get { return (DataTemplateSelector) GetValue(ItemTemplateSelectorProperty); }
            set { SetValue(ItemTemplateSelectorProperty, value); }
        }

        /// <summary>
        /// Raised with null event args after every storyboard that FinishTransition handles,
        /// whether the move completed or snapped back.
        /// </summary>
        public event EventHandler TransitionCompleted = null;
        private readonly Grid _rootContainer;
        /// <summary>
        /// Non-null from PrepareSwiping until FinishTransition or ShowSelectedItem, and it serves
        /// as the flag for a swipe or animation in progress.
        /// </summary>
        private Grid _transitionContainer;
        private readonly FlipTransition _transition;
        /// <summary>
        /// Timestamped pointer samples in arrival order; mouse moves drop samples older than 500
        /// ms, and DetectSwipeGesture reads only those from the last 100 ms.
        /// </summary>
        private readonly IList<TimePosition> _mousePositionTrack = new List<TimePosition>();
        /// <summary>
        /// Serves both as the look-back window for fast-swipe detection and as the default
        /// animation length in FlipTransition.
        /// </summary>
        private const int SwipeDeltaMilliseconds = 100;
        /// <summary>
        /// Minimum horizontal travel within the look-back window that counts as a fast swipe.
        /// </summary>
        private const int SwipeDeltaDistance = 50;
        /// <summary>
        /// True only while FinishTransition assigns SelectedItem.
        /// </summary>
        private bool _lockSelectedItem = false;
        /// <summary>
        /// Set by stylus down and move, and cleared when a flick is handled, so a flick needs a
        /// fresh stylus down.
        /// </summary>
        private Point? _stylusDownPosition;
        private Point? _stylusMovePosition;
        /// <summary>
        /// Set on mouse down and cleared on mouse up; a value means a mouse drag is in progress.
        /// </summary>
        private Point? _startPosition;
        /// <summary>
        /// Becomes true once the drag passes 5 units horizontally, and decides whether the mouse-up
        /// is marked handled.
        /// </summary>
        private bool _isSwiping;

        /// <summary>
        /// Clipping hides the rectangle parked a full width outside the control.
        /// </summary>
        public FlipView()
        {
            _transition = new FlipTransition(this);
            _rootContainer = new Grid();
            AddVisualChild(_rootContainer);
            ClipToBounds = true;
        }

        /// <summary>
        /// Null entries are skipped because OfType drops them.
        /// </summary>
        public void First()
        {
            SelectedItem = ItemsSource == null ? null : ItemsSource.OfType<object>().FirstOrDefault();
        }

        /// <summary>
        /// Does nothing with one item or fewer, or while a transition runs; otherwise it animates
        /// straight to the next item, wrapping from the last to the first.
        /// </summary>
        public void Next(bool rotate)
        {
            if (!ContainsMultipleItems() || _transitionContainer != null)
                return;
            PrepareSwiping(SwipeDirection.RightToLeft);
            StartTransition(false);
        }

        /// <summary>
        /// Mirror of Next, bringing in the prior item from the left and wrapping from the first to
        /// the last.
        /// </summary>
        public void Prior(bool rotate)
        {
            if (!ContainsMultipleItems() || _transitionContainer != null)
                return;
            PrepareSwiping(SwipeDirection.LeftToRight);
            StartTransition(false);
        }

        /// <summary>
        /// Only the root Grid is exposed to layout and rendering, so any index returns it.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return _rootContainer;
        }

        protected override void OnStylusDown(StylusDownEventArgs e)
        {
            _stylusDownPosition = e.GetPosition(this);
            base.OnStylusDown(e);
        }

        protected override void OnStylusMove(StylusEventArgs e)
        {
            _stylusMovePosition = e.GetPosition(this);
            base.OnStylusMove(e);
        }

        /// <summary>
        /// A flick reuses DetectSwipeGesture by seeding the sample track with one synthetic point.
        /// The start point comes from the last stylus move or, failing that, from the mouse-down
        /// position.
        /// </summary>
        protected override void OnStylusSystemGesture(StylusSystemGestureEventArgs e)
        {
            if (e.SystemGesture == SystemGesture.Flick && _stylusDownPosition.HasValue && ContainsMultipleItems())
            {
                if (!_stylusMovePosition.HasValue && !_startPosition.HasValue)
                    return;
                e.Handled = true;
                var position = e.GetPosition(this);
                var oldPosition = _stylusMovePosition.HasValue ? _stylusMovePosition.Value.X : _startPosition.Value.X;
                // A point 1000 units behind the flick end, against the flick's direction, is stored
                // as the only tracked sample, so DetectSwipeGesture sees a movement of at least
                // SwipeDeltaDistance and reports the flick's direction.
                var virtualPosition =
                    position.X < oldPosition ? new Point(position.X + 1000, 0) : new Point(position.X - 1000, 0);
                _stylusDownPosition = null;
                _stylusMovePosition = null;
                _mousePositionTrack.Clear();
                _mousePositionTrack.Add(new TimePosition {Time = DateTime.Now, Position = virtualPosition});
                // The synthetic sample is timestamped now and lies 1000 units away, so the result
                // is always a direction and never None.
                var direction = DetectSwipeGesture(position);
                switch (direction)
                {
                    case SwipeDirection.RightToLeft:
                        // A drag may already have prepared an overlay; then the flick only decides
                        // whether to finish it or roll it back.
                        if (_transitionContainer == null)
                            PrepareSwiping(direction);
                        // Reset is true when the flick opposes the prepared direction, so the
                        // animation returns both rectangles to where they started.
                        StartTransition(direction != _transition.Direction);
                        break;
                    case SwipeDirection.LeftToRight:
                        if (_transitionContainer == null)
                            PrepareSwiping(direction);
                        StartTransition(direction != _transition.Direction);
                        break;
                }
            }
            base.OnStylusSystemGesture(e);
        }

        /// <summary>
        /// No drag starts while a transition runs or when there is nothing to flip to.
        /// </summary>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);
            if (_transitionContainer != null || !ContainsMultipleItems())
                return;
            _startPosition = e.GetPosition(this);
        }

        /// <summary>
        /// Leaving the control mid-drag ends the drag as if the button were released at the current
        /// mouse position.
        /// </summary>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            if (_startPosition.HasValue)
                this.OnPreviewMouseUp(null);
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Called with null from OnMouseLeave and OnPreviewMouseMove. In that case the pointer
        /// position is read from Mouse and base handling is skipped.
        /// </summary>
        protected override void OnPreviewMouseUp(MouseButtonEventArgs e)
        {
            if (e != null)
            {
                // Marking the event handled after a real swipe keeps the release from acting as a
                // click on the item's content.
                e.Handled = _isSwiping;
                base.OnPreviewMouseUp(e);
            }
            try
            {
                if (!_startPosition.HasValue || !ContainsMultipleItems())
                    return;
                var position = e == null ? Mouse.GetPosition(this) : e.GetPosition(this);
                var direction = DetectSwipeGesture(position);
                // No overlay means the drag never passed the 5-unit threshold, so only the state
                // in the finally block is cleared.
                if (_transitionContainer == null)
                    return;
                // With width 400, a drag from X=300 to X=150 crosses the middle, so it completes
                // unless a fast swipe opposite the prepared direction is detected.
                if (_startPosition.Value.X >= ActualWidth/2 && position.X < ActualWidth/2)
                {
                    StartTransition(direction != SwipeDirection.None && direction != _transition.Direction);
                    return;
                }
                if (_startPosition.Value.X <= ActualWidth/2 && position.X > ActualWidth/2)
                {
                    StartTransition(direction != SwipeDirection.None && direction != _transition.Direction);
                    return;
                }
                // Without crossing the middle, the move completes only on a fast swipe in the
                // prepared direction. A slow drag from X=300 to X=250 gets None and snaps back.
                StartTransition(direction == SwipeDirection.None || direction != _transition.Direction);
            }
            finally
            {
                // Runs on every path, including the early returns, so the next drag starts with
                // clean state.
                _isSwiping = false;
                _startPosition = null;
                _mousePositionTrack.Clear();
            }
        }

        /// <summary>
        /// Counts only non-null entries, so a source of one item plus nulls still counts as a
        /// single item.
        /// </summary>
        private bool ContainsMultipleItems()
        {
            return ItemsSource != null && ItemsSource.OfType<object>().Count() > 1;
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);
            // A released button without a mouse-up, for example one released outside the window,
            // ends the drag here. The check below then returns, because the mouse-up cleared the
            // start.
            if (_startPosition.HasValue && e.LeftButton != MouseButtonState.Pressed)
                this.OnPreviewMouseUp(null);
            if (!_startPosition.HasValue)
                return;
            var position = e.GetPosition(this);
            PerformSwipe(position);
            _mousePositionTrack.Add(new TimePosition {Time = DateTime.Now, Position = position});
            // Trims samples older than 500 ms from the front, which works because samples are
            // appended in time order.
            while (_mousePositionTrack.Count > 0 && ((DateTime.Now - _mousePositionTrack[0].Time).TotalMilliseconds > 500))
                _mousePositionTrack.RemoveAt(0);
        }

        /// <summary>
        /// The root Grid is measured with the full available size, but the size reported comes from
        /// the base class.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            _rootContainer.Measure(availableSize);
            return base.MeasureOverride(availableSize);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // The root Grid always fills the control's final rectangle.
            _rootContainer.Arrange(new Rect(0, 0, finalSize.Width, finalSize.Height));
            return base.ArrangeOverride(finalSize);
        }

        /// <summary>
        /// Reports a hit for every tested point, so pointer input over empty parts of the items
        /// still reaches this control.
        /// </summary>
        protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters)
        {
            return new PointHitTestResult(this, hitTestParameters.HitPoint);
        }

        /// <summary>
        /// The handler removes itself before finishing, so each storyboard triggers
        /// FinishTransition at most once.
        /// </summary>
        private void StartTransition(bool reset)
        {
            var sb = _transition.PrepareStoryboard(reset);
            EventHandler handler = null;
            handler = (a, b) =>
                          {
                              sb.Completed -= handler;
                              FinishTransition(reset);
                          };
            sb.Completed += handler;
            // Must be called after PrepareSwiping, which creates the overlay used as the
            // storyboard's containing object.
            sb.Begin(_transitionContainer);
        }

        private void FinishTransition(bool reset)
        {
            // ShowSelectedItem may have cleared the overlay while the animation ran, in which case
            // the newer selection already stands.
            if (_transitionContainer == null)
                return;
            // On reset, the neighbour at index 0 is dropped; otherwise the old current item at
            // index 1 goes. The survivor ends up at index 0 either way.
            _rootContainer.Children.RemoveAt(reset ? 0 : 1);
            _rootContainer.Children.Remove(_transitionContainer);
            _transitionContainer.Children.Clear();
            _transitionContainer = null;
            _lockSelectedItem = true;
            try
            {
                // The new selection is the DataContext that AddItem gave to the surviving item.
                SelectedItem = (_rootContainer.Children[0] as FrameworkElement).DataContext;
            }
            finally
            {
                _lockSelectedItem = false;
            }
            NotifyTransitionCompleted();
        }

        /// <summary>
        /// Drops every item, any overlay and any drag state, then shows only the current selection.
        /// </summary>
        private void ShowSelectedItem()
        {
            _transitionContainer = null;
            _rootContainer.Children.Clear();
            _isSwiping = false;
            _startPosition = null;
            _mousePositionTrack.Clear();
            AddItem(SelectedItem);
        }

        /// <summary>
        /// Falls back to a ContentControl wrapping the item when no template yields content.
        /// Content that is not a UIElement is not added.
        /// </summary>
        private void AddItem(object item)
        {
            DataTemplate template = null;
            if (ItemTemplateSelector != null)
                template = ItemTemplateSelector.SelectTemplate(item, this);
            if (template == null)
                template = ItemTemplate;
            var content = LoadTemplateContent(template);
            if (content == null)
                content = new ContentControl {Content = item};
            var fe = content as FrameworkElement;
            if (fe != null)
                fe.DataContext = item;
            if (content is UIElement)
            {
                // Inserting at index 0 pushes an existing item to index 1, and PrepareSwiping
                // relies on that order.
                _rootContainer.Children.Insert(0, content as UIElement);
                InvalidateVisual();
            }
        }

        /// <summary>
        /// Returns null for a null template, and also when neither LoadContent nor the fallback
        /// yields an object.
        /// </summary>
        private DependencyObject LoadTemplateContent(DataTemplate template)
        {
            DependencyObject ret = null;
            if (template != null)
            {
                ret = template.LoadContent();
                if (ret == null)
                {
                    try
                    {
                        // When DataType is not a Type or cannot be instantiated, the exception is
                        // swallowed and null is returned.
                        ret = (DependencyObject)Activator.CreateInstance(template.DataType as Type);
                    }
                    catch
                    {
                        ret = null;
                    }
                }
            }
            return ret;
        }

        private void NotifyTransitionCompleted()
        {
            if (TransitionCompleted != null)
                TransitionCompleted(this, null);
        }

        /// <summary>
        /// The first move past 5 units fixes the swipe direction from the sign of the drag and
        /// builds the overlay. Later moves only slide the rectangles.
        /// </summary>
        private void PerformSwipe(Point pointerPosition)
        {
            if (!_isSwiping)
            {
                var distance = pointerPosition.X - _startPosition.Value.X;
                _isSwiping = Math.Abs(distance) > 5;
                if (_isSwiping)
                    PrepareSwiping(distance < 0
                                       ? SwipeDirection.RightToLeft
                                       : SwipeDirection.LeftToRight);
            }
            if (_isSwiping && _transitionContainer != null)
            {
                // Clamps the pointer so the offset never crosses the start against the prepared
                // direction; a LeftToRight swipe keeps its offset at zero or above.
                if ((_transition.Direction == SwipeDirection.LeftToRight) && (pointerPosition.X < _startPosition.Value.X))
                {
                    pointerPosition.X = _startPosition.Value.X;
                }
                else
                {
                    if (_transition.Direction == SwipeDirection.RightToLeft && pointerPosition.X > _startPosition.Value.X)
                        pointerPosition.X = _startPosition.Value.X;
                }

                // With start X=300 and pointer X=180 in a RightToLeft swipe, the offset is -120,
                // which moves the current rectangle to -120 and, at width 400, the next one to
                // 280.
                _transition.Translate(pointerPosition.X - _startPosition.Value.X);
            }
        }

        /// <summary>
        /// After AddItem, the neighbour sits at index 0 and the current item at index 1. Their
        /// brushes feed the overlay, which is added last so it draws above both.
        /// </summary>
        private void PrepareSwiping(SwipeDirection direction)
        {
            if (direction == SwipeDirection.None)
                return;
            AddItem(direction == SwipeDirection.RightToLeft
                        ? GetNextElement()
                        : GetPriorElement());
            _rootContainer.Children.Add(_transitionContainer = _transition.SetupVisuals(
                _transition.CreateBrush(_rootContainer.Children[1]),
                _transition.CreateBrush(_rootContainer.Children[0]),
                direction));
            _transitionContainer.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Picks the oldest sample from the last 100 ms. With a sample at X=300 and the pointer at
        /// X=240, the 60-unit gap reaches 50, so the result is RightToLeft; at X=270 it is None.
        /// </summary>
        private SwipeDirection DetectSwipeGesture(Point pointerPosition)
        {
            var oldPosition =
                _mousePositionTrack.FirstOrDefault(item => (DateTime.Now - item.Time).TotalMilliseconds <= SwipeDeltaMilliseconds);
            return
                oldPosition != null && Math.Abs(pointerPosition.X - oldPosition.Position.X) >= SwipeDeltaDistance
                    ? pointerPosition.X < oldPosition.Position.X
                          ? SwipeDirection.RightToLeft
                          : SwipeDirection.LeftToRight
                    : SwipeDirection.None;
        }

        /// <summary>
        /// The list is rebuilt from the source on each call and excludes null entries.
        /// </summary>
        private object GetPriorElement()
        {
            var itemsSource = ItemsSource.OfType<object>().ToList();
            // Wraps around: before the first item comes the last. Items are compared with Equals,
            // so a SelectedItem absent from the list makes IndexOf return -1 and the lookup below
            // fail.
            if (object.Equals(itemsSource.First(), SelectedItem))
                return itemsSource.Last();
            return itemsSource[itemsSource.IndexOf(SelectedItem) - 1];
        }

        /// <summary>
        /// Wraps from the last item to the first: for A, B and C with C selected, the result is A;
        /// with A selected, it is B.
        /// </summary>
        private object GetNextElement()
        {
            var itemsSource = ItemsSource.OfType<object>().ToList();
            if (object.Equals(itemsSource.Last(), SelectedItem))
                return itemsSource.First();
            return itemsSource[itemsSource.IndexOf(SelectedItem) + 1];
        }

        /// <summary>
        /// Owns the two rectangles of the overlay and their offsets. It is reconfigured by each
        /// SetupVisuals call, which replaces the previous rectangles.
        /// </summary>
        private class FlipTransition
        {
            public SwipeDirection Direction
            {
                get { return _direction; }
                set { _direction = value; }
            }

            private double _startOffsetCurrentRect;
            private double _startOffsetNextRect;
            private SwipeDirection _direction;
            private FlipView _container;
            private Rectangle _nextRect;
            private Rectangle _currentRect;
            private Grid _rectContainer;
            /// <summary>
            /// Defaults to the same 100 ms as the swipe-detection window.
            /// </summary>
            private Duration _duration = new Duration(TimeSpan.FromMilliseconds(SwipeDeltaMilliseconds));

            public Duration Duration
            {
                get { return _duration; }
                set { _duration = value; }
            }

            public FlipTransition(FlipView container)
            {
                _container = container;
            }

            /// <summary>
            /// The current rectangle starts at 0. The next one waits a full control width away, on
            /// the left for LeftToRight and on the right for RightToLeft. It is added first, so the
            /// current rectangle draws above it.
            /// </summary>
            public Grid SetupVisuals(VisualBrush currentBrush, VisualBrush nextBrush, SwipeDirection direction)
            {
                _direction = direction;
                _startOffsetCurrentRect = 0;
                _currentRect = new Rectangle();
                _currentRect.Fill = currentBrush;
                _currentRect.RenderTransform = new TranslateTransform(_startOffsetCurrentRect, 0);
                _startOffsetNextRect = _direction == SwipeDirection.LeftToRight
                                           ? -1 * _container.ActualWidth
                                           : _container.ActualWidth;
                _nextRect = new Rectangle();
                _nextRect.Fill = nextBrush;
                _nextRect.RenderTransform = new TranslateTransform(_startOffsetNextRect, 0);
                _rectContainer = new Grid();
                _rectContainer.ClipToBounds = true;
                _rectContainer.Children.Add(_nextRect);
                _rectContainer.Children.Add(_currentRect);
                return _rectContainer;
            }

            public Storyboard PrepareStoryboard(bool reset)
            {
                var sb = new Storyboard();
                var currentRectAnimation = new DoubleAnimation();
                Storyboard.SetTarget(currentRectAnimation, _currentRect);
                // The path resolves to the X of each rectangle's TranslateTransform, which
                // Translate replaces on every move.
                Storyboard.SetTargetProperty(currentRectAnimation,
                                             new PropertyPath("(0).(1)",
                                                              Shape.RenderTransformProperty,
                                                              TranslateTransform.XProperty));
                currentRectAnimation.Duration = Duration;
                // Starting from the present X lets a partly dragged swipe continue from where the
                // pointer left the rectangles.
                currentRectAnimation.From = (_currentRect.RenderTransform as TranslateTransform).X;
                // Reset returns the current rectangle to 0; otherwise it leaves by a full width,
                // to the left for RightToLeft and to the right for LeftToRight.
                currentRectAnimation.To = reset
                                              ? _startOffsetCurrentRect
                                              : Direction == SwipeDirection.RightToLeft
                                                    ? -1 * _container.ActualWidth
                                                    : _container.ActualWidth;
                var nextRectAnimation = new DoubleAnimation();
                Storyboard.SetTarget(nextRectAnimation, _nextRect);
                Storyboard.SetTargetProperty(nextRectAnimation,
                                             new PropertyPath("(0).(1)",
                                                              Shape.RenderTransformProperty,
                                                              TranslateTransform.XProperty));
                nextRectAnimation.Duration = Duration;
                nextRectAnimation.From = (_nextRect.RenderTransform as TranslateTransform).X;
                // The next rectangle either returns to its waiting offset or lands at 0 to fill
                // the view.
                nextRectAnimation.To = reset ? _startOffsetNextRect : 0;
                sb.Children.Add(currentRectAnimation);
                sb.Children.Add(nextRectAnimation);
                return sb;
            }

            /// <summary>
            /// The offset is added to both start offsets, so the two rectangles move together and
            /// stay one width apart.
            /// </summary>
            public void Translate(double offset)
            {
                _currentRect.RenderTransform = new TranslateTransform(_startOffsetCurrentRect + offset, 0);
                _nextRect.RenderTransform = new TranslateTransform(_startOffsetNextRect + offset, 0);
            }

            /// <summary>
            /// The absolute viewbox maps the control-sized area of the element onto the rectangle,
            /// and the caching hint lets the brush be drawn from a cached image.
            /// </summary>
            public VisualBrush CreateBrush(UIElement elt)
            {
                var vb = new VisualBrush(elt);
                RenderOptions.SetCachingHint(vb, CachingHint.Cache);
                vb.Viewbox = new Rect(0, 0, _container.ActualWidth, _container.ActualHeight);
                vb.ViewboxUnits = BrushMappingMode.Absolute;
                return vb;
            }
        }

        /// <summary>
        /// One pointer sample used by fast-swipe detection.
        /// </summary>
        private class TimePosition
        {
            public DateTime Time { get; set; }
            public Point Position { get; set; }
        }
    }
}
