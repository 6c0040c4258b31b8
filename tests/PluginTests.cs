using System.Windows.Forms;
using Xunit;

namespace AKProgramPlugin.Tests
{
    /// <summary>
    /// ProgramPlugin and its views hold WPF types, which Mono cannot load; these tests reach the
    /// parts of the plug-in that run here.
    /// </summary>
    public class PluginTests
    {
        [Fact]
        public void MonitorViewModelScalesThePrimaryScreenForTheSketch()
        {
            // The README's test command runs under an Xvfb screen of 1920 x 1080.
            var screen = Screen.PrimaryScreen;
            var monitor = new MonitorViewModel(screen);

            Assert.Equal(96, monitor.MonitorWidth, 6);
            Assert.Equal(54, monitor.MonitorHeight, 6);
            Assert.Equal(96, monitor.XPosition, 6);
            Assert.Equal(0, monitor.YPosition, 6);
            Assert.True(monitor.IsMain);
            Assert.Equal(screen.DeviceName, monitor.Description);
        }

        [Fact]
        public void AssemblyHoldsTheIconThatInitializeFallsBackTo()
        {
            var names = typeof(MonitorViewModel).Assembly.GetManifestResourceNames();

            Assert.Contains("AKProgramPlugin.Resources.code.svg", names);
        }
    }
}
