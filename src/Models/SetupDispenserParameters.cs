using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Platform.Common;
using Resources = Brimerel.MIP.UI.InstrumentModule.Resources;

namespace Brimerel.MIP.UI.InstrumentModule.Models
{
    /// <summary>
    /// The setup dispenser parameters.
    /// </summary>
    public class SetupDispenserParameters : SetupBase, IEquatable<SetupDispenserParameters>, INotifyDataErrorInfo, ICloneable
    {
        #region Fields

        /// <summary>
        /// _currentErrors
        /// </summary>
        private readonly Dictionary<string, List<string>> _currentErrors; 

        /// <summary>
        /// _selectedSyringeSize
        /// </summary>
        private ComboMember _syringeSize;

        /// <summary>
        /// _selectedTipType
        /// </summary>
        private ComboMember _tipType;

        private ComboMember _pullBackVol;

        /// <summary>
        /// Supplies the pull-back volumes for each syringe size. Clones share this reference.
        /// </summary>
        private IInsturmentCapability _capability;
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SetupDispenserParameters"/> class.
        /// </summary>
        public SetupDispenserParameters(IInsturmentCapability capability)
        {
            _capability = capability;
            IsClone = false;
            _currentErrors = new Dictionary<string, List<string>>();
            // The three sources start empty; CreateVarioskanParameters in SetupModel fills them
            // after construction.
            PullBackVolumeSource = new ObservableCollection<ComboMember>();
            TipTypeSource = new ObservableCollection<ComboMember>();
            SyringeSizeSource = new ObservableCollection<ComboMember>();
        }

        #endregion
        #region Public Events

        /// <summary>
        /// The errors changed.
        /// </summary>
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets Name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets Dispenser.
        /// </summary>
        public uint Dispenser { get; set; }

        /// <summary>
        /// Gets or sets Slope.
        /// </summary>
        public uint Slope { get; set; }

        /// <summary>
        /// Gets or sets StartSpeed.
        /// </summary>
        public uint StartSpeed { get; set; }

        /// <summary>
        /// Gets or sets TopSpeed.
        /// </summary>
        public uint TopSpeed { get; set; }

        /// <summary>
        /// Gets or sets AspirateSpeed.
        /// </summary>
        public uint AspirateSpeed { get; set; }

