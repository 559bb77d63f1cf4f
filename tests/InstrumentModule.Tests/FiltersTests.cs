// Tests of the Filters tab's view models: filters, filter pairs and luminometric filters over the
// simulated instrument service. Under Mono FilterContainerWizardViewModel cannot load (its field `DialogWindow _dialog`
// is a WPF Window), so neither it, nor the wizard view models, nor SetupModel.InitializeDevice (which names it) can run
// here; the tests build the plain FilterContainerViewModel with the arguments InitializeDevice passes (for the Varioskan
// and Fluoroskan families that is the wizard view model's base class, whose code it inherits). Close handlers and
// removals that show message boxes (AddClosed, RemoveFilter, RemoveFilterPair, Revalidate) cannot be compiled here.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Brimerel.MIP.Platform.Common;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Platform.Simulation;
using Brimerel.MIP.UI.App.WpfUI.Common.Events;
using Brimerel.MIP.UI.InstrumentModule.ViewModels;
using Microsoft.Practices.Prism.Events;
using Xunit;
using Module = Brimerel.MIP.UI.InstrumentModule.InstrumentModule;
using R = Brimerel.MIP.UI.InstrumentModule.Resources.InstrumentModule;

namespace Brimerel.MIP.UI.InstrumentModule.Tests
{
    /// <summary>
    /// xUnit builds a new instance of this class for every test, so each test starts with its own
    /// aggregator, simulated facade and an empty dialog list. No state carries over from one test
    /// to the next.
    /// </summary>
    public class FiltersTests
    {
        #region Fields

        /// <summary>
        /// These are serial numbers of the simulated instruments. Open switches on them to choose
        /// the capability type and the constructor. Any serial other than the first two takes the
        /// filter-pair branch.
        /// </summary>
        private const string MultiskanFc = "357-01188";
        private const string VarioskanFlash = "3001-0451";
        private const string FluoroskanFl = "374-00612";

        /// <summary>
        /// Every view model under test gets this aggregator. A dialog it opens by publishing
        /// OpenModalDialogEvent therefore reaches the constructor's subscription instead of a
        /// window.
        /// </summary>
        private readonly EventAggregator _events = new EventAggregator();
        /// <summary>
        /// GetInstrument returns a task; the tests block on its Result.
        /// </summary>
        private readonly IInstrumentFacade _facade = new SimulatedFacadeFactory().GetInstrumentFacade();
        /// <summary>
        /// Holds each published dialog parameter in publish order. Tests use Single() to assert
        /// that exactly one dialog opened, or Last() to read the newest after several.
        /// </summary>
        private readonly List<DialogEventParamater> _dialogs = new List<DialogEventParamater>();

        #endregion

        public FiltersTests()
        {
            // The aggregator keeps one event instance per type, and Publish calls subscribers
            // synchronously on the publishing thread. By the time a command's Execute returns,
            // _dialogs already holds its dialog, so the test can inspect it straight away.
            _events.GetEvent<OpenModalDialogEvent>().Subscribe(_dialogs.Add);
        }

        #region Filters (MultiskanFC: plain dialogs)

