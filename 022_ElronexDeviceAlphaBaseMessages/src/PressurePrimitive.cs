/*
 * Pressure values that store one unit and derive the other. PressurePsiBased keeps psi,
 * PressureBarBased keeps bar, and both convert with 0.068947572931783 bar per psi. Setters ignore
 * changes of at most 0.001 in the stored unit. A real change raises PropertyChanging and then
 * PropertyChanged, each for both Psi and Bar.
 */
using System.ComponentModel;
using Elronex.Library;
namespace Elronex.Device.AlphaBase.Messages
{
    public abstract class PressureBase : IPressure
    {
        protected const double Epsilon = 0.001;
        protected const double ConversionValue = 0.068947572931783;

        public abstract double Psi { get; set; }

        public abstract double Bar { get; set; }

        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        public override string ToString()
        {
            // A PressureBarBased with Bar = 1 prints psi:14.504 / bar:1.000.
            return string.Format("psi:{0:F3} / bar:{1:F3}", Psi, Bar);
        }

        /// <summary>
        /// Orders by Psi; any argument that is not an IPressure, including null, throws
        /// ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            var pr = obj as IPressure;
            if (pr == null)
            {
                throw new System.ArgumentException("Invalid type", @"obj");
            }
            return Psi.CompareTo(pr.Psi);
        }

        /// <summary>
        /// Both names are raised because changing the one stored value changes both views.
        /// </summary>
        protected void OnPropertyChanged()
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedExEventArgs<double>(@"Psi", Psi));
                PropertyChanged(this, new PropertyChangedExEventArgs<double>(@"Bar", Bar));
            }
        }
        protected void OnPropertyChanging(double newPsiValue, double newBarValue)
        {
            if (PropertyChanging != null)
            {
                PropertyChanging(this, new PropertyChangingExEventArgs<double>(@"Psi", Psi, newPsiValue));
                PropertyChanging(this, new PropertyChangingExEventArgs<double>(@"Bar", Bar, newBarValue));
            }
        }
    }

    public class PressurePsiBased : PressureBase
    {
        private double _pressure;

        public override double Psi
        {
            get { return _pressure; }
            set
            {
                // The field starts at 0, so setting 0.0005 is ignored, and so is a change from 30
                // to 30.0005.
                if (System.Math.Abs(_pressure - value) <= Epsilon)
                    return; // do nothing
                OnPropertyChanging(value, value * ConversionValue);
                _pressure = value;
                OnPropertyChanged();
            }
        }

        public override double Bar
        {
            get { return Psi*ConversionValue; }
            set { Psi = value/ConversionValue; }
        }
    }

    public class PressureBarBased : PressureBase
    {
        private double _pressure;

        public override double Psi
        {
            get { return Bar/ConversionValue; }
            // Goes through the Bar setter, so the 0.001 threshold is in bar: a psi change below
            // about 0.0145 is ignored.
            set { Bar = value*ConversionValue; }
        }

        public override double Bar
        {
            get { return _pressure; }
            set
            {
                if (System.Math.Abs(_pressure - value) <= Epsilon)
                    return; // do nothing
                OnPropertyChanging(value/ConversionValue, value);
                _pressure = value;
                OnPropertyChanged();
            }
        }
    }
}
