// Tests of the start and the instrument overview: InstrumentsViewModel over facades from the
// simulated service's factory and the Prism EventAggregator stand-in, as InstrumentModule.GetView builds it.
// Not here, as they need WPF under Mono: MEF composition and Initialize/GetView of InstrumentModule (they name
// UserControl), and Edit (SetupModel.InitializeDevice creates FilterContainerWizardViewModel, whose field is a Window).
using System;
using System.Collections.Generic;
using System.Linq;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Platform.Simulation;
using Brimerel.MIP.UI.App.WpfUI.Common.Events;
using Brimerel.MIP.UI.InstrumentModule.Models;
using Brimerel.MIP.UI.InstrumentModule.ViewModels;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace Brimerel.MIP.UI.InstrumentModule.Tests
{
    /// <summary>
    /// Each test builds its own simulated instruments and opens the overview view model over them.
    /// It then checks the rows, commands or events against the simulated store, which stands in for
    /// the service. xUnit makes a new instance per test, so the event aggregator is never shared
    /// between tests.
    /// </summary>
    public class OverviewTests
    {
        #region Fields

        /// <summary>
        /// Serial numbers that pick instruments out of the simulated store; each must match a
        /// seeded serial, because Model uses Single and the store's Find is read straight through.
        /// </summary>
        private const string Flash = "3001-0451";
        private const string Lux = "3020-0107";
        private const string Fc = "357-01188";
        private const string Go = "1510-03231";
        private const string FluoroskanFl = "374-00612";
        private const string Luminoskan = "392-00101";

        /// <summary>
        /// Given to every view model Open creates, and subscribed to directly in the command window
        /// test, so the test sees what the view model publishes.
        /// </summary>
        private readonly EventAggregator _events = new EventAggregator();

        #endregion

        #region Tests

        [Fact]
        public void OverviewListsSupportedInstrumentsSortedWithStateAndDefault()
        {
            var instruments = Seed();
            // An instrument of a type not in the supported families; the six names expected below
            // show it is left out of ViewableInstruments.
            instruments.Add(new SimulatedInstrument(new Instrument { SerialNumber = "999-1", Name = "Unsupported", InstrumentType = new InstrumentTypeInfo(99, 999, "Other") }));
            // These three changes give the expected states below: not present reads as Offline,
            // and the set Timeout and Connected states come through as they are.
            instruments.Single(i => i.SerialNumber == Go).IsPresent = false;
            instruments.Single(i => i.SerialNumber == Fc).State = InstrumentState.Timeout;
            instruments.Single(i => i.SerialNumber == FluoroskanFl).State = InstrumentState.Connected;
            var factory = new SimulatedFacadeFactory(instruments);
            // Keyed by the empty string because Open asks for the settings facade of string.Empty;
            // another key would leave no default marked.
            factory.Store.DefaultInstruments[string.Empty] = Lux;

            var vm = Open(factory);

            // Names are expected in ordinal-alphabetical order, not store order; for example,
            // Fluoroskan FL comes before Luminoskan.
            Assert.Equal(new[] { "Fluoroskan FL", "Luminoskan", "Multiskan FC", "Multiskan GO", "Varioskan Flash", "Varioskan LUX" }, vm.ViewableInstruments.Select(m => m.Name));
            Assert.Equal(new[] { InstrumentState.Connected, InstrumentState.Ready, InstrumentState.Timeout, InstrumentState.Offline, InstrumentState.Ready, InstrumentState.Ready }, vm.ViewableInstruments.Select(m => m.State).ToArray());
            // Only the Connected and Ready rows count as connected here; Timeout and Offline do
            // not.
            Assert.Equal(new[] { true, true, false, false, true, true }, vm.ViewableInstruments.Select(m => m.Connected));
            Assert.Equal(new[] { Lux }, vm.ViewableInstruments.Where(m => m.IsDefault).Select(m => m.Instrument.SerialNumber));
            Assert.Same(Model(vm, Lux), vm.SelectedInstrumentModel);
            // The connected tip comes from the module resources, while the offline tip is expected
            // as the plain text "Offline".
            Assert.Equal(Resources.InstrumentModule.InstrumentState_Connected, vm.InstrumentToolTips[FluoroskanFl]);
            Assert.Equal("Offline", vm.InstrumentToolTips[Go]);
            Assert.False(vm.IsBusy);
        }

        [Fact]
        public void SetDefaultStoresItInTheServiceAndMovesTheMark()
        {
            var factory = new SimulatedFacadeFactory(Seed());
            factory.Store.DefaultInstruments[string.Empty] = Flash;
            var vm = Open(factory);

            // The command takes the row model as its parameter, not a serial number.
            vm.SetInstrumentAsDefaultCommand.Execute(Model(vm, Fc));

            Assert.Equal(Fc, factory.Store.DefaultInstruments[string.Empty]);
            Assert.Equal(new[] { Fc }, vm.ViewableInstruments.Where(m => m.IsDefault).Select(m => m.Instrument.SerialNumber));
            // Once Multiskan FC is the default it can no longer be deleted, and the previous
            // default becomes deletable.
            Assert.False(vm.DeleteCommand.CanExecute(Model(vm, Fc)));
            Assert.True(vm.DeleteCommand.CanExecute(Model(vm, Flash)));
        }

        [Fact]
        public void RenameThroughTheModelNameReachesTheService()
        {
            var factory = new SimulatedFacadeFactory(Seed());
            factory.Store.DefaultInstruments[string.Empty] = Fc;
            var vm = Open(factory);

            // Setting Name on the row is expected to write through to the service with no separate
            // save call.
            Model(vm, Fc).Name = "Absorbance reader";

            Assert.Equal("Absorbance reader", factory.Store.Find(Fc).Instrument.Name);
            // After the rename, "Absorbance reader" sorts before "Fluoroskan FL", so the renamed
            // row must be re-sorted to first place and still carry the default mark.
            Assert.Equal("Absorbance reader", vm.ViewableInstruments.First().Name);
            Assert.True(vm.ViewableInstruments.First().IsDefault);
        }

        [Fact]
        public void DeleteAsksRefusesTheDefaultAndRemovesAnother()
        {
            var factory = new SimulatedFacadeFactory(Seed());
            factory.Store.DefaultInstruments[string.Empty] = Flash;
            var vm = Open(factory);
            var asked = new List<Tuple<string, string>>();
            var answer = false;
            // Replaces the dialog with a stub that records each prompt and returns the current
            // answer, so the test needs no window.
            vm.Confirm = (text, caption) =>
            {
                asked.Add(Tuple.Create(text, caption));
                return answer;
            };

            Assert.False(vm.DeleteCommand.CanExecute(Model(vm, Flash)));
            // With the answer false, the instrument must stay in the store and exactly one prompt
            // must have been asked.
            vm.DeleteCommand.Execute(Model(vm, Go));
            Assert.NotNull(factory.Store.Find(Go));
            Assert.Equal(Tuple.Create(Resources.InstrumentModule.InstrumentDeleteText, Resources.InstrumentModule.InstrumentDeleteTitle), asked.Single());

            answer = true;
            vm.DeleteCommand.Execute(Model(vm, Go));

            Assert.Null(factory.Store.Find(Go));
            Assert.DoesNotContain(vm.ViewableInstruments, m => m.Instrument.SerialNumber == Go);
            Assert.DoesNotContain(vm.Instruments, i => i.SerialNumber == Go);
            // The busy flag must be cleared after a confirmed delete as well.
            Assert.False(vm.IsDeleteExecuting);
        }

        [Fact]
        public void PollNowNoticesAnInstrumentThatWentAwayAndCameBack()
        {
            var factory = new SimulatedFacadeFactory(Seed());
            var vm = Open(factory);

            factory.Store.Find(Go).IsPresent = false;
            vm.PollNowCommand.Execute(null);

            // A count of one shows that opening the view model did not poll the store and the
            // command polled it once.
            Assert.Equal(1, factory.Store.PollCount);
            Assert.Equal(InstrumentState.Offline, Model(vm, Go).State);
            Assert.False(Model(vm, Go).Connected);
            Assert.False(vm.IsDeleteExecuting);

            factory.Store.Find(Go).IsPresent = true;
            vm.PollNowCommand.Execute(null);

            Assert.Equal(InstrumentState.Ready, Model(vm, Go).State);
            Assert.True(Model(vm, Go).Connected);
        }

        [Fact]
        public void ReconnectOnlyInTheStatesCanTryReconnectNames()
        {
            var factory = new SimulatedFacadeFactory(Seed());
            var vm = Open(factory);
            // A second facade over the same store; polling through it must still update the first
            // view model's rows.
            var otherView = factory.GetInstrumentFacade();
            var allowed = new[]
            {
                InstrumentState.IncompatibleFirmware, InstrumentState.Timeout, InstrumentState.MissingSoftware,
                InstrumentState.LockedByOtherProcess, InstrumentState.Released
            };

            // Both instruments get every state in turn. Reconnect on Varioskan Flash must follow
            // the allowed list, and on Fluoroskan FL it is expected to be refused in every state.
            foreach (InstrumentState state in Enum.GetValues(typeof(InstrumentState)))
            {
                foreach (var serialNumber in new[] { Flash, FluoroskanFl })
                {
                    factory.Store.Find(serialNumber).State = state;
                }

                otherView.PollNow();

                Assert.Equal(state, Model(vm, Flash).State);
                // The state name is the failure message, so a failing run shows which state broke.
                Assert.True(allowed.Contains(state) == vm.ReconnectCommand.CanExecute(Model(vm, Flash)), state.ToString());
                Assert.False(vm.ReconnectCommand.CanExecute(Model(vm, FluoroskanFl)), state.ToString());
            }

            // Timeout is an allowed state. Reconnecting is expected to leave the instrument Ready,
            // and Ready no longer allows reconnecting.
            factory.Store.Find(Flash).State = InstrumentState.Timeout;
            otherView.PollNow();
            vm.ReconnectCommand.Execute(Model(vm, Flash));

            Assert.Equal(InstrumentState.Ready, factory.Store.Find(Flash).State);
            Assert.Equal(InstrumentState.Ready, Model(vm, Flash).State);
            Assert.False(vm.ReconnectCommand.CanExecute(Model(vm, Flash)));
        }

        [Fact]
        public void CommandWindowEventCarriesTheSerialOfAConnectedInstrument()
        {
            var instruments = Seed();
            // A Timeout instrument counts as not connected, so opening its command window must
            // publish nothing.
            instruments.Single(i => i.SerialNumber == Fc).State = InstrumentState.Timeout;
            var vm = Open(new SimulatedFacadeFactory(instruments));
            var published = new List<string>();
            // Each published payload is a serial number, collected in order.
            _events.GetEvent<OpenInstrumentCommandWindow>().Subscribe(published.Add);

            vm.OpenCommunicationWindow.Execute(Model(vm, Lux));
            vm.OpenCommunicationWindow.Execute(Model(vm, Fc));

            Assert.Equal(new[] { Lux }, published);
        }

        #endregion

        #region Methods

        /// <summary>The default simulated instruments plus a Luminoskan (product 392).</summary>
        private static List<SimulatedInstrument> Seed()
        {
            // Starts from the simulation's default instruments; the Luminoskan is added because
            // the overview test expects it among the supported rows.
            var instruments = DefaultInstruments.Create();
            instruments.Add(new SimulatedInstrument(new Instrument { SerialNumber = Luminoskan, Name = "Luminoskan", InstrumentType = InstrumentIdentification.Luminoskan }));
            return instruments;
        }

        /// <summary>The overview's view model as InstrumentModule.GetView makes it.</summary>
        private InstrumentsViewModel Open(SimulatedFacadeFactory factory)
        {
            // Uses the empty-string settings key that the tests set DefaultInstruments under, a
            // no-op callback and null for the last argument.
            return new InstrumentsViewModel(factory.GetInstrumentFacade(), factory.GetSettingsFacade(string.Empty), () => { }, _events, null);
        }

        private static InstrumentModel Model(InstrumentsViewModel vm, string serialNumber)
        {
            // Single throws if the serial is not a visible row, so removed rows are checked with
            // DoesNotContain instead.
            return vm.ViewableInstruments.Single(m => m.Instrument.SerialNumber == serialNumber);
        }

        #endregion
    }
}