        [Fact]
        public void AddFilterOnMultiskanFc_OpensTheFilterDialogForTheSelectedFreePosition()
        {
            // In the simulated first instrument's wheel, position 1 holds a filter and position 5
            // is empty.
            var filters = Open(MultiskanFc);
            var occupied = filters.FilterPositions.Single(p => p.Position == 1);
            var free = filters.FilterPositions.Single(p => p.Position == 5);
            Assert.False(occupied.AddFilterCommand.CanExecute(occupied));

            // The wheel header's Add button: the selected position's command, the position as parameter (AddFilterCommandParameterConverter).
            free.AddFilterCommand.Execute(free);

            // The view model under test publishes exactly one dialog per command.
            var dialog = _dialogs.Single();
            Assert.Equal(typeof(Module), dialog.ModuleType);
            Assert.Equal(R.AddNewFilter, dialog.Title);
            Assert.NotNull(dialog.CloseHandler);
            var added = Assert.IsType<FilterViewModel>(dialog.DataContextViewModel);
            Assert.True(added.IsNew);
            // A new filter starts at the free slot's position with wavelength 405 and no
            // bandwidth. This instrument's filters must have no bandwidth, as the bandwidth test
            // shows.
            Assert.Equal(new object[] { 5, 405, null }, new object[] { added.Position, added.Wavelength, added.Bandwidth });
            Assert.False(added.HasErrors);
            // The new filter is put into the model container and into the position's list as soon
            // as the dialog opens, not when it closes. That is why the slot's Add command is
            // already disabled.
            Assert.Same(added.Filter, filters.FilterContainers[0].Filters.Single(f => f.Position == 5));
            Assert.Same(added, free.Filters.Single());
            Assert.False(free.AddFilterCommand.CanExecute(free));
        }

        [Fact]
        public void EditFilterOnMultiskanFc_ReplacesTheFilterAndSwapsItWithTheOneAtItsNewPosition()
        {
            var filters = Open(MultiskanFc);
            // Before the edit, positions 1 to 4 hold the filters named "405", "450", "492" and
            // "620".
            var original = filters.Filters.Single(f => f.Position == 1);
            var displaced = filters.Filters.Single(f => f.Position == 2);
            // The wheel list's selection, then the header's Edit button with the wheel index (EditFilterCommandParameterConverter).
            filters.SelectFilterCommand.Execute(original);
            filters.EditCommand.Execute(0);

            var dialog = _dialogs.Single();
            Assert.Equal(typeof(Module), dialog.ModuleType);
            var copy = Assert.IsType<FilterViewModel>(dialog.DataContextViewModel);
            Assert.True(copy.IsPositionEditable);
            copy.Name = "340 nm";
            copy.Wavelength = 340;
            copy.Position = 2;
            Assert.Equal("405", original.Name);
            // Closing with true commits the copy: it replaces the original and takes position 2.
            dialog.CloseHandler(true);

            // The filter "450", displaced from position 2, moves to the edited filter's old
            // position 1. Ordered by position this gives "450", "340 nm", "492", "620".
            Assert.Equal(new[] { "450", "340 nm", "492", "620" }, filters.FilterContainers[0].Filters.OrderBy(f => f.Position).Select(f => f.Name));
            Assert.Same(copy, filters.FilterPositions.Single(p => p.Position == 2).Filters.Single());
            Assert.Same(displaced, filters.FilterPositions.Single(p => p.Position == 1).Filters.Single());
            Assert.Equal(1, displaced.Position);
            Assert.DoesNotContain(original, filters.Filters);
            Assert.Contains(copy, filters.Filters);
        }

        [Fact]
        public void AddFilterOnTheSecondOfTwoWheels_CountsAndOccupiesPositionsPerWheel()
        {
            // This test builds its own two wheels instead of reading the instrument's, but takes
            // the capability from the simulated instrument. The excitation wheel holds filters at
            // 1 to 6 and the emission wheel at 1 and 2, both of 8 slots.
            var instrument = _facade.GetInstrument(VarioskanFlash).Result;
            var containers = new List<FilterContainer> { Wheel(FilterContainerType.Excitation, 1, 2, 3, 4, 5, 6), Wheel(FilterContainerType.Emission, 1, 2) };
            var filters = new FilterContainerViewModel(_events, containers, new Brimerel.MIP.Reader.VarioskanFlash.Domain.InstrumentCapability(instrument), _facade, VarioskanFlash, InstrumentType.VarioskanFlash, Guid.NewGuid());
            // Both wheels use the same position numbers, so a position is found by its number and
            // its wheel type together.
            Func<int, FilterPositionViewModel> emission = position => filters.FilterPositions.Single(p => p.Position == position && p.FilterContainerType == FilterContainerType.Emission);

            // Eight filters on both wheels together, two of them on the emission wheel.
            emission(7).AddFilterCommand.Execute(emission(7));
            // Position 3 is taken on the excitation wheel only.
            emission(3).AddFilterCommand.Execute(emission(3));

            Assert.Equal(2, _dialogs.Count);
            // Each add opens a dialog and occupies only its own wheel's slot. Position 3 being
            // taken on the excitation wheel does not block it on the emission wheel, which ends
            // with 1, 2, 3 and 7, while the excitation wheel stays at six filters.
            Assert.Equal(new[] { 1, 2, 3, 7 }, containers[1].Filters.Select(f => f.Position).OrderBy(p => p));
            Assert.Equal(6, containers[0].Filters.Count);
        }

