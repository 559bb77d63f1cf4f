// Stand-in for the shell library App.WpfUI.Common (Brimerel.MIP.UI.App.WpfUI.Common.ViewModelBase):
// base of the module's view models; property values stored by name, PropertyChanged raised on change.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    /// <summary>
    /// Base class of view models: property store with change notification, view id, busy flag, theme and dispose pattern.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged, IDisposable
    {
        #region Fields

        /// <summary>
        /// True once <see cref="Dispose(bool)"/> has run.
        /// </summary>
        protected bool _disposed;

        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance with the id of the view it belongs to.
        /// </summary>
        public ViewModelBase(Guid viewId)
        {
            ViewId = viewId;
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the id of the view this view model belongs to.
        /// </summary>
        public Guid ViewId { get; private set; }

        /// <summary>
        /// Gets or sets whether the view model is busy (the view blocks input meanwhile).
        /// </summary>
        public bool IsBusy
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Gets or sets the name of the theme the view uses.
        /// </summary>
        public string Theme
        {
            get { return Get<string>() ?? ThemeObject.DefaultInstance.Theme; }
            set { Set(value); }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Closes the view model's view; does nothing unless overridden.
        /// </summary>
        public virtual void Close()
        {
        }

        /// <summary>
        /// Saves the view model's content to a file chosen by the user; does nothing unless overridden.
        /// </summary>
        public virtual void SaveAs()
        {
        }

        /// <summary>
        /// Releases the view model.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Returns the stored value of a property, or default(T) when never set.
        /// </summary>
        protected T Get<T>([CallerMemberName] string propertyName = null)
        {
            object value;
            return _values.TryGetValue(propertyName, out value) && value is T ? (T)value : default(T);
        }

        /// <summary>
        /// Stores the value of a property and raises <see cref="PropertyChanged"/> when it changed.
        /// </summary>
        protected void Set<T>(T value, [CallerMemberName] string propertyName = null)
        {
            object old;
            if (_values.TryGetValue(propertyName, out old) && Equals(old, value))
            {
                return;
            }
            _values[propertyName] = value;
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Raises <see cref="PropertyChanged"/> for the named property.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises <see cref="PropertyChanged"/> for the property the expression names (<c>() => Name</c>).
        /// </summary>
        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            OnPropertyChanged(GetPropertyName(property));
        }

        /// <summary>
        /// Releases resources; derived classes release theirs and call this.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            _disposed = true;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Returns the member name of a <c>() => Member</c> expression.
        /// </summary>
        internal static string GetPropertyName<T>(Expression<Func<T>> property)
        {
            var body = property.Body as UnaryExpression;
            var member = (body != null ? body.Operand : property.Body) as MemberExpression;
            if (member == null)
            {
                throw new ArgumentException("The expression must name a property.", "property");
            }
            return member.Member.Name;
        }

        #endregion
    }
}
