// Stands in for the host application's SDK: only the members that the plug-in calls.
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace AudaicaKeyboardCommon.ViewModels
{
    /// <summary>
    /// Raises PropertyChanged for the bindings of the views.
    /// </summary>
    [DataContract(Namespace = "")]
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
