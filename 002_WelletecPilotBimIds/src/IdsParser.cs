/*
 * Converts an IDS document into a list of checker schema models, one per specification, each
 * carrying the specification's name, description and min/max occurrence. All applicability facets
 * of a specification go into one search set, whose name joins the facet descriptions. Each
 * requirement facet becomes its own search set, paired with its cardinality option. To build a
 * set, each facet's value constraints are parsed into exact, pattern and range values, and these
 * are expanded into model search expressions. When a facet yields more than one expression list,
 * the lists are placed under an OR group. Every finished set is serialized to JSON text through
 * one shared static serializer.
 */
using Welletec.Pilot.Bim.Search.SDK;
using Welletec.Pilot.Bim.Search.SDK.Builders;
using Welletec.Pilot.Bim.Search.SDK.ModelProperties;
using Welletec.Pilot.Bim.Search.SDK.SearchExpressions;
using Welletec.Pilot.Bim.Search.SDK.Serialization;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Xbim.InformationSpecifications;
using Xbim.InformationSpecifications.Cardinality;

namespace Welletec.Pilot.BimIds
{
    public class IdsParser
    {
        /// <summary>
        /// One serializer instance is shared by every call to GetSearchSetText.
        /// </summary>
        private static readonly SearchSetSerializer _searchSetSerializer = new SearchSetSerializer();
        
        /// <summary>
        /// Any exception raised while loading is not caught here. The loaded document is passed
        /// unchanged to ParseSpecifications.
        /// </summary>
        public static List<CheckerAnalyticSchemaModel> LoadAndParse(FileInfo sourceFile)
        {
            var ids = Xids.Load(sourceFile, null);
            return ParseSpecifications(ids);
        }

        public static List<CheckerAnalyticSchemaModel> ParseSpecifications(Xids ids)
        {
            var result = new List<CheckerAnalyticSchemaModel>();
            foreach (var specification in ids.AllSpecifications())
            {
                // The cast uses `as`, so any cardinality that is not a MinMaxCardinality passes
                // null for both the minimum and the maximum.
                var cardinality = specification.Cardinality as MinMaxCardinality;
                var ruleName = specification.Name;
                var ruleDescription = specification.Description;
                var schemaModel = new CheckerAnalyticSchemaModel(ruleName, ruleDescription, cardinality?.MinOccurs, cardinality?.MaxOccurs);

                // Applicability is always built and adds exactly one entry. Requirements are only
                // built when the specification has a requirement group.
                BuildSearchSetApplicability(specification.Applicability, schemaModel.Applicability);

                if (specification.Requirement != null)
                {
                    BuildSearchSetRequirements(specification.Requirement, schemaModel.Requirements);
                }

                result.Add(schemaModel);
            }

            return result;
        }

        /// <summary>
        /// One builder collects the expressions of every facet, so all applicability facets end up
        /// in a single search set. For example, facets described as "A" and "B" produce the name
        /// "A. B". The third tuple element is null because applicability carries no cardinality
        /// option.
        /// </summary>
        private static void BuildSearchSetApplicability(FacetGroup facetGroup, List<(string, string, RequirementCardinalityOptions)> resultArray)
        {
            var modelSearchSetBuilder = ModelSearchSetBuilder.CreateBuilder();
            var names = new List<string>();
            for (var i = 0; i < facetGroup.Facets.Count; i++)
            {
                ParseFacet(facetGroup.Facets[i], modelSearchSetBuilder);
                names.Add(facetGroup.Facets[i].GetDescription());
            }

            var searchSetText = GetSearchSetText(modelSearchSetBuilder.Build());
            var name = string.Join(". ", names);
            resultArray.Add((name, searchSetText, null));
        }

