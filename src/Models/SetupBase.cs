using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Brimerel.MIP.UI.InstrumentModule.Models
{
    /// <summary>
    /// Base of the setup models: raises <see cref="PropertyChanged"/> and records, in the change tracker that
    /// all setup models share (<see cref="Instance"/>), whether a tracked setting changed since the last reset.
    /// </summary>
    public abstract class SetupBase : INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Each model gets its own tracker bound to itself as owner, but the tracking and dirty
        /// flags the tracker reads are static.
        /// </summary>
        private readonly ChangeTracker _instance;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SetupBase"/> class.
        /// </summary>
        protected SetupBase()
        {
            _instance = new ChangeTracker(this);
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
        /// Gets the change tracker; its tracking and dirty state is shared by all setup models.
        /// </summary>
        public ChangeTracker Instance
        {
            get
            {
                return _instance;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Raises <see cref="PropertyChanged"/> for the given property.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        public void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// Applies property changes of one setup model; whether changes are tracked and whether a tracked
        /// change happened since the last <see cref="Reset"/> is shared by all setup models.
        /// </summary>
        public class ChangeTracker
        {
            /// <summary>
            /// Static, so there is one flag pair for every setup model in the process. Turning
            /// tracking off in one SetupModel constructor turns it off for all models until
            /// something turns it back on.
            /// </summary>
            private static bool _isTracking;
            private static bool _isDirty;
            private readonly SetupBase _owner;

            internal ChangeTracker(SetupBase owner)
            {
                _owner = owner;
            }

            /// <summary>
            /// Gets or sets a value indicating whether changes mark the setup dirty.
            /// </summary>
            public bool IsTracking
            {
                get
                {
                    return _isTracking;
                }
                set
                {
                    _isTracking = value;
                }
            }

            /// <summary>
            /// Gets a value indicating whether a tracked change happened since the last reset.
            /// </summary>
            public bool IsDirty
            {
                get
                {
                    return _isDirty;
                }
            }

            /// <summary>
            /// Forgets the tracked changes.
            /// </summary>
            public void Reset()
            {
                // Clears the dirty mark for every setup model, not just this owner.
                _isDirty = false;
            }

            /// <summary>
            /// Stores the value in its field; when it differs from the old one, marks the setup dirty while
            /// tracking and raises PropertyChanged on the owner.
            /// </summary>
            /// <typeparam name="TOwner">The setup model type.</typeparam>
            /// <typeparam name="TValue">The property type.</typeparam>
            /// <param name="field">The backing field.</param>
            /// <param name="property">The property, e.g. <c>o =&gt; o.TipType</c>.</param>
            /// <param name="value">The new value.</param>
            public void ApplyPropertyChange<TOwner, TValue>(ref TValue field, Expression<Func<TOwner, TValue>> property, TValue value)
            {
                // Uses IEquatable<T> where the type implements it. For ComboMember, an equal but
                // distinct instance still replaces the field, with no notification and no dirty
                // mark.
                bool changed = !EqualityComparer<TValue>.Default.Equals(field, value);
                field = value;
                if (!changed)
                {
                    return;
                }

                // PropertyChanged is raised whether or not tracking is on; only the dirty mark
                // depends on tracking.
                if (_isTracking)
                {
                    _isDirty = true;
                }

                // The expression body must be a plain member access such as o => o.TipType;
                // anything else throws InvalidCastException.
                _owner.OnPropertyChanged(((MemberExpression)property.Body).Member.Name);
            }
        }
    }
}
