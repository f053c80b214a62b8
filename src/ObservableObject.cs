/*
 * Base class for the bindable items. RaisePropertyChangedEvent builds or forwards a
 * PropertyChangedEventArgs to PropertyChanged and does nothing when no handler is attached;
 * SendPropertyChanged and OnPropertyRaised simply forward to those two overloads.
 */
using System.ComponentModel;

namespace EquitySipPlugin
{
    public class ObservableObject : INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChangedEvent(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChangedEventArgs eventArgs = new PropertyChangedEventArgs(propertyName);
                this.PropertyChanged(this, eventArgs);
            }
        }

        protected void RaisePropertyChangedEvent(PropertyChangedEventArgs eventArgs)
        {
            // Copying the delegate first means the instance tested for null is the one invoked,
            // even if a handler is removed in between.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        protected void SendPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            RaisePropertyChangedEvent(eventArgs);
        }

        protected void OnPropertyRaised(string propertyName)
        {
            RaisePropertyChangedEvent(propertyName);
        }
    }
}
