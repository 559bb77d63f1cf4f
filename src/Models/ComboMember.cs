/*
 * Holds one option for a combo box as an id plus unsigned, double, string and object values. It
 * provides value equality over the id, numeric and string parts, and a shallow copy.
 */
using System;

namespace Brimerel.MIP.UI.InstrumentModule.Models
{
    public class ComboMember : IEquatable<ComboMember>, ICloneable
    {
        public int Id { get; set; }
        public uint ValueUInt { get; set; }
        public double ValueDouble { get; set; }
        public object Value { get; set; }
        public string ValueStr { get; set; }

        public bool Equals(ComboMember other)
        {
            if (other == null)
                return false;
            // The string takes part only when either side has a non-empty ValueStr, so null and
            // empty count as the same. Id 2, ValueUInt 5 with ValueStr null equals Id 2, ValueUInt
            // 5 with ValueStr "". Value is never compared.
            if (!string.IsNullOrEmpty(ValueStr) || !string.IsNullOrEmpty(other.ValueStr))
            {
                if (Id.Equals(other.Id))
                {
                    if (ValueUInt.Equals(other.ValueUInt))
                    {
                        if (ValueDouble.Equals(other.ValueDouble))
                        {
                            return string.Equals(ValueStr, other.ValueStr);
                        }
                    }
                }
                return false;
            }
            if (Id.Equals(other.Id))
            {
                if (ValueUInt.Equals(other.ValueUInt))
                {
                    return ValueDouble.Equals(other.ValueDouble);
                }
            }
            return false;
        }

        public object Clone()
        {
            // MemberwiseClone already copies every field, and Value stays the same object
            // reference in both copies.
            var clone = (ComboMember)MemberwiseClone();

             clone.Id = Id;
            clone.ValueDouble = ValueDouble;
            clone.ValueStr = ValueStr;
            clone.ValueUInt = ValueUInt;
            clone.Value = Value;
            return clone;
        }
    }
}