        /// <summary>
        /// Unlike applicability, each facet gets a fresh builder, so every requirement facet is
        /// added as a separate entry with its own name and JSON.
        /// </summary>
        private static void BuildSearchSetRequirements(FacetGroup facetGroup, List<(string, string, RequirementCardinalityOptions)> resultArray)
        {
            for (var i = 0; i < facetGroup.Facets.Count; i++)
            {
                var modelSearchSetBuilder = ModelSearchSetBuilder.CreateBuilder();
                // Options are matched to facets by position. If the option list is null or shorter
                // than the facet list, the cardinality is null. For example, 3 facets with 2
                // options leave the third facet with null.
                var cardinality = facetGroup.RequirementOptions != null && facetGroup.RequirementOptions.Count() > i ? facetGroup.RequirementOptions[i] : null;
                ParseFacet(facetGroup.Facets[i], modelSearchSetBuilder);
                var name = facetGroup.Facets[i].GetDescription();
                var searchSetText = GetSearchSetText(modelSearchSetBuilder.Build());
                resultArray.Add((name, searchSetText, cardinality));
            }
        }

        private static string GetSearchSetText(SearchSetState state)
        {
            return _searchSetSerializer.SerializeToJson(state);
        }

        /// <summary>
        /// Facets are dispatched by runtime type. A PartOfFacet, or any facet type not matched
        /// here, adds nothing to the builder.
        /// </summary>
        private static void ParseFacet(IFacet facet, IModelSearchSetBuilder modelSearchSetBuilder)
        {
            switch (facet)
            {
                case IfcTypeFacet typeFacet:
                    {
                        // The parsed types are matched against the Type property in the common
                        // properties category. Any base type reported by the constraint is
                        // discarded and String is used instead.
                        var types = ParseXbimValue(typeFacet.IfcType, out _);
                        var predefinedType = ParseXbimValue(typeFacet.PredefinedType, out _);
                        BuildExpressions(modelSearchSetBuilder, new List<string>{PropertyNames.CommonPropertiesCategory}, new List<string>{PropertyNames.Type}, types,
                            PropertyDataType.String);
                        
                        // The predefined type is only checked when its constraint has accepted
                        // values. Each value is tried under both PredefinedType and ObjectType,
                        // giving two expressions per value, which are then ORed.
                        if (predefinedType.Any())
                        {
                            BuildExpressions(modelSearchSetBuilder, new List<string>{"Pset_ElementInformation"}, new List<string>{"PredefinedType", "ObjectType"}, 
                                predefinedType, PropertyDataType.String);
                        }
                    }
                    break;
                // Only exact and pattern values of the property set and property name are kept,
                // converted to text. Range values are dropped. A pattern contributes its pattern
                // text as the name. If either list ends up empty, the facet produces no
                // expression.
                case IfcPropertyFacet propertyFacet:
                    var pset = ParseXbimValue(propertyFacet.PropertySetName, out _);
                    var names = ParseXbimValue(propertyFacet.PropertyName, out _);
                    // The comparison type comes from the facet's DataType string, not from the
                    // base type of the value constraint.
                    var type = GetTypeFromDataType(propertyFacet.DataType);
                    var value = ParseXbimValue(propertyFacet.PropertyValue, out _);
                    var propertySetNames = pset.OfType<IBimIdsSingeValue>().Select(x => x.Value.ToString()).ToList();
                    var propertyNames = names.OfType<IBimIdsSingeValue>().Select(x => x.Value.ToString()).ToList();
                    BuildExpressions(modelSearchSetBuilder, propertySetNames, propertyNames, value, type);
                    break;
                case AttributeFacet attributeFacet:
                    var attributeName = ParseXbimValue(attributeFacet.AttributeName, out _);
                    // For attributes, the out parameter supplies the comparison type from the
                    // value constraint's base type. The category is a single null entry.
                    var attributeValue = ParseXbimValue(attributeFacet.AttributeValue, out var attributeType);
                    var attributeNames = attributeName.OfType<IBimIdsSingeValue>().Select(x => x.Value.ToString()).ToList();
                    BuildExpressions(modelSearchSetBuilder, new List<string>{null}, attributeNames, attributeValue, attributeType);
                    break;
                case MaterialFacet materialFacet:
                    // Materials are given no values, so each material name becomes a presence
                    // check with a null category.
                    var materialNames = ParseXbimValue(materialFacet.Value, out _).OfType<IBimIdsSingeValue>().Select(x => x.Value.ToString()).ToList();
                    BuildExpressions(modelSearchSetBuilder, new List<string>{null}, materialNames, new List<IBimIdsValue>(), PropertyDataType.String);
                    break;
                case PartOfFacet _:
                    break;
            }
        }

