/*
 * Turns IDS value constraints and facets into short readable text built from the localized
 * Resources format strings. GetDescription picks a format by facet kind and fills it with the
 * GetShortDescription overloads for each name, set or value part. The ValueConstraint overload
 * joins the texts of its accepted values, and the component overload renders each one. Missing
 * parts fall back to Resources.AnyDescription, and for type facets IsNullOrEmpty decides that
 * fallback.
 */
using System.Collections.Generic;
using System.Linq;
using Welletec.Pilot.BimIds.Properties;
using Xbim.InformationSpecifications;

namespace Welletec.Pilot.BimIds
{
    public static class BimIdsHelpers
    {
        /// <summary>
        /// Renders one accepted value; StructureConstraint and any kind without a case here yield
        /// an empty string.
        /// </summary>
        public static string GetShortDescription(this IValueConstraintComponent valueConstraint)
        {
            var info = string.Empty;
            switch (valueConstraint)
            {
                case ExactConstraint expC:
                    info = expC.Value;
                    break;
                
                case PatternConstraint pat:
                    info = string.Format(Resources.PatternDescription, pat.Pattern);
                    break;
                
                // Each bound that is present becomes an operator fragment. For example, MinValue
                // "0" inclusive and MaxValue "10" exclusive give " >= 0" and " < 10", joined by
                // AndDescription; with no bound the result is empty.
                case RangeConstraint rng:
                    var informationList = new List<string>();
                    if (!string.IsNullOrEmpty(rng.MinValue))
                        informationList.Add(rng.MinInclusive ? $" >= {rng.MinValue}" : $" > {rng.MinValue}");
                    if (!string.IsNullOrEmpty(rng.MaxValue))
                        informationList.Add(rng.MaxInclusive ? $" <= {rng.MaxValue}" : $" < {rng.MaxValue}");
                    info = string.Join(Resources.AndDescription, informationList.ToArray());
                    break;

                case StructureConstraint struc:
                    break;
            }

            return info;
        }

        /// <summary>
        /// A null or empty AcceptedValues list means no restriction, so AnyDescription is returned;
        /// otherwise each value's text is joined with AnySepDescription.
        /// </summary>
        public static string GetShortDescription(this ValueConstraint valueConstraint)
        {
            return valueConstraint.AcceptedValues != null && valueConstraint.AcceptedValues.Any()
                ? string.Join(Resources.AnySepDescription, valueConstraint.AcceptedValues.Select(x => x.GetShortDescription()).ToArray())
                : Resources.AnyDescription;
        }

        public static string GetDescription(this IFacet facet)
        {
            var description = string.Empty;
            switch (facet)
            {
                // Without a value constraint the attribute only has to exist, so the shorter
                // AttributeDefinedDescription format is used.
                case AttributeFacet attr:
                    description = attr.AttributeValue != null
                        ? string.Format(Resources.AttributeDescription,
                                attr.AttributeName?.GetShortDescription() ?? Resources.AnyDescription,
                                attr.AttributeValue?.GetShortDescription() ?? Resources.AnyDescription)
                        : string.Format(Resources.AttributeDefinedDescription,
                            attr.AttributeName?.GetShortDescription() ?? Resources.AnyDescription);
                    break;
                case IfcPropertyFacet prop:
                    // With no value constraint, any data type goes through
                    // PropertyHaveTypeDescription; otherwise the value is included and the type
                    // uses ProperTypeDescription.
                    if (prop.PropertyValue == null)
                    {
                        var dataTypeAndSep = MeasureLabel(prop);
                        var dataType = string.IsNullOrEmpty(dataTypeAndSep) ? string.Empty : string.Format(Resources.PropertyHaveTypeDescription, dataTypeAndSep);
                        description = string.Format(Resources.PropertyDescription,
                            prop.PropertyName?.GetShortDescription() ?? Resources.AnyDescription,
                            prop.PropertySetName?.GetShortDescription() ?? Resources.AnyDescription,
                            dataType);
                    }
                    else
                    {
                        var dataType = MeasureLabel(prop);
                        var measure = string.IsNullOrEmpty(dataType) ? string.Empty : string.Format(Resources.ProperTypeDescription, dataType);
                        description = string.Format(Resources.PropertyFullDescription,
                            prop.PropertyName?.GetShortDescription() ?? Resources.AnyDescription,
                            prop.PropertySetName?.GetShortDescription() ?? Resources.AnyDescription,
                            prop.PropertyValue?.GetShortDescription() ?? Resources.AnyDescription,
                            measure);
                    }
                    break;
                case IfcTypeFacet type:
                    // IsNullOrEmpty is used rather than a null check, so an empty constraint or an
                    // empty single exact value also reads as AnyDescription.
                    var definedType = IsNullOrEmpty(type.PredefinedType) ? Resources.AnyDescription : type.PredefinedType.GetShortDescription();
                    var ifcType = IsNullOrEmpty(type.IfcType) ? Resources.AnyDescription : type.IfcType.GetShortDescription();
                    description = string.Format(Resources.TypeDescription, ifcType, definedType);
                    break;
                case MaterialFacet mtrl:
                    // A missing material value becomes a null format argument, which string.Format
                    // renders as empty text.
                    description = string.Format(Resources.MaterialDescription, mtrl?.Value?.GetShortDescription());
                    break;
            }
            return description;
        }

        /// <summary>
        /// Adds a trailing space after the data type, or returns "" when the type is null or
        /// whitespace.
        /// </summary>
        private static string MeasureLabel(IfcPropertyFacet propertyFacet)
        {
            return string.IsNullOrWhiteSpace(propertyFacet.DataType) ? "" : $"{propertyFacet.DataType} ";
        }

        /// <summary>
        /// True for null, for a constraint IsEmpty reports as empty, or for a single exact value
        /// whose text is empty.
        /// </summary>
        public static bool IsNullOrEmpty(ValueConstraint? evaluatingConstraint)
        {
            if (evaluatingConstraint == null) return true;
            return evaluatingConstraint.IsEmpty() || evaluatingConstraint.IsSingleExact(out var val) && string.IsNullOrEmpty(val.ToString());
        }
    }
}
