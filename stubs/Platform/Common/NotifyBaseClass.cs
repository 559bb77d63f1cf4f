// Stand-in for the platform's common library (Brimerel.MIP.Platform.Common): NotifyBaseClass, a property
// store raising PropertyChanged (base of the module's SetupModelLumino).
namespace Brimerel.MIP.Platform.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;

    /// <summary>Base class keeping property values by name and raising <see cref="PropertyChanged"/> when they change.</summary>
    public abstract class NotifyBaseClass : INotifyPropertyChanged
    {
        #region Fields

        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        #endregion

        #region Events

        /// <summary>Raised when a property value changes.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        /// <summary>Gets the stored value of a property (default of <typeparamref name="T"/> when never set).</summary>
        protected T Get<T>([CallerMemberName] string propertyName = null)
        {
            object value;
            return _values.TryGetValue(propertyName, out value) ? (T)value : default(T);
        }

        /// <summary>Stores the value of a property and raises <see cref="PropertyChanged"/> if it changed.</summary>
        protected void Set<T>(T value, [CallerMemberName] string propertyName = null)
        {
            if (_values.ContainsKey(propertyName) && Equals(_values[propertyName], value))
            {
                return;
            }

            _values[propertyName] = value;
            OnPropertyChanged(propertyName);
        }

        /// <summary>Raises <see cref="PropertyChanged"/> for the property the expression names.</summary>
        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            OnPropertyChanged(PropertyHelper.GetPropertyName(property));
        }

        /// <summary>Raises <see cref="PropertyChanged"/> for the named property.</summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