        /// <summary>
        /// Expressions are built for every combination of category, name and value. Exact and
        /// pattern values each give a one-item list, and ranges give a list of their bounds. For
        /// example, 1 category, 2 names and 3 exact values make 6 lists, which are placed under an
        /// OR group.
        /// </summary>
        private static void BuildExpressions(IModelSearchSetBuilder modelSearchSetBuilder, 
            List<string> categories, List<string> names, List<IBimIdsValue> values, PropertyDataType type)
        {
            var expressions = new List<List<IModelSearchExpression>>();
            foreach (var category in categories)
            {
                foreach (var name in names)
                {
                    // With no values to compare, the check only asks that the property be defined.
                    if (!values.Any())
                    {
                        var expression = BuildExactExpressionCore(name, category, null, type);
                        if (expression != null)
                        {
                            expressions.Add(new List<IModelSearchExpression> {expression});
                        }
                    }
                    else
                    {
                        foreach (var value in values)
                        {
                            if (value is IBimIdsSingeValue)
                            {
                                IModelSearchExpression expression = null;
                                if (value is BimIdsExact exact)
                                {
                                    expression = BuildExactExpressionCore(name, category, exact, type);
                                }
                                else if (value is BimIdsPattern pattern)
                                {
                                    expression = BuildPatternExpressionCore(name, category, pattern, type);
                                }

                                if (expression != null)
                                {
                                    expressions.Add(new List<IModelSearchExpression> {expression});
                                }
                            }
                            else if (value is BimIdsRange range)
                            {
                                // The range list may be empty when the type is neither Integer nor
                                // Real. FillGroups then adds nothing, but the empty list still
                                // counts toward the total below.
                                var expression = BuildRangeExpressionCore(name, category, range, type);
                                expressions.Add(expression);
                            }
                        }
                    }
                }
            }

            // A single list is added straight to the set without an OR wrapper. Two or more lists
            // go into a new OR group, one child each.
            if (expressions.Count == 1)
            {
                var first = expressions.First();
                FillGroups(modelSearchSetBuilder, first);
            }
            else if (expressions.Any())
            {
                var mainGroupBuilder = modelSearchSetBuilder.NewGroup(SearchSetLogicalOperator.OR);
                foreach (var group in expressions)
                {
                    FillGroups(mainGroupBuilder, group);
                }
            }
        }
        
        /// <summary>
        /// A one-expression list is added directly. A longer list, such as both bounds of a range,
        /// goes into a nested group created without an operator argument. An empty list adds
        /// nothing.
        /// </summary>
        private static void FillGroups(IModelSearchGroupBuilder mainGroupBuilder, List<IModelSearchExpression> group)
        {
            if (group.Count == 1)
            {
                var expressionsBuilder = ModelSearchExpressionsBuilder.CreateBuilder();
                expressionsBuilder.AddExpression(group.First());
                mainGroupBuilder.AddExpressions(expressionsBuilder);
            }
            else if (group.Any())
            {
                var subGroupBuilder = mainGroupBuilder.NewGroup();
                foreach (var expression in group)
                {
                    var expressionsBuilder = ModelSearchExpressionsBuilder.CreateBuilder();
                    expressionsBuilder.AddExpression(expression);
                    subGroupBuilder.AddExpressions(expressionsBuilder);
                }
            }
        }
        
        /// <summary>
        /// Mirrors the overload above, but writes to the set builder itself. It is used when
        /// BuildExpressions has only one list to add.
        /// </summary>
        private static void FillGroups(IModelSearchSetBuilder modelSearchSetBuilder, List<IModelSearchExpression> group)
        {
            if (group.Count == 1)
            {
                var expressionsBuilder = ModelSearchExpressionsBuilder.CreateBuilder();
                expressionsBuilder.AddExpression(group.First());
                modelSearchSetBuilder.AddExpressions(expressionsBuilder);
            }
            else if (group.Any())
            {
                var subGroupBuilder = modelSearchSetBuilder.NewGroup();
                foreach (var expression in group)
                {
                    var expressionsBuilder = ModelSearchExpressionsBuilder.CreateBuilder();
                    expressionsBuilder.AddExpression(expression);
                    subGroupBuilder.AddExpressions(expressionsBuilder);
                }
            }
        }

