// Stand-in for the IDS library's value constraints, written from the callers in 002.
using System.Collections.Generic;
using System.Linq;

namespace Xbim.InformationSpecifications
{
    public enum NetTypeName { Undefined, String, Boolean, Integer, Floating, Double, Decimal, Date, DateTime, Time, Duration, Uri }

    public interface IValueConstraintComponent
    {
    }

    public class ExactConstraint : IValueConstraintComponent
    {
        public string Value { get; set; }
    }

    public class PatternConstraint : IValueConstraintComponent
    {
        public string Pattern { get; set; }
    }

    public class RangeConstraint : IValueConstraintComponent
    {
        public string MinValue { get; set; }
        public bool MinInclusive { get; set; }
        public string MaxValue { get; set; }
        public bool MaxInclusive { get; set; }
    }

    /// <summary>
    /// A length, minLength or maxLength limit on the value's text.
    /// </summary>
    public class StructureConstraint : IValueConstraintComponent
    {
    }

    /// <summary>
    /// The accepted values are alternatives; none means any value is accepted.
    /// </summary>
    public class ValueConstraint
    {
        public List<IValueConstraintComponent> AcceptedValues { get; set; } = new List<IValueConstraintComponent>();
        public NetTypeName BaseType { get; set; }

        public bool IsEmpty() => AcceptedValues == null || !AcceptedValues.Any();

        public bool IsSingleExact(out object value)
        {
            value = null;
            if (AcceptedValues?.Count != 1 || AcceptedValues[0] is not ExactConstraint exact)
                return false;
            value = exact.Value;
            return true;
        }
    }
}
