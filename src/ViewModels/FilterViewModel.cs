/*
 * Wraps a domain Filter for editing in a WPF view and reports validation problems through
 * INotifyDataErrorInfo. Position, Name, Wavelength and Bandwidth read and write straight through
 * to the Filter. Each setter that changes a value raises PropertyChanged and then ErrorsChanged,
 * so bindings call GetErrors again. All rules live in GetErrorsList, which takes its limits (name
 * lengths, slot count, wavelength and bandwidth ranges, occupied positions) from the owning
 * FilterContainerViewModel, so a filter is valid only relative to that container. HasErrors and
 * GetErrors recompute the list on every call; nothing is cached.
 */
#region using

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Microsoft.Practices.Prism.Commands;
using Brimerel.MIP.Platform.Common;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.InstrumentModule.Resources;

#endregion

namespace Brimerel.MIP.UI.InstrumentModule.ViewModels
{
    using InstrumentModule = Brimerel.MIP.UI.InstrumentModule;
    public class FilterViewModel : ViewModelBase, INotifyDataErrorInfo
    {
        #region Fields

        /// <summary>
        /// Name length limit used for two of the instrument types checked in GetErrorsList.
        /// </summary>
        private const int FilterNameMaxLength = 400;

        /// <summary>
        /// Stricter name length limit used for a single instrument type; other types not covered by
        /// either limit get no length check.
        /// </summary>
        private const int FcFilterNameMaxLength = 20;

        #endregion

        /// <summary>
        ///     Initializes a new instance of the <see cref="FilterViewModel" /> class.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="filterContainer">The filter container.</param>
        /// <param name="viewId">The view id.</param>
        /// <param name="isNew">true, if a new filter is added.</param>
        public FilterViewModel(Filter filter, FilterContainerViewModel filterContainer, Guid viewId, bool isNew = false)
            : base(viewId)
        {
            // Both arguments are required, because every property reads through Filter and every
            // validation rule reads limits from filterContainer.
            if (filter == null)
            {
                throw new ArgumentNullException("filter");
            }
            if (filterContainer == null)
            {
                throw new ArgumentNullException("filterContainer");
            }
            Filter = filter;
            FilterContainer = filterContainer;
            IsNew = isNew;
            // The container type is stored once here, and the slot count, occupied-position and
            // wavelength range checks all select data by this stored value.
            FilterContainerType = FilterContainer.FilterContainerType;
        }

        #region Properties

        /// <summary>
        ///     Gets or sets the filter.
        /// </summary>
        /// <value>The filter.</value>
        public Filter Filter
        {
            get
            {
                return Get<Filter>("Filter");
            }
            set
            {
                Set(value, "Filter");
            }
        }

        /// <summary>
        ///     Gets or sets the filter container.
        /// </summary>
        /// <value>The filter container.</value>
        public FilterContainerViewModel FilterContainer
        {
            get
            {
                return Get<FilterContainerViewModel>("FilterContainer");
            }
            set
            {
                Set(value, "FilterContainer");
            }
        }

        /// <summary>
        ///     Gets or sets the position.
        /// </summary>
        /// <value>The position.</value>
        public int Position
        {
            get
            {
                return Filter.Position;
            }
            set
            {
                // Returning early on an unchanged value avoids raising events and re-sorting the
                // container's list for nothing.
                if (Equals(Filter.Position, value))
                {
                    return;
                }
                Filter.Position = value;
                OnPropertyChanged("Position");
                NotifyErrorChanged("Position");
                // Re-sorting runs after the notifications, so the container's Filters collection
                // orders itself by the newly stored Position.
                FilterContainer.Filters.UpdateSort();
            }
        }

        /// <summary>
        ///     Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get
            {
                return Filter.Name;
            }
            set
            {
                if (Equals(Filter.Name, value))
                {
                    return;
                }
                Filter.Name = value;
                OnPropertyChanged("Name");
                NotifyErrorChanged("Name");
            }
        }

        /// <summary>
        ///     Gets the installation date.
        /// </summary>
        /// <value>The installation date.</value>
        public DateTime InstallationDate
        {
            get
            {
                return Filter.InstallationDate;
            }
        }

        /// <summary>
        ///     Gets or sets the wavelength.
        /// </summary>
        /// <value>The wavelength.</value>
        public int Wavelength
        {
            get
            {
                return Convert.ToInt32(Filter.Wavelength);
            }
            set
            {
                // Compares the converted value, so assigning the integer the getter already
                // returns raises nothing.
                if (Equals(Convert.ToInt32(Filter.Wavelength), value))
                {
                    return;
                }
                Filter.Wavelength = value;
                OnPropertyChanged("Wavelength");
                NotifyErrorChanged("Wavelength");
            }
        }