        /// <summary>
        /// A missing value becomes a presence check. Integer values are converted to long before
        /// comparison. Every other type, including Bool, Real and DateTime, is compared by the
        /// value's ToString text, and an empty text also falls back to a presence check.
        /// </summary>
        private static IModelSearchExpression BuildExactExpressionCore(string name, string category, BimIdsExact value, PropertyDataType type)
        {
            if (value?.Value == null)
            {
                return ModelProperty.WithName(name, category, type).Defined();
            }

            if (type == PropertyDataType.Integer)
            {
                var v = GetSingleValue<long>(value);
                return ModelProperty.WithName(name, category, type).EqualTo(v);
            }

            var strValue = value.Value.ToString();
            if (!string.IsNullOrEmpty(strValue))
            {
                return ModelProperty.WithName(name, category, type).EqualTo(strValue);
            }

            return ModelProperty.WithName(name, category, type).Defined();
        }

        /// <summary>
        /// The pattern text is passed on as a regular-expression match. A null or empty pattern
        /// becomes a presence check instead.
        /// </summary>
        private static IModelSearchExpression BuildPatternExpressionCore(string name, string category, BimIdsPattern value, PropertyDataType type)
        {
            if (value?.Value == null)
            {
                return ModelProperty.WithName(name, category, type).Defined();
            }

            var strValue = value.Value.ToString();
            if (!string.IsNullOrEmpty(strValue))
            {
                return ModelProperty.WithName(name, category, type).Regexp(strValue);
            }

            return ModelProperty.WithName(name, category, type).Defined();
        }

        /// <summary>
        /// Bounds are only produced for Integer and Real; any other type returns an empty list. The
        /// upper bound is added before the lower. For example, a Real range with min 1 inclusive
        /// and max 5 exclusive yields LessThan(5) and then GreaterThanOrEqual(1).
        /// </summary>
        private static List<IModelSearchExpression> BuildRangeExpressionCore(string name, string category, BimIdsRange value, PropertyDataType type)
        {
            var resArray = new List<IModelSearchExpression>();
            // A null bound marks an open end of the range and adds no expression.
            if (value.MaxValue != null)
            {
                if (type == PropertyDataType.Integer)
                {
                    var v = GetSingleValue<long>(value.MaxValue);
                    var expr = value.MaxType == BimIdsRange.RangeType.Inclusive ? ModelProperty.WithName(name, category, type).LessThanOrEqual(v) : 
                        ModelProperty.WithName(name, category, type).LessThan(v);
                    resArray.Add(expr);
                }
                else if (type == PropertyDataType.Real)
                {
                    var v = GetSingleValue<double>(value.MaxValue);
                    var expr = value.MaxType == BimIdsRange.RangeType.Inclusive ? ModelProperty.WithName(name, category, type).LessThanOrEqual(v) : 
                        ModelProperty.WithName(name, category, type).LessThan(v);
                    resArray.Add(expr);
                }
            }

            if (value.MinValue != null)
            {
                if (type == PropertyDataType.Integer)
                {
                    var v = GetSingleValue<long>(value.MinValue);
                    var expr = value.MinType == BimIdsRange.RangeType.Inclusive ? ModelProperty.WithName(name, category, type).GreaterThanOrEqual(v) :
                        ModelProperty.WithName(name, category, type).GreaterThan(v);
                    resArray.Add(expr);
                }
                else if (type == PropertyDataType.Real)
                {
                    var v = GetSingleValue<double>(value.MinValue);
                    var expr = value.MinType == BimIdsRange.RangeType.Inclusive ? ModelProperty.WithName(name, category, type).GreaterThanOrEqual(v) :
                        ModelProperty.WithName(name, category, type).GreaterThan(v);
                    resArray.Add(expr);
                }
            }
            
            return resArray;
        }