        #endregion

        #region Filter validation

        [Fact]
        public void FilterNameRules_LengthPerInstrumentAndPrintableAsciiWithoutAmpersand()
        {
            // Each name test uses the first filter of a freshly opened instrument.
            var fc = Open(MultiskanFc).Filters.First();
            var varioskan = Open(VarioskanFlash).Filters.First();
            var fluoroskan = Open(FluoroskanFl).Filters.First();

            // The first instrument allows names of up to 20 characters and the second up to 400.
            // One character more gives the length message alone.
            fc.Name = new string('a', 20);
            Assert.Empty(Errors(fc, "Name"));
            fc.Name = new string('a', 21);
            Assert.Equal(new[] { R.NameTooLongValidationMessage }, Errors(fc, "Name"));
            varioskan.Name = new string('a', 400);
            Assert.Empty(Errors(varioskan, "Name"));
            varioskan.Name = new string('a', 401);
            Assert.Equal(new[] { R.NameTooLongValidationMessage }, Errors(varioskan, "Name"));

            // Letters, digits, spaces and ASCII punctuation pass. An ampersand, a non-ASCII letter
            // or a tab each yields only the syntax message.
            fc.Name = "Ex 405/10 (new) ~#";
            Assert.Empty(Errors(fc, "Name"));
            foreach (var name in new[] { "A&B", "Ä405", "405\t" })
            {
                fc.Name = name;
                Assert.Equal(new[] { R.NameSyntaxInvalidValidationMessage }, Errors(fc, "Name"));
            }

            // The Fluoroskan family's filters are not validated at all.
            fluoroskan.Name = new string('&', 500);
            // GetErrors with a null property name asks for the view model's errors as a whole. The
            // third instrument reports none, even with an invalid name and position 0.
            fluoroskan.Position = 0;
            Assert.Empty(Errors(fluoroskan, null));
        }

        [Fact]
        public void FilterPositionRules_WithinTheWheelAndFreeForANewFilter()
        {
            var filters = Open(MultiskanFc);
            var existing = filters.Filters.Single(f => f.Position == 1);
            // The first instrument's positions run from 1 to 8, so 0 and 9 fail. Position 2 is
            // held by another filter, yet the existing filter gets no error there, because an edit
            // swaps filters instead.
            existing.Position = 0;
            Assert.Equal(new[] { R.PositionTooSmallValidationMessage }, Errors(existing, "Position"));
            existing.Position = 9;
            Assert.Equal(new[] { string.Format(R.PositionTooLargeValidationMessage, 8) }, Errors(existing, "Position"));
            existing.Position = 2;
            Assert.Empty(Errors(existing, "Position"));

            var free = filters.FilterPositions.Single(p => p.Position == 6);
            free.AddFilterCommand.Execute(free);
            var added = (FilterViewModel)_dialogs.Single().DataContextViewModel;
            // A new filter at the free slot 6 is valid. Moving it onto occupied position 3 yields
            // the used-position message.
            Assert.Empty(Errors(added, "Position"));
            added.Position = 3;
            Assert.Equal(new[] { R.PositionUsedValidationMessage }, Errors(added, "Position"));
        }

