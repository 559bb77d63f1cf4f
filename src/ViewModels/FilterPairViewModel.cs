/*
 * Wraps a filter pair model for WPF binding and validates it through INotifyDataErrorInfo. Each
 * editable property writes straight into the wrapped FilterPair, then raises PropertyChanged and
 * ErrorsChanged. GetErrorsList recomputes every message on demand from the current values and from
 * the owning FilterContainerViewModel, which supplies sibling pairs, configured filters, container
 * slot counts and allowed ranges. For new pairs, validation also has side effects: it copies the
 * wavelength of a filter found at the chosen position and locks that wavelength field. Every error
 * notification also re-raises HasErrors and HasScalingFactorErrors, so bindings re-query these
 * computed flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Brimerel.MIP.Platform.Common;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.InstrumentModule.Resources;

namespace Brimerel.MIP.UI.InstrumentModule.ViewModels
{
    using InstrumentModule = Brimerel.MIP.UI.InstrumentModule.Resources.InstrumentModule;
    /// <summary>
    /// View model for a filter pair (excitation and emission) of a filter container,
    /// including validation of positions, wavelengths and scaling factors.
    /// </summary>
    public class FilterPairViewModel : ViewModelBase, INotifyDataErrorInfo
    {
        /// <summary>
        /// Luminoscan Filter position empty value
        /// </summary>
        internal const int LUMINOFILTEREMPTYPOSITION = 7;

        /// <summary>
        /// Key used to request only the scaling factor errors
        /// </summary>
        private const string SCALINGFACTOR_HASERRORS = "ScalingFactorAny";

        #region Private Variables

        /// <summary>
        /// Property Name
        /// </summary>
        private string _propertyName;

        #endregion Private Variables

        #region Public Members

        /// <summary>
        /// To represent the instruments error notification status.
        /// </summary>
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// Gets or Sets the FilterPair.
        /// </summary>
        public FilterPair FilterPair
        {
            // Backing model that Name, the positions, wavelengths, scaling factors and
            // installation date read and write directly. The constructor guarantees it is
            // non-null.
            get => Get<FilterPair>();

            set => Set(value);
        }

        /// <summary>
        /// Gets or Sets the FilterContainer.
        /// </summary>
        public FilterContainerViewModel FilterContainer
        {
            // Owning container view model. Validation reads its sibling pairs, lumino filters,
            // filters, container list and allowed ranges, so it must stay non-null for
            // GetErrorsList to run.
            get => Get<FilterContainerViewModel>();

            set => Set(value);
        }

        /// <summary>
        /// Gets or Sets is New.
        /// </summary>
        public bool IsNew
        {
            // Position validation and the wavelength auto-fill in GetErrorsList run only when this
            // is true. Existing pairs are never checked for position conflicts or slot limits.
            get => Get<bool>();

            set => Set(value);
        }

        /// <summary>
        /// Gets or Sets name
        /// </summary>
        public string Name
        {
            get => FilterPair.Name;

            set
            {
                // GetErrorsList has no rule for Name, so GetErrors("Name") always returns an empty
                // list. The NotifyErrorChanged call below mainly refreshes the HasErrors bindings.
                if (Equals(FilterPair.Name, value))
                {
                    return;
                }
                FilterPair.Name = value;
                OnPropertyChanged();
                NotifyErrorChanged();
            }
        }

        /// <summary>
        /// To define the Excitation Position
        /// </summary>
        public int ExPosition
        {
            get => FilterPair.ExcitationPosition;

            set
            {
                // Unlike the wavelength setters, assigning the same position still raises
                // ErrorsChanged, so the view re-queries position errors even when nothing changed.
                if (Equals(FilterPair.ExcitationPosition, value))
                {
                    NotifyErrorChanged();
                    return;
                }
                // Changing one position can change the errors and auto-filled wavelengths of the
                // others. NotifyProperties therefore refreshes all four values and their error
                // state before this property's own error notification.
                FilterPair.ExcitationPosition = value;
                OnPropertyChanged();
                OnPropertyChanged(() => ExWavelengthEnabled);
                NotifyProperties();
                NotifyErrorChanged();
            }
        }

        /// <summary>
        /// To define the Excitation Wavelength
        /// </summary>
        public int ExWavelength
        {
            // The model value is converted to int on read. The setter compares through the same
            // conversion, so a model value that converts to the incoming int counts as unchanged
            // and raises nothing.
            get => Convert.ToInt32(FilterPair.ExcitationWavelength);

            set
            {
                if (Equals(Convert.ToInt32(FilterPair.ExcitationWavelength), value))
                {
                    return;
                }
                // The setter also re-runs NotifyProperties, because the emission-versus-excitation
                // ordering rule ties the two wavelengths' errors together.
                FilterPair.ExcitationWavelength = value;
                OnPropertyChanged();
                NotifyProperties();
                NotifyErrorChanged();
            }
        }

        /// <summary>
        /// Gets or Sets the Emission Position.
        /// </summary>
        public int EmPosition
        {
            get => FilterPair.EmissionPosition;

            set
            {
                if (Equals(FilterPair.EmissionPosition, value))
                {
                    NotifyErrorChanged();
                    return;
                }
                FilterPair.EmissionPosition = value;
                OnPropertyChanged();
                OnPropertyChanged(() => EmWavelengthEnabled);
                NotifyProperties();
                NotifyErrorChanged();
            }
        }

        /// <summary>
        /// To define the Emission Wavelength.
        /// </summary>
        public int EmWavelength
        {
            get => Convert.ToInt32(FilterPair.EmissionWavelength);

            set
            {
                if (Equals(Convert.ToInt32(FilterPair.EmissionWavelength), value))
                {
                    return;
                }
                FilterPair.EmissionWavelength = value;
                OnPropertyChanged();
                NotifyProperties();
                NotifyErrorChanged();
            }
        }

        /// <summary>
        /// To define whether Excitation Wave length is enabled or not
        /// </summary>
        public bool ExWavelengthEnabled
        {
            // Starts true from the constructor. GetErrorsList sets it false when a new pair's
            // excitation position matches a configured excitation filter, and back to true when it
            // does not.
            get => Get<bool>();

            set => Set(value);
        }

        /// <summary>
        /// To define whether Emission Wave length is enabled or not
        /// </summary>
        public bool EmWavelengthEnabled
        {
            get => Get<bool>();

            set => Set(value);
        }

        /// <summary>
        /// To define the scalingFactorNormal Multiplier
        /// </summary>
        public decimal ScalingFactorNormal
        {
            // The scaling factor setters notify errors only for themselves. They do not call
            // NotifyProperties, because no position or wavelength rule reads them.
            get => FilterPair.ScalingFactorNormal;

            set
            {
                if (Equals(FilterPair.ScalingFactorNormal, value))
                {
                    return;
                }
                FilterPair.ScalingFactorNormal = value;
                OnPropertyChanged();
                NotifyErrorChanged();
            }
        }

        /// <summary>
        /// Gets or Sets the Scaling Factor Smalled
        /// </summary>
        public decimal ScalingFactorSmall
        {
            get => FilterPair.ScalingFactorSmall;

            set
            {
                if (Equals(FilterPair.ScalingFactorSmall, value))
                {
                    return;
                }
                FilterPair.ScalingFactorSmall = value;
                OnPropertyChanged();
                NotifyErrorChanged();
            }
        }

        /// <summary>
        /// Gets or Sets the Installation Date
        /// </summary>
        public DateTime InstallationDate
        {
            // Not validated, and it raises no ErrorsChanged; only PropertyChanged is sent.
            get => FilterPair.InstallationDate;

            set
            {
                if (Equals(FilterPair.InstallationDate, value))
                {
                    return;
                }
                FilterPair.InstallationDate = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Got a value indicating whether this instance has errors.
        /// </summary>
        public bool HasErrors => GetErrorsList(null).Any();

        /// <summary>
        /// Got a value indicating whether this instance has scaling factor errors.
        /// </summary>
        public bool HasScalingFactorErrors => GetErrorsList(SCALINGFACTOR_HASERRORS).Any();

        /// <summary>
        /// Copied from the container in the constructor. The wavelength rules and the small scaling
        /// factor rule use this copy, while the position rules read
        /// FilterContainer.FilterContainerType directly.
        /// </summary>
        public FilterContainerType FilterContainerType
        {
            get => Get<FilterContainerType>();
            set => Set(value);
        }

        #endregion Public Members

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterPairViewModel" /> class.
        /// </summary>
        /// <param name="filterPair">The filterPair.</param>
        /// <param name="filterContainer">The filterContainer.</param>
        /// <param name="viewId">The viewId</param>
        /// <param name="isNew">if set to <c>true</c> [IsNew].</param>
        /// <exception cref="ArgumentNullException">If a function or method parameter passed is a null reference [Nothing in Visual Basic].</exception>
        public FilterPairViewModel(FilterPair filterPair, FilterContainerViewModel filterContainer, Guid viewId, bool isNew = false)
            : base(viewId)
        {
            // Both arguments are dereferenced by the wrapper properties and by validation, so null
            // is rejected before anything is assigned.
            if (filterPair == null)
            {
                throw new ArgumentNullException("filterPair");
            }
            if (filterContainer == null)
            {
                throw new ArgumentNullException("filterContainer");
            }
            FilterPair = filterPair;
            FilterContainer = filterContainer;
            IsNew = isNew;
            // Must follow the FilterContainer assignment, because it reads from it.
            FilterContainerType = FilterContainer.FilterContainerType;
            // Both wavelength fields start editable. Validating a new pair may lock them later.
            EmWavelengthEnabled = true;
            ExWavelengthEnabled = true;
        }

        #endregion Constructors

        #region Public IDataErrorInfo Members

        /// <summary>
        /// Gets Error for Property Name
        /// </summary>
        /// <param name="propertyName">Property Name</param>
        /// <returns>Error</returns>
        public IEnumerable GetErrors(string propertyName)
        {
            // A null or empty name returns every error. The scaling factor sentinel key returns
            // only scaling factor errors. Any other unmatched name returns an empty list.
            return GetErrorsList(propertyName);
        }

        #endregion Public IDataErrorInfo Members

        #region Types and Methods

        /// <summary>
        /// To notifies the properties
        /// </summary>
        internal void NotifyProperties()
        {
            // Each NotifyErrorChanged call below also re-raises HasErrors and
            // HasScalingFactorErrors, so one call to this method sends six ErrorsChanged events
            // and twelve flag change notifications.
            OnPropertyChanged(() => ExPosition);
            OnPropertyChanged(() => EmPosition);
            OnPropertyChanged(() => ExWavelength);
            OnPropertyChanged(() => EmWavelength);
            NotifyErrorChanged(PropertyHelper.GetPropertyName(() => ExPosition));
            NotifyErrorChanged(PropertyHelper.GetPropertyName(() => EmPosition));
            NotifyErrorChanged(PropertyHelper.GetPropertyName(() => ExWavelength));
            NotifyErrorChanged(PropertyHelper.GetPropertyName(() => EmWavelength));
            NotifyErrorChanged(PropertyHelper.GetPropertyName(() => ScalingFactorNormal));
            NotifyErrorChanged(PropertyHelper.GetPropertyName(() => ScalingFactorSmall));
        }

        /// <summary>
        /// Gets the errors list.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns></returns>
        protected IEnumerable<string> GetErrorsList(string propertyName)
        {
            // The list is rebuilt on every call and nothing is cached. An empty result means the
            // requested property, or the whole pair when the name is null or empty, is valid.
            List<string> errors = new List<string>();
            // The sentinel is compared case-insensitively. When it matches, the position and
            // wavelength blocks are skipped entirely and only the scaling factor rules run.
            bool scalingFactorErrorsOnly = !string.IsNullOrEmpty(propertyName) && propertyName.Equals(SCALINGFACTOR_HASERRORS, StringComparison.InvariantCultureIgnoreCase);
            //validate positions
            if (!scalingFactorErrorsOnly)
            {
                // Position rules apply when all errors are requested or either position is named.
                // A single check covers both positions, so both properties receive the same
                // messages.
                if (string.IsNullOrEmpty(propertyName) ||
                    propertyName == PropertyHelper.GetPropertyName(() => ExPosition) ||
                    propertyName == PropertyHelper.GetPropertyName(() => EmPosition))
                {
                    if (IsNew)
                    {
                        if (FilterContainer.FilterContainerType == FilterContainerType.Excitation)
                        {
                            // Both positions must match an existing pair to conflict. For example,
                            // a new pair Ex 2/Em 3 errors if some pair already has Ex 2/Em 3,
                            // while Ex 2/Em 4 passes.
                            if (FilterContainer.FilterPairs.Any(p => p.ExPosition == ExPosition && p.EmPosition == EmPosition))
                            {
                                errors.Add(InstrumentModule.PositionPairUsedValidationMessage);
                            }
                        }
                        else if (FilterContainer.FilterContainerType == FilterContainerType.Luminescence
                            && EmPosition < LUMINOFILTEREMPTYPOSITION && FilterContainer.LuminoFilters.Any(p => p.EmPosition == EmPosition))
                        {
                            // Only emission positions below LUMINOFILTEREMPTYPOSITION (7) are
                            // checked against lumino filters. For example, Em 3 already in use
                            // errors, but Em 7 or higher never conflicts.
                            errors.Add(InstrumentModule.PositionUsedValidationMessage);
                        }

                        // If a filter is configured at ExPosition, its wavelength is written
                        // through the ExWavelength setter, which updates the model and raises
                        // notifications, and the field is locked. If a handler re-queries errors
                        // during those notifications, the nested run finds the wavelength already
                        // equal and the setter returns early.
                        FilterViewModel exFilter =
                        FilterContainer.Filters.Where(x => x.Position == ExPosition && x.FilterContainerType == FilterContainerType.Excitation).FirstOrDefault();
                        if (exFilter != null)
                        {
                            ExWavelength = exFilter.Wavelength;
                            ExWavelengthEnabled = false;
                        }
                        else
                        {
                            ExWavelengthEnabled = true;
                        }

                        // Same auto-fill for emission, matched against filters of the luminescence
                        // type rather than the excitation type.
                        FilterViewModel emFilter = FilterContainer.Filters.Where(x => x.Position == EmPosition && x.FilterContainerType == FilterContainerType.Luminescence).FirstOrDefault();
                        if (emFilter != null)
                        {
                            EmWavelength = emFilter.Wavelength;
                            EmWavelengthEnabled = false;
                        }
                        else
                        {
                            EmWavelengthEnabled = true;
                        }

                        // A negative excitation position is an error only in excitation
                        // containers, while a negative emission position is always an error. Zero
                        // passes this check.
                        if ((FilterContainer.FilterContainerType == FilterContainerType.Excitation && ExPosition < 0) || EmPosition < 0)
                        {
                            errors.Add(InstrumentModule.PositionTooSmallValidationMessage);
                        }
                        else
                        {
                            // The bound comes from the first container of each type. A position
                            // equal to NumSlots passes; for example, with 6 slots, position 6 is
                            // fine and 7 errors. Because of the else-if, the emission bound is
                            // checked only when the excitation bound passes, so at most one
                            // too-large message is added. A missing container of a type skips that
                            // bound.
                            if (FilterContainer.FilterContainers.Where(x => x.Type == FilterContainerType.Excitation).FirstOrDefault() != null
                                    && ((ExPosition)
                                    > FilterContainer.FilterContainers.Where(x => x.Type == FilterContainerType.Excitation).FirstOrDefault().NumSlots))
                            {
                                errors.Add(string.Format(InstrumentModule.PositionTooLargeValidationMessage,
                                    FilterContainer.FilterContainers.Where(x => x.Type == FilterContainerType.Excitation).FirstOrDefault().NumSlots));
                            }
                            else if (FilterContainer.FilterContainers.Where(x => x.Type == FilterContainerType.Luminescence).FirstOrDefault() != null &&
                                    ((EmPosition)
                                    > FilterContainer.FilterContainers.Where(x => x.Type == FilterContainerType.Luminescence).FirstOrDefault().NumSlots))
                            {
                                errors.Add(string.Format(InstrumentModule.PositionTooLargeValidationMessage,
                                    FilterContainer.FilterContainers.Where(x => x.Type == FilterContainerType.Luminescence).FirstOrDefault().NumSlots));
                            }
                        }
                    }
                }

                // Validate wavelength
                if (string.IsNullOrEmpty(propertyName) ||
                    propertyName == PropertyHelper.GetPropertyName(() => ExWavelength) ||
                    propertyName == PropertyHelper.GetPropertyName(() => EmWavelength))
                {
                    // Only values below zero are reported here, and zero passes. The emission
                    // value is checked for every container type; the excitation value only for
                    // excitation containers.
                    if (EmWavelength < 0)
                    {
                        errors.Add(InstrumentModule.WavelengthZeroOrNegativeValidationMessage);
                    }
                    if (FilterContainerType == FilterContainerType.Excitation && ExWavelength < 0)
                    {
                        errors.Add(InstrumentModule.WavelengthZeroOrNegativeValidationMessage);
                    }

                    if (FilterContainerType == FilterContainerType.Luminescence)
                    {
                        // Range checks are skipped when Min equals Max. For example, a range of
                        // 0..0 imposes no wavelength limits at all.
                        if (FilterContainer.AllowedEmissionWavelengthRange.Min != FilterContainer.AllowedEmissionWavelengthRange.Max)
                        {
                            // The lower emission bound applies only below position 7. The upper
                            // bound applies at any position.
                            if (EmWavelength < FilterContainer.AllowedEmissionWavelengthRange.Min && EmPosition < LUMINOFILTEREMPTYPOSITION)
                            {
                                errors.Add(string.Format(InstrumentModule.WavelengthTooSmallValidationMessage, FilterContainer.AllowedEmissionWavelengthRange.Min));
                            }

                            if (EmWavelength > FilterContainer.AllowedEmissionWavelengthRange.Max)
                            {
                                errors.Add(string.Format(InstrumentModule.WavelengthTooLargeValidationMessage, FilterContainer.AllowedEmissionWavelengthRange.Max));
                            }
                        }
                    }
                    else if (FilterContainerType == FilterContainerType.Excitation && ExPosition != 0)
                    {
                        if (FilterContainer.AllowedExcitationWavelengthRange.Min != FilterContainer.AllowedExcitationWavelengthRange.Max)
                        {
                            if (ExWavelength < FilterContainer.AllowedExcitationWavelengthRange.Min)
                            {
                                errors.Add(string.Format(InstrumentModule.WavelengthTooSmallValidationMessage, FilterContainer.AllowedExcitationWavelengthRange.Min));
                            }

                            if (ExWavelength > FilterContainer.AllowedExcitationWavelengthRange.Max)
                            {
                                errors.Add(string.Format(InstrumentModule.WavelengthTooLargeValidationMessage, FilterContainer.AllowedExcitationWavelengthRange.Max));
                            }
                        }

                        // In excitation containers the emission wavelength is checked against the
                        // emission range as well.
                        if (FilterContainer.AllowedEmissionWavelengthRange.Min != FilterContainer.AllowedEmissionWavelengthRange.Max)
                        {
                            if (EmWavelength < FilterContainer.AllowedEmissionWavelengthRange.Min)
                            {
                                errors.Add(string.Format(InstrumentModule.WavelengthTooSmallValidationMessage, FilterContainer.AllowedEmissionWavelengthRange.Min));
                            }

                            if (EmWavelength > FilterContainer.AllowedEmissionWavelengthRange.Max)
                            {
                                errors.Add(string.Format(InstrumentModule.WavelengthTooLargeValidationMessage, FilterContainer.AllowedEmissionWavelengthRange.Max));
                            }
                        }

                        // Emission must be strictly greater than excitation. For example, Ex 485
                        // with Em 485 errors, while Em 520 passes.
                        if (EmWavelength <= ExWavelength)
                        {
                            errors.Add(InstrumentModule.EmissionWavelengthSmallerThanExcitationValidationMessage);
                        }
                    }
                }
            }

            // Validate Scaling Factor
            if (scalingFactorErrorsOnly || string.IsNullOrEmpty(propertyName) ||
            propertyName == PropertyHelper.GetPropertyName(() => ScalingFactorNormal) ||
            propertyName == PropertyHelper.GetPropertyName(() => ScalingFactorSmall))
            {
                // ScalingFactorNormal is validated for every container type. Because of the
                // else-if, at most one range message is added, but the decimal count rule is
                // evaluated independently, so a value can produce two messages.
                if (scalingFactorErrorsOnly || string.IsNullOrEmpty(propertyName) || propertyName == PropertyHelper.GetPropertyName(() => ScalingFactorNormal))
                {
                    if (ScalingFactorNormal < FilterContainer.AllowedScalingFactorRange.Min)
                    {
                        errors.Add(string.Format(InstrumentModule.ScalingFactorTooSmallValidationMessage, FilterContainer.AllowedScalingFactorRange.Min));
                    }
                    else if (ScalingFactorNormal > FilterContainer.AllowedScalingFactorRange.Max)
                    {
                        errors.Add(string.Format(InstrumentModule.ScalingFactorTooLargeValidationMessage, FilterContainer.AllowedScalingFactorRange.Max));
                    }
                    // GetNumberOfDigits is compared against AllowedScalingFactorDecimalCount, and
                    // an equal count passes.
                    if (ScalingFactorNormal.GetNumberOfDigits() > FilterContainer.AllowedScalingFactorDecimalCount)
                    {
                        errors.Add(string.Format(InstrumentModule.ScalingFactorTooManyDecimalValidationMessage, FilterContainer.AllowedScalingFactorDecimalCount));
                    }
                }

                // ScalingFactorSmall is validated only in excitation containers, against the same
                // range and decimal count as the normal factor.
                if (FilterContainerType == FilterContainerType.Excitation)
                {
                    if (scalingFactorErrorsOnly || string.IsNullOrEmpty(propertyName) || propertyName == PropertyHelper.GetPropertyName(() => ScalingFactorSmall))
                    {
                        if (ScalingFactorSmall < FilterContainer.AllowedScalingFactorRange.Min)
                        {
                            errors.Add(string.Format(InstrumentModule.ScalingFactorTooSmallValidationMessage, FilterContainer.AllowedScalingFactorRange.Min));
                        }
                        else if (ScalingFactorSmall > FilterContainer.AllowedScalingFactorRange.Max)
                        {
                            errors.Add(string.Format(InstrumentModule.ScalingFactorTooLargeValidationMessage, FilterContainer.AllowedScalingFactorRange.Max));
                        }
                        if (ScalingFactorSmall.GetNumberOfDigits() > FilterContainer.AllowedScalingFactorDecimalCount)
                        {
                            errors.Add(string.Format(InstrumentModule.ScalingFactorTooManyDecimalValidationMessage, FilterContainer.AllowedScalingFactorDecimalCount));
                        }
                    }
                }
            }

            // The result is a fresh list, so callers can enumerate it while another validation run
            // is in progress.
            return errors;
        }

        /// <summary>
        /// Notifies the error changed.
        /// </summary>
        /// <param name="viewModelPropertyName">Name of the view model property.</param>
        private void NotifyErrorChanged([CallerMemberName]string viewModelPropertyName = null)
        {
            _propertyName = viewModelPropertyName;
            // The event is raised only when there are subscribers. The argument carries the
            // caller's property name through CallerMemberName, unless a name is passed explicitly
            // as NotifyProperties does.
            if (ErrorsChanged != null)
            {
                ErrorsChanged(this, new DataErrorsChangedEventArgs(viewModelPropertyName));
            }
            // Both flags are computed by running validation rather than stored, so they are
            // re-announced after every error change to make bindings read them again.
            OnPropertyChanged(() => HasErrors);
            OnPropertyChanged(() => HasScalingFactorErrors);
        }

        #endregion Types and Methods
    }
}
