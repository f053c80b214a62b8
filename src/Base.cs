/*
 * Minimal INotifyPropertyChanged base whose event starts as an empty delegate, so
 * OnPropertyChanged can raise it without a null check.
 */
using System.ComponentModel;

namespace EquitySipPlugin
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        public void OnPropertyChanged(string PropName)
        {
            PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(PropName));
        }
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
    }
}
