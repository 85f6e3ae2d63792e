// Stand-in for the host program's search SDK: a model property and the conditions set on it.
using Welletec.Pilot.Bim.Search.SDK.SearchExpressions;

namespace Welletec.Pilot.Bim.Search.SDK.ModelProperties
{
    public enum PropertyDataType { String, Bool, Integer, Real, DateTime }

    public static class PropertyNames
    {
        public const string CommonPropertiesCategory = "Common";
        public const string Type = "Type";
    }

    public class ModelProperty
    {
        private readonly string name;
        private readonly string category;
        private readonly PropertyDataType type;

        private ModelProperty(string name, string category, PropertyDataType type)
        {
            this.name = name;
            this.category = category;
            this.type = type;
        }

        public static ModelProperty WithName(string name, string category, PropertyDataType type) => new ModelProperty(name, category, type);

        public IModelSearchExpression Defined() => Expression(SearchOperator.Defined, null);
        public IModelSearchExpression EqualTo(object value) => Expression(SearchOperator.EqualTo, value);
        public IModelSearchExpression Regexp(string pattern) => Expression(SearchOperator.Regexp, pattern);
        public IModelSearchExpression LessThan(object value) => Expression(SearchOperator.LessThan, value);
        public IModelSearchExpression LessThanOrEqual(object value) => Expression(SearchOperator.LessThanOrEqual, value);
        public IModelSearchExpression GreaterThan(object value) => Expression(SearchOperator.GreaterThan, value);
        public IModelSearchExpression GreaterThanOrEqual(object value) => Expression(SearchOperator.GreaterThanOrEqual, value);

        private IModelSearchExpression Expression(SearchOperator op, object value) =>
            new ModelSearchExpression { PropertyName = name, Category = category, DataType = type, Operator = op, Value = value };
    }
}
