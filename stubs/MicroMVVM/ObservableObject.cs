// Stand-in for the MicroMVVM library's ObservableObject (no package of it is served here):
// only the members this program calls.
using System.ComponentModel;

namespace MicroMVVM
{
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
