using System.ComponentModel;
using System.Windows.Media;

namespace Presentation.Controls
{
    /// <summary>
    /// One slice of a PieControl: its path data (SVG path mini-language) and its fill.
    /// </summary>
    public class PieSlice : INotifyPropertyChanged
    {
        private Brush _color;

        public PieSlice(Brush color, string data)
        {
            _color = color;
            Data = Geometry.Parse(data);
        }

        public Geometry Data { get; private set; }

        public Brush Color
        {
            get { return _color; }
            set
            {
                _color = value;
                var handler = PropertyChanged;
                if (handler != null) handler(this, new PropertyChangedEventArgs("Color"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
