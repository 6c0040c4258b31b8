using AKProgramPlugin.WindowPosition;
using System.Windows;

namespace AKProgramPlugin.View
{
    /// <summary>
    /// Interaction logic for MonitorView.xaml
    /// </summary>
    public partial class MonitorView
    {
        public MonitorView()
        {
            InitializeComponent();
            // Reads DataContext straight after InitializeComponent; it is null here unless
            // inherited later, and the cast then yields null.
            var vm = (MonitorViewModel)DataContext;
        }
    }
}
