// Stand-in for the IDS library's facets, written from the callers in 002.
namespace Xbim.InformationSpecifications
{
    public interface IFacet
    {
    }

    public class IfcTypeFacet : IFacet
    {
        public ValueConstraint IfcType { get; set; }
        public ValueConstraint PredefinedType { get; set; }
    }

    public class AttributeFacet : IFacet
    {
        public ValueConstraint AttributeName { get; set; }
        public ValueConstraint AttributeValue { get; set; }
    }

    public class IfcPropertyFacet : IFacet
    {
        public ValueConstraint PropertySetName { get; set; }
        public ValueConstraint PropertyName { get; set; }
        public ValueConstraint PropertyValue { get; set; }
        public string DataType { get; set; }
    }

    public class MaterialFacet : IFacet
    {
        public ValueConstraint Value { get; set; }
    }

    /// <summary>
    /// This PartOfFacet is empty; the library's PartOfFacet keeps the relation and the containing
    /// entity.
    /// </summary>
    public class PartOfFacet : IFacet
    {
    }
}
