// Stand-in for the instrument service (device server): the IFacadeFactory the application imports. Keeps one
// store of simulated instruments (the default set, or the instruments a test or host seeds) shared by every
// facade it hands out.
namespace Brimerel.MIP.Platform.Simulation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Brimerel.MIP.Platform.Domain;

    /// <summary>Hands out facades over one <see cref="SimulatedInstrumentStore"/>.</summary>
    public class SimulatedFacadeFactory : IFacadeFactory
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance with the default instruments (<see cref="DefaultInstruments.Create"/>),
        /// plate templates and the Varioskan Flash as the current user's default instrument.
        /// </summary>
        public SimulatedFacadeFactory()
            : this(DefaultInstruments.Create())
        {
            Store.DefaultInstruments[string.Empty] = Store.Instruments.First().SerialNumber;
        }

        /// <summary>Initializes a new instance with the given instruments and the default plate templates.</summary>
        public SimulatedFacadeFactory(IEnumerable<SimulatedInstrument> instruments)
        {
            if (instruments == null)
            {
                throw new ArgumentNullException(nameof(instruments));
            }

            Store = new SimulatedInstrumentStore(instruments);
            foreach (var template in DefaultInstruments.CreatePlateTemplates())
            {
                Store.PlateTemplates.Add(template);
            }
        }

        #endregion

        #region Properties

        /// <summary>Gets the store shared by the facades; tests read and change instrument state through it.</summary>
        public SimulatedInstrumentStore Store { get; }

        #endregion

        #region Public Methods

        /// <inheritdoc/>
        public IInstrumentFacade GetInstrumentFacade()
        {
            return new SimulatedInstrumentFacade(Store);
        }

        /// <inheritdoc/>
        public ISettingsFacade GetSettingsFacade(string userName)
        {
            return new SimulatedSettingsFacade(Store, userName ?? string.Empty);
        }

        /// <inheritdoc/>
        public void DisposeFacade(IFacade facade)
        {
            (facade as SimulatedInstrumentFacade)?.Dispose();
            (facade as SimulatedSettingsFacade)?.Dispose();
        }

        #endregion
    }
}
