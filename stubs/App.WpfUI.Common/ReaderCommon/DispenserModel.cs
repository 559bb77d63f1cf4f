// Stand-in for the reader module common library (Brimerel.MIP.UI.Reader.Module.Common.Models.DispenserModel):
// a dispenser the user can select (wash dialog).
using System.ComponentModel;

namespace Brimerel.MIP.UI.Reader.Module.Common.Models
{
    /// <summary>
    /// A selectable dispenser.
    /// </summary>
    public class DispenserModel : INotifyPropertyChanged
    {
        #region Fields

        private bool _isSelected;

        #endregion

        #region Events

        /// <summary>Raised when <see cref="IsSelected"/> changes.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>Gets or sets the dispenser's number.</summary>
        public uint Dispenser { get; set; }

        /// <summary>Gets or sets the dispenser's display name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets whether the dispenser is selected.</summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsSelected"));
                }
            }
        }

        #endregion
    }
}
