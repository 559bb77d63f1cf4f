// Stand-in for the platform's instrument service contract (Brimerel.MIP.Platform.Domain): IFacadeFactory,
// IFacade, IInstrumentFacade, ISettingsFacade and their event args. Brimerel.MIP.Platform.Simulation implements them.
namespace Brimerel.MIP.Platform.Domain
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    /// <summary>A connection to the instrument service.</summary>
    public interface IFacade
    {
    }

    /// <summary>Hands out facades to the instrument service.</summary>
    public interface IFacadeFactory
    {
        /// <summary>Creates an instrument facade.</summary>
        IInstrumentFacade GetInstrumentFacade();

        /// <summary>Creates a settings facade for a user.</summary>
        ISettingsFacade GetSettingsFacade(string userName);

        /// <summary>Disposes a facade; it raises no more events and refuses calls.</summary>
        void DisposeFacade(IFacade facade);
    }

    /// <summary>Instruments: lists, connection, procedures. Answers arrive through the events or the returned tasks.</summary>
    public interface IInstrumentFacade : IFacade
    {
        /// <summary>Answers <see cref="GetKnownInstruments"/>.</summary>
        event EventHandler<ResultEventArgs<IEnumerable<Instrument>>> GetKnownInstrumentsEvent;

        /// <summary>Answers <see cref="GetConnectedInstruments"/>.</summary>
        event EventHandler<ResultEventArgs<IEnumerable<InstrumentInfo>>> GetConnectedInstrumentsEvent;

        /// <summary>Raised when an instrument was removed; the result is its serial number.</summary>
        event EventHandler<ResultEventArgs<string>> RemoveInstrumentEvent;

        /// <summary>Raised when the state of an instrument changed.</summary>
        event EventHandler<InstrumentInfoEventArgs> InstrumentInfoUpdate;

        /// <summary>Raised when instrument data changed; the result is the serial number (null: all).</summary>
        event EventHandler<ResultEventArgs<string>> InstrumentUpdated;

        /// <summary>Reports the progress of procedures started on this facade.</summary>
        event EventHandler<InstrumentProcedureEventArgs> InstrumentProcedure;

        /// <summary>Raised when a call fails.</summary>
        event EventHandler<ExceptionEventArgs> ExceptionCaught;

        /// <summary>Raised when an instrument reports an error.</summary>
        event EventHandler<InstrumentErrorEventArgs> InstrumentError;

        /// <summary>Gets a value indicating whether a procedure started on this facade is still running.</summary>
        bool IsWorking { get; }

        /// <summary>Lists the known instruments (answer: <see cref="GetKnownInstrumentsEvent"/>).</summary>
        void GetKnownInstruments();

        /// <summary>Lists the instruments the service sees (also answered by <see cref="GetConnectedInstrumentsEvent"/>).</summary>
        Task<IEnumerable<InstrumentInfo>> GetConnectedInstruments();

        /// <summary>Gets an instrument.</summary>
        Task<Instrument> GetInstrument(string serialNumber);

        /// <summary>Opens the connection to an instrument.</summary>
        Task InitializeConnection(string serialNumber);

        /// <summary>Closes the connection to an instrument.</summary>
        void CloseConnection(string serialNumber);

        /// <summary>Registers or withdraws a view's interest in an instrument.</summary>
        void SetInterestOnInstrument(Guid viewId, string serialNumber, bool interested);

        /// <summary>Tells whether any view is interested in an instrument.</summary>
        bool AnyInterestOnInstrument(string serialNumber);

        /// <summary>Runs a procedure (progress: <see cref="InstrumentProcedure"/>).</summary>
        void ExecuteInstrumentProcedure(string serialNumber, IInstrumentProcedure procedure);

        /// <summary>Aborts the running procedure of an instrument.</summary>
        void Abort(string serialNumber);

        /// <summary>Polls the instruments now.</summary>
        void PollNow();

        /// <summary>Removes an instrument (answer: <see cref="RemoveInstrumentEvent"/>).</summary>
        void RemoveInstrument(string serialNumber);

        /// <summary>Renames an instrument.</summary>
        void RenameInstrument(string serialNumber, string name);

        /// <summary>Tries to reconnect an instrument.</summary>
        void TryInstrumentReconnection(string serialNumber);

        /// <summary>Gets the measurement beam of a fluorometer.</summary>
        Tuple<bool, BeamType> GetBeamType(string serialNumber);
    }

    /// <summary>User settings: default instrument, plate templates.</summary>
    public interface ISettingsFacade : IFacade
    {
        /// <summary>Raised when a call fails.</summary>
        event EventHandler<ExceptionEventArgs> ExceptionCaught;

        /// <summary>Answers <see cref="SetCurrentUserDefaultInstrument"/>; the result is the serial number.</summary>
        event EventHandler<ResultEventArgs<string>> SetCurrentUserDefaultInstrumentEvent;

        /// <summary>Answers <see cref="GetCurrentUserDefaultInstrument"/>; the result is the instrument or null.</summary>
        event EventHandler<ResultEventArgs<Instrument>> GetCurrentUserDefaultInstrumentEvent;

        /// <summary>Asks for the user's default instrument.</summary>
        void GetCurrentUserDefaultInstrument();

        /// <summary>Sets the user's default instrument.</summary>
        void SetCurrentUserDefaultInstrument(string serialNumber);

        /// <summary>Gets the plate templates.</summary>
        Task<IEnumerable<PlateTemplate>> GetPlateTemplates();
    }

    /// <summary>Event data carrying a result.</summary>
    public class ResultEventArgs<T> : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="ResultEventArgs{T}"/> class.</summary>
        public ResultEventArgs(T result)
        {
            Result = result;
        }

        /// <summary>Gets the result.</summary>
        public T Result { get; }
    }

    /// <summary>Event data carrying an exception.</summary>
    public class ExceptionEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="ExceptionEventArgs"/> class.</summary>
        public ExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }

        /// <summary>Gets the exception.</summary>
        public Exception Exception { get; }
    }

    /// <summary>Event data of an instrument error.</summary>
    public class InstrumentErrorEventArgs : EventArgs
    {
        /// <summary>Gets or sets the error code.</summary>
        public int Code { get; set; }
    }

    /// <summary>Event data of a state change.</summary>
    public class InstrumentInfoEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="InstrumentInfoEventArgs"/> class.</summary>
        public InstrumentInfoEventArgs(InstrumentInfo instrument)
        {
            Instrument = instrument;
        }

        /// <summary>Gets the serial number and new state.</summary>
        public InstrumentInfo Instrument { get; }
    }

    /// <summary>Event data of procedure progress.</summary>
    public class InstrumentProcedureEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="InstrumentProcedureEventArgs"/> class.</summary>
        public InstrumentProcedureEventArgs(string serialNumber, InstrumentAsyncProcedures procedure, InstrumentProcedureStatus status)
        {
            SerialNumber = serialNumber;
            Procedure = procedure;
            Status = status;
        }

        /// <summary>Gets the instrument.</summary>
        public string SerialNumber { get; }

        /// <summary>Gets which procedure.</summary>
        public InstrumentAsyncProcedures Procedure { get; }

        /// <summary>Gets the progress.</summary>
        public InstrumentProcedureStatus Status { get; }

        /// <summary>Gets or sets the messages (on failure: what went wrong).</summary>
        public IList<string> Messages { get; set; } = new List<string>();

        /// <summary>Gets or sets the completion codes (<see cref="Common.DeviceStatus"/> values).</summary>
        public IList<int> CompletionStatusCodes { get; set; } = new List<int>();

        /// <summary>Gets or sets a value indicating whether the procedure failed (false when aborted).</summary>
        public bool IsError { get; set; }

        /// <summary>Gets or sets the report data of a report procedure.</summary>
        public IList<ReportData> ReportDatas { get; set; } = new List<ReportData>();
    }

    /// <summary>The application's log.</summary>
    public interface ILog
    {
    }

    /// <summary>The rights and edition of the running application.</summary>
    public interface IAuthorization
    {
        /// <summary>Gets the edition.</summary>
        ApplicationVersion ApplicationVersion { get; }
    }
}
