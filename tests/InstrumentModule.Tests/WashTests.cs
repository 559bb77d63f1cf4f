// Tests of washing the dispensers: InstrumentsViewModel.WashCommand opens a WashViewModel over the stand-in
// instrument service, which washes, empties, aborts and fails as the simulated instruments allow.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Platform.Simulation;
using Brimerel.MIP.Reader.VarioskanFlash.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.InstrumentModule.ViewModels;
using Brimerel.MIP.UI.Reader.Module.Common.Resources;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace Brimerel.MIP.UI.InstrumentModule.Tests
{
    /// <summary>
    /// Each test gets its own instance of this class, so the factory, the instruments view model
    /// and the collected messages start fresh for every test.
    /// </summary>
    public class WashTests
    {
        #region Fields

        /// <summary>
        /// Serial of the seeded Varioskan Flash with three dispensers; it is the only seeded
        /// instrument for which the wash is expected to be visible.
        /// </summary>
        private const string Flash = "3001-0001";

        private readonly SimulatedFacadeFactory _factory;

        private readonly InstrumentsViewModel _instruments;

        /// <summary>
        /// Every SendMessage payload published during a test. Successful and aborted washes must
        /// leave it empty, and a failed wash must add exactly one error.
        /// </summary>
        private readonly List<SendMessagePayload> _messages = new List<SendMessagePayload>();

        #endregion

        #region Constructors

        public WashTests()
        {
            _factory = new SimulatedFacadeFactory(Seed());
            // A short step delay keeps the simulated procedures quick. The abort test raises it to
            // 100 ms so that the wash is still running when the abort arrives.
            _factory.Store.StepDelay = TimeSpan.FromMilliseconds(20);
            var events = new EventAggregator();
            // Collects what the view models publish, so the tests can check the messages the user
            // would see.
            events.GetEvent<SendMessage>().Subscribe(m => _messages.Add(m));
            _instruments = new InstrumentsViewModel(_factory.GetInstrumentFacade(), _factory.GetSettingsFacade(string.Empty), () => { }, events, null);
        }

        #endregion

        #region Tests

        [Fact]
        public void WashWindowListsSelectedInstrumentsDispensersAndExecutesOnlyWithOneChosen()
        {
            // The Flash is seeded with dispensers in the order 3, 1, 2, and the window lists them
            // sorted by number.
            var wash = OpenWash(Flash);

            Assert.True(wash.IsOpen);
            Assert.Equal(new uint[] { 1, 2, 3 }, wash.Dispensers.Select(d => d.Dispenser));
            Assert.Equal(new[] { "Dispenser A", "Dispenser B", "Dispenser C" }, wash.Dispensers.Select(d => d.Name));
            // Execute stays disabled until at least one dispenser is selected.
            Assert.False(wash.ExecuteCommand.CanExecute(null));

            wash.Dispensers[1].IsSelected = true;

            Assert.True(wash.ExecuteCommand.CanExecute(null));
        }

        [Theory]
        [InlineData(true, 7u)]
        [InlineData(false, 0u)]
        public void WashSendsChosenDispensersCyclesAndSoakThenEmptiesWithSyringeSizes(bool soaking, uint soakSent)
        {
            var wash = OpenWash(Flash);
            // Chooses dispensers 1 and 3 and leaves out dispenser 2, the 5000 µl one.
            wash.Dispensers[0].IsSelected = wash.Dispensers[2].IsSelected = true;
            wash.WashCycle = 2;
            wash.SoakTime = 7;
            // SoakTime is set in both cases, but it is sent only when soaking is on; otherwise 0
            // goes out, as the inline data shows.
            wash.IsSoaking = soaking;

            wash.ExecuteCommand.Execute(null);

            // Returns true once the simulated store has no procedure left to run, or false after
            // five seconds.
            Assert.True(_factory.Store.WaitForIdle(TimeSpan.FromSeconds(5)));
            var instrument = _factory.Store.Find(Flash);
            Assert.Equal(2, instrument.ReceivedProcedures.Count);
            var sent = Assert.IsType<WashProcedure>(instrument.ReceivedProcedures[0]);
            Assert.Equal(new uint[] { 1, 3 }, sent.Dispensers);
            Assert.Equal(2u, sent.WashCycles);
            Assert.Equal(soakSent, sent.SoakTime);
            var empty = Assert.IsType<EmptyProcedure>(instrument.ReceivedProcedures[1]);
            // The empty step carries only the washed dispensers with their seeded syringe sizes: 1
            // → 1000 and 3 → 2500.
            Assert.Equal(new Dictionary<uint, uint> { { 1, 1000 }, { 3, 2500 } }, empty.SyringeSizes);
            Assert.Empty(instrument.FilledDispensers);
            // IsOperating can still be true just after the store goes idle, so the test spins
            // until it clears.
            Assert.True(SpinWait.SpinUntil(() => !wash.IsOperating, TimeSpan.FromSeconds(5)));
            // When the wash finishes, the button header goes back from Abort to the window's
            // header.
            Assert.Equal(wash.Header, wash.OperationButtonHeader);
            Assert.Equal(ReaderCommonModule.WashingText, wash.ExecutionText);
            Assert.Empty(_messages);
        }

        [Fact]
        public void AbortStopsRunningWashAndSkipsEmptying()
        {
            // With 30 cycles of 100 ms each, the wash is certain to be running when the second
            // Execute is issued.
            _factory.Store.StepDelay = TimeSpan.FromMilliseconds(100);
            var wash = OpenWash(Flash);
            wash.Dispensers[0].IsSelected = true;
            wash.WashCycle = 30;

            wash.ExecuteCommand.Execute(null);
            Assert.True(wash.IsOperating);
            Assert.Equal(ReaderCommonModule.Abort, wash.OperationButtonHeader);
            // While a wash is operating, the same command acts as Abort, as the button header
            // asserted above shows.
            wash.ExecuteCommand.Execute(null);

            Assert.True(_factory.Store.WaitForIdle(TimeSpan.FromSeconds(5)));
            var instrument = _factory.Store.Find(Flash);
            // An aborted wash sends no EmptyProcedure, and no dispenser is left filled.
            Assert.IsType<WashProcedure>(Assert.Single(instrument.ReceivedProcedures));
            Assert.Empty(instrument.FilledDispensers);
            Assert.False(wash.IsOperating);
            Assert.Equal(wash.Header, wash.OperationButtonHeader);
            Assert.Empty(_messages);
        }

        [Fact]
        public void FailedWashPublishesServiceMessagesAsError()
        {
            var wash = OpenWash(Flash);
            wash.Dispensers[1].IsSelected = true;
            var instrument = _factory.Store.Find(Flash);
            // The dispenser list is changed under the store's SyncRoot lock. Removing dispenser 2
            // after it has been selected makes the simulated wash fail and log one error.
            lock (_factory.Store.SyncRoot)
            {
                instrument.Instrument.Dispensers.Remove(instrument.Instrument.Dispensers.Single(d => d.Dispenser == 2));
            }

            wash.ExecuteCommand.Execute(null);

            Assert.True(_factory.Store.WaitForIdle(TimeSpan.FromSeconds(5)));
            var message = Assert.Single(_messages);
            Assert.Equal(SendMessagePayload.MessageType.Error, message.SendMessageType);
            // The published text is the logged error description followed by CRLF.
            Assert.Equal(instrument.ErrorLog.Single().Description + "\r\n", message.Message);
            // After a failure, no EmptyProcedure follows the wash.
            Assert.IsType<WashProcedure>(Assert.Single(instrument.ReceivedProcedures));
            Assert.False(wash.IsOperating);
            Assert.Equal(wash.Header, wash.OperationButtonHeader);
        }

        [Fact]
        public void WashVisibleOnlyForReadyInstrumentWithDispensers()
        {
            var visible = new Dictionary<string, bool>();
            // Selects each viewable instrument in turn and records whether the wash is offered for
            // it.
            foreach (var model in _instruments.ViewableInstruments.ToList())
            {
                _instruments.SelectedInstrumentModel = model;
                visible[model.Instrument.SerialNumber] = _instruments.IsWashVisible;
            }

            // Only the ready Flash is true. The busy Flash, the Multiskan GO without dispensers
            // and the Fluoroskan with one dispenser are all false.
            var expected = new Dictionary<string, bool> { { Flash, true }, { "3001-0002", false }, { "1510-0001", false }, { "374-0001", false } };
            Assert.Equal(expected, visible);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Seeds four instruments; only the second has its State set, to Busy.
        /// </summary>
        private static IEnumerable<SimulatedInstrument> Seed()
        {
            return new[]
            {
                new SimulatedInstrument(Make(Flash, InstrumentIdentification.VarioskanFlash, Dispenser(3, "C", 2500), Dispenser(1, "A", 1000), Dispenser(2, "B", 5000))),
                new SimulatedInstrument(Make("3001-0002", InstrumentIdentification.VarioskanFlash, Dispenser(1, "A", 1000))) { State = InstrumentState.Busy },
                new SimulatedInstrument(Make("1510-0001", InstrumentIdentification.MultiskanGO)),
                new SimulatedInstrument(Make("374-0001", InstrumentIdentification.FluoroskanFL, Dispenser(1, "A", 1000)))
            };
        }

        private static Instrument Make(string serialNumber, InstrumentTypeInfo type, params DispenserParameters[] dispensers)
        {
            return new Instrument { SerialNumber = serialNumber, Name = serialNumber, InstrumentType = type, Dispensers = dispensers.ToList() };
        }

        private static DispenserParameters Dispenser(uint number, string name, uint syringeSize)
        {
            return new DispenserParameters { Dispenser = number, Name = name, SyringeSize = syringeSize };
        }

        /// <summary>
        /// Single throws if the serial is not among the viewable instruments. The wash view model
        /// is read back from the instruments view model after the command has created it.
        /// </summary>
        private WashViewModel OpenWash(string serialNumber)
        {
            _instruments.SelectedInstrumentModel = _instruments.ViewableInstruments.Single(m => m.Instrument.SerialNumber == serialNumber);
            _instruments.WashCommand.Execute(null);
            return _instruments.WashViewModel;
        }

        #endregion
    }
}
