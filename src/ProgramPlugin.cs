using AKProgramPlugin.View;
using AKProgramPlugin.WindowPosition;
using AudaicaKeyboardCommon.Interfaces;
using AudaicaKeyboardCommon.Utilities;
using AudaicaKeyboardCommon.ViewModels;
using Microsoft.Win32;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Color = System.Windows.Media.Color;
using ColorConverter = System.Windows.Media.ColorConverter;
using Icon = System.Drawing.Icon;
using Image = System.Windows.Controls.Image;

namespace AKProgramPlugin
{
    /// <summary>
    /// Only members marked DataMember are saved; everything tagged IgnoreDataMember is rebuilt from
    /// the current screens in Initialize.
    /// </summary>
    [DataContract(Namespace = ""), KnownType(typeof(MonitorPosition))]
    public class ProgramPlugin : BasePlugin
    {
        #region Fields
        private string _programPath;
        private string _programParams;
        private bool _startOnlyOnce;
        private System.Windows.Media.ImageSource _applicationIcon;
        private MonitorPosition _monitorPosition;
        private System.Windows.Forms.Screen _selectedMonitor;
        private string _monitorName;
        private double _totalMonitorWidth;
        private double _maxMonitorHeight;
        private System.Collections.ObjectModel.ObservableCollection<MonitorViewModel> _monitors;        
        #endregion

        #region Constructor

        /// <summary>
        /// C'tor
        /// </summary>
        public ProgramPlugin() : base(nameof(ProgramPlugin), "Plugin to start external programs")
        {
            // Initialize is called again by Clone on a fresh instance, so it must be safe to run
            // more than once.
            Initialize();
        }

        /// <summary>
        /// Lists all monitors
        /// </summary>
        [IgnoreDataMember]
        public System.Windows.Forms.Screen[] AvailableMonitors { get { return System.Windows.Forms.Screen.AllScreens; } }

        /// <summary>
        /// List the available window positions
        /// </summary>
        [IgnoreDataMember]
        public System.Collections.Generic.IEnumerable<MonitorPosition> AvailableMonitorPositions
        {
            get
            {
                return System.Enum.GetValues(typeof(MonitorPosition)).Cast<MonitorPosition>();
            }
        }

