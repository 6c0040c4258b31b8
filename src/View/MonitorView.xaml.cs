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
        }
    }
}