        /// <summary>
        /// Gets or sets CutOffSpeed.
        /// </summary>
        public uint CutOffSpeed { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsClone.
        /// </summary>
        public bool IsClone { get; set; }

        /// <summary>
        /// Gets or sets SelectedSyringeSize.
        /// </summary>
        public ComboMember SyringeSize
        {
            get
            {
                return this._syringeSize;
            }

            set
            {
                // Clones only store the value: no pull-back rebuild, no notification and no dirty
                // mark.
                if (IsClone)
                    _syringeSize = value;
                else if (Instance.IsTracking && _syringeSize != null && !_syringeSize.Equals(value) && value != null)
                {
                    // Reached only while tracking, with a previous size set and a different
                    // non-null new one. On the first assignment the field is still null, so
                    // loading never gets here.
                    var i = 0;
                    PullBackVolumeSource.Clear();

                    // ToList runs the Select once, so Ids follow the capability's order: three
                    // volumes get Ids 0, 1 and 2. A lazy sequence would keep counting on each
                    // enumeration.
                    var pullBackVols = _capability.GetDispencerPullbackVolumes(value.ValueUInt).Select(
                        vol =>
                        new ComboMember
                            {
                                Id = i++,
                                ValueUInt = vol
                            }).ToList();

                    foreach (var vol in pullBackVols)
                    {
                        PullBackVolumeSource.Add(vol);
                    }

                    uint defaultVolume = _capability.GetDefaultPullbackVolume(value.ValueUInt);
                    // First throws InvalidOperationException when the default volume is not among
                    // the listed ones. This runs before _syringeSize is updated, so PullBackVolume
                    // handlers still see the old size.
                    PullBackVolume = PullBackVolumeSource.First(p => p.ValueUInt == defaultVolume);
                }

                // Runs for every set on a non-clone, so the field is updated even when the rebuild
                // was skipped.
                this.Instance.ApplyPropertyChange<SetupDispenserParameters, ComboMember>(ref this._syringeSize, o => o.SyringeSize, value);
            }
        }

        /// <summary>
        /// Gets or sets SelectedTipType.
        /// </summary>
        public ComboMember TipType
        {
            get
            {
                return this._tipType;
            }

            set
            {
                if(IsClone)
                    _tipType = value;
                else
                    this.Instance.ApplyPropertyChange<SetupDispenserParameters, ComboMember>(ref this._tipType, o => o.TipType, value);
            }
        }

        /// <summary>
        /// Gets or sets PullBackVolume.
        /// </summary>
        public ComboMember PullBackVolume
        {
            get
            {
                return this._pullBackVol;
            }

            set
            {
                if (IsClone)
                {
                    _pullBackVol = value;
                }
                else
                {
                    // Validation follows the store, so an invalid volume is kept and flagged
                    // rather than rejected.
                    this.Instance.ApplyPropertyChange<SetupDispenserParameters, ComboMember>(ref this._pullBackVol, o => o.PullBackVolume, value);
                    // Raises PropertyChanged for PullBackVolume a second time, after the errors
                    // are updated.
                    this.CheckIfNumberIsValid("PullBackVolume", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets TipPosition.
        /// </summary>
        public InstrumentTipPosition TipPosition { get; set; }

        /// <summary>
        /// Gets or sets WhenSet.
        /// </summary>
        public DateTime WhenSet { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Tip types.
        /// </summary>
        public ObservableCollection<ComboMember> TipTypeSource { get; set; }

        /// <summary>
        /// Gets or sets a value indicating syringe Sizes.
        /// </summary>
        public ObservableCollection<ComboMember> SyringeSizeSource { get; set; }

        /// <summary>
        /// Gets or sets PullBackSources.
        /// </summary>
        public ObservableCollection<ComboMember> PullBackVolumeSource { get; set; }

        /// <summary>
        /// Gets a value indicating whether has errors.
        /// </summary>
        public bool HasErrors
        {
            get
            {
                // Cleared properties keep an empty list, so only non-empty lists count.
                return _currentErrors.Count(c => c.Value.Count > 0) > 0 ;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The check if number is valid.
        /// </summary>
        /// <param name="propertyName">
        /// The property name.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool CheckIfNumberIsValid(string propertyName, ComboMember value)
        {
            bool returnValue = true;
            // Clearing first lets a valid value remove an earlier error. ErrorsChanged fires for
            // the clear and fires again when an error is added.
            this.ClearErrorFromProperty(propertyName);

            // Null, or a volume whose ValueUInt is not in PullBackVolumeSource, is invalid. With
            // an empty source, every value is invalid.
            if (value == null || PullBackVolumeSource.All(p => p.ValueUInt != value.ValueUInt))
            {
                this.AddErrorForProperty(propertyName, Resources.InstrumentModule.ValidationErrorGeneral);
                returnValue = false;
            }

            this.OnPropertyChanged(propertyName);
            return returnValue;
        }

        /// <summary>
        /// The get errors.
        /// </summary>
        /// <param name="propertyName">
        /// The property name.
        /// </param>
        /// <returns>
        /// The <see cref="IEnumerable"/>.
        /// </returns>
        public IEnumerable GetErrors(string propertyName)
        {
            if (String.IsNullOrEmpty(propertyName))
            {
                // A null or empty name returns the errors of all properties as one sequence.
                return _currentErrors.Values.SelectMany(errors => errors);
            }

            // Creates an empty list for an unknown name, so the result is never null and is the
            // live list.
            this.MakeOrCreatePropertyErrorList(propertyName);
            return _currentErrors[propertyName];
        }


        /// <summary>
        /// The clear error from property.
        /// </summary>
        /// <param name="property">
        /// The property.
        /// </param>
        public void ClearErrorFromProperty(string property)
        {
            this.MakeOrCreatePropertyErrorList(property);
            _currentErrors[property].Clear();
            this.FireErrorsChanged(property);
        }

        /// <summary>
        /// The add error for property.
        /// </summary>
        /// <param name="property">
        /// The property.
        /// </param>
        /// <param name="error">
        /// The error.
        /// </param>
        public void AddErrorForProperty(string property, string error)
        {
            this.MakeOrCreatePropertyErrorList(property);
            _currentErrors[property].Add(error);
            this.FireErrorsChanged(property);
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The equals.
        /// </summary>
        /// <param name="other">
        /// The other.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool Equals(SetupDispenserParameters other)
        {
            // Only the three selections are compared; name, dispenser and speeds are ignored. Two
            // null selections count as equal.
            return other != null && EqualityComparer<ComboMember>.Default.Equals(this.PullBackVolume, other.PullBackVolume)
                   && EqualityComparer<ComboMember>.Default.Equals(this.SyringeSize, other.SyringeSize)
                   && EqualityComparer<ComboMember>.Default.Equals(this.TipType, other.TipType);
        }

        /// <summary>
        /// The clone.
        /// </summary>
        /// <returns>
        /// The <see cref="object"/>.
        /// </returns>
        public object Clone()
        {
            // MemberwiseClone shares the source collections, the error dictionary, the tracker and
            // the event subscribers with this instance.
            var objectToReturn = (SetupDispenserParameters)this.MemberwiseClone();
            // Must come before the assignments below so that the setters only store. The shared
            // tracker's owner is this instance, so notifications would otherwise go to it.
            objectToReturn.IsClone = true;
            // Throws NullReferenceException when any of the three selections is null.
            objectToReturn.PullBackVolume = (ComboMember)this.PullBackVolume.Clone();
            objectToReturn.SyringeSize = (ComboMember)this.SyringeSize.Clone();
            objectToReturn.TipType = (ComboMember)this.TipType.Clone();
            return objectToReturn;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The make or create property error list.
        /// </summary>
        /// <param name="propertyName">
        /// The property name.
        /// </param>
        private void MakeOrCreatePropertyErrorList(string propertyName)
        {
            if (!_currentErrors.ContainsKey(propertyName))
            {
                _currentErrors[propertyName] = new List<string>();
            }
        }

        /// <summary>
        /// The fire errors changed.
        /// </summary>
        /// <param name="property">
        /// The property.
        /// </param>
        private void FireErrorsChanged(string property)
        {
            if (this.ErrorsChanged != null)
            {
                this.ErrorsChanged(this, new DataErrorsChangedEventArgs(property));
            }
        }

        #endregion
    }
}
