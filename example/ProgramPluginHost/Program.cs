using AKProgramPlugin;
using AudaicaKeyboardCommon.Interfaces;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ProgramPluginHost
{
    /// <summary>
    /// Plays the host application for one key: restores or creates the plug-in, saves its
    /// settings when it says they changed, shows its view and calls Execute as a key press does.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            var settingsPath = args.Length > 0 ? args[0] : "ProgramPlugin.xml";
            var serializer = new DataContractSerializer(typeof(ProgramPlugin));
            var app = new Application();

            IASDPlugin plugin;
            if (File.Exists(settingsPath))
            {
                using (var file = File.OpenRead(settingsPath))
                    plugin = (ProgramPlugin)serializer.ReadObject(file);
                // Only the DataMembers were read; Initialize rebuilds the rest.
                plugin.Initialize();
            }
            else
            {
                plugin = new ProgramPlugin().Clone();
            }

            plugin.PluginValueChanged += (sender, e) =>
            {
                using (var file = File.Create(settingsPath))
                    serializer.WriteObject(file, plugin);
            };

            var icon = new Image { Width = 64, Height = 64 };
            icon.SetBinding(Image.SourceProperty, new Binding(nameof(IASDPlugin.PluginIcon)) { Source = plugin });
            var key = new Button { Content = icon };
            key.Click += (sender, e) => plugin.Execute();

            var panel = new DockPanel();
            DockPanel.SetDock(key, Dock.Left);
            panel.Children.Add(key);
            panel.Children.Add(new ContentControl { Content = plugin.Content });

            app.Run(new Window { Title = plugin.Name, Content = panel, SizeToContent = SizeToContent.WidthAndHeight });
        }
    }
}
