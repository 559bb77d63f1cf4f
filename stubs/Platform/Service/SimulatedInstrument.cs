// Stand-in for the instrument service (device server): one simulated instrument, its configuration
// (a platform Instrument) plus what the service and the device keep besides: state, presence, beam, tray,
// stepper positions, dispenser contents, received procedures and error log.
namespace Brimerel.MIP.Platform.Simulation
{
    using System.Collections.Generic;
    using System.Threading;
    using Brimerel.MIP.Platform.Domain;

    /// <summary>
    /// A simulated instrument. <see cref="Instrument"/> is the live configuration procedures change;
    /// facades hand out copies of it.
    /// </summary>
    public class SimulatedInstrument
    {
        #region Constructors

        /// <summary>Initializes a new instance of the <see cref="SimulatedInstrument"/> class.</summary>
        public SimulatedInstrument(Instrument instrument)
        {
            Instrument = instrument;
            State = InstrumentState.Ready;
            IsPresent = true;
        }

        #endregion

        #region Properties

        /// <summary>Gets the live configuration.</summary>
        public Instrument Instrument { get; }

        /// <summary>Gets the serial number.</summary>
        public string SerialNumber => Instrument.SerialNumber;

        /// <summary>Gets or sets the state the service reports.</summary>
        public InstrumentState State { get; set; }

        /// <summary>Gets or sets a value indicating whether the instrument is attached; the service notices a change on PollNow.</summary>
        public bool IsPresent { get; set; }

        /// <summary>Gets a value indicating whether the service sees the instrument (it is then listed as connected).</summary>
        public bool IsDetected { get; internal set; }

        /// <summary>Gets or sets the measurement beam (fluorometers).</summary>
        public BeamType BeamType { get; set; }

        /// <summary>Gets or sets a value indicating whether the plate tray is out.</summary>
        public bool IsTrayOut { get; set; }

        /// <summary>Gets the position in steps of each stepper (stepper 11 = luminometric filter wheel).</summary>
        public IDictionary<int, int> StepperPositions { get; } = new Dictionary<int, int>();

        /// <summary>Gets the dispensers whose tubing holds liquid (washed, not yet emptied).</summary>
        public ISet<uint> FilledDispensers { get; } = new HashSet<uint>();

        /// <summary>Gets every procedure the instrument received, in order.</summary>
        public IList<IInstrumentProcedure> ReceivedProcedures { get; } = new List<IInstrumentProcedure>();

        /// <summary>Gets the error log (failed procedures).</summary>
        public IList<ErrorLogData> ErrorLog { get; } = new List<ErrorLogData>();

        /// <summary>Gets a value indicating whether a procedure (wash, empty, report) is running.</summary>
        public bool IsRunningProcedure => Running != null;

        /// <summary>Gets or sets the abort source of the running procedure.</summary>
        internal CancellationTokenSource Running { get; set; }

        #endregion

        #region Methods

        /// <summary>Gets serial number and state.</summary>
        internal InstrumentInfo ToInfo()
        {
            return new InstrumentInfo { SerialNumber = SerialNumber, State = State };
        }

        #endregion
    }
}
