/*
 * Holds the dispenser part of the instrument setup: the per-dispenser parameter objects, a
 * separate list kept beside them, the selected prime tip volume, and helpers that build combo-box
 * item lists. Syringe sizes and pull-back volumes come from the instrument capability and are
 * numbered in the order it returns them. Tip types are a fixed pair. Prime tip volumes are built
 * from the AutoPrimeVolume enum, with labels taken from a lookup table.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Platform.Common;

namespace Brimerel.MIP.UI.InstrumentModule.Models
{
    /// <summary>
    /// The setup model dispenser.
    /// </summary>
    public class SetupModelDispenser : SetupBase 
    {
        /// <summary>
        /// Display text for each prime volume enum member. GetPrimeTipVolumes indexes this table
        /// directly, so every enum value it does not skip needs an entry here, or the lookup throws
        /// KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<AutoPrimeVolume,string> _primeTipVolumes = new Dictionary<AutoPrimeVolume, string>
        {
            {AutoPrimeVolume.PrimeVolume1,"2/5"},
            {AutoPrimeVolume.PrimeVolume2,"3/5"},
            {AutoPrimeVolume.PrimeVolume3,"4/5"},
            {AutoPrimeVolume.PrimeVolume4,"5/5"},
            {AutoPrimeVolume.PrimeVolume5,"5/10"},
            {AutoPrimeVolume.PrimeVolume6,"6/10"},
            {AutoPrimeVolume.PrimeVolume7,"7/10"},
            {AutoPrimeVolume.PrimeVolume8,"8/10"},
            {AutoPrimeVolume.PrimeVolume9,"9/10"},
            {AutoPrimeVolume.PrimeVolume10,"10/10"}
        };

        #region Fields

        /// <summary>
        /// _primeTip
        /// </summary>
        private ComboMember _primeTip;

        #endregion

        #region Public Properties

        public ObservableCollection<SetupDispenserParameters> DispenserParameters { get; set; }

        public List<SetupDispenserParameters> OrigDispenserParameters { get; set; }

        /// <summary>
        /// Gets or sets PrimeTipVolume
        /// </summary>
        public ComboMember PrimeTipVolume
        {
            get
            {
                return this._primeTip;
            }

            set
            {
                // Writes _primeTip by ref through Instance.ApplyPropertyChange instead of
                // assigning the field, the same path the other setup models in this module use.
                this.Instance.ApplyPropertyChange<SetupModelDispenser, ComboMember>(ref this._primeTip, o => o.PrimeTipVolume, value);
            }
        }

        public object PrimeTipVolumeSource { get; set; }


        /// <summary>
        /// Gets or sets a value indicating whether has dispensers.
        /// </summary>
        public bool HasDispensers { get; set; }

        public bool DispencerUpdateSuccess { get; set; }

        #endregion
        #region Public Methods

        /// <summary>
        /// Gets the tip type source.
        /// </summary>
        /// <returns>
        /// The <see cref="IList"/>.
        /// </returns>
        public IList<ComboMember> GetTipTypeSource()
        {

            // A fixed list where Id is the position and ValueDouble is ValueUInt divided by 100
            // (40 gives 0.4, 25 gives 0.25).
            return new List<ComboMember>
                       {
                           new ComboMember { Id = 0, ValueUInt = 40, ValueDouble = 0.4 },
                           new ComboMember { Id = 1, ValueUInt = 25, ValueDouble = 0.25 }
                       };
        }

        /// <summary>
        /// Gets the syringe size source.
        /// </summary>
        /// <param name="capability"></param>
        /// <returns>
        /// The <see cref="IList"/>.
        /// </returns>
        public IList<ComboMember> GetSyringeSizeSource(IInsturmentCapability capability)
        {
            // The lambda captures i and increments it once per element while ToList enumerates, so
            // Ids follow capability order; for example, three sizes get Ids 0, 1 and 2.
            int i = 0;
            return
                capability.GetDispencerSyringeSizes()
                          .Select(
                              syringeSize =>
                              new ComboMember
                              {
                                  Id = i++,
                                  ValueUInt = syringeSize
                              }).ToList();
        }

        /// <summary>
        /// Gets the pull back volume source.
        /// </summary>
        /// <param name="syringeSize"></param>
        /// <param name="capability"></param>
        /// <returns>
        /// The <see cref="IList"/>.
        /// </returns>
        public IList<ComboMember> GetPullBackVolumeSource(uint syringeSize, IInsturmentCapability capability)
        {
            // Uses the same numbering scheme as the SyringeSize setter in SetupDispenserParameters
            // when it rebuilds PullBackVolumeSource, so Ids from either path match for the same
            // syringe size.
            int i = 0;
            return
                capability.GetDispencerPullbackVolumes(syringeSize)
                          .Select(vol => new ComboMember {Id = i++, ValueUInt = vol})
                          .ToList();
        }

        public IEnumerable<ComboMember> GetPrimeTipVolumes()
        {
            List<ComboMember> primeTipVolumes = new List<ComboMember>();
            // Enum.GetValues yields boxed values in ascending order of their underlying numbers.
            foreach (var val in System.Enum.GetValues(typeof(AutoPrimeVolume)))
            {
                // Equals compares the boxed enum values, so PrimeVolume11 is left out; it has no
                // label in the table and would throw if looked up.
                if (val.Equals(AutoPrimeVolume.PrimeVolume11))
                {
                    continue;
                }
                // Id is the enum's underlying int rather than a running index, and Value keeps the
                // boxed enum itself for the caller.
                primeTipVolumes.Add(new ComboMember() { Id = (int)val, ValueStr = _primeTipVolumes[(AutoPrimeVolume)val], Value = val });
            }
            return primeTipVolumes;
        }

        #endregion
    }
}