        /// <summary>
        ///     Gets or sets the bandwidth.
        /// </summary>
        /// <value>The bandwidth.</value>
        public int? Bandwidth
        {
            get
            {
                return Filter.Bandwidth;
            }
            set
            {
                if (Equals(Filter.Bandwidth, value))
                {
                    return;
                }
                Filter.Bandwidth = value;
                OnPropertyChanged("Bandwidth");
                NotifyErrorChanged("Bandwidth");
            }
        }

        /// <summary>
        ///     Gets a value indicating whether this instance has errors.
        /// </summary>
        public bool HasErrors
        {
            get
            {
                // Passing null runs every validation section, so this is true if any property has
                // an error; each read recomputes the whole list.
                return GetErrorsList(null).Any();
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether this instance is new.
        /// </summary>
        /// <value><c>true</c> if this instance is new; otherwise, <c>false</c></value>
        public bool IsNew
        {
            get
            {
                return Get<bool>("IsNew");
            }
            set
            {
                Set(value, "IsNew");
                // The occupied-position rule in GetErrorsList applies only while IsNew is true, so
                // toggling it can change Position's errors.
                NotifyErrorChanged(PropertyHelper.GetPropertyName(() => Position));
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether this <see cref="FilterViewModel" /> is position read only.
        /// </summary>
        /// <value><c>true</c> if position read only; otherwise, <c>false</c>.</value>
        public bool IsPositionReadOnly
        {
            get
            {
                return Get<bool>("IsPositionReadOnly");
            }
            set
            {
                Set(value, "IsPositionReadOnly");
                // IsPositionEditable has no storage of its own, so its change must be raised here
                // whenever the value it negates changes.
                OnPropertyChanged(() => IsPositionEditable);
            }
        }

        /// <summary>
        ///     Gets a value indicating whether [position editable].
        /// </summary>
        /// <value><c>true</c> if [position editable]; otherwise, <c>false</c>.</value>
        public bool IsPositionEditable
        {
            get
            {
                return !IsPositionReadOnly;
            }
        }

        /// <summary>
        ///     Gets or sets the type of the filter container.
        /// </summary>
        /// <value>The type of the filter container.</value>
        public FilterContainerType FilterContainerType
        {
            get
            {
                return Get<FilterContainerType>("FilterContainerType");
            }
            set
            {
                Set(value, "FilterContainerType");
            }
        }

        #endregion

        #region Interface implementations

        #region INotifyDataErrorInfo

        /// <summary>
        ///     Gets the validation errors for a property or for the entire entity.
        /// </summary>
        /// <param name="propertyName">the name of the object (filter) parameter (position, filter name)</param>
        /// <returns>the validation errors</returns>
        public IEnumerable GetErrors(string propertyName)
        {
            // A null or empty name returns the errors for the whole entity, and any name without a
            // matching rule gets an empty list.
            return GetErrorsList(propertyName);
        }

        /// <summary>
        /// Raised by NotifyErrorChanged; binding engines listen to it and then call GetErrors for
        /// the named property.
        /// </summary>
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        ///     Notify error changed.
        /// </summary>
        private void NotifyErrorChanged([CallerMemberName] string viewModelPropertyName = null)
        {
            if (ErrorsChanged != null)
            {
                // Error state is raised for the given property even if it did not actually change,
                // since the rules read container data that may have moved.
                ErrorsChanged(this, new DataErrorsChangedEventArgs(viewModelPropertyName));
            }
            // HasErrors is computed rather than stored, so it must be raised by hand after any
            // change that could alter the error list.
            OnPropertyChanged(() => HasErrors);
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        ///     Gets the error list.
        /// </summary>
        /// <param name="propertyName">The name of the object (filter) parameter (position, filter name).</param>
        protected IEnumerable<string> GetErrorsList(string propertyName)
        {
            // Messages gathered here come from the module's resource strings; some are formatted
            // with the limit that was broken.
            var errors = new List<string>();
            // No validation with Fluoroskan, Luminoskan and FluoroskanFL
            if (FilterContainer.InstrumentType == InstrumentType.Fluoroskan || FilterContainer.InstrumentType == InstrumentType.FluoroskanFL
                || FilterContainer.InstrumentType == InstrumentType.Luminoskan)
            {
                // An empty list here means HasErrors stays false for these instrument types
                // whatever the values are.
                return errors;
            }

            // Each section runs when propertyName is null or empty (whole entity) or names that
            // section's property.
            if (string.IsNullOrEmpty(propertyName) || propertyName == PropertyHelper.GetPropertyName(() => Name))
            {
                if (!string.IsNullOrEmpty(Name))
                {
                    // Length is checked first, and the character check runs only when the length
                    // is acceptable, so at most one name error is reported; an empty or null name
                    // gets no error.
                    if ((FilterContainer.InstrumentType == InstrumentType.MultiSkanFc && Name.Length > FcFilterNameMaxLength) ||
                        ((FilterContainer.InstrumentType == InstrumentType.VarioskanFlash || FilterContainer.InstrumentType == InstrumentType.VarioskanLux) && Name.Length > FilterNameMaxLength))
                    {
                        errors.Add(InstrumentModule.Resources.InstrumentModule.NameTooLongValidationMessage);
                    }
                    else if (!Regex.IsMatch(Name, @"^[\x20-\x25\x27-\x7E]+$"))
                    {
                        // The pattern allows only characters 0x20–0x25 and 0x27–0x7E, that is
                        // printable ASCII from space to tilde except the ampersand.
                        errors.Add(InstrumentModule.Resources.InstrumentModule.NameSyntaxInvalidValidationMessage);
                    }
                }
            }
            if (string.IsNullOrEmpty(propertyName) || propertyName == PropertyHelper.GetPropertyName(() => Position))
            {
                // Positions are 1-based. With a container of 8 slots, 0 gives the too-small
                // message and 9 gives the too-large message formatted with 8.
                if (Position < 1)
                {
                    errors.Add(InstrumentModule.Resources.InstrumentModule.PositionTooSmallValidationMessage);
                }
                else if (Position > FilterContainer.FilterContainers.Where(x => x.Type == FilterContainerType).First().NumSlots)
                {
                    errors.Add(string.Format(InstrumentModule.Resources.InstrumentModule.PositionTooLargeValidationMessage,
                        FilterContainer.FilterContainers.Where(x => x.Type == FilterContainerType).First().NumSlots));
                }

                // Only new filters are checked for clashes. If position 3 of the same container
                // type already holds a filter with a different Id, a new filter set to 3 is
                // rejected; the filter's own Id is ignored so it does not clash with itself.
                if (IsNew && FilterContainer.FilterPositions.Where(x => x.FilterContainerType == FilterContainerType)
                    .Any(p => p.Position == Position && p.Filters.Any(f => f.Filter.Id != Filter.Id)))
                {
                    errors.Add(InstrumentModule.Resources.InstrumentModule.PositionUsedValidationMessage);
                }
            }

            if (string.IsNullOrEmpty(propertyName) || propertyName == PropertyHelper.GetPropertyName(() => Wavelength))
            {
                // This check is separate from the range checks below, so a value such as -5 can
                // also produce a too-small message.
                if (Wavelength <= 0)
                {
                    errors.Add(InstrumentModule.Resources.InstrumentModule.WavelengthZeroOrNegativeValidationMessage);
                }

                // If either the emission or the excitation range is collapsed to a single value
                // (Min equals Max), both container types are checked against the shared
                // AllowedWavelengthRange. For example, an emission range of 300–300 sends an
                // excitation filter to the shared range as well.
                if (FilterContainer.AllowedEmissionWavelengthRange.Min == FilterContainer.AllowedEmissionWavelengthRange.Max
                    || FilterContainer.AllowedExcitationWavelengthRange.Min == FilterContainer.AllowedExcitationWavelengthRange.Max)
                {
                    if (Wavelength < FilterContainer.AllowedWavelengthRange.Min)
                    {
                        errors.Add(string.Format(InstrumentModule.Resources.InstrumentModule.WavelengthTooSmallValidationMessage,
                            FilterContainer.AllowedWavelengthRange.Min));
                    }

                    if (Wavelength > FilterContainer.AllowedWavelengthRange.Max)
                    {
                        errors.Add(string.Format(InstrumentModule.Resources.InstrumentModule.WavelengthTooLargeValidationMessage,
                            FilterContainer.AllowedWavelengthRange.Max));
                    }
                }
                else if (FilterContainerType == FilterContainerType.Emission)
                {
                    if (Wavelength < FilterContainer.AllowedEmissionWavelengthRange.Min)
                    {
                        errors.Add(string.Format(InstrumentModule.Resources.InstrumentModule.WavelengthTooSmallValidationMessage,
                            FilterContainer.AllowedEmissionWavelengthRange.Min));
                    }

                    if (Wavelength > FilterContainer.AllowedEmissionWavelengthRange.Max)
                    {
                        errors.Add(string.Format(InstrumentModule.Resources.InstrumentModule.WavelengthTooLargeValidationMessage,
                            FilterContainer.AllowedEmissionWavelengthRange.Max));
                    }
                }
                else if (FilterContainerType == FilterContainerType.Excitation)
                {
                    if (Wavelength < FilterContainer.AllowedExcitationWavelengthRange.Min)
                    {
                        errors.Add(string.Format(InstrumentModule.Resources.InstrumentModule.WavelengthTooSmallValidationMessage,
                            FilterContainer.AllowedExcitationWavelengthRange.Min));
                    }

                    if (Wavelength > FilterContainer.AllowedExcitationWavelengthRange.Max)
                    {
                        errors.Add(string.Format(InstrumentModule.Resources.InstrumentModule.WavelengthTooLargeValidationMessage,
                            FilterContainer.AllowedExcitationWavelengthRange.Max));
                    }
                }
            }

            if (string.IsNullOrEmpty(propertyName) || propertyName == PropertyHelper.GetPropertyName(() => Bandwidth))
            {
                // No validation of Bandwidth for Fluoroskan, FluoroskanFL and Luminoskan
                if (FilterContainer.InstrumentType != InstrumentType.Fluoroskan && FilterContainer.InstrumentType != InstrumentType.FluoroskanFL
                    && FilterContainer.InstrumentType != InstrumentType.Luminoskan)
                {
                    // Bandwidth is nullable, and lifted comparisons against null are false, so a
                    // null value skips this check and the two range checks below.
                    if (Bandwidth <= 0)
                    {
                        errors.Add(InstrumentModule.Resources.InstrumentModule.BandwidthZeroOrNegativeValidationMessage);
                    }
 
                    // With an allowed range of 5–20, a bandwidth of 3 reports too small, and -1
                    // reports both zero-or-negative and too small when the minimum is positive.
                    if (Bandwidth < FilterContainer.AllowedBandwidthRange.Min)
                    {
                        errors.Add(string.Format(InstrumentModule.Resources.InstrumentModule.BandwidthTooSmallValidationMessage,
                            FilterContainer.AllowedBandwidthRange.Min));
                    }
  
                    if (Bandwidth > FilterContainer.AllowedBandwidthRange.Max)
                    {
                        errors.Add(string.Format(InstrumentModule.Resources.InstrumentModule.BandwidthTooLargeValidationMessage,
                            FilterContainer.AllowedBandwidthRange.Max));
                    }

                    // For this instrument type any defined bandwidth is an error, even one inside
                    // the allowed range.
                    if (FilterContainer.InstrumentType == InstrumentType.MultiSkanFc && Bandwidth != null)
                    {
                        errors.Add(InstrumentModule.Resources.InstrumentModule.BandwidthCannotBeDefinedValidationMessage);
                    }
                    else if ((FilterContainer.InstrumentType != InstrumentType.MultiSkanFc && FilterContainer.InstrumentType != InstrumentType.MultiSkanGo)
                             && (Bandwidth == null))
                    {
                        errors.Add(InstrumentModule.Resources.InstrumentModule.BandwidthNotDefinedValidationMessage);
                    }
                }
            }
            return errors;
        }
 
        /// <summary>
        /// Refreshes every bound value and its error state in one call, for when the Filter's data
        /// changed without going through these setters, which would otherwise raise these events
        /// themselves.
        /// </summary>
        internal void NotifyProperties()
        {
            OnPropertyChanged(() => Position);
            OnPropertyChanged(() => Name);
            OnPropertyChanged(() => Wavelength);
            OnPropertyChanged(() => Bandwidth);
            OnPropertyChanged(() => InstallationDate);
            // Error notifications come after the value notifications, so HasErrors and the error
            // lists are re-read once the bindings see the new values.
            NotifyErrorChanged(PropertyHelper.GetPropertyName(() => Position));
            NotifyErrorChanged(PropertyHelper.GetPropertyName(() => Name));
            NotifyErrorChanged(PropertyHelper.GetPropertyName(() => Wavelength));
            NotifyErrorChanged(PropertyHelper.GetPropertyName(() => Bandwidth));
            // GetErrorsList has no section for InstallationDate, so GetErrors for it returns an
            // empty list.
            NotifyErrorChanged(PropertyHelper.GetPropertyName(() => InstallationDate));
        }

        #endregion
    }
}
