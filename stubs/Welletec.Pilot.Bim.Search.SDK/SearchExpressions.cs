// Stand-in for the host program's search SDK: one condition on one model property.
using Welletec.Pilot.Bim.Search.SDK.ModelProperties;

namespace Welletec.Pilot.Bim.Search.SDK.SearchExpressions
{
    public enum SearchOperator { Defined, EqualTo, Regexp, LessThan, LessThanOrEqual, GreaterThan, GreaterThanOrEqual }

    public interface IModelSearchExpression
    {
        string PropertyName { get; }
        string Category { get; }
        PropertyDataType DataType { get; }
        SearchOperator Operator { get; }
        object Value { get; }
    }

    public class ModelSearchExpression : IModelSearchExpression
    {
        public string PropertyName { get; set; }
        public string Category { get; set; }
        public PropertyDataType DataType { get; set; }
        public SearchOperator Operator { get; set; }
        public object Value { get; set; }
    }
}