        [Fact]
        public void FilterWavelengthRules_PositiveAndWithinTheRangeOfTheFiltersWheel()
        {
            var fc = Open(MultiskanFc).Filters.First();
            // Wavelength 0 yields two messages in this order: not positive, then below the wheel's
            // minimum of 340. The range is inclusive, so 340 passes and 851 fails against 850.
            fc.Wavelength = 0;
            Assert.Equal(new[] { R.WavelengthZeroOrNegativeValidationMessage, string.Format(R.WavelengthTooSmallValidationMessage, 340) }, Errors(fc, "Wavelength"));
            fc.Wavelength = 851;
            Assert.Equal(new[] { string.Format(R.WavelengthTooLargeValidationMessage, 850) }, Errors(fc, "Wavelength"));
            fc.Wavelength = 340;
            Assert.Empty(Errors(fc, "Wavelength"));

            // Varioskan Flash: the LumiSens emission wheel takes 360..670 nm of the instrument's 200..1000 nm.
            var lumiSens = Open(VarioskanFlash).Filters.First();
            lumiSens.Wavelength = 300;
            Assert.Equal(new[] { string.Format(R.WavelengthTooSmallValidationMessage, 360) }, Errors(lumiSens, "Wavelength"));
            lumiSens.Wavelength = 700;
            Assert.Equal(new[] { string.Format(R.WavelengthTooLargeValidationMessage, 670) }, Errors(lumiSens, "Wavelength"));
        }

        [Fact]
        public void FilterBandwidthRules_NoneOnMultiskanFcRequiredAndWithinRangeOnVarioskan()
        {
            var fc = Open(MultiskanFc).Filters.First();
            // On the first instrument a missing bandwidth is valid and any value is an error. On
            // the second a bandwidth is required: 0 gives both the non-positive and the below-5
            // messages, and 101 exceeds 100, while 5 passes.
            Assert.Empty(Errors(fc, "Bandwidth"));
            fc.Bandwidth = 10;
            Assert.Equal(new[] { R.BandwidthCannotBeDefinedValidationMessage }, Errors(fc, "Bandwidth"));

            var varioskan = Open(VarioskanFlash).Filters.First();
            varioskan.Bandwidth = null;
            Assert.Equal(new[] { R.BandwidthNotDefinedValidationMessage }, Errors(varioskan, "Bandwidth"));
            varioskan.Bandwidth = 0;
            Assert.Equal(new[] { R.BandwidthZeroOrNegativeValidationMessage, string.Format(R.BandwidthTooSmallValidationMessage, 5) }, Errors(varioskan, "Bandwidth"));
            varioskan.Bandwidth = 101;
            Assert.Equal(new[] { string.Format(R.BandwidthTooLargeValidationMessage, 100) }, Errors(varioskan, "Bandwidth"));
            varioskan.Bandwidth = 5;
            Assert.Empty(Errors(varioskan, "Bandwidth"));
        }

        #endregion

        #region Filter pairs and luminometric filters (Fluoroskan FL)

