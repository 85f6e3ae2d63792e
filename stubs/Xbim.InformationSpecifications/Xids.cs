// Stand-in for the IDS library's reader: loads the specifications of an IDS 1.0 file.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Extensions.Logging;
using Xbim.InformationSpecifications.Cardinality;

namespace Xbim.InformationSpecifications
{
    public class Xids
    {
        private static readonly XNamespace ids = "http://standards.buildingsmart.org/IDS";
        private static readonly XNamespace xs = "http://www.w3.org/2001/XMLSchema";

        private readonly List<Specification> specifications = new List<Specification>();

        public IEnumerable<Specification> AllSpecifications() => specifications;

        public static Xids Load(FileInfo file, ILogger logger)
        {
            var result = new Xids();
            var root = XDocument.Load(file.FullName).Root;
            foreach (var spec in root.Descendants(ids + "specification"))
            {
                var applicability = spec.Element(ids + "applicability");
                var requirements = spec.Element(ids + "requirements");
                // Only the name, the description and the applicability's occurrence limits are
                // read here; this Specification has no fields for the IFC version or the
                // instructions that the library's specification keeps.
                var specification = new Specification
                {
                    Name = (string)spec.Attribute("name"),
                    Description = (string)spec.Attribute("description"),
                    Cardinality = new MinMaxCardinality
                    {
                        MinOccurs = (int?)applicability?.Attribute("minOccurs"),
                        MaxOccurs = (string)applicability?.Attribute("maxOccurs") is string max && max != "unbounded" ? int.Parse(max) : null
                    }
                };
                ReadFacets(applicability, specification.Applicability, logger);
                if (requirements != null)
                {
                    specification.Requirement = new FacetGroup { RequirementOptions = new List<RequirementCardinalityOptions>() };
                    ReadFacets(requirements, specification.Requirement, logger);
                }
                result.specifications.Add(specification);
            }
            return result;
        }

        private static void ReadFacets(XElement group, FacetGroup facetGroup, ILogger logger)
        {
            foreach (var element in group?.Elements() ?? Enumerable.Empty<XElement>())
            {
                IFacet facet = element.Name.LocalName switch
                {
                    "entity" => new IfcTypeFacet { IfcType = Value(element, "name"), PredefinedType = Value(element, "predefinedType") },
                    "attribute" => new AttributeFacet { AttributeName = Value(element, "name"), AttributeValue = Value(element, "value") },
                    "property" => new IfcPropertyFacet
                    {
                        PropertySetName = Value(element, "propertySet"),
                        PropertyName = Value(element, "baseName"),
                        PropertyValue = Value(element, "value"),
                        DataType = (string)element.Attribute("dataType")
                    },
                    "material" => new MaterialFacet { Value = Value(element, "value") },
                    "partOf" => new PartOfFacet(),
                    _ => null
                };
                // A classification facet also falls to null here and is skipped with a warning;
                // the library reads it into a classification facet.
                if (facet == null)
                {
                    logger?.LogWarning("Facet {Facet} is not read", element.Name.LocalName);
                    continue;
                }
                facetGroup.Facets.Add(facet);
                // A facet without the cardinality attribute is required, as IDS 1.0 says.
                facetGroup.RequirementOptions?.Add(new RequirementCardinalityOptions((string)element.Attribute("cardinality") switch
                {
                    "optional" => RequirementCardinalityOptions.Cardinality.Optional,
                    "prohibited" => RequirementCardinalityOptions.Cardinality.Prohibited,
                    _ => RequirementCardinalityOptions.Cardinality.Required
                }));
            }
        }

        /// <summary>
        /// Reads a simpleValue or an xs:restriction; null when the facet has no such element.
        /// </summary>
        private static ValueConstraint Value(XElement facet, string name)
        {
            var element = facet.Element(ids + name);
            if (element == null)
                return null;
            var constraint = new ValueConstraint();
            var simple = element.Element(ids + "simpleValue");
            if (simple != null)
                constraint.AcceptedValues.Add(new ExactConstraint { Value = simple.Value });
            var restriction = element.Element(xs + "restriction");
            if (restriction == null)
                return constraint;
            constraint.BaseType = ((string)restriction.Attribute("base"))?.Split(':').Last() switch
            {
                "string" => NetTypeName.String,
                "boolean" => NetTypeName.Boolean,
                "integer" => NetTypeName.Integer,
                "float" => NetTypeName.Floating,
                "double" => NetTypeName.Double,
                "decimal" => NetTypeName.Decimal,
                "date" => NetTypeName.Date,
                "dateTime" => NetTypeName.DateTime,
                "time" => NetTypeName.Time,
                "duration" => NetTypeName.Duration,
                "anyURI" => NetTypeName.Uri,
                _ => NetTypeName.Undefined
            };
            RangeConstraint range = null;
            foreach (var item in restriction.Elements())
            {
                var value = (string)item.Attribute("value");
                switch (item.Name.LocalName)
                {
                    case "enumeration":
                        constraint.AcceptedValues.Add(new ExactConstraint { Value = value });
                        break;
                    case "pattern":
                        constraint.AcceptedValues.Add(new PatternConstraint { Pattern = value });
                        break;
                    case "length":
                    case "minLength":
                    case "maxLength":
                        // The limit's number is dropped here, because an empty structure
                        // constraint is added; the library's StructureConstraint keeps the length,
                        // minLength and maxLength values it reads.
                        constraint.AcceptedValues.Add(new StructureConstraint());
                        break;
                    case "minInclusive":
                    case "minExclusive":
                    case "maxInclusive":
                    case "maxExclusive":
                        if (range == null)
                            constraint.AcceptedValues.Add(range = new RangeConstraint());
                        var inclusive = item.Name.LocalName.EndsWith("Inclusive");
                        if (item.Name.LocalName.StartsWith("min"))
                            (range.MinValue, range.MinInclusive) = (value, inclusive);
                        else
                            (range.MaxValue, range.MaxInclusive) = (value, inclusive);
                        break;
                }
            }
            return constraint;
        }
    }
}
