/*
 * Lays out its children as a ring of pie sectors and draws the sectors, hover highlight, arrows
 * and divider lines, working as a radial menu whose MenuItem children open their submenus in
 * place. ArrangeOverride centres each visible child in its weighted share of Angle and keeps one
 * Sector per visible child. Each Sector builds its geometry lazily, on render or click, from the
 * same weights, so the slices line up with the children. A click in a sector either raises the
 * MenuItem's Click or moves its items into Children and pushes it on _stack. Back and Reset pop
 * the stack and move the children back into their MenuItem, restoring the snapshot taken at the
 * first measure once the stack is empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

using Caliburn.Micro;

namespace Elronex.AlphaControl.Controls
{
    public class RadialPanel : Panel
    {
        /// <summary>
        /// Set false on the first render that draws the back icon; that render posts one more
        /// InvalidateVisual to the UI thread through Caliburn.Micro's Execute, so the icon is
        /// painted again after that pass.
        /// </summary>
        private bool _isBackIconNeverDrawnBefore = true;
        /// <summary>
        /// Holds one Sector per visible child, in the same order as GetVisibleChildren.
        /// ArrangeOverride grows or trims it and clears its geometry, so any code that maps a
        /// sector index to a child must use the visible children.
        /// </summary>
        private IList<Sector> _sectors = new List<Sector>();
        /// <summary>
        /// Submenus currently shown, innermost on top. The top item's former Items are in Children,
        /// while the lower entries have had their items moved back into them.
        /// </summary>
        private Stack<MenuItem> _stack = new Stack<MenuItem>();
        /// <summary>
        /// Snapshot of Children from the first MeasureOverride. Back restores it when the stack
        /// empties, because EnterSubMenu clears Children at the root without storing them anywhere
        /// else.
        /// </summary>
        private IList<UIElement> _rootChildren;
        /// <summary>
        /// Hit area for going back, built by DrawSectors. It stays null until a render runs with
        /// ShowBorder on outside the designer, and until then a centre click does not call Back.
        /// </summary>
        private Geometry _centerEllipse;

        #region Attached Properties

        /// <summary>
        /// Per-child override for the sector's arrow: true always draws it, false never does, and
        /// null (the default) draws it only when the child is a MenuItem with items. It also
        /// decides which pie lines DrawPieLines draws.
        /// </summary>
        public static readonly DependencyProperty IsArrowVisibleProperty = DependencyProperty.RegisterAttached(
            "IsArrowVisible", typeof(bool?), typeof(RadialPanel), new PropertyMetadata(null));

        /// <summary>
        /// Relative share of Angle that a child's sector takes; with weights 1,2,1 and Angle 360
        /// the sectors span 90°, 180° and 90°. Weights are summed as given, so a zero or negative
        /// value changes every sector's span.
        /// </summary>
        public static readonly DependencyProperty WeightProperty = DependencyProperty.RegisterAttached(
            "Weight", typeof(int), typeof(RadialPanel), new PropertyMetadata(1));

        public static void SetIsArrowVisible(UIElement element, bool? value)
        {
            element.SetValue(IsArrowVisibleProperty, value);
        }

        public static bool? GetIsArrowVisible(UIElement element)
        {
            return (bool?)element.GetValue(IsArrowVisibleProperty);
        }

        public static void SetWeight(UIElement element, int value)
        {
            element.SetValue(WeightProperty, value);
        }

        public static int GetWeight(UIElement element)
        {
            return (int)element.GetValue(WeightProperty);
        }

        #endregion

        #region Dependency Properties

        /// <summary>
        /// Thickness of the band left outside the sectors. Sector geometry and child positions use
        /// OuterRadius minus BorderWidth, and a positive value also fills the full OuterRadius
        /// circle with BackgroundBrush.
        /// </summary>
        public static readonly DependencyProperty BorderWidthProperty = DependencyProperty.Register(
            "BorderWidth", typeof(double), typeof(RadialPanel),
            new UIPropertyMetadata(0d, BorderWidthChanged, BorderWidthCoerce));

        /// <summary>
        /// Radius of the whole control; changing it sets Width and Height to the diameter.
        /// </summary>
        public static readonly DependencyProperty OuterRadiusProperty = DependencyProperty.Register(
            "OuterRadius", typeof(double), typeof(RadialPanel),
            new UIPropertyMetadata(180d, OuterRadiusChanged));

        public static readonly DependencyProperty BackIconProperty = DependencyProperty.Register(
            "BackIcon", typeof(object), typeof(RadialPanel), new UIPropertyMetadata(null));

        /// <summary>
        /// Radius of the central hole. Slices start here, and while a submenu is open a click
        /// inside it goes back.
        /// </summary>
        public static readonly DependencyProperty InnerRadiusProperty = DependencyProperty.Register(
            "InnerRadius", typeof(double), typeof(RadialPanel), new UIPropertyMetadata(20d));

        /// <summary>
        /// Total sweep, in degrees, shared among the visible children by weight.
        /// </summary>
        public static readonly DependencyProperty AngleProperty = DependencyProperty.Register(
            "Angle", typeof(double), typeof(RadialPanel), new UIPropertyMetadata(360d));

        /// <summary>
        /// Direction in which children and slices advance from StartAngle; false mirrors the layout
        /// about the vertical axis.
        /// </summary>
        public static readonly DependencyProperty IsClockwiseProperty = DependencyProperty.Register(
            "IsClockwise", typeof(bool), typeof(RadialPanel), new UIPropertyMetadata(true));

        /// <summary>
        /// Angle in degrees, measured from straight up, at which the first child's centre sits.
        /// </summary>
        public static readonly DependencyProperty StartAngleProperty = DependencyProperty.Register(
            "StartAngle", typeof(double), typeof(RadialPanel), new UIPropertyMetadata((double)0));

        /// <summary>
        /// Gates DrawSectors. With it off, no slices, highlight, arrows or centre hit area are
        /// drawn, though clicks still build sector geometry for hit testing.
        /// </summary>
        public static readonly DependencyProperty ShowBorderProperty = DependencyProperty.Register(
            "ShowBorder", typeof(bool), typeof(RadialPanel), new UIPropertyMetadata(true));

        public static readonly DependencyProperty ShowPieLinesProperty = DependencyProperty.Register(
            "ShowPieLines", typeof(bool), typeof(RadialPanel), new UIPropertyMetadata(false));

        public static readonly DependencyProperty BorderColorProperty = DependencyProperty.Register(
            "BorderColor", typeof(Brush), typeof(RadialPanel), new UIPropertyMetadata(Brushes.White));

        public static readonly DependencyProperty ArrowBrushProperty = DependencyProperty.Register(
            "ArrowBrush", typeof(Brush), typeof(RadialPanel), new UIPropertyMetadata(new SolidColorBrush(Colors.Black)));

        /// <summary>
        /// Brush for the hover band; ArrowBrush is used when this is null.
        /// </summary>
        public static readonly DependencyProperty SelectorBrushProperty = DependencyProperty.Register(
            "SelectorBrush", typeof(Brush), typeof(RadialPanel), new UIPropertyMetadata(null));

        public static readonly DependencyProperty BackgroundBrushProperty = DependencyProperty.Register(
            "BackgroundBrush", typeof(Brush), typeof(RadialPanel), new UIPropertyMetadata(new SolidColorBrush(Colors.White)));

        public static readonly DependencyProperty HighlightBrushProperty = DependencyProperty.Register(
            "HighlightBrush", typeof(Brush), typeof(RadialPanel),
            new UIPropertyMetadata(new SolidColorBrush(Color.FromArgb(255, 252, 134, 0))));

        public static readonly DependencyProperty InnerBrushProperty = DependencyProperty.Register(
            "InnerBrush", typeof(Brush), typeof(RadialPanel),
            new UIPropertyMetadata(new SolidColorBrush(Color.FromArgb(255, 255, 194, 127))));

        public static readonly DependencyProperty OuterBrushProperty = DependencyProperty.Register(
            "OuterBrush", typeof(Brush), typeof(RadialPanel),
            new UIPropertyMetadata(new SolidColorBrush(Color.FromArgb(255, 252, 134, 0))));

        #endregion

        #region CLR Properties

        public double BorderWidth
        {
            get { return (double)GetValue(BorderWidthProperty); }
            set { SetValue(BorderWidthProperty, value); }
        }

        /// <summary>
        /// Clamps the width to the range 0 through three quarters of OuterRadius; with OuterRadius
        /// 180, a request of 200 becomes 135 and -5 becomes 0. Any exception while coercing, such
        /// as a failed cast, yields 0.
        /// </summary>
        private static object BorderWidthCoerce(DependencyObject obj, object basevalue)
        {
            try
            {
                var value = (double)basevalue;
                if (value < 0)
                {
                    return 0d;
                }

                if (obj is RadialPanel panel && value >= panel.OuterRadius * 0.75)
                {
                    return panel.OuterRadius * 0.75;
                }
            }
            catch (Exception)
            {
                return 0d;
            }

            return basevalue;
        }

        private static void BorderWidthChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var panel = obj as RadialPanel;
            if (panel != null)
            {
                panel.InvalidateVisual();
            }
        }

        public double OuterRadius
        {
            get { return (double)GetValue(OuterRadiusProperty); }
            set { SetValue(OuterRadiusProperty, value); }
        }

        /// <summary>
        /// With a value of 180 the panel becomes 360 by 360; this replaces any Width or Height set
        /// directly.
        /// </summary>
        private static void OuterRadiusChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var panel = obj as RadialPanel;
            if (panel != null)
            {
                panel.Width = (double)e.NewValue * 2.0;
                panel.Height = (double)e.NewValue * 2.0;
            }
        }

        public object BackIcon
        {
            get { return GetValue(BackIconProperty); }
            set { SetValue(BackIconProperty, value); }
        }

        public double InnerRadius
        {
            get { return (double)GetValue(InnerRadiusProperty); }
            set { SetValue(InnerRadiusProperty, value); }
        }

        public double Angle
        {
            get { return (double)GetValue(AngleProperty); }
            set { SetValue(AngleProperty, value); }
        }

        public bool IsClockwise
        {
            get { return (bool)GetValue(IsClockwiseProperty); }
            set { SetValue(IsClockwiseProperty, value); }
        }

        public double StartAngle
        {
            get { return (double)GetValue(StartAngleProperty); }
            set { SetValue(StartAngleProperty, value); }
        }

        public bool ShowBorder
        {
            get { return (bool)GetValue(ShowBorderProperty); }
            set { SetValue(ShowBorderProperty, value); }
        }

        public bool ShowPieLines
        {
            get { return (bool)GetValue(ShowPieLinesProperty); }
            set { SetValue(ShowPieLinesProperty, value); }
        }

        public Brush BorderColor
        {
            get { return (Brush)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        public Brush ArrowBrush
        {
            get { return (Brush)GetValue(ArrowBrushProperty); }
            set { SetValue(ArrowBrushProperty, value); }
        }

        public Brush SelectorBrush
        {
            get { return (Brush)GetValue(SelectorBrushProperty); }
            set { SetValue(SelectorBrushProperty, value); }
        }

        public Brush BackgroundBrush
        {
            get { return (Brush)GetValue(BackgroundBrushProperty); }
            set { SetValue(BackgroundBrushProperty, value); }
        }

        public Brush HighlightBrush
        {
            get { return (Brush)GetValue(HighlightBrushProperty); }
            set { SetValue(HighlightBrushProperty, value); }
        }

        public Brush InnerBrush
        {
            get { return (Brush)GetValue(InnerBrushProperty); }
            set { SetValue(InnerBrushProperty, value); }
        }

        public Brush OuterBrush
        {
            get { return (Brush)GetValue(OuterBrushProperty); }
            set { SetValue(OuterBrushProperty, value); }
        }

        #endregion

        /// <summary>
        /// Pops one level at a time, so each popped MenuItem gets its items back before the root
        /// children are restored.
        /// </summary>
        public void Reset()
        {
            while (_stack.Any())
            {
                Back();
            }
        }

        /// <summary>
        /// Moves the shown children back into the popped MenuItem in their current order, always
        /// taking index 0. It then shows either the root snapshot or the items of the new top,
        /// moving them out of that MenuItem. Does nothing when no submenu is open.
        /// </summary>
        public void Back()
        {
            if (_stack.Count == 0)
            {
                return;
            }

            var current = _stack.Pop();
            while (Children.Count > 0)
            {
                var child = Children[0];
                Children.Remove(child);
                current.Items.Add(child);
            }
            Children.Clear();

            if (_stack.Count == 0)
            {
                foreach (var child in _rootChildren)
                {
                    Children.Add(child);
                }
            }
            else
            {
                current = _stack.Peek();
                while (current.HasItems)
                {
                    var child = current.Items[0];
                    current.Items.Remove(child);
                    Children.Add((UIElement)child);
                }
            }

            InvalidateVisual();
        }

        /// <summary>
        /// Places the popup at the mouse with offsets of one OuterRadius, so a popup of the panel's
        /// size is centred on the pointer. The horizontal sign follows
        /// SystemParameters.MenuDropAlignment, which changes the popup edge that WPF aligns to the
        /// point.
        /// </summary>
        public void CenterPopup(Popup popup)
        {
            popup.Placement = PlacementMode.MousePoint;
            popup.HorizontalOffset = SystemParameters.MenuDropAlignment ? OuterRadius : -OuterRadius;
            popup.VerticalOffset = -OuterRadius;
        }

        /// <summary>
        /// The first measure snapshots the children as the root menu. Every child is measured with
        /// the full available size, but the panel always asks for a square of twice OuterRadius.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            if (_rootChildren == null)
            {
                _rootChildren = new List<UIElement>(Children.Cast<UIElement>());
            }

            foreach (UIElement child in Children)
            {
                child.Measure(availableSize);
            }

            return new Size(2 * OuterRadius, 2 * OuterRadius);
        }

        /// <summary>
        /// Centres each visible child on a circle of radius (OuterRadius - BorderWidth +
        /// InnerRadius) / 2 around the panel centre, midway between InnerRadius and the sector
        /// edge, starting at StartAngle from straight up. With the defaults that radius is 100 and
        /// the first child is centred at (180, 80). It also resizes _sectors to the visible count
        /// and clears their geometry, so the next render or click rebuilds it.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            var visibleChildren = GetVisibleChildren().ToList();
            var childrenCount = visibleChildren.Count;

            while (_sectors.Count < childrenCount)
            {
                _sectors.Add(new Sector());
            }

            while (_sectors.Count > childrenCount)
            {
                _sectors.RemoveAt(_sectors.Count - 1);
            }

            foreach (var sector in _sectors)
            {
                sector.Invalidate();
            }

            double angle = AngleToRadian(StartAngle);
            double ang = OuterRadius - BorderWidth;
            // Once BorderWidth is added, x and y reduce to the centre (OuterRadius, OuterRadius)
            // plus (±r·sin, −r·cos), where r is the midway radius; the loop below reuses the same
            // form.
            double x = ang + (IsClockwise ? 1 : -1) * Math.Sin(angle) * (ang + InnerRadius) / 2.0;
            double y = ((ang - InnerRadius) / 2.0) + ((1 - Math.Cos(angle)) * (ang + InnerRadius) / 2.0);
            var point = new Point(x, y);
            point.Offset(BorderWidth, BorderWidth);

            var weightSum = visibleChildren.Sum(child => GetWeight(child));

            // Radians per unit of weight. With no visible children the sum is 0, but then the loop
            // below does not run.
            double sectorAngle = AngleToRadian(Angle) / weightSum;
            double currentAngle = angle;

            for (int i = 0; i < childrenCount; i++)
            {
                var child = visibleChildren[i];

                var rect = new Rect(
                    new Point(point.X - child.DesiredSize.Width / 2.0, point.Y - child.DesiredSize.Height / 2.0),
                    new Point(point.X + child.DesiredSize.Width / 2.0, point.Y + child.DesiredSize.Height / 2.0));

                child.Arrange(rect);

                // Each step moves by half this child's span plus half the next child's, so every
                // child sits in the middle of its own span. With weights 1,2,1 and Angle 360, the
                // centres land at 0°, 135° and 270° from StartAngle.
                if (i < childrenCount - 1)
                {
                    currentAngle += sectorAngle * GetWeight(child) / 2;
                    currentAngle += sectorAngle * GetWeight(visibleChildren[i + 1]) / 2;

                    var left = Math.Sin(currentAngle) * (ang + InnerRadius) / 2.0;
                    var top = (1 - Math.Cos(currentAngle)) * (ang + InnerRadius) / 2.0;
                    point.X = (IsClockwise ? 1 : -1) * left + ang;
                    point.Y = top + ((ang - InnerRadius) / 2.0);
                    point.Offset(BorderWidth, BorderWidth);
                }

                // Records whether this child opens a submenu; this drives the default arrows and
                // pie lines.
                _sectors[i].HasItems = visibleChildren[i] is MenuItem menu && menu.HasItems;
            }

            return new Size(2 * OuterRadius, 2 * OuterRadius);
        }

        /// <summary>
        /// Repaints on every move, so the hover highlight and selector follow the pointer.
        /// </summary>
        protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
        {
            InvalidateVisual();
        }

        /// <summary>
        /// While a submenu is open, a release inside the centre circle goes back one level.
        /// Otherwise the sector under the pointer maps by index to a visible child: a MenuItem with
        /// items opens as a submenu and any other MenuItem gets a Click event, and both mark the
        /// event handled. Clicks on other children, or outside every sector, are left unhandled.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            if (_stack.Count > 0 && 
                _centerEllipse != null &&
                _centerEllipse.FillContains(e.GetPosition(this)))
            {
                Back();
            }
            else
            {
                // Hit testing uses the sectors' geometry, in the same order as the visible children;
                // Arrange builds what no render has built since the last layout (or with ShowBorder off).
                var centerPoint = new Point(RenderSize.Width / 2.0, RenderSize.Height / 2.0);
                for (int i = 0; i < _sectors.Count; i++)
                {
                    _sectors[i].Arrange(this, centerPoint, i);
                }

                // IsPointInside reads the sector's geometry, which is non-null only after Arrange,
                // hence the loop above.
                var sector = _sectors.FirstOrDefault(s => s.IsPointInside(e.GetPosition(this)));
                if (sector != null)
                {
                    var index = _sectors.IndexOf(sector);
                    if ((GetVisibleChildren().ToList()[index] as MenuItem) is MenuItem menuItem)
                    {
                        if (menuItem.HasItems)
                        {
                            EnterSubMenu(menuItem);
                        }
                        else
                        {
                            menuItem.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent, menuItem));
                        }

                        e.Handled = true;
                    }
                }
            }

            base.OnMouseLeftButtonUp(e);
        }

        /// <summary>
        /// Nothing is drawn until ArrangeOverride has created sectors. The layers go in order:
        /// background circle, sectors, pie lines over them, then the back icon over the centre.
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            if (!_sectors.Any())
            {
                return;
            }

            var centerPoint = new Point(RenderSize.Width / 2.0, RenderSize.Height / 2.0);

            if (BorderWidth > 0)
            {
                DrawBackground(dc, centerPoint);
            }

            if (ShowBorder && !DesignerProperties.GetIsInDesignMode(this))
            {
                DrawSectors(dc, centerPoint);
            }

            if (ShowPieLines || _sectors.Any(s => s.HasItems))
            {
                DrawPieLines(dc, centerPoint);
            }

            if (_stack.Count > 0)
            {
                DrawBackIcon(dc, centerPoint);

                if (_isBackIconNeverDrawnBefore)
                {
                    _isBackIconNeverDrawnBefore = false;
                    Execute.OnUIThreadAsync(InvalidateVisual);
                }
            }
        }

        /// <summary>
        /// Fills the full OuterRadius circle, including the BorderWidth band outside the sectors.
        /// </summary>
        private void DrawBackground(DrawingContext dc, Point centerPoint)
        {
            var geometry = new EllipseGeometry(centerPoint, OuterRadius, OuterRadius);
            dc.DrawGeometry(BackgroundBrush, null, geometry);
        }

        /// <summary>
        /// Draws in layers: the centre disc and separator rings in BackgroundBrush, non-hovered
        /// inner slices in InnerBrush, the hovered slice in HighlightBrush, all outer rings in
        /// OuterBrush, then the hovered selector band and the arrows on top. A slice counts as
        /// hovered only if the pointer is inside it and its child is hit-test visible.
        /// </summary>
        private void DrawSectors(DrawingContext dc, Point centerPoint)
        {
            var children = GetVisibleChildren().ToList();

            for (int i = 0; i < _sectors.Count; i++)
            {
                _sectors[i].Arrange(this, centerPoint, i);
            }

            // drawing center ellipse
            _centerEllipse = new EllipseGeometry(centerPoint, InnerRadius, InnerRadius);
            dc.DrawGeometry(BackgroundBrush, null, _centerEllipse);

            var separatorsGeometry = new GeometryGroup { FillRule = FillRule.Nonzero };
            foreach (var sector in _sectors)
            {
                separatorsGeometry.Children.Add(sector.SeparatorSlice);
            }

            dc.DrawGeometry(BackgroundBrush, null, separatorsGeometry);

            // drawing normal slices
            var innerSlicesGeometry = new GeometryGroup { FillRule = FillRule.Nonzero };
            for (int i = 0; i < _sectors.Count; i++)
            {
                // When HighlightBrush is null no slice is left out here, so a hovered slice keeps
                // InnerBrush.
                if (HighlightBrush == null ||
                    !_sectors[i].IsPointInside(Mouse.GetPosition(this)) ||
                    !children[i].IsHitTestVisible)
                {
                    innerSlicesGeometry.Children.Add(_sectors[i].InnerSlice);
                }
            }

            dc.DrawGeometry(InnerBrush, null, innerSlicesGeometry);

            // drawing highlights
            if (HighlightBrush != null)
            {
                for (int i = 0; i < _sectors.Count; i++)
                {
                    if (_sectors[i].IsPointInside(Mouse.GetPosition(this)) && children[i].IsHitTestVisible)
                    {
                        dc.DrawGeometry(HighlightBrush, null, _sectors[i].InnerSlice);
                    }
                }
            }

            // drawing border slices
            var borderSlicesGeometry = new GeometryGroup { FillRule = FillRule.Nonzero };
            foreach (var sector in _sectors)
            {
                borderSlicesGeometry.Children.Add(sector.OuterSlice);
            }

            dc.DrawGeometry(OuterBrush, null, borderSlicesGeometry);

            // drawing selectors
            for (int i = 0; i < _sectors.Count; i++)
            {
                if (_sectors[i].IsPointInside(Mouse.GetPosition(this)) && children[i].IsHitTestVisible)
                {
                    dc.DrawGeometry(SelectorBrush ?? ArrowBrush, null, _sectors[i].Selector);
                }
            }

            // drawing the arrows
            for (int i = 0; i < _sectors.Count; i++)
            {
                var visibility = GetIsArrowVisible(children[i]);
                if (visibility == true || visibility == null && _sectors[i].HasItems)
                {
                    // A new group is made for each arrow, since each one carries its own sector's
                    // transform.
                    borderSlicesGeometry = new GeometryGroup { FillRule = FillRule.Nonzero };
                    borderSlicesGeometry.Children.Add(_sectors[i].Arrow);

                    borderSlicesGeometry.Transform = _sectors[i].ArrowTransform;
                    dc.DrawGeometry(ArrowBrush, null, borderSlicesGeometry);
                }
            }
        }

        /// <summary>
        /// Draws a one-pixel line in BorderColor, from InnerRadius to the sector edge, on the
        /// boundary before each sector. A line is drawn when ShowPieLines is on, when the child
        /// after the boundary has IsArrowVisible true, or when the sector before it has
        /// IsArrowVisible true. It is also drawn when either neighbouring sector has items,
        /// wrapping from the last sector to the first. With fewer than two sectors nothing is
        /// drawn.
        /// </summary>
        private void DrawPieLines(DrawingContext dc, Point centerPoint)
        {
            if (_sectors.Count <= 1)
            {
                return;
            }

            var pen = new Pen(BorderColor, 1) { DashStyle = DashStyles.Solid };

            var children = GetVisibleChildren().ToList();

            var angle = Angle / children.Sum(child => GetWeight(child));
            // Lines fall on slice boundaries. The first sits half of child 0's share before -90°,
            // moved by StartAngle. With four weight-1 children and the defaults it is at -135°.
            // Counter-clockwise mirrors each line about the vertical axis, as it does the children.
            var radialAngle = -angle * GetWeight(children[0]) / 2.0 - 90.0;
            radialAngle += StartAngle;
            for (int i = 0; i < _sectors.Count; i++)
            {
                var visibility = GetIsArrowVisible(children[i]);
                bool draw = ShowPieLines || visibility.HasValue && visibility.Value;
                if (!draw)
                {
                    // The boundary before sector 0 neighbours the last sector, so index 0 checks
                    // the last child instead of i - 1.
                    draw = _sectors[i].HasItems ||
                           i > 0 && _sectors[i - 1].HasItems ||
                           i == 0 && _sectors.Last().HasItems ||
                           i > 0 && GetIsArrowVisible(children[i - 1]) == true ||
                           i == 0 && GetIsArrowVisible(children.Last()) == true;
                }

                if (draw)
                {
                    var radialAngleRad = Math.PI * 2.0 * (IsClockwise ? radialAngle : -180.0 - radialAngle) / 360.0;
                    var point = new Point(
                        centerPoint.X + InnerRadius * Math.Cos(radialAngleRad),
                        centerPoint.Y + InnerRadius * Math.Sin(radialAngleRad));

                    var point2 = new Point(
                        centerPoint.X + (OuterRadius - BorderWidth) * Math.Cos(radialAngleRad),
                        centerPoint.Y + (OuterRadius - BorderWidth) * Math.Sin(radialAngleRad));

                    dc.DrawLine(pen, point, point2);
                }

                // Advances by this child's full span, reaching the boundary before the next child.
                radialAngle += angle * GetWeight(children[i]);
            }
        }

        /// <summary>
        /// Only a UIElement back icon is drawn; other content is ignored. It is painted through a
        /// VisualBrush at its current RenderSize, centred in the panel.
        /// </summary>
        private void DrawBackIcon(DrawingContext dc, Point centerPoint)
        {
            if (!(BackIcon is UIElement backIcon)) return;

            var brush = new VisualBrush(backIcon);

            dc.DrawRectangle(
                brush,
                null,
                new Rect(
                    centerPoint.X - backIcon.RenderSize.Width / 2.0,
                    centerPoint.Y - backIcon.RenderSize.Height / 2.0,
                    backIcon.RenderSize.Width,
                    backIcon.RenderSize.Height));
        }

        #region Helpers

        /// <summary>
        /// Only Visible children take part; Hidden and Collapsed children get no sector and no
        /// position, and all sector indices refer to this filtered list.
        /// </summary>
        private IEnumerable<UIElement> GetVisibleChildren()
        {
            return Children.Cast<UIElement>().Where(child => child.Visibility == Visibility.Visible);
        }

        /// <summary>
        /// Converts degrees to radians, so 180 becomes π.
        /// </summary>
        private static double AngleToRadian(double angle)
        {
            return angle * Math.PI / 180.0;
        }

        /// <summary>
        /// If a submenu is already open, its shown items are first moved back into it, so Back can
        /// take them out again later. The new item is then pushed and its items are moved one by
        /// one into Children; each must be a UIElement for the cast. At the root, the root children
        /// are dropped from Children here, since _rootChildren still holds them.
        /// </summary>
        private void EnterSubMenu(MenuItem menuItem) 
        {
            if (_stack.Count > 0)
            {
                var temp = _stack.Peek();
                while (Children.Count > 0)
                {
                    var child = Children[0];
                    Children.Remove(child);
                    temp.Items.Add(child);
                }
            }

            _stack.Push(menuItem);

            Children.Clear();
            while (menuItem.HasItems)
            {
                var child = menuItem.Items[0];
                menuItem.Items.Remove(child);
                Children.Add((UIElement)child);
            }

            InvalidateVisual();
        }

        #endregion

        /// <summary>
        /// Cached geometry for one sector, built by Arrange for that sector's index and cleared by
        /// Invalidate whenever the panel arranges.
        /// </summary>
        private class Sector
        {
            internal Geometry InnerSlice { get; private set; }

            internal Geometry SeparatorSlice { get; private set; }

            internal Geometry OuterSlice { get; private set; }

            internal Geometry Selector { get; private set; }

            internal Geometry Arrow { get; private set; }

            internal TransformGroup ArrowTransform { get; private set; }

            internal bool HasItems { get; set; }

            /// <summary>
            /// Cleared geometry is rebuilt lazily by Arrange on the next render or click.
            /// </summary>
            internal void Invalidate()
            {
                InnerSlice = null;
                SeparatorSlice = null;
                OuterSlice = null;
                Selector = null;
                Arrow = null;
                ArrowTransform = null;
            }

            /// <summary>
            /// Builds only the missing pieces. With R = OuterRadius - BorderWidth, the bands are
            /// the inner slice from InnerRadius to R - 28, the separator from R - 28 to R - 20, the
            /// outer ring from R - 20 to R, and the selector from R - 30 to R - 26, which overlaps
            /// the inner slice and the separator. With the defaults that gives 20–152, 152–160,
            /// 160–180 and 150–154.
            /// </summary>
            internal void Arrange(RadialPanel panel, Point centerPoint, int index)
            {
                var outerRadiusMinusBorder = panel.OuterRadius - panel.BorderWidth;

                if (InnerSlice == null)
                {
                    InnerSlice = Geometry.Parse(
                        PieSlice(panel, centerPoint, index, panel.InnerRadius, outerRadiusMinusBorder - 28));
                }

                if (SeparatorSlice == null)
                {
                    SeparatorSlice = Geometry.Parse(
                        PieSlice(panel, centerPoint, index, outerRadiusMinusBorder - 28, outerRadiusMinusBorder - 20));
                }

                if (OuterSlice == null)
                {
                    OuterSlice = Geometry.Parse(
                        PieSlice(panel, centerPoint, index, outerRadiusMinusBorder - 20, outerRadiusMinusBorder));
                }

                if (Selector == null)
                {
                    Selector = Geometry.Parse(
                        PieSlice(panel, centerPoint, index, outerRadiusMinusBorder - 30, outerRadiusMinusBorder - 26));
                }

                if (Arrow == null)
                {
                    // A triangle pointing along +x, 6 wide and 12 tall around the origin, so the
                    // rotation turns it about its own centre before it is moved.
                    Arrow = Geometry.Parse("M -3 -6 L 3 0 L -3 6 Z");
                }

                if (ArrowTransform == null)
                {
                    ArrowTransform = CreateArrowTransformation(panel, centerPoint, index);
                }
            }

            /// <summary>
            /// Covers the whole slice from InnerRadius to the sector edge; the selector band is not
            /// tested. It throws if called before Arrange, since the geometry is null until then.
            /// </summary>
            internal bool IsPointInside(Point point)
            {
                return InnerSlice.FillContains(point) ||
                       OuterSlice.FillContains(point) ||
                       SeparatorSlice.FillContains(point);
            }

            private string PieSlice(RadialPanel panel, Point centerPoint, int index, double innerRadius, double outerRadius)
            {
                var children = panel.GetVisibleChildren().ToList();

                // A single visible child gets a full ring, since one slice spanning all 360° would
                // end at its own start point.
                if (children.Count == 1)
                {
                    return Ring(panel, centerPoint, innerRadius, outerRadius);
                }

                // Keeps a band from inverting when R is small. With InnerRadius 20 and R 40, the
                // inner slice would end at 12, so its outer radius becomes 20 and the slice is
                // empty.
                outerRadius = Math.Max(innerRadius, outerRadius);

                var weightSum = children.Sum(child => GetWeight(child));
                var weightPrevSum = children.Take(index).Sum(child => GetWeight(child));

                var angle = panel.Angle / weightSum;

                // Slices start at StartAngle from straight up (-90°, since screen y grows downward)
                // and step back half of child 0's span, so child 0 is centred where ArrangeOverride
                // puts it. With weights 1,2,1 and the defaults each unit is 90°, so index 1 starts at
                // -90 - 45 + 90 = -45° and spans 180°. Counter-clockwise mirrors the slice about the
                // vertical axis, as it does the children.
                var radialAngle = panel.StartAngle - angle * GetWeight(children[0]) / 2.0 + angle * weightPrevSum;
                angle *= GetWeight(children[index]);
                radialAngle = -90.0 + (panel.IsClockwise ? radialAngle : -radialAngle - angle);

                // Converts both angles to radians for Math.Cos and Math.Sin.
                angle = angle * 2.0 * Math.PI / 360.0;
                radialAngle = radialAngle * 2.0 * Math.PI / 360.0;

                var point1 = new Point(
                    centerPoint.X + outerRadius * Math.Cos(radialAngle),
                    centerPoint.Y + outerRadius * Math.Sin(radialAngle));

                var point2 = new Point(
                    centerPoint.X + outerRadius * Math.Cos(radialAngle + angle),
                    centerPoint.Y + outerRadius * Math.Sin(radialAngle + angle));

                var point3 = new Point(
                    centerPoint.X + innerRadius * Math.Cos(radialAngle),
                    centerPoint.Y + innerRadius * Math.Sin(radialAngle));

                var point4 = new Point(
                    centerPoint.X + innerRadius * Math.Cos(radialAngle + angle),
                    centerPoint.Y + innerRadius * Math.Sin(radialAngle + angle));

                // Path order: inner start, line to outer start, clockwise outer arc (sweep 1),
                // line to inner end, then counter-clockwise inner arc (sweep 0) back to the start.
                // Both arcs take the long way (large-arc 1) when the slice spans more than 180°.
                return string.Format("M{0},{1} L{2},{3} A{4},{5},0,{12},1,{6},{7} L{8},{9} A{10},{11},0,{12},0,{0},{1}",
                    point3.X.ToCoords(), point3.Y.ToCoords(),
                    point1.X.ToCoords(), point1.Y.ToCoords(),
                    outerRadius.ToCoords(), outerRadius.ToCoords(),
                    point2.X.ToCoords(), point2.Y.ToCoords(),
                    point4.X.ToCoords(), point4.Y.ToCoords(),
                    innerRadius.ToCoords(), innerRadius.ToCoords(),
                    angle > Math.PI ? 1 : 0);
            }

            /// <summary>
            /// Builds a full annulus between the two radii for a single child; the panel's Angle
            /// and StartAngle play no part.
            /// </summary>
            private string Ring(RadialPanel panel, Point centerPoint, double innerRadius, double outerRadius)
            {
                outerRadius = Math.Max(innerRadius, outerRadius);

                var angle = 180.0;
                var radialAngle = 0.0;

                angle = angle * 2.0 * Math.PI / 360.0;
                radialAngle = radialAngle * 2.0 * Math.PI / 360.0;

                var point1 = new Point(
                    centerPoint.X + outerRadius * Math.Cos(radialAngle),
                    centerPoint.Y + outerRadius * Math.Sin(radialAngle));

                var point2 = new Point(
                    centerPoint.X + outerRadius * Math.Cos(radialAngle + angle),
                    centerPoint.Y + outerRadius * Math.Sin(radialAngle + angle));

                var point3 = new Point(
                    centerPoint.X + innerRadius * Math.Cos(radialAngle),
                    centerPoint.Y + innerRadius * Math.Sin(radialAngle));

                var point4 = new Point(
                    centerPoint.X + innerRadius * Math.Cos(radialAngle + angle),
                    centerPoint.Y + innerRadius * Math.Sin(radialAngle + angle));

                // Each circle is drawn as two 180° arcs, because an arc whose end point equals its
                // start point draws nothing. The inner circle runs the other way, which leaves the
                // centre out of the fill.
                return string.Format("M{0},{1} L{2},{3} A{4},{5},0,0,1,{6},{7} A{4},{5},0,0,1,{2},{3} L{0},{1} A{10},{11},0,0,0,{8},{9}A{10},{11},0,0,0,{0},{1}",
                    point3.X.ToCoords(), point3.Y.ToCoords(),
                    point1.X.ToCoords(), point1.Y.ToCoords(),
                    outerRadius.ToCoords(), outerRadius.ToCoords(),
                    point2.X.ToCoords(), point2.Y.ToCoords(),
                    point4.X.ToCoords(), point4.Y.ToCoords(),
                    innerRadius.ToCoords(), innerRadius.ToCoords());
            }

            /// <summary>
            /// Rotates the arrow to point away from the centre and moves it to 10 units inside the
            /// sector edge. The position uses index times Angle divided by the child count, without
            /// Weight, so with equal weights the arrow sits on the child's centre line. With the
            /// defaults, index 0 is rotated by -90° and lands at (180, 10).
            /// </summary>
            private TransformGroup CreateArrowTransformation(RadialPanel panel, Point centerPoint, int index)
            {
                var transform = new TransformGroup();

                // 1. need rotate so that Arrow geometry is directed from center
                var angle = -90 + (panel.IsClockwise ? 1 : -1) * (panel.StartAngle + index * (panel.Angle / panel.GetVisibleChildren().Count()));
                transform.Children.Add(new RotateTransform(angle));

                angle = angle * 2.0 * Math.PI / 360.0;
                // 2. need move Arrow near the outer edge of the slice
                var u = panel.OuterRadius - panel.BorderWidth - 10;

                var point = new Point(
                    centerPoint.X + u * Math.Cos(angle),
                    centerPoint.Y + u * Math.Sin(angle));

                transform.Children.Add(new TranslateTransform(point.X, point.Y));

                return transform;
            }
        }
    }
}