        [Fact]
        public void FilterPairPositionRules_NewPairsTakeFreePositionsAndTheWavelengthsOfTheirFilters()
        {
            // Pair 1/1 already exists, so the duplicate-pair message is reported on ExPosition.
            var pairs = Open(FluoroskanFl);
            var pair = NewPair(pairs, 1, 1, FilterContainerType.Excitation);
            Assert.Equal(new[] { R.PositionPairUsedValidationMessage }, Errors(pair, "ExPosition"));

            // Moving the emission side to position 4 clears the duplicate error. The excitation
            // wavelength, 355, comes from the filter at excitation position 1 and is locked, while
            // the emission wavelength stays editable.
            pair.EmPosition = 4;
            Assert.Empty(Errors(pair, "EmPosition"));
            Assert.Equal(355, pair.ExWavelength);
            Assert.False(pair.ExWavelengthEnabled);
            Assert.True(pair.EmWavelengthEnabled);

            // Pair positions are limited to 6 on both sides, and a negative emission position is
            // too small.
            pair.ExPosition = 7;
            Assert.Equal(new[] { string.Format(R.PositionTooLargeValidationMessage, 6) }, Errors(pair, "ExPosition"));
            pair.ExPosition = 4;
            pair.EmPosition = 7;
            Assert.Equal(new[] { string.Format(R.PositionTooLargeValidationMessage, 6) }, Errors(pair, "EmPosition"));
            pair.EmPosition = -1;
            Assert.Equal(new[] { R.PositionTooSmallValidationMessage }, Errors(pair, "EmPosition"));

            // Luminometric filters: the add wizard sets the container's type to the chosen (emission) wheel.
            pairs.FilterContainerType = FilterContainerType.Luminescence;
            var lumino = NewPair(pairs, 0, 2, FilterContainerType.Luminescence);
            Assert.Equal(new[] { R.PositionUsedValidationMessage }, Errors(lumino, "EmPosition"));
            lumino.EmPosition = 4;
            Assert.Empty(Errors(lumino, "EmPosition"));
        }

        [Fact]
        public void FilterPairWavelengthRules_WithinEachWheelsRangeAndEmissionAboveExcitation()
        {
            var pairs = Open(FluoroskanFl);
            // Excitation wavelengths start at 320 and emission wavelengths end at 750. An emission
            // wavelength equal to the excitation wavelength (485 and 485) is rejected, so emission
            // must be strictly higher.
            var pair = NewPair(pairs, 4, 4, FilterContainerType.Excitation);
            pair.ExWavelength = 485;
            pair.EmWavelength = 535;
            Assert.Empty(Errors(pair, "ExWavelength"));
            pair.ExWavelength = 310;
            Assert.Equal(new[] { string.Format(R.WavelengthTooSmallValidationMessage, 320) }, Errors(pair, "ExWavelength"));
            pair.ExWavelength = 485;
            pair.EmWavelength = 760;
            Assert.Equal(new[] { string.Format(R.WavelengthTooLargeValidationMessage, 750) }, Errors(pair, "EmWavelength"));
            pair.EmWavelength = 485;
            Assert.Equal(new[] { R.EmissionWavelengthSmallerThanExcitationValidationMessage }, Errors(pair, "EmWavelength"));

            // A luminometric filter's emission wavelength starts at 350. Moved to position 7, the
            // open position, it takes wavelength 0 without error.
            var lumino = NewPair(pairs, 0, 4, FilterContainerType.Luminescence);
            lumino.EmWavelength = 300;
            Assert.Equal(new[] { string.Format(R.WavelengthTooSmallValidationMessage, 350) }, Errors(lumino, "EmWavelength"));
            lumino.EmPosition = 7;
            lumino.EmWavelength = 0;
            Assert.Empty(Errors(lumino, "EmWavelength"));
        }

