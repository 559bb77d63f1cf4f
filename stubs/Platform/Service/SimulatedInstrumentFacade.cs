// Stand-in for the instrument service (device server): the instrument facade. Answers from the shared store:
// replies and notifications are raised on the calling thread before the call returns (notifications on every
// facade of the store); wash, empty and report procedures raise Started on the calling thread, then run on a
// background task (a wash can be aborted while it runs; report data arrive after the report preview opened)
// and raise their last events on that task's thread, as the module's handlers expect (they marshal to the UI
// themselves: DispatcherHelper, the report preview's Dispatcher).
namespace Brimerel.MIP.Platform.Simulation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Brimerel.MIP.Platform.Common;
    using Brimerel.MIP.Platform.Domain;
    using Brimerel.MIP.Reader.VarioskanFlash.Domain;

    /// <summary>Instrument facade over a <see cref="SimulatedInstrumentStore"/>.</summary>
    internal sealed class SimulatedInstrumentFacade : IInstrumentFacade
    {
        #region Fields

        private static readonly InstrumentState[] ReconnectableStates =
        {
            InstrumentState.IncompatibleFirmware, InstrumentState.Timeout, InstrumentState.MissingSoftware,
            InstrumentState.LockedByOtherProcess, InstrumentState.Released
        };

        private static readonly InstrumentState[] OpenableStates =
        {
            InstrumentState.Ready, InstrumentState.Connected, InstrumentState.Initialized,
            InstrumentState.InitializeNeeded, InstrumentState.Disconnected
        };

        private readonly SimulatedInstrumentStore _store;

        private int _working;

        private bool _disposed;

        #endregion

        #region Constructors

        public SimulatedInstrumentFacade(SimulatedInstrumentStore store)
        {
            _store = store;
            _store.Attach(this);
        }

        #endregion

        #region Events

        public event EventHandler<ResultEventArgs<IEnumerable<Instrument>>> GetKnownInstrumentsEvent;

        public event EventHandler<ResultEventArgs<IEnumerable<InstrumentInfo>>> GetConnectedInstrumentsEvent;

        public event EventHandler<ResultEventArgs<string>> RemoveInstrumentEvent;

        public event EventHandler<InstrumentInfoEventArgs> InstrumentInfoUpdate;

        public event EventHandler<ResultEventArgs<string>> InstrumentUpdated;

        public event EventHandler<InstrumentProcedureEventArgs> InstrumentProcedure;

        public event EventHandler<ExceptionEventArgs> ExceptionCaught;

        public event EventHandler<InstrumentErrorEventArgs> InstrumentError;

        #endregion

        #region Properties

        public bool IsWorking => Volatile.Read(ref _working) > 0;

        #endregion

        #region Public Methods

        public void GetKnownInstruments()
        {
            CheckDisposed();
            IList<Instrument> instruments;
            lock (_store.SyncRoot)
            {
                instruments = _store.Instruments.Select(i => i.Instrument.Copy()).ToList();
            }

            GetKnownInstrumentsEvent?.Invoke(this, new ResultEventArgs<IEnumerable<Instrument>>(instruments));
        }

        public Task<IEnumerable<InstrumentInfo>> GetConnectedInstruments()
        {
            CheckDisposed();
            IList<InstrumentInfo> infos;
            lock (_store.SyncRoot)
            {
                infos = _store.Instruments.Where(i => i.IsDetected).Select(i => i.ToInfo()).ToList();
            }

            GetConnectedInstrumentsEvent?.Invoke(this, new ResultEventArgs<IEnumerable<InstrumentInfo>>(infos));
            return Task.FromResult<IEnumerable<InstrumentInfo>>(infos);
        }

        public Task<Instrument> GetInstrument(string serialNumber)
        {
            CheckDisposed();
            lock (_store.SyncRoot)
            {
                return Task.FromResult(_store.Find(serialNumber)?.Instrument.Copy());
            }
        }

        public Task InitializeConnection(string serialNumber)
        {
            CheckDisposed();
            var instrument = Known(serialNumber);
            if (instrument != null && instrument.IsDetected && OpenableStates.Contains(instrument.State))
            {
                ChangeState(instrument, InstrumentState.Online);
            }

            return Task.FromResult(true);
        }

        public void CloseConnection(string serialNumber)
        {
            CheckDisposed();
            var instrument = Known(serialNumber);
            if (instrument != null && instrument.State == InstrumentState.Online)
            {
                ChangeState(instrument, InstrumentState.Ready);
            }
        }

        public void SetInterestOnInstrument(Guid viewId, string serialNumber, bool interested)
        {
            CheckDisposed();
            _store.SetInterest(viewId, serialNumber, interested);
        }

        public bool AnyInterestOnInstrument(string serialNumber)
        {
            CheckDisposed();
            return _store.AnyInterest(serialNumber);
        }

        public void ExecuteInstrumentProcedure(string serialNumber, IInstrumentProcedure procedure)
        {
            CheckDisposed();
            if (procedure == null)
            {
                throw new ArgumentNullException(nameof(procedure));
            }

            Report(serialNumber, procedure.Procedure, InstrumentProcedureStatus.Started, null);
            SimulatedInstrument instrument;
            ProcedureResult result;
            var background = procedure is WashProcedure || procedure is EmptyProcedure || procedure is GetReportsProcedure;
            lock (_store.SyncRoot)
            {
                instrument = _store.Find(serialNumber);
                instrument?.ReceivedProcedures.Add(procedure);
                result = ProcedureRunner.CheckInstrument(instrument, serialNumber)
                    ?? (background ? ProcedureRunner.Validate(instrument, procedure) : ProcedureRunner.Apply(instrument, procedure));
                if (background && result.Success)
                {
                    instrument.Running = new CancellationTokenSource();
                }
            }

            if (background && result.Success)
            {
                RunInBackground(instrument, procedure, result.ReportDatas);
                return;
            }

            End(instrument, serialNumber, procedure.Procedure, result);
            if (result.Success && result.ChangesConfiguration)
            {
                _store.Broadcast(f => f.RaiseInstrumentUpdated(serialNumber));
            }
        }

        public void Abort(string serialNumber)
        {
            CheckDisposed();
            lock (_store.SyncRoot)
            {
                _store.Find(serialNumber)?.Running?.Cancel();
            }
        }

        public void PollNow()
        {
            CheckDisposed();
            var changed = new List<SimulatedInstrument>();
            lock (_store.SyncRoot)
            {
                _store.PollCount++;
                foreach (var instrument in _store.Instruments.Where(i => i.IsDetected != i.IsPresent))
                {
                    instrument.IsDetected = instrument.IsPresent;
                    instrument.State = instrument.IsPresent ? InstrumentState.Ready : InstrumentState.Offline;
                    changed.Add(instrument);
                }
            }

            changed.ForEach(BroadcastState);
            _store.Broadcast(f => f.RaiseInstrumentUpdated(null));
        }

        public void RemoveInstrument(string serialNumber)
        {
            CheckDisposed();
            var instrument = Known(serialNumber);
            if (instrument == null)
            {
                return;
            }

            lock (_store.SyncRoot)
            {
                _store.Remove(instrument);
            }

            _store.Broadcast(f => f.RaiseRemoved(serialNumber));
        }

        public void RenameInstrument(string serialNumber, string name)
        {
            CheckDisposed();
            var instrument = Known(serialNumber);
            if (instrument == null)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(name))
            {
                ExceptionCaught?.Invoke(this, new ExceptionEventArgs(new ArgumentException("An instrument name must not be empty.", nameof(name))));
                return;
            }

            lock (_store.SyncRoot)
            {
                instrument.Instrument.Name = name;
            }

            _store.Broadcast(f => f.RaiseInstrumentUpdated(serialNumber));
        }

        public void TryInstrumentReconnection(string serialNumber)
        {
            CheckDisposed();
            var instrument = Known(serialNumber);
            if (instrument == null)
            {
                return;
            }

            lock (_store.SyncRoot)
            {
                if (ReconnectableStates.Contains(instrument.State))
                {
                    instrument.IsDetected = instrument.IsPresent;
                    instrument.State = instrument.IsPresent ? InstrumentState.Ready : InstrumentState.Offline;
                }
            }

            BroadcastState(instrument);
        }

        public Tuple<bool, BeamType> GetBeamType(string serialNumber)
        {
            CheckDisposed();
            lock (_store.SyncRoot)
            {
                var instrument = _store.Find(serialNumber);
                var known = instrument != null && instrument.IsDetected && instrument.Instrument.GetFilterPairContainers().Any();
                return Tuple.Create(known, known ? instrument.BeamType : BeamType.Normal);
            }
        }

        public void Dispose()
        {
            _disposed = true;
            _store.Detach(this);
        }

        #endregion

        #region Methods

        internal void RaiseInfo(InstrumentInfo info)
        {
            InstrumentInfoUpdate?.Invoke(this, new InstrumentInfoEventArgs(info));
        }

        internal void RaiseInstrumentUpdated(string serialNumber)
        {
            InstrumentUpdated?.Invoke(this, new ResultEventArgs<string>(serialNumber));
        }

        internal void RaiseRemoved(string serialNumber)
        {
            RemoveInstrumentEvent?.Invoke(this, new ResultEventArgs<string>(serialNumber));
        }

        private void CheckDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(SimulatedInstrumentFacade));
            }
        }

        private SimulatedInstrument Known(string serialNumber)
        {
            var instrument = _store.Find(serialNumber);
            if (instrument == null)
            {
                ExceptionCaught?.Invoke(this, new ExceptionEventArgs(new InvalidOperationException("Instrument " + serialNumber + " is not known.")));
            }

            return instrument;
        }

        private void ChangeState(SimulatedInstrument instrument, InstrumentState state)
        {
            lock (_store.SyncRoot)
            {
                instrument.State = state;
            }

            BroadcastState(instrument);
        }

        private void BroadcastState(SimulatedInstrument instrument)
        {
            InstrumentInfo info;
            lock (_store.SyncRoot)
            {
                info = instrument.ToInfo();
            }

            _store.Broadcast(f => f.RaiseInfo(info));
        }

        private void RunInBackground(SimulatedInstrument instrument, IInstrumentProcedure procedure, IList<ReportData> reports)
        {
            var abort = instrument.Running.Token;
            Interlocked.Increment(ref _working);
            _store.BeginOperation();
            Task.Run(async () =>
            {
                ProcedureResult result;
                try
                {
                    result = await ProcedureRunner.RunAsync(instrument, procedure, reports, _store, abort);
                }
                catch (Exception ex)
                {
                    result = ProcedureResult.Fail(DeviceStatus.not_supported, ex.Message);
                }

                lock (_store.SyncRoot)
                {
                    instrument.Running = null;
                }

                Interlocked.Decrement(ref _working);
                try
                {
                    End(instrument, instrument.SerialNumber, procedure.Procedure, result);
                }
                finally
                {
                    _store.EndOperation();
                }
            });
        }

        private void End(SimulatedInstrument instrument, string serialNumber, InstrumentAsyncProcedures procedure, ProcedureResult result)
        {
            if (result.Success)
            {
                Report(serialNumber, procedure, InstrumentProcedureStatus.Finishing, result);
                Report(serialNumber, procedure, InstrumentProcedureStatus.Completed, result);
                return;
            }

            var aborted = result.Code == DeviceStatus.procedure_aborted;
            if (instrument != null && !aborted)
            {
                lock (_store.SyncRoot)
                {
                    instrument.ErrorLog.Add(new ErrorLogData { Id = (int)result.Code, ErrorDate = DateTime.Now, Description = result.Message });
                }
            }

            Report(serialNumber, procedure, InstrumentProcedureStatus.Finished, result);
            Report(serialNumber, procedure, InstrumentProcedureStatus.Error, result);
            if (!aborted)
            {
                InstrumentError?.Invoke(this, new InstrumentErrorEventArgs { Code = (int)result.Code });
            }
        }

        private void Report(string serialNumber, InstrumentAsyncProcedures procedure, InstrumentProcedureStatus status, ProcedureResult result)
        {
            var args = new InstrumentProcedureEventArgs(serialNumber, procedure, status);
            if (result != null)
            {
                args.Messages.Add(result.Message);
                args.CompletionStatusCodes.Add((int)result.Code);
                args.IsError = !result.Success && result.Code != DeviceStatus.procedure_aborted;
                args.ReportDatas = result.ReportDatas;
            }

            InstrumentProcedure?.Invoke(this, args);
        }

        #endregion
    }
}
