// Stands in for the host application's SDK: only the members that the host calls.
using System;
using System.Windows.Media;

namespace AudaicaKeyboardCommon.Interfaces
{
    /// <summary>
    /// A plug-in as the host sees it: one instance a key.
    /// </summary>
    public interface IASDPlugin
    {
        string Name { get; }

        /// <summary>
        /// Called by the host on a key press.
        /// </summary>
        Action Execute { get; }

        /// <summary>
        /// The settings view that the host shows.
        /// </summary>
        object Content { get; }

        ImageSource PluginIcon { get; }

        /// <summary>
        /// Tells the host to save the plug-in's settings.
        /// </summary>
        event EventHandler PluginValueChanged;

        /// <summary>
        /// Rebuilds what is not saved; called by the host after it restores the settings.
        /// </summary>
        void Initialize();

        /// <summary>
        /// A new instance for a new key.
        /// </summary>
        IASDPlugin Clone();
    }
}
