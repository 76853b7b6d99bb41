/*
 * Drives the replay of one recorded incident. It builds a ReplayDB for the replay's ID and exposes
 * its position, speed, transport buttons and alarm tick marks as bindable properties. ReplayDB
 * events are turned into property-change notifications and passed on to the callbacks given to the
 * constructor. Slider moves are held back by a 500 ms timer so that only the last value of a drag
 * leads to a jump.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Media;
using System.Windows.Threading;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    [Export(typeof(TelemetryReplayViewModel))]
    public class TelemetryReplayViewModel : ViewModelBase
    {
        /// <summary>
        /// Debounce timer for slider input; while it runs, the slider shows the pending value
        /// instead of the replay position.
        /// </summary>
        private readonly DispatcherTimer valueChangedTimer = new DispatcherTimer();
        private readonly ReplayDB _db;
        /// <summary>
        /// Alarm times are read once when the replay is opened; later ticks and alarm jumps use
        /// this snapshot.
        /// </summary>
        private readonly DateTime[] _alarms;
        private readonly Action _resetTelemetry;
        private readonly Action<DateTime> _setNow;
        private double tempValueOfSlider;

        public TelemetryReplayViewModel(ReplayModel replayModel, Action resetTelemetry, Action<DateTime> setNow, Action hideAlarms, Action clearNotifications)
        {
            _db = new ReplayDB(replayModel.ID, new ServiceBusFactory(ServiceBusEndPointNames.TelemetryClient));

            _alarms = _db.IncidentAlarms;
            _resetTelemetry = resetTelemetry;
            _setNow = setNow;

            // 500 ms is the quiet time after the last slider change before the replay jumps.
            valueChangedTimer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            valueChangedTimer.Tick += ValueChanged;


            // Any change in transport state can enable or disable any button, so every Can*
            // property is raised.
            _db.ButtonStateChange += (sender, args) =>
            {
                NotifyOfPropertyChange(() => CanSlower);
                NotifyOfPropertyChange(() => CanFaster);

                NotifyOfPropertyChange(() => CanJumpBackwards);
                NotifyOfPropertyChange(() => CanJumpForewards);

                NotifyOfPropertyChange(() => CanPause);
                NotifyOfPropertyChange(() => CanPlay);
                NotifyOfPropertyChange(() => CanStop);
            };
            _db.AccelerationChange += (sender, args) => NotifyOfPropertyChange(() => Accelerator);
            // Each replay time step refreshes the slider, the clock and the jump buttons, and
            // passes the new time to the caller through setNow.
            _db.ReplayTimeChange += (sender, args) =>
            {
                NotifyOfPropertyChange(() => SliderValue);
                NotifyOfPropertyChange(() => IncidentNow);

                NotifyOfPropertyChange(() => CanJumpBackwards);
                NotifyOfPropertyChange(() => CanJumpForewards);

                _setNow(IncidentNow);
            };
            _db.ResetTelemetry += (sender, args) => { _resetTelemetry(); };
            _db.HideAlarms = hideAlarms;
            _db.ClearNotifications = clearNotifications;

            // Raised once so bindings read the initial range and position from the freshly loaded
            // database.
            NotifyOfPropertyChange(() => SliderValue);
            NotifyOfPropertyChange(() => SliderMinimum);
            NotifyOfPropertyChange(() => SliderMaximum);
            NotifyOfPropertyChange(() => IncidentNow);
        }

        public void SetDbAlarm(DateTime alarmShown)
        {
            _db.AlarmShown = alarmShown;
        }

        public DoubleCollection SliderTicks => GetAllAlarms();
        public double SliderMinimum => 0;
        public double SliderMaximum => _db.IncidentLength.TotalSeconds;

        public double SliderValue
        {
            // Returning the pending value while the timer runs keeps the thumb from snapping back
            // to the old replay time in the middle of a drag.
            get => valueChangedTimer.IsEnabled ? tempValueOfSlider : (_db.IncidentNow - _db.IncidentStart).TotalSeconds;
            set
            {
                // Disabling and then starting restarts the countdown. Values set at 0, 200 and 400
                // ms cause a single jump near 900 ms, using the 400 ms value.
                valueChangedTimer.IsEnabled = false;
                valueChangedTimer.Start();
                tempValueOfSlider = value;
            }
        }

        public DateTime IncidentDate => _db.IncidentStart;
        public DateTime IncidentNow => _db.IncidentNow;

        public bool CanJumpBackwards => _db.CanJumpBackward();
        public bool CanSlower => _db.CanSlower();
        public bool CanPause => _db.CanPause();
        public bool CanPlay => _db.CanStart();
        public bool CanStop => _db.CanStop();
        public bool CanFaster => _db.CanFaster();
        public bool CanJumpForewards => _db.CanJumpForward();
        public string Accelerator => "x" + _db.ReplayAcceleration;

        public void ButtonJumpBackwards()
        {
            // Picks the latest alarm before the current time. With alarms at 10:00 and 10:05 and
            // the time at 10:07, it jumps to 10:05.
            DateTime lastalarm = _alarms.OrderByDescending(x => x).FirstOrDefault(x => x < IncidentNow);
            // FirstOrDefault returns DateTime.MinValue when no alarm is earlier, and the replay
            // then jumps to the incident start.
            if (lastalarm != DateTime.MinValue)
            {
                _db.ReplayJump(lastalarm);
            }
            else
            {
                _db.ReplayJump(_db.IncidentStart);
            }
        }

        public void ButtonSlower()
        {
            _db.ReplaySlower();
        }

        public void ButtonPause()
        {
            _db.ReplayPause();
        }

        public void ButtonPlay()
        {
            _db.ReplayStart();
        }

        public void ButtonStop()
        {
            _db.ReplayStop();
        }

        public void ButtonFaster()
        {
            _db.ReplayFaster();
        }

        public void ButtonJumpForewards()
        {
            // Takes the first alarm later than now in the array's order; with none later, the
            // replay jumps to the incident end.
            DateTime nextalarm = _alarms.FirstOrDefault(x => x > IncidentNow);
            if (nextalarm != DateTime.MinValue)
            {
                _db.ReplayJump(nextalarm);
            }
            else
            {
                _db.ReplayJump(_db.IncidentEnd);
            }
        }

        private DoubleCollection GetAllAlarms()
        {
            var ret = new DoubleCollection();
            // Tick positions are whole seconds from the incident start. Math.Abs turns alarms
            // before the start into positive offsets, and the int cast truncates, so 12.7 s gives
            // 12.
            Array.ForEach(_alarms, x => ret.Add((int)Math.Abs((x - _db.IncidentStart).TotalSeconds)));
            return ret;
        }

        private void ValueChanged(object sender, EventArgs e)
        {
            Logger.Trace("Replay ValueChanged {0}.", tempValueOfSlider);
            valueChangedTimer.Stop();
            // Converts the slider's seconds back to an absolute time: a start of 10:00:00 and a
            // value of 90 jump to 10:01:30.
            _db.ReplayJump(_db.IncidentStart.AddSeconds(tempValueOfSlider));
        }
    }
}