        /// <summary>
        /// Sets/Gets the application icon
        /// </summary>
        [IgnoreDataMember]
        public System.Windows.Media.ImageSource ApplicationIcon
        {
            get { return _applicationIcon; }
            set
            {
                _applicationIcon = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Sets/Gets the preferred monitor
        /// </summary>
        [IgnoreDataMember]
        public System.Windows.Forms.Screen SelectedMonitor
        {
            get => _selectedMonitor; set
            {
                _selectedMonitor = value;
                // Keeps the saved name in step with the chosen screen; a null screen keeps the
                // name, so the monitor is found again once it is attached.
                MonitorName = value?.DeviceName ?? MonitorName;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets/Sets the total width of all monitors
        /// </summary>
        [IgnoreDataMember]
        public double TotalMonitorWidth
        {
            get => _totalMonitorWidth; set
            {
                _totalMonitorWidth = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets/Sets the max height of all monitors
        /// </summary>
        [IgnoreDataMember]
        public double MaxMonitorHeight
        {
            get => _maxMonitorHeight; set
            {
                _maxMonitorHeight = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Monitor view models
        /// </summary>
        [IgnoreDataMember]
        public System.Collections.ObjectModel.ObservableCollection<MonitorViewModel> MonitorVMs
        {
            get => _monitors; set
            {
                _monitors = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region DataMembers

        /// <summary>
        /// If set the program starts only once. If the program is already running it will be
        /// moved to the preferred position. If set to false, the program always starts a new instance
        /// </summary>
        [DataMember]
        public bool StartOnlyOnce
        {
            get => _startOnlyOnce; set
            {
                _startOnlyOnce = value;
                OnPropertyChanged();
                NotifyPluginValueChanged();
            }
        }

        /// <summary>
        /// The preferred monitor position of the program
        /// </summary>
        [DataMember]
        public MonitorPosition MonitorPosition
        {
            get => _monitorPosition; set
            {
                _monitorPosition = value;
                OnPropertyChanged();
                NotifyPluginValueChanged();
            }
        }

        /// <summary>
        /// Gets/Sets the preferred monitor name
        /// </summary>
        [DataMember]
        public string MonitorName
        {
            get => _monitorName; set
            {
                _monitorName = value;
                OnPropertyChanged();
                NotifyPluginValueChanged();
            }
        }

        /// <summary>
        /// Program Path
        /// </summary>
        [DataMember]
        public string ProgramPath
        {
            get => _programPath;
            set
            {
                _programPath = value;
                // Refreshes the icon whenever the path changes, including when the value is
                // restored from saved settings.
                SetImage(value);
                OnPropertyChanged();
                NotifyPluginValueChanged();
            }
        }

        /// <summary>
        /// Program Params
        /// </summary>
        [DataMember]
        public string ProgramParams
        {
            get => _programParams;
            set
            {
                _programParams = value;
                OnPropertyChanged();
                NotifyPluginValueChanged();
            }
        }
        #endregion

        #region commands

        /// <summary>
        /// Command to select program path
        /// </summary>
        public System.Windows.Input.ICommand SelectPathCommand { get; private set; }
        #endregion

        public override IASDPlugin Clone()
        {
            var cloned = new ProgramPlugin();
            cloned.Initialize();

            return cloned;
        }

        /// <summary>
        /// Initialize the plugin
        /// </summary>
        public override void Initialize()
        {
            // Call base intializer
            base.Initialize();

            // Set commands to execute
            this.Execute = ExecuteProgram;
            // Commands are created here, not in the constructor, so that every call to Initialize
            // yields working commands.
            SelectPathCommand = new RelayCommand((o) => { SelectExecutionPath(); });

            MonitorVMs = new System.Collections.ObjectModel.ObservableCollection<MonitorViewModel>();
            foreach (var monitor in AvailableMonitors)
            {
                MonitorVMs.Add(new MonitorViewModel(monitor));
            }

            // Sizes the sketch canvas: widths are summed because the monitors are assumed side by
            // side, heights use the tallest.
            TotalMonitorWidth = MonitorVMs.Select(x => x.MonitorWidth).Sum();
            // Max throws on an empty sequence, so this relies on at least one screen being
            // reported.
            MaxMonitorHeight = MonitorVMs.Select(x => x.MonitorHeight).Max();

            // register the custom plugin view
            this.Content = new ProgramPluginView(this);
            // With no saved name the primary screen is chosen, which also stores its DeviceName in
            // MonitorName.
            if (MonitorName == null)
                SelectedMonitor = System.Windows.Forms.Screen.PrimaryScreen;

            // Looks up the saved name among the current screens. When that monitor is no longer
            // attached the result is null and MonitorName is kept.
            SelectedMonitor = System.Windows.Forms.Screen.AllScreens.FirstOrDefault(s => s.DeviceName == this.MonitorName);
            SetImage(ProgramPath);

            // Falls back to the bundled icon when no program is set or the file is missing.
            if (this.ApplicationIcon == null)
                LoadSvgIcon<ProgramPlugin>("AKProgramPlugin.Resources.code.svg");
        }

        private void SelectExecutionPath()
        {
            // Configure open file dialog box
            var openFileDialog = new System.Windows.Forms.OpenFileDialog
            {
                Filter = "Programme|*.exe",
                Title = "Select Program",
                Multiselect = false
            };

            // Show open file dialog box
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.ProgramPath = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// Checks the process defined by programPath and adjusts its position if the process is already running
        /// and MonitorPosition is set. If MonitorPosition of this instance is not set the program will be left on its 
        /// current monitor and position. If the process is not already running it will be started.
        /// </summary>
        public void ExecuteProgram()
        {
            // Without an existing file there is nothing to start or match, so the key does
            // nothing.
            if (string.IsNullOrWhiteSpace(ProgramPath) || !File.Exists(ProgramPath))
                return;

            try
            {
                // Processes are matched by file name only, so any running program with the same
                // exe name counts, whatever its folder.
                var processes = System.Diagnostics.Process.GetProcessesByName(Path.GetFileNameWithoutExtension(this.ProgramPath));
                // SelectedMonitor is null when the saved monitor is gone; the primary screen is
                // used then.
                var monitor = SelectedMonitor ?? System.Windows.Forms.Screen.PrimaryScreen;

                // If the current program is already running and we use a predefined position we just 
                // move the programm to the desired location.
                if (processes != null && processes.Length > 0 && MonitorPosition != MonitorPosition.Default)
                {
                    // Every matching process with a main window is moved to the same area, so
                    // several instances end up stacked.
                    foreach (var p in processes)
                    {
                        // If programm is minized, it has no MainWindowHandle. In that case it is skipped.
                        if (p.MainWindowHandle == System.IntPtr.Zero)
                            continue;

                        // Bring to front
                        BringToFront(p.MainWindowHandle);

                        var location = GetWindowPosition(this.MonitorPosition, monitor.WorkingArea);
                        MoveWindow(p.MainWindowHandle, location.X, location.Y, location.Width, location.Height, true);
                    }
                }

                // With StartOnlyOnce set and an instance already running, no new process is
                // started.
                if (processes == null || processes.Length == 0 || StartOnlyOnce == false)
                {
                    using (var process = new System.Diagnostics.Process())
                    {
                        process.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                        process.StartInfo.FileName = this.ProgramPath;
                        process.StartInfo.Arguments = this.ProgramParams;
                        // Start throws for files that cannot be run; every exception in this method is
                        // swallowed, so a key press never fails loudly.
                        process.Start();

                        // Wait for the process to prepare itself to accept windows messages
                        process.WaitForInputIdle();

                        // After our programm started, move it to the desired position, if a position was selected.                    
                        if (MonitorPosition != MonitorPosition.Default)
                        {
                            var location = GetWindowPosition(this.MonitorPosition, monitor.WorkingArea);
                            MoveWindow(process.MainWindowHandle, location.X, location.Y, location.Width, location.Height, true);
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Brings a window to the front
        /// </summary>
        /// <param name="handle"></param>
        private static void BringToFront(System.IntPtr handle)
        {
            SetForegroundWindow(handle);
        }

        /// <summary>
        /// Retrieves the applications icon from the executable
        /// and converts it to a WPF ImageSource
        /// </summary>
        /// <param name="exePath"></param>
        private void SetImage(string exePath)
        {
            if (!File.Exists(exePath))
            {
                ApplicationIcon = null;
                return;
            }
            // Uses the icon the shell would show for the file and stores it as PNG, since WPF
            // cannot use a GDI bitmap directly.
            using (Icon icon = Icon.ExtractAssociatedIcon(exePath))
            using (Bitmap bitmap = icon.ToBitmap())
            {
                var stream = new MemoryStream();
                bitmap.Save(stream, ImageFormat.Png);
                this.ApplicationIcon = System.Windows.Media.Imaging.BitmapFrame.Create(stream);
                base.PluginIcon = ApplicationIcon;
            }
        }

        /// <summary>
        /// Gets the start position based on the selected preferences
        /// </summary>
        /// <param name="position"></param>
        /// <param name="monitorBounds"></param>
        /// <returns></returns>
        private System.Drawing.Rectangle GetWindowPosition(MonitorPosition position, System.Drawing.Rectangle monitorBounds)
        {
            // Default and unknown values give an empty rectangle at 0,0.
            var placement = new System.Drawing.Rectangle();

            switch (position)
            {
                case MonitorPosition.FullScreen:
                    // Bounds come from the working area, so the taskbar stays visible.
                    placement = monitorBounds;
                    break;
                case MonitorPosition.Left:
                    placement.X = monitorBounds.X;
                    placement.Y = monitorBounds.Y;
                    // Integer halving drops the odd pixel: a width of 1921 gives two halves of
                    // 960.
                    placement.Width = monitorBounds.Width / 2;
                    placement.Height = monitorBounds.Height;
                    break;
                case MonitorPosition.Right:
                    // The right half starts at X + Width/2: a 1920 wide area at X = 1920 places it
                    // at 2880.
                    placement.X = monitorBounds.X + (monitorBounds.Width / 2);
                    placement.Y = monitorBounds.Y;
                    placement.Width = monitorBounds.Width / 2;
                    placement.Height = monitorBounds.Height;
                    break;
                case MonitorPosition.Bottom:
                    placement.X = monitorBounds.X;
                    placement.Y = monitorBounds.Y + (monitorBounds.Height / 2);
                    placement.Width = monitorBounds.Width;
                    placement.Height = monitorBounds.Height / 2;
                    break;
                case MonitorPosition.Top:
                    placement.X = monitorBounds.X;
                    placement.Y = monitorBounds.Y;
                    placement.Width = monitorBounds.Width;
                    placement.Height = monitorBounds.Height / 2;
                    break;
                case MonitorPosition.TopLeft:
                    placement.X = monitorBounds.X;
                    placement.Y = monitorBounds.Y;
                    placement.Width = monitorBounds.Width / 2;
                    placement.Height = monitorBounds.Height / 2;
                    break;
                case MonitorPosition.TopRight:
                    placement.X = monitorBounds.X + (monitorBounds.Width / 2);
                    placement.Y = monitorBounds.Y;
                    placement.Width = monitorBounds.Width / 2;
                    placement.Height = monitorBounds.Height / 2;
                    break;
                case MonitorPosition.BottomLeft:
                    placement.X = monitorBounds.X;
                    placement.Y = monitorBounds.Y + (monitorBounds.Height / 2);
                    placement.Width = monitorBounds.Width / 2;
                    placement.Height = monitorBounds.Height / 2;
                    break;
                case MonitorPosition.BottomRight:
                    placement.X = monitorBounds.X + (monitorBounds.Width / 2);
                    placement.Y = monitorBounds.Y + (monitorBounds.Height / 2);
                    placement.Width = monitorBounds.Width / 2;
                    placement.Height = monitorBounds.Height / 2;
                    break;
                default:
                    break;
            }

            return placement;
        }

        [DllImport("user32.dll", SetLastError = true)]
        internal static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
    }
}