        /// <summary>
        /// The boxed result of ChangeType is cast back to T. Callers request long and double.
        /// </summary>
        private static T GetSingleValue<T>(IBimIdsSingeValue value) where T : IComparable
        {
            // Convert.ChangeType uses the invariant culture, as IDS values are written, and can
            // throw a format, cast or overflow exception. When a double is converted to long it is
            // rounded to nearest with ties to even, so 2.5 becomes 2 and 3.5 becomes 4.
            return (T)Convert.ChangeType(value.Value, typeof(T), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Decimal, Duration, Uri and any unlisted base type map to String. As a result, a Decimal
        /// range gets no bounds in BuildRangeExpressionCore.
        /// </summary>
        private static PropertyDataType GetTypeFromRestriction(NetTypeName netTypeName)
        {
            return netTypeName switch
            {
                NetTypeName.Boolean => PropertyDataType.Bool,
                NetTypeName.Integer => PropertyDataType.Integer,
                NetTypeName.Floating or NetTypeName.Double => PropertyDataType.Real,
                NetTypeName.Date or NetTypeName.DateTime or NetTypeName.Time => PropertyDataType.DateTime,
                NetTypeName.Duration => PropertyDataType.String,
                NetTypeName.String or NetTypeName.Decimal or NetTypeName.Uri => PropertyDataType.String,
                _ => PropertyDataType.String
            };
        }

        /// <summary>
        /// The match is exact and case-sensitive on upper-case names, so null, lower-case or
        /// unlisted data types all fall back to String. Count measures map to Real and are
        /// therefore compared with double bounds.
        /// </summary>
        private static PropertyDataType GetTypeFromDataType(string pSetDataType)
        {
            return pSetDataType switch
            {
                "IFCLABEL" or "IFCIDENTIFIER"  or "IFCTEXT" or "IFCDURATION" => PropertyDataType.String,
                "IFCBOOLEAN" => PropertyDataType.Bool,
                "IFCINTEGER" => PropertyDataType.Integer,
                "IFCCOUNTMEASURE" or "IFCAREAMEASURE" or "IFCLENGTHMEASURE" or "IFCVOLUMEMEASURE" => PropertyDataType.Real,
                "IFCDATE" => PropertyDataType.DateTime,
                _ => PropertyDataType.String
            };
        }
        
        /// <summary>
        /// Returns an empty list with type String when there is no constraint or no accepted
        /// values. Callers treat an empty list as a presence check, or, for a predefined type, as
        /// no check at all.
        /// </summary>
        private static List<IBimIdsValue> ParseXbimValue(ValueConstraint valueConstraint, out PropertyDataType type)
        {
            var restrictions = new List<IBimIdsValue>();
            type = PropertyDataType.String;
            if (valueConstraint == null || valueConstraint.AcceptedValues == null)
            {
                return restrictions;
            }

            // The base type is only read once accepted values exist; otherwise the String default
            // set above is kept.
            type = GetTypeFromRestriction(valueConstraint.BaseType);
            foreach (var valueConstraintComponent in valueConstraint.AcceptedValues)
            {
                switch (valueConstraintComponent)
                {
                    case ExactConstraint exactConstraint:
                        restrictions.Add(new BimIdsExact
                        {
                            Value = exactConstraint.Value
                        });
                        break;
                    // An open-ended range keeps a null bound, which BuildRangeExpressionCore then
                    // skips.
                    case RangeConstraint rc:
                        restrictions.Add(new BimIdsRange
                        {
                            MinValue = rc.MinValue != null ? new BimIdsExact { Value = rc.MinValue } : null,
                            MaxValue = rc.MaxValue != null ? new BimIdsExact { Value = rc.MaxValue } : null,
                            MinType = rc.MinInclusive ? BimIdsRange.RangeType.Inclusive : BimIdsRange.RangeType.Exclusive,
                            MaxType = rc.MaxInclusive ? BimIdsRange.RangeType.Inclusive : BimIdsRange.RangeType.Exclusive,
                        });
                        break;
                    case PatternConstraint patternConstraint:
                        restrictions.Add(new BimIdsPattern
                        {
                            Value = patternConstraint.Pattern
                        });
                        break;
                    // Structure constraints, and any component type not matched above, add no
                    // value to the result.
                    case StructureConstraint _:
                        continue;
                }
            }

            return restrictions;
        }
    }
}