        [Fact]
        public void FilterPairScalingFactorRules_RangeAndDecimalsOfTheChangedFactorOrOfAll()
        {
            var pairs = Open(FluoroskanFl);
            // Pairs loaded from the simulated instrument start without scaling-factor errors.
            var pair = pairs.FilterPairs.First();
            Assert.False(pair.HasScalingFactorErrors);

            // 0.005 breaks two rules: it is below the minimum 0.01 and has more than 2 decimals.
            pair.ScalingFactorNormal = 0.005m;
            Assert.Equal(
                new[] { string.Format(R.ScalingFactorTooSmallValidationMessage, 0.01m), string.Format(R.ScalingFactorTooManyDecimalValidationMessage, 2) },
                Errors(pair, "ScalingFactorNormal"));
            // An edit of another property keeps the first factor's errors, asked for by name or as a whole.
            pair.ScalingFactorSmall = 0.5m;
            Assert.Equal(2, Errors(pair, "ScalingFactorNormal").Length);
            Assert.True(pair.HasErrors);
            Assert.True(pair.HasScalingFactorErrors);
            // 100.5 has one decimal, so only the above-100 message appears. Asked for as
            // "ScalingFactorAny", the two normal-factor errors and this one add up to 3.
            pair.ScalingFactorSmall = 100.5m;
            Assert.Equal(new[] { string.Format(R.ScalingFactorTooLargeValidationMessage, 100m) }, Errors(pair, "ScalingFactorSmall"));
            Assert.Equal(3, Errors(pair, "ScalingFactorAny").Length);
            Assert.True(pair.HasScalingFactorErrors);

            // A luminometric filter has no small-beam factor.
            var lumino = pairs.LuminoFilters.First();
            lumino.ScalingFactorSmall = 500m;
            Assert.False(lumino.HasScalingFactorErrors);
        }

        [Fact]
        public void AddLuminometricFilter_GoesToTheLuminometricListAndAPairsPositionTakesNoFilter()
        {
            var pairs = Open(FluoroskanFl);
            // The pair count is taken before the add, to show that the new entry does not go into
            // the pair list.
            var pairCount = pairs.FilterPairs.Count;
            // Parameter 1 selects the luminometric list. The new entry has excitation position 0
            // and emission position 1 and goes into LuminoFilters while the dialog is open.
            pairs.AddCommand.Execute(1);

            var dialog = _dialogs.Single();
            Assert.Equal(R.AddNewFilterPair, dialog.Title);
            var added = Assert.IsType<FilterPairViewModel>(dialog.DataContextViewModel);
            Assert.Equal(new[] { 0, 1 }, new[] { added.ExPosition, added.EmPosition });
            Assert.Contains(added, pairs.LuminoFilters);
            Assert.Equal(pairCount, pairs.FilterPairs.Count);
            // Closing with false takes the entry out of the list again.
            dialog.CloseHandler(false);
            Assert.DoesNotContain(added, pairs.LuminoFilters);

            // A position view model built directly over an existing pair does not allow an add.
            var position = new FilterPositionViewModel(1, 0, pairs.FilterPairs.First(), pairs, FilterContainerType.Excitation, Guid.Empty);
            Assert.False(position.AddFilterCommand.CanExecute(position));
        }

        [Fact]
        public void FilterPairSelection_LuminometricFiltersGoToTheirListAndTheOpenPositionCannotBeRemoved()
        {
            var pairs = Open(FluoroskanFl);
            var open = pairs.LuminoFilters.Single(l => l.EmPosition == 7);
            var pair = pairs.FilterPairs.Last();

            // SelectFilterCommand sends a pair to SelectedFilterPair and a luminometric filter to
            // SelectedLuminoFilter. Selecting one does not clear the other.
            pairs.SelectFilterCommand.Execute(pair);
            pairs.SelectFilterCommand.Execute(open);
            Assert.Same(pair, pairs.SelectedFilterPair);
            Assert.Same(open, pairs.SelectedLuminoFilter);
            // RemoveCommand's parameter picks the list: 0 for pairs, 1 for luminometric filters,
            // and null for neither. The open position 7 cannot be removed, while the luminometric
            // filter at position 2 can.
            Assert.True(pairs.RemoveCommand.CanExecute(0));
            Assert.False(pairs.RemoveCommand.CanExecute(1));
            Assert.False(pairs.RemoveCommand.CanExecute(null));

            pairs.SelectFilterCommand.Execute(pairs.LuminoFilters.Single(l => l.EmPosition == 2));
            Assert.True(pairs.RemoveCommand.CanExecute(1));
        }

