/*
 * Base for view models that raises PropertyChanged with the given property name, and only when a
 * handler is attached.
 */
using System.ComponentModel;

namespace BingoOnTheGo.ViewModels
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(string propertyName)
        {
            if(PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
