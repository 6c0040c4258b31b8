// Stands in for the host application's SDK: only the members that the plug-in and the host call.
using AudaicaKeyboardCommon.Interfaces;
using Svg;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace AudaicaKeyboardCommon.ViewModels
{
    /// <summary>
    /// The base of a plug-in. The host saves it with DataContractSerializer, so it is a data
    /// contract too; its name and description are saved with it.
    /// </summary>
    [DataContract(Namespace = "")]
    public abstract class BasePlugin : ViewModelBase, IASDPlugin
    {
        private ImageSource _pluginIcon;

        protected BasePlugin(string name, string description)
        {
            Name = name;
            Description = description;
        }

        [DataMember]
        public string Name { get; private set; }

        [DataMember]
        public string Description { get; private set; }

        public Action Execute { get; set; }

        public object Content { get; set; }

        public ImageSource PluginIcon
        {
            get => _pluginIcon; set
            {
                _pluginIcon = value;
                OnPropertyChanged();
            }
        }

        public event EventHandler PluginValueChanged;

        public abstract IASDPlugin Clone();

        public virtual void Initialize()
        {
        }

        protected void NotifyPluginValueChanged()
        {
            PluginValueChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Renders the SVG resource of T's assembly into PluginIcon as a PNG.
        /// </summary>
        protected void LoadSvgIcon<T>(string resourceName)
        {
            using (var svg = typeof(T).Assembly.GetManifestResourceStream(resourceName))
            using (Bitmap bitmap = SvgDocument.Open<SvgDocument>(svg).Draw())
            {
                var stream = new MemoryStream();
                bitmap.Save(stream, ImageFormat.Png);
                PluginIcon = BitmapFrame.Create(stream);
            }
        }
    }
}
