// Stand-in for the instrument service (device server): the state all facades of one factory share —
// simulated instruments, default instrument per user, plate templates, view interests, timing of the
// background procedures.
namespace Brimerel.MIP.Platform.Simulation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using Brimerel.MIP.Platform.Domain;

    /// <summary>The simulated instruments and settings shared by the facades of a <see cref="SimulatedFacadeFactory"/>.</summary>
    public class SimulatedInstrumentStore
    {
        #region Fields

        private readonly List<SimulatedInstrument> _instruments;

        private readonly HashSet<Tuple<Guid, string>> _interests = new HashSet<Tuple<Guid, string>>();

        private readonly List<SimulatedInstrumentFacade> _facades = new List<SimulatedInstrumentFacade>();

        private int _pending;

        #endregion

        #region Constructors

        /// <summary>Initializes a new instance of the <see cref="SimulatedInstrumentStore"/> class.</summary>
        public SimulatedInstrumentStore(IEnumerable<SimulatedInstrument> instruments)
        {
            _instruments = instruments.ToList();
            _instruments.ForEach(i => i.IsDetected = i.IsPresent);
            PlateTemplates = new List<PlateTemplate>();
            DefaultInstruments = new Dictionary<string, string>();
            StepDelay = TimeSpan.FromMilliseconds(200);
        }

        #endregion

        #region Properties

        /// <summary>Gets the lock guarding the store and its instruments.</summary>
        public object SyncRoot { get; } = new object();

        /// <summary>Gets the instruments (a snapshot of the list; the items are live).</summary>
        public IList<SimulatedInstrument> Instruments
        {
            get
            {
                lock (SyncRoot)
                {
                    return _instruments.ToList();
                }
            }
        }

        /// <summary>Gets the plate templates.</summary>
        public IList<PlateTemplate> PlateTemplates { get; }

        /// <summary>Gets the default instrument's serial number per user name ("" = current user).</summary>
        public IDictionary<string, string> DefaultInstruments { get; }

        /// <summary>
        /// Gets or sets the time one step of a background procedure takes (a wash cycle, a soak, emptying a
        /// dispenser, collecting a report).
        /// </summary>
        public TimeSpan StepDelay { get; set; }

        /// <summary>Gets how often the instruments were polled.</summary>
        public int PollCount { get; internal set; }

        #endregion

        #region Public Methods

        /// <summary>Finds an instrument.</summary>
        public SimulatedInstrument Find(string serialNumber)
        {
            lock (SyncRoot)
            {
                return _instruments.FirstOrDefault(i => i.SerialNumber == serialNumber);
            }
        }

        /// <summary>Waits until no background procedure (wash, empty, report) runs and their last events were raised.</summary>
        public bool WaitForIdle(TimeSpan timeout)
        {
            return SpinWait.SpinUntil(() => Volatile.Read(ref _pending) == 0, timeout);
        }

        #endregion

        #region Methods

        internal void Remove(SimulatedInstrument instrument)
        {
            _instruments.Remove(instrument);
            _interests.RemoveWhere(i => i.Item2 == instrument.SerialNumber);
            foreach (var user in DefaultInstruments.Where(d => d.Value == instrument.SerialNumber).Select(d => d.Key).ToList())
            {
                DefaultInstruments.Remove(user);
            }
        }

        internal void SetInterest(Guid viewId, string serialNumber, bool interested)
        {
            lock (SyncRoot)
            {
                var key = Tuple.Create(viewId, serialNumber);
                if (interested)
                {
                    _interests.Add(key);
                }
                else
                {
                    _interests.Remove(key);
                }
            }
        }

        internal bool AnyInterest(string serialNumber)
        {
            lock (SyncRoot)
            {
                return _interests.Any(i => i.Item2 == serialNumber);
            }
        }

        internal void Attach(SimulatedInstrumentFacade facade)
        {
            lock (SyncRoot)
            {
                _facades.Add(facade);
            }
        }

        internal void Detach(SimulatedInstrumentFacade facade)
        {
            lock (SyncRoot)
            {
                _facades.Remove(facade);
            }
        }

        internal void Broadcast(Action<SimulatedInstrumentFacade> raise)
        {
            List<SimulatedInstrumentFacade> facades;
            lock (SyncRoot)
            {
                facades = _facades.ToList();
            }

            facades.ForEach(raise);
        }

        internal void BeginOperation()
        {
            Interlocked.Increment(ref _pending);
        }

        internal void EndOperation()
        {
            Interlocked.Decrement(ref _pending);
        }

        #endregion
    }
}
