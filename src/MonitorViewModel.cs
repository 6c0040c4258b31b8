/*
 * Holds one screen's bounds scaled down by SCALE for a small monitor map, plus its primary flag,
 * device name and a selection flag. The constructor reads all values from a Windows Forms Screen
 * once. After that, each setter calls OnPropertyChanged only when the new value differs from the
 * stored one, so bound views refresh only on real changes.
 */
using AudaicaKeyboardCommon.ViewModels;
using System.Windows.Forms;

namespace AKProgramPlugin
{
    public class MonitorViewModel : ViewModelBase
    {
        /// <summary>
        /// Factor from screen pixels to drawing units: a 1920 by 1080 screen becomes 96 by 54.
        /// </summary>
        private const double SCALE = 0.05;
        private bool _isSelected;
        private bool _isMain;
        private double _monitorWidth;
        private double _monitorHeight;
        private double _xPosition;
        private double _yPosition;
        private string _description;

        public MonitorViewModel(Screen screen)
        {
            MonitorWidth = screen.Bounds.Width * SCALE;
            MonitorHeight = screen.Bounds.Height * SCALE;
            // Adds the monitor's own scaled width to its scaled left edge: a 1920-wide screen at X
            // = 0 gives 96, and one at X = 1920 gives 96 + 96 = 192. MonitorWidth must already be
            // set above for this to hold.
            XPosition = (MonitorWidth) + (screen.Bounds.X * SCALE);
            // Y is only scaled, with no offset, so a screen placed above the primary one has a
            // negative YPosition.
            YPosition = (screen.Bounds.Y * SCALE);
            IsMain = screen.Primary;
            Description = screen.DeviceName;
        }

        public bool IsSelected
        {
            get => _isSelected; set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool IsMain
        {
            get => _isMain; set
            {
                if (_isMain != value)
                {
                    _isMain = value;
                    OnPropertyChanged();
                }
            }
        }

        public double MonitorWidth
        {
            get => _monitorWidth; set
            {
                if (_monitorWidth != value)
                {
                    _monitorWidth = value;
                    OnPropertyChanged();
                }
            }
        }

        public double MonitorHeight
        {
            get => _monitorHeight; set
            {
                if (_monitorHeight != value)
                {
                    _monitorHeight = value;
                    OnPropertyChanged();
                }
            }
        }

        public double XPosition
        {
            get => _xPosition; set
            {
                if (_xPosition != value)
                {
                    _xPosition = value;
                    OnPropertyChanged();
                }
            }
        }

        public double YPosition
        {
            get => _yPosition; set
            {
                if (_yPosition != value)
                {
                    _yPosition = value;
                    OnPropertyChanged();
                }
            }
        }

        public string Description
        {
            get => _description; set
            {
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged();
                }
            }                
        }
    }
}
