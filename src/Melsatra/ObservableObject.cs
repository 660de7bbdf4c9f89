using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Melsatra {
    /// <summary>
    /// Base of the game objects whose properties the views watch: SetProperty stores a new value
    /// and raises PropertyChanged with the property's name; setting the same value raises nothing.
    /// </summary>
    public abstract class ObservableObject : INotifyPropertyChanged {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null) {
            if (EqualityComparer<T>.Default.Equals(field, value)) {
                return;
            }
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
