// Stand-in for the instrument service (device server): the settings facade — the user's default instrument
// and the plate templates, answered from the shared store on the calling thread.
namespace Brimerel.MIP.Platform.Simulation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Brimerel.MIP.Platform.Domain;

    /// <summary>Settings of one user over a <see cref="SimulatedInstrumentStore"/>.</summary>
    internal sealed class SimulatedSettingsFacade : ISettingsFacade
    {
        #region Fields

        private readonly SimulatedInstrumentStore _store;

        private readonly string _userName;

        private bool _disposed;

        #endregion

        #region Constructors

        public SimulatedSettingsFacade(SimulatedInstrumentStore store, string userName)
        {
            _store = store;
            _userName = userName;
        }

        #endregion

        #region Events

        public event EventHandler<ExceptionEventArgs> ExceptionCaught;

        public event EventHandler<ResultEventArgs<string>> SetCurrentUserDefaultInstrumentEvent;

        public event EventHandler<ResultEventArgs<Instrument>> GetCurrentUserDefaultInstrumentEvent;

        #endregion

        #region Public Methods

        public void GetCurrentUserDefaultInstrument()
        {
            CheckDisposed();
            Instrument result = null;
            lock (_store.SyncRoot)
            {
                string serialNumber;
                if (_store.DefaultInstruments.TryGetValue(_userName, out serialNumber))
                {
                    result = _store.Instruments.FirstOrDefault(i => i.SerialNumber == serialNumber)?.Instrument.Copy();
                }
            }

            GetCurrentUserDefaultInstrumentEvent?.Invoke(this, new ResultEventArgs<Instrument>(result));
        }

        public void SetCurrentUserDefaultInstrument(string serialNumber)
        {
            CheckDisposed();
            if (_store.Find(serialNumber) == null)
            {
                ExceptionCaught?.Invoke(this, new ExceptionEventArgs(new InvalidOperationException("Instrument " + serialNumber + " is not known.")));
                return;
            }

            lock (_store.SyncRoot)
            {
                _store.DefaultInstruments[_userName] = serialNumber;
            }

            SetCurrentUserDefaultInstrumentEvent?.Invoke(this, new ResultEventArgs<string>(serialNumber));
        }

        public Task<IEnumerable<PlateTemplate>> GetPlateTemplates()
        {
            CheckDisposed();
            lock (_store.SyncRoot)
            {
                return Task.FromResult<IEnumerable<PlateTemplate>>(_store.PlateTemplates.Select(t => t.Copy()).ToList());
            }
        }

        public void Dispose()
        {
            _disposed = true;
        }

        #endregion

        #region Methods

        private void CheckDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(SimulatedSettingsFacade));
            }
        }

        #endregion
    }
}
