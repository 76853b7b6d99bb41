/*
 * Abstract base for view models that show recorded log sessions as a list and as charts. Assigning
 * Items sorts the sessions newest first and selects index 0. Each selection raises change
 * notifications for the session-dependent properties, rebuilds the event line series and picks the
 * time-axis grid spacing. Derived classes supply Print, ExportPdf and a report model.
 * GetReportModel then renders the attached view's diagram at a fixed size into a bitmap, briefly
 * switching a dark theme to light, and the helper coroutines report export errors or offer to open
 * exported files.
 */
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Presentation.Views.TagWriter;
using Elronex.AlphaControl.Reports.Domain;
using Elronex.AlphaControl.Reports.Models;
using Elronex.Extensions;
using Elronex.Library;
using Elronex.Library.Measures;
using Elronex.Theme;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Reports.G1;
using DatalogViewModel = Elronex.AlphaControl.Domain.Models.DatalogViewModel;
using System.Windows.Media.Imaging;
using System.Resources;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaControl.Reports.Telemetry;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaLink
{
    public abstract class LogViewModelBase : ViewModelBase
    {
        private readonly List<Guid> _logIDs = new List<Guid>();
        /// <summary>
        /// When true, Items returns at most the first ten sessions. ShowAllItems flips it.
        /// </summary>
        protected bool _onlyTenFirst = true;
        /// <summary>
        /// Backing field for Origin. Selecting a session raises Origin's notification but does not
        /// change this value.
        /// </summary>
        private DateTime? _origin;
        /// <summary>
        /// The Items setter replaces the whole list with a copy sorted by StartDate descending, so
        /// index 0 is the newest session.
        /// </summary>
        protected List<DatalogViewModel> LogSessions { get; set; } = new List<DatalogViewModel>();
        /// <summary>
        /// UpdateLineData looks alarm types up here with the indexer, so a session event key
        /// missing from this map throws KeyNotFoundException.
        /// </summary>
        protected Dictionary<DatalogViewModel.AlarmTypes, EventLineSetting> _eventLineSettings;

        protected IIncidentReportFactory _reportFactory = null;

        protected List<Guid> LogIds => _logIDs;
        public int LowPressureThreshold { get; set; }
        public int MiddlePressureThreshold { get; set; }
        /// <summary>
        /// Handed back to the _goback callback when Back runs.
        /// </summary>
        public IDisposable TagWriterDevice { get; set; }

        /// <summary>
        /// Rebuilt by UpdateLineData on every accepted selection, and null when there is no current
        /// session.
        /// </summary>
        IEnumerable<EventLineData> _eventLineData = null;

        protected ILogView _view;
        protected IEventAggregator _messenger;
        protected IAppPrincipal _principal;
        /// <summary>
        /// Back invokes this directly, so it must be assigned before Back is called, or a
        /// NullReferenceException follows.
        /// </summary>
        protected Action<IEventAggregator, IDisposable> _goback;
        /// <summary>
        /// Backing field for SelectedIndex. CurrentSession indexes the list with it.
        /// </summary>
        protected int _index;
        protected PressureScale _pressureUnits;
        TimeSpan _workingTime = TimeSpan.Zero;
        protected double _axisXGridSpacing = 1;
        protected bool _showAxisXLabels = true;

        /// <summary>
        /// The pressure unit and both telemetry thresholds come from the global settings mapper
        /// resolved through the service locator. Each instance builds its own alarm-type map of
        /// label and brush.
        /// </summary>
        protected LogViewModelBase(IIncidentReportFactory reportFactory)
        :base()
        {
            _reportFactory = reportFactory;
            // Stored in a field that LogPressure and CrosshairLabelPressure read to append the
            // unit text.
            _pressureUnits = ServiceLocator.Instance.Resolve<IGlobalSettingMapper>().PressureScale;
            var globalSetting = ServiceLocator.Instance.Resolve<IGlobalSettingMapper>();
            LowPressureThreshold = globalSetting.TelemetryLowPressureThreshold;
            MiddlePressureThreshold = globalSetting.TelemetryMiddlePressureThreshold;
            _eventLineSettings = new Dictionary<DatalogViewModel.AlarmTypes, EventLineSetting>()
            {
                {DatalogViewModel.AlarmTypes.RemainingPressureOver75Percent, new EventLineSetting(Resources.DatalogEventRemainingPressureOver75Percent, new SolidColorBrush(Colors.DarkGreen))},
                {DatalogViewModel.AlarmTypes.RemainingPressureBelow75Percent, new EventLineSetting(Resources.DatalogEventRemainingPressureBelow75Percent, new SolidColorBrush(Colors.LightGreen))},
                {DatalogViewModel.AlarmTypes.MediumPressureAlarm, new EventLineSetting(Resources.AlphaScoutLogMediumPressureAlarm, new SolidColorBrush(Colors.Yellow))},
                {DatalogViewModel.AlarmTypes.LowAirAlarm, new EventLineSetting(Resources.AlphaScoutLogLowAirAlarm, new SolidColorBrush(Colors.Red))},
                {DatalogViewModel.AlarmTypes.PressureDropAlarm, new EventLineSetting(Resources.AlphaScoutLogPressureDropAlarm, new SolidColorBrush(Colors.DarkRed))},
                {DatalogViewModel.AlarmTypes.RemainingTimeAlarm, new EventLineSetting(Resources.DatalogEventRemainingTimeAlarm, new SolidColorBrush(Colors.Orange))},
                {DatalogViewModel.AlarmTypes.PressureAlarm, new EventLineSetting(Resources.SingleLineScoutLogPressureAlarm, new SolidColorBrush(Colors.Red))},
                {DatalogViewModel.AlarmTypes.MotionPreAlarm, new EventLineSetting(Resources.AlphaScoutLogMotionPreAlarm, new SolidColorBrush(Colors.Yellow))},
                {DatalogViewModel.AlarmTypes.MotionAlarm, new EventLineSetting(Resources.AlphaScoutLogMotionAlarm, new SolidColorBrush(Colors.OrangeRed))},
                {DatalogViewModel.AlarmTypes.ManualAlarm, new EventLineSetting(Resources.AlphaScoutLogManualAlarm, new SolidColorBrush(Colors.Orange))},
                {DatalogViewModel.AlarmTypes.FreeFallAlarm, new EventLineSetting(Resources.DatalogEventFreeFallAlarm, new SolidColorBrush(Colors.OrangeRed))},
                {DatalogViewModel.AlarmTypes.EvacuationAlarm, new EventLineSetting(Resources.AlphaScoutLogEvacuation, new SolidColorBrush(Colors.Red))},
                {DatalogViewModel.AlarmTypes.EvacConfirmedAlarm, new EventLineSetting(Resources.AlphaScoutLogEvacuationConfirmed, new SolidColorBrush(Colors.Green))},
                {DatalogViewModel.AlarmTypes.WithdrawalAlarm, new EventLineSetting(Resources.DatalogEventWithdrawalAlarm, new SolidColorBrush(Colors.DarkGreen))},
                {DatalogViewModel.AlarmTypes.TemperatureAlarm, new EventLineSetting(Resources.AlphaScoutLogTemperatureAlarm, new SolidColorBrush(Colors.Yellow))},
                {DatalogViewModel.AlarmTypes.LcdTempAlarm, new EventLineSetting(Resources.AlphaScoutLogLcdTempAlarm, new SolidColorBrush(Colors.Blue))},
                {DatalogViewModel.AlarmTypes.OverhaulAlarm, new EventLineSetting(Resources.DatalogEventOverhaulAlarm, new SolidColorBrush(Colors.Yellow))},
                {DatalogViewModel.AlarmTypes.BatteryAlarm, new EventLineSetting(Resources.AlphaScoutLogBatteryAlarm, new SolidColorBrush(Colors.SaddleBrown))},
                {DatalogViewModel.AlarmTypes.ErrorAlarm, new EventLineSetting(Resources.AlphaScoutLogErrorAlarm, new SolidColorBrush(Colors.Red))},
                {DatalogViewModel.AlarmTypes.Warning, new EventLineSetting(Resources.SingleLineScoutLogWarning, new SolidColorBrush(Colors.Orange))},
                {DatalogViewModel.AlarmTypes.Info, new EventLineSetting(Resources.SingleLineScoutLogInfo, new SolidColorBrush(Colors.LightBlue))},
                {DatalogViewModel.AlarmTypes.MagneticKeyPresent, new EventLineSetting(Resources.SingleLineScoutLogMagneticKeyPresent, new SolidColorBrush(Colors.Gray))},
                {DatalogViewModel.AlarmTypes.MotionAlarmDetectionDisabled, new EventLineSetting(Resources.SingleLineScoutLogMotionAlarmDetectionDisabled, new SolidColorBrush(Colors.Black))},
                {DatalogViewModel.AlarmTypes.AcousticAlarmsDisabled, new EventLineSetting(Resources.DatalogEventAcousticAlarmIndicationDisabled, new SolidColorBrush(Colors.Black))},
                {DatalogViewModel.AlarmTypes.AltairConnection, new EventLineSetting(Resources.DatalogEventAltairConnection, new SolidColorBrush(Colors.DarkGray))},
                {DatalogViewModel.AlarmTypes.RadioLinkAlarm, new EventLineSetting(Resources.AlphaScoutLogRadioLink, new SolidColorBrush(Colors.Black))},
                {DatalogViewModel.AlarmTypes.IncidentLocationStatus, new EventLineSetting(Resources.DatalogEventStatus, new SolidColorBrush(Colors.Purple))},
            };

        }

        /// <summary>
        /// Returns null when no sessions are loaded, so the bound text shows nothing.
        /// </summary>
        public string Working
        {
            get
            {
                if (!LogSessions.Any())
                    return null;
                // Hours are whole total hours, not the hour part, so days stay in: 25 h 30 min
                // shows as "25:30".
                return $"{(int)WorkingTime.TotalHours:D2}:{WorkingTime.Minutes:D2}";
            }
        }

        public TimeSpan WorkingTime
        {
            get { return _workingTime; }
            // Working is derived from this value, so both notifications are raised to keep the
            // formatted text in step.
            set
            {
                _workingTime = value;
                NotifyOfPropertyChange (() => WorkingTime);
                NotifyOfPropertyChange(() => Working);
            }
        }

        /// <summary>
        /// Axis title: the localized label on one line and the pressure unit on the next.
        /// </summary>
        public string LogPressure
        {
            get { return Resources.AlphaScoutLogPressure + Environment.NewLine + _pressureUnits.Scale(); }
        }

        public string CrosshairLabelPressure
        {
            // The {S} and {V} tokens are kept as literal text for the chart's crosshair label,
            // followed by the pressure unit.
            get { return "{S}: {V} " + _pressureUnits.Scale(); }
        }

        public double AxisXGridSpacing
        {
            get { return _axisXGridSpacing; }
            set
            {
                _axisXGridSpacing = value;
                NotifyOfPropertyChange(() => AxisXGridSpacing);
            }
        }

        public bool ShowAxisXLabels
        {
            get { return _showAxisXLabels; }
            set
            {
                _showAxisXLabels = value;
                NotifyOfPropertyChange(() => ShowAxisXLabels);
            }
        }

        /// <summary>
        /// Upper bound for the pressure axis. It is the session maximum plus 20 percent, rounded to
        /// a hundred by CalculateMaxPressure, or 0 when nothing is selected.
        /// </summary>
        public double MaxPressure
        {
            get
            {
                return LogSessions.Any() && CurrentSession != null
                    ? CalculateMaxPressure(CurrentSession.MaxPressure)
                    : 0;
            }
        }

        /// <summary>
        /// These session accessors test only LogSessions.Any(). They rely on CurrentSession being
        /// non-null whenever the list has items.
        /// </summary>
        public DateTime? StartDate => !LogSessions.Any() ? (DateTime?) null : CurrentSession.StartDate;

        public DateTime? EndDate => !LogSessions.Any() ? (DateTime?) null : CurrentSession.EndDate;


        public List<TimeValue> PressureNormal => !LogSessions.Any() ? null : CurrentSession.PressureNormal;

        public List<TimeValue> PressureWarning => !LogSessions.Any() ? null : CurrentSession.PressureWarning;

        public List<TimeValue> PressureAlarm => !LogSessions.Any() ? null : CurrentSession.PressureAlarm;


        /// <summary>
        /// Each read builds a new collection from the session's points. It is null when there is no
        /// session or when the breathing-rate diagram is switched off.
        /// </summary>
        public ObservableCollection<TimeValue> BreathingRate =>
            CurrentSession == null || !ShowBreathingRateDiagram ? null : new ObservableCollection<TimeValue>(CurrentSession.BreathingRate);

        public ObservableCollection<TimeValue> CutOffBreathingRate =>
            CurrentSession == null || !ShowBreathingRateDiagram ? null : new ObservableCollection<TimeValue>(CurrentSession.CutOffBreathingRate);

        public int MinLiter
        {
            get
            {
                // Drops the axis minimum to -5 only when some breathing-rate point is negative.
                // Null values compare false, so they never trigger it.
                if (!LogSessions.Any() || !CurrentSession.BreathingRate.Union(CurrentSession.CutOffBreathingRate).Any(x => x.Value < 0))
                    return 0;
                return  -5;

            }
        }

        public int MaxLiter
        {
            get
            {
                // The axis maximum is 250 once any point has a non-null, non-zero value. Otherwise
                // it is 0, which leaves the axis empty.
                if (!LogSessions.Any() || !CurrentSession.BreathingRate.Union(CurrentSession.CutOffBreathingRate).Any(x => x.Value.HasValue && x.Value != 0))
                    return 0;
                return 250;
            }
        }
        
        /// <summary>
        /// Set by derived classes. It hides both breathing-rate series and collapses the diagram
        /// row through BreathingRateDiagramHeight.
        /// </summary>
        protected bool ShowBreathingRateDiagram { get; set; }

        public string BreathingRateDiagramHeight
        {
            // Grid star sizing: "1*" gives the diagram a share of the space, and "0" collapses it
            // when the diagram is off or there are no breathing-rate points.
            get { return ShowBreathingRateDiagram == false || !LogSessions.Any() || !CurrentSession.BreathingRate.Union(CurrentSession.CutOffBreathingRate).Any() ? "0" : "1*"; }
        }

        public string CrosshairLabelPressureDrop
        {
            get { return "{S}: {V} " + Resources.G1LogBreathingRateHintLiter; }
        }

        public string TagUser => !LogSessions.Any() ? null : CurrentSession.Name;

        public string TagTeam => !LogSessions.Any() ? null : CurrentSession.TeamName;

        public string DepartmentId => !LogSessions.Any() ? null : CurrentSession.DepartmentId;

        public string StationId => !LogSessions.Any() ? null : CurrentSession.StationId;

        public string SessionNumber => !LogSessions.Any() ? null : CurrentSession.SessionNumber;

        public string TaskName => !LogSessions.Any() ? null : CurrentSession.TaskName;

        public string FirstName => !LogSessions.Any() ? null : CurrentSession.FirstName;

        public string LastName => !LogSessions.Any() ? null : CurrentSession.LastName;

        /// <summary>
        /// One more than the number of alarm types that have entries, for example 3 types give 4.
        /// The null-conditional makes the whole expression null when there is no session, so ??
        /// yields 0.
        /// </summary>
        public int MaxSeriesToShow => CurrentSession?.Events.Count(x => x.Value.Any())+1 ?? 0;

        public bool ShowPressureXLabels
        {
            // The pressure chart shows its own X labels only when the current session has no
            // events at all.
            get { return CurrentSession != null && !CurrentSession.Events.Any(x => x.Value.Any()); }
        }

        public IEnumerable<EventLineData> EventLines => _eventLineData;

        /// <summary>
        /// Height of the event chart: 20 plus 23 per alarm type with entries, so 2 types give 66.
        /// No session, or no events, gives 0.
        /// </summary>
        public int SeriesHeight
        {
            get
            {
                if (CurrentSession == null) return 0;

                var count = CurrentSession.Events.Count(x => x.Value.Any());

                if (count == 0)
                    return 0;
                else
                    return 20+(count*23);
            }
        }
        /// <summary>
        /// The setter ignores the value when there are no sessions or when it is at or past the
        /// end, and clamps negatives to 0. With 3 sessions, -2 selects 0, and 3 is ignored without
        /// any notification.
        /// </summary>
        public virtual int SelectedIndex
        {
            get { return _index; }
            set
            {
                if(LogSessions.Count == 0)
                    return;
                if(value >= LogSessions.Count)
                    return;

                    _index = value >= 0 ? value : 0;
                    NotifyOfPropertyChange(() => EndDate);
                    NotifyOfPropertyChange(() => LogPressure);
                    NotifyOfPropertyChange(() =>  MaxPressure);
                    NotifyOfPropertyChange(() => PressureNormal);
                    NotifyOfPropertyChange(() => PressureAlarm);
                    NotifyOfPropertyChange(() => PressureWarning);
                    NotifyOfPropertyChange(() => BreathingRate);
                    NotifyOfPropertyChange(() => CutOffBreathingRate);
                    NotifyOfPropertyChange(() => MinLiter);
                    NotifyOfPropertyChange(() => MaxLiter);
                    NotifyOfPropertyChange(() => BreathingRateDiagramHeight);
                NotifyOfPropertyChange(() => Origin);
                NotifyOfPropertyChange(() => SerialNumber);

                    NotifyOfPropertyChange(() => StartDate);
                    NotifyOfPropertyChange(() => TagTeam);
                    NotifyOfPropertyChange(() => TagUser);
                    NotifyOfPropertyChange(() => TagWriterDevice);
                    NotifyOfPropertyChange(() => Working);
                    NotifyOfPropertyChange(() => WorkingTime);
                    NotifyOfPropertyChange(() => DepartmentId);
                    NotifyOfPropertyChange(() => StationId);
                    NotifyOfPropertyChange(() => TaskName);
                    NotifyOfPropertyChange(() => FirstName);
                    NotifyOfPropertyChange(() => LastName);
                    NotifyOfPropertyChange(() => SessionNumber);

                    // Must run before the EventLines notification, so the binding reads the
                    // rebuilt list.
                    UpdateLineData();


                    NotifyOfPropertyChange(() => EventLines);


                NotifyOfPropertyChange(() => MaxSeriesToShow);
                NotifyOfPropertyChange(() => SeriesHeight);

                NotifyOfPropertyChange(() => ShowPressureXLabels);


                // CurrentSession is non-null here because _index was just set inside the list's
                // bounds. Duration up to 5 gives spacing 1, 6 through 10 gives 2, and larger
                // values give 5, so 8 gives 2 and 12 gives 5.
                if (CurrentSession.Duration <= 5)
                {
                    AxisXGridSpacing = 1;
                } else if (CurrentSession.Duration >= 6 && CurrentSession.Duration <= 10)
                {
                    AxisXGridSpacing = 2;
                }
                else
                {
                    AxisXGridSpacing = 5;
                 }
                
            }
        }
        public DatalogViewModel CurrentSession
        {
            get
            {
                // The bounds check goes through the virtual SelectedIndex getter, while the
                // element is read with _index.
                if (LogSessions == null || SelectedIndex < 0 || LogSessions.Count < SelectedIndex + 1)
                    return null;
                return LogSessions[_index];
            }
        }

        public List<DatalogViewModel> Items
        {
            get
            {
                // Returns null for an empty list. Otherwise it returns the first ten as a new
                // list, or the LogSessions instance itself when all are shown.
                if (LogSessions.Count > 0)
                {
                    if (_onlyTenFirst)
                        return LogSessions.Take(10).ToList();

                    return LogSessions;

                }

                return null;
            }
            set
            {
                // A null value throws from OrderByDescending. For an empty list, the SelectedIndex
                // assignment below returns early and raises no session notifications.
                LogSessions = value.OrderByDescending(x => x.StartDate).ToList();
                // Selecting index 0 refreshes every session-dependent property and the event lines
                // for the newest session.
                SelectedIndex = 0;

                NotifyOfPropertyChange(() => Items);
                NotifyOfPropertyChange(() => ShowOnlyTenItems);
                NotifyOfPropertyChange(() => MoreLessText);
            }
        }

        public virtual bool ShowOnlyTenItems
        {
            // True whenever more than ten sessions exist, whatever the current toggle state, so
            // the more/less control stays available in both directions.
            get { return LogSessions.Count > 10; }
        }

        public virtual string MoreLessText
        {
            get { return _onlyTenFirst ? Resources.AlphaScoutLogShowMore : Resources.AlphaScoutLogShowLess; }
        }

        public DateTime? Origin
        {
            get { return _origin;}
            set
            {
                _origin = value;
                NotifyOfPropertyChange(() => Origin);
            }
        }

        public string SerialNumber
        {
            get
            {
                // Unlike the other session accessors, this returns an empty string rather than
                // null when no sessions are loaded.
                if (!LogSessions.Any())
                    return string.Empty;
                return CurrentSession.SerialNumber;
            }
        }

        /// <summary>
        /// Toggles rather than only expanding, so a second call returns the list to ten items.
        /// </summary>
        public virtual void ShowAllItems()
        {
            _onlyTenFirst = !_onlyTenFirst;
            NotifyOfPropertyChange(() => ShowOnlyTenItems);
            NotifyOfPropertyChange(() => MoreLessText);
            NotifyOfPropertyChange(() => Items);
        }

        public abstract void Print();

        public abstract IEnumerable<IResult> ExportPdf();

        public virtual void Back()
        {
            _goback.Invoke(_messenger, TagWriterDevice);
        }

        protected override void OnViewAttached(object view, object context)
        {
            // Only a view implementing ILogView is kept. Otherwise _view keeps its earlier value,
            // and GetReportModel then cannot reach the chart.
            var v = view as ILogView;
            if (v != null)
            {
                _view = v;
            }
            base.OnViewAttached(view, context);
        }

        int CalculateMaxPressure(int p)
        {
            // Adds 20 percent and rounds to the nearest hundred. For p = 300, 1.2 × 300 / 100 =
            // 3.6 rounds to 4, giving 400. For p = 250 the result is 300.
            return 100 * (int)Math.Round(1.2 * p / 100d);
        }

        /// <summary>
        /// Builds one line series per alarm type that has entries, then pads with empty series.
        /// This keeps the list at one entry per AlarmTypes member.
        /// </summary>
        private void UpdateLineData()
        {
            if (CurrentSession == null)
            {
                _eventLineData = null;
                return;
            }

            List<EventLineData> lines = new List<EventLineData>();
            int pointValue = 1;
            // Keys are taken in descending order, so the highest alarm type is row 1. If only
            // types A < C have entries, C plots at 1 and A at 2.
            foreach (var kvp in CurrentSession.Events.OrderByDescending(y => y.Key).Where(x => x.Value.Any()))
            {
                // Replaces every non-null point value with the row number, so each alarm type
                // draws as a flat line at its own height. Null points stay as gaps.
                kvp.Value.Where(x => x.Value.HasValue).ForEach(x => x.Value = pointValue);
                pointValue++;
                lines.Add(new EventLineData(_eventLineSettings[kvp.Key].LabelText, _eventLineSettings[kvp.Key].Color, kvp.Value));
            }

            // Empty series fill the remaining slots. A negative count skips the loop.
            var count = Enum.GetValues(typeof(DatalogViewModel.AlarmTypes)).Length - lines.Count;
            for (int i = 0; i < count; i++)
            {
                lines.Add(new EventLineData());
            }

            _eventLineData = lines;
        }

        /// <summary>
        /// A one-step coroutine that shows the save-error message together with the exception's
        /// text.
        /// </summary>
        protected IEnumerable<IResult> FileExportFailed(Exception e)
        {
            yield return
                new MessengerErrorRoutine(Resources.MessageDataErrorDuringSave , e.Message);
        }

        protected IEnumerable<IResult> OpenExportedFile(string filePath)
        {
            // Yields nothing when the file is missing, so no prompt appears. Process.Start runs
            // only after the coroutine runner resumes the iterator past the confirmation result.
            if (System.IO.File.Exists(filePath))
            {
                yield return
                    new MessengerConfirmationRoutine(Resources.AlphaScoutLogOpenExportedFile);

                Process.Start(filePath);
            }
            else
            {
                yield break;
            }
        }

        protected IEnumerable<IResult> OpenExportedFile(string filePath1, string filePath2)
        {
            // Both files must exist. If either is missing, nothing is offered or opened.
            if (System.IO.File.Exists(filePath1) && System.IO.File.Exists(filePath2))
            {
                yield return
                    new MessengerConfirmationRoutine(Resources.AlphaScoutLogOpenExportedFile);

                Process.Start(filePath1);
                Process.Start(filePath2);
            }
            else
            {
                yield break;
            }
        }

        /// <summary>
        /// The default returns null. GetReportModel uses the result without a null check, so a
        /// derived class that reaches GetReportModel must override this.
        /// </summary>
        protected virtual IIncidentReportModel InitializeReportModel()
        {
            return null;
        }

        /// <summary>
        /// Renders the chart for a report. It shows X-axis labels, forces the light theme, sizes
        /// the chart's parent to 600 by 450, lays out and captures the image. It then restores size
        /// and theme and lays out again. X labels end up hidden whatever their earlier state.
        /// </summary>
        protected virtual IIncidentReportModel GetReportModel()
        {
            ShowAxisXLabels = true;
            bool lightThemeEnabled = false;
            if (ThemeManager.Instance.ThemeType == ThemeType.Dark)
            {
                lightThemeEnabled = true;
                ThemeManager.Instance.Light(ThemeManager.Instance.Accent);
            }

            // Requires an attached view whose LogChart sits directly inside a DockPanel. Any other
            // parent makes the cast null, and the next line throws.
            var parentcontrol = VisualTreeHelper.GetParent(_view.LogChart) as DockPanel;
            var width = parentcontrol.Width;
            var height = parentcontrol.Height;
            parentcontrol.Width = 600;
            parentcontrol.Height = 450;
            
            // Forces measure and arrange immediately, so the diagram's ActualHeight and its
            // rendering reflect the 600 by 450 size before the capture.
            parentcontrol.UpdateLayout();
            var reportModel = InitializeReportModel();
            // The image width is fixed at 600. The height follows the diagram's laid-out height at
            // the temporary size.
            reportModel.GraphImage = GetByteImageRepresentationFor(_view.Diagram, 600, (int)_view.Diagram.ActualHeight);
            ShowAxisXLabels = false;
            parentcontrol.Width = width;
            parentcontrol.Height = height;

            // Switches back to dark only if this method changed it, so a light theme chosen by the
            // user is left as it was.
            if (lightThemeEnabled)
            {
                ThemeManager.Instance.Dark(ThemeManager.Instance.Accent);
            }
            // A second layout pass restores the on-screen chart to its earlier size and theme.
            parentcontrol.UpdateLayout();
            return reportModel;
        }

        /// <summary>
        /// Draws a white background, then the visual through a VisualBrush, which by default
        /// stretches to fill the rectangle. The result is rendered to a bitmap and returned as
        /// BMP-encoded bytes.
        /// </summary>
        private byte[] GetByteImageRepresentationFor(Visual source, int imageWidth, int imageHeight)
        {
            VisualBrush sourceBrush = new VisualBrush(source);

            DrawingVisual drawingVisual = new DrawingVisual();
            DrawingContext drawingContext = drawingVisual.RenderOpen();

            // The white fill comes first, so transparent areas of the chart appear white in the
            // image.
            drawingContext.DrawRectangle(new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255)), null,
                new System.Windows.Rect(0, 0, imageWidth, imageHeight));

            drawingContext.DrawRectangle(sourceBrush, null,
                new System.Windows.Rect(0, 0, imageWidth, imageHeight));


            drawingContext.Close();

            // At 96 dpi one device-independent unit equals one pixel, so the bitmap is exactly
            // imageWidth by imageHeight pixels.
            RenderTargetBitmap bmpatrRenderTargetBitmap =
                new RenderTargetBitmap(imageWidth, imageHeight, 96, 96, PixelFormats.Pbgra32);

            BmpBitmapEncoder bmpEncoder = new BmpBitmapEncoder();

            bmpatrRenderTargetBitmap.Render(drawingVisual);

            byte[] imageBytes;

            // The encoder writes into a memory stream, and ToArray copies its contents before the
            // stream is disposed.
            using (MemoryStream ms = new MemoryStream())
            {
                BitmapFrame image = BitmapFrame.Create(bmpatrRenderTargetBitmap);

                bmpEncoder.Frames.Add(image);
                bmpEncoder.Save(ms);
                ms.Flush();
                imageBytes = ms.ToArray();
            }

            return imageBytes;
        }
    }
}
