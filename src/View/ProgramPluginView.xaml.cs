/*
 * Binds the settings view to a ProgramPlugin and draws each of its MonitorViewModels onto the
 * MonitorView canvas. Each monitor becomes a grey outlined rectangle at the view model's scaled
 * position, labelled with its device name.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace AKProgramPlugin.View
{
    /// <summary>
    /// Interaction logic for ProgramPluginView.xaml
    /// </summary>
    public partial class ProgramPluginView
    {
        private ProgramPlugin _plugin;

        public ProgramPluginView(ProgramPlugin plugin)
        {
            _plugin = plugin;
            // The data context is set before InitializeComponent, so the markup's bindings resolve
            // against the plugin from the start.
            this.DataContext = _plugin;
            InitializeComponent();
            // MonitorVMs must already be filled here; ProgramPlugin builds that collection before
            // it creates this view.
            DrawMonitors();
        }

        private void DrawMonitors()
        {
            var mainMonitorBrush = new SolidColorBrush(Color.FromRgb(231, 101, 51));
            var regularMonitorBrush = new SolidColorBrush(Color.FromRgb(73, 73, 73));
            foreach (var monitor in _plugin.MonitorVMs)
            {
                var rect = new Rectangle
                {
                    Stroke = new SolidColorBrush(Colors.Black),
                    StrokeThickness = 2.0,
                    Fill = regularMonitorBrush,
                    Width = monitor.MonitorWidth,
                    Height = monitor.MonitorHeight
                };

                var descr = new TextBlock
                {
                    Text = monitor.Description,
                    Foreground = mainMonitorBrush
                };
                

                Canvas.SetLeft(descr, monitor.XPosition);
                Canvas.SetTop(descr, monitor.YPosition);

                Canvas.SetLeft(rect, monitor.XPosition);
                Canvas.SetTop(rect, monitor.YPosition);

                // Adding the label after its rectangle draws the text above the rectangle.
                MonitorView.Children.Add(rect);
                MonitorView.Children.Add(descr);
            }
        }
    }
}
