using System;
using System.Collections.Generic;
using System.ComponentModel;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.InstrumentModule.ViewModels;
using Brimerel.MIP.UI.InstrumentModule.Views;

namespace Brimerel.MIP.UI.InstrumentModule.Models
{
    /// <summary>
    /// Provides the possible results of an align calibration.
    /// </summary>
    public enum AliCaliResult
    {
        /// <summary>
        /// Align calibration is in progress.
        /// </summary>
        InProgress,

        /// <summary>
        /// Align calibration failed.
        /// </summary>
        Failed,

        /// <summary>
        /// Align calibration succeeded.
        /// </summary>
        Succeeded
    }

    /// <summary>
    /// An instrument as the instrument overview shows it: the domain instrument with its filter containers,
    /// its state, the connected flag and the default mark. Ordered by name for the overview.
    /// </summary>
    public class InstrumentModel : INotifyPropertyChanged, IComparable<InstrumentModel>
    {
        #region Fields

        /// <summary>
        /// Backing fields. Unlike Name, their setters raise PropertyChanged on every set, even when
        /// the value is the same.
        /// </summary>
        private InstrumentState _state;
        private bool _isDefault;
        private bool _connected;

        #endregion

        #region Events

        /// <summary>
        /// Raised when <see cref="Name"/>, <see cref="State"/>, <see cref="IsDefault"/> or <see cref="Connected"/> changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the domain instrument.
        /// </summary>
        public Instrument Instrument { get; set; }

        /// <summary>
        /// Gets or sets the filter containers (filter wheels) of the instrument.
        /// </summary>
        public IList<FilterContainer> FilterContainers { get; set; }

        /// <summary>
        /// Gets or sets the filter pair container of the instrument; null when it has none.
        /// </summary>
        public FilterPairContainer FilterPairContainer { get; set; }

        /// <summary>
        /// Gets a value indicating whether the instrument works with filter pairs.
        /// </summary>
        public bool HasFilterPairs
        {
            get
            {
                return FilterPairContainer != null;
            }
        }

        /// <summary>
        /// Gets or sets the name of the instrument; it is the domain instrument's name.
        /// </summary>
        public string Name
        {
            get
            {
                // Instrument must be set before Name is read, and CompareTo reads it too.
                return Instrument.Name;
            }
            set
            {
                // Raises PropertyChanged only on a real change. The comparison is ordinal and
                // case-sensitive, so changing "reader" to "Reader" still raises it.
                if (Instrument.Name != value)
                {
                    // The domain instrument holds the name, so every holder of the same Instrument
                    // sees the new name.
                    Instrument.Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Gets or sets the state of the instrument.
        /// </summary>
        public InstrumentState State
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
                OnPropertyChanged("State");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this is the user's default instrument.
        /// </summary>
        public bool IsDefault
        {
            get
            {
                return _isDefault;
            }
            set
            {
                _isDefault = value;
                OnPropertyChanged("IsDefault");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the instrument is connected.
        /// </summary>
        public bool Connected
        {
            get
            {
                return _connected;
            }
            set
            {
                _connected = value;
                OnPropertyChanged("Connected");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Orders instruments by name, then by serial number.
        /// </summary>
        /// <param name="other">The instrument to compare with.</param>
        /// <returns>Less than zero when this instrument comes first, zero when equal, greater than zero otherwise.</returns>
        public int CompareTo(InstrumentModel other)
        {
            // Names are compared ignoring case under the current culture. On a tie, the ordinal
            // serial number comparison gives a stable order, so "Reader" and "reader" sort by
            // serial. other must not be null.
            int result = string.Compare(Name, other.Name, StringComparison.CurrentCultureIgnoreCase);
            return result != 0 ? result : string.CompareOrdinal(Instrument.SerialNumber, other.Instrument.SerialNumber);
        }

        private void OnPropertyChanged(string propertyName)
        {
            // Copied to a local so that an unsubscribe between the null check and the call cannot
            // leave the handler null.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