        [Fact]
        public void EditScalingFactors_ReplacesTheSelectedPairOrLuminometricFilterWithTheEditedCopy()
        {
            var pairs = Open(FluoroskanFl);
            // Open leaves a pair selected, and index 0 edits that pair's scaling factors through a
            // copy. The original keeps factor 1 until the close handler commits.
            var selected = pairs.SelectedFilterPair;
            pairs.EditScalingFactorCommand.Execute(0);
            var dialog = _dialogs.Last();
            Assert.Equal(typeof(Module), dialog.ModuleType);
            Assert.Equal(R.EditFilterScalingFactor, dialog.Title);
            var copy = Assert.IsType<FilterPairViewModel>(dialog.DataContextViewModel);
            copy.ScalingFactorNormal = 1.25m;
            copy.ScalingFactorSmall = 0.75m;
            Assert.Equal(1m, selected.ScalingFactorNormal);
            dialog.CloseHandler(true);

            // After a commit the copy replaces the original both as the selection and in the list
            // at the same positions.
            Assert.Same(copy, pairs.SelectedFilterPair);
            Assert.Same(copy, pairs.FilterPairs.Single(p => p.ExPosition == selected.ExPosition && p.EmPosition == selected.EmPosition));

            var lumino = pairs.SelectedLuminoFilter;
            // Index 1 edits the selected luminometric filter. Cancelling leaves the selection as
            // it was; a second edit that is committed replaces the filter in the list and leaves
            // the pair selection alone.
            pairs.EditScalingFactorCommand.Execute(1);
            var luminoCopy = (FilterPairViewModel)_dialogs.Last().DataContextViewModel;
            luminoCopy.ScalingFactorNormal = 2m;
            _dialogs.Last().CloseHandler(false);
            Assert.Same(lumino, pairs.SelectedLuminoFilter);
            pairs.EditScalingFactorCommand.Execute(1);
            luminoCopy = (FilterPairViewModel)_dialogs.Last().DataContextViewModel;
            luminoCopy.ScalingFactorNormal = 2m;
            _dialogs.Last().CloseHandler(true);
            Assert.Same(luminoCopy, pairs.LuminoFilters.Single(l => l.EmPosition == lumino.EmPosition));
            Assert.Same(copy, pairs.SelectedFilterPair);
        }

        [Fact]
        public void RefreshFromInstrument_TakesScalingFactorsAndKnownDatesOfTheMatchingPairs()
        {
            var pairs = Open(FluoroskanFl);
            var lumino = pairs.LuminoFilters.Single(l => l.EmPosition == 2);
            // The date is read here to show that the refresh keeps it.
            var luminoDate = lumino.InstallationDate;

            // What the setup reads back from the instrument once a filter pair procedure finished.
            var instrument = _facade.GetInstrument(FluoroskanFl).Result;
            // These are changes to the container read back from the instrument: the pair 2/2 gets
            // new factors and a new installation date. The luminometric filter 0/2 gets a new
            // factor and the platform's minimum date.
            var container = instrument.InstrumentModules.First(m => m.FilterPairContainers.Count > 0).FilterPairContainers.First();
            var changedPair = container.FilterPairs.Single(p => p.ExcitationPosition == 2 && p.EmissionPosition == 2);
            changedPair.ScalingFactorNormal = 3m;
            changedPair.ScalingFactorSmall = 2m;
            changedPair.InstallationDate = new DateTime(2024, 5, 6);
            var changedLumino = container.FilterPairs.Single(p => p.ExcitationPosition == 0 && p.EmissionPosition == 2);
            changedLumino.ScalingFactorNormal = 4m;
            changedLumino.InstallationDate = PlatformCommonConst.DATETIME_MIN;
            // Pairs are matched by excitation and emission position. Factors are copied onto the
            // matching entries, and so is the date, unless it is the minimum date.
            pairs.UpdateFilterPairContainers(container);

            var pair = pairs.FilterPairs.Single(p => p.ExPosition == 2 && p.EmPosition == 2);
            Assert.Equal(new object[] { 3m, 2m, new DateTime(2024, 5, 6) }, new object[] { pair.ScalingFactorNormal, pair.ScalingFactorSmall, pair.InstallationDate });
            // The luminometric entry is updated in place: the same instance now has factor 4 but
            // keeps its earlier date. The untouched pair at excitation position 1 keeps factor 1.
            Assert.Equal(4m, lumino.ScalingFactorNormal);
            Assert.Equal(luminoDate, lumino.InstallationDate);
            Assert.Equal(1m, pairs.FilterPairs.Single(p => p.ExPosition == 1).ScalingFactorNormal);
        }

        #endregion

        #region Helpers

        /// <summary>The Filters tab's view model of a simulated instrument, built as SetupModel.InitializeDevice builds it.</summary>
        private FilterContainerViewModel Open(string serialNumber)
        {
            // Blocks on the simulated instrument and reads its filter containers.
            var instrument = _facade.GetInstrument(serialNumber).Result;
            var containers = instrument.GetFilterContainers();
            switch (serialNumber)
            {
                case MultiskanFc:
                    return new FilterContainerViewModel(_events, containers, new Brimerel.MIP.Reader.MultiskanFC.Domain.InstrumentCapability(instrument), _facade, serialNumber, InstrumentType.MultiSkanFc, Guid.NewGuid());
                case VarioskanFlash:
                    return new FilterContainerViewModel(_events, containers, new Brimerel.MIP.Reader.VarioskanFlash.Domain.InstrumentCapability(instrument), _facade, serialNumber, InstrumentType.VarioskanFlash, Guid.NewGuid());
                default:
                    // The filter-pair branch also passes the instrument's first filter-pair
                    // container. This overload is the one that fills FilterPairs and
                    // LuminoFilters.
                    return new FilterContainerViewModel(_events, containers, instrument.GetFilterPairContainers().First(), new Brimerel.MIP.Reader.FluoroskanFL.Domain.InstrumentCapability(instrument), _facade, serialNumber, InstrumentType.FluoroskanFL, Guid.NewGuid());
            }
        }

        /// <summary>A new filter pair (excitation position 0: luminometric filter) as the add wizard creates it.</summary>
        private static FilterPairViewModel NewPair(FilterContainerViewModel pairs, int exPosition, int emPosition, FilterContainerType type)
        {
            // The small-beam factor is 1 for an excitation pair and 0 for any other type, matching
            // the luminometric case that has no small-beam factor.
            var pair = new FilterPair { Id = Guid.NewGuid(), ExcitationPosition = exPosition, EmissionPosition = emPosition, ScalingFactorNormal = 1, ScalingFactorSmall = type == FilterContainerType.Excitation ? 1 : 0 };
            // FilterContainerType is set after construction, through the object initializer.
            return new FilterPairViewModel(pair, pairs, Guid.Empty, true) { FilterContainerType = type };
        }

        /// <summary>A wheel of eight positions holding a filter at each of the given positions.</summary>
        private static FilterContainer Wheel(FilterContainerType type, params int[] positions)
        {
            // Each filter's wavelength is 400 plus 10 per position, with bandwidth 10. For
            // example, position 3 on the emission wheel gives "Emission 3" at 430 nm.
            var filters = positions.Select(p => new Filter { Id = Guid.NewGuid(), Name = type + " " + p, Position = p, Wavelength = 400 + 10 * p, Bandwidth = 10 }).ToList();
            return new FilterContainer { Id = Guid.NewGuid(), Name = type.ToString(), Type = type, NumSlots = 8, Filters = filters };
        }

        private static string[] Errors(INotifyDataErrorInfo viewModel, string propertyName)
        {
            // The errors are cast to string, so each message the view model returns is compared as
            // text against the resource strings.
            return viewModel.GetErrors(propertyName).Cast<string>().ToArray();
        }

        #endregion
    }
}
