// Stand-in for the IDS library's specification model, written from the callers in 002.
using System.Collections.Generic;
using Xbim.InformationSpecifications.Cardinality;

namespace Xbim.InformationSpecifications
{
    public class Specification
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public ICardinality Cardinality { get; set; }
        public FacetGroup Applicability { get; set; } = new FacetGroup();
        /// <summary>
        /// Null when the specification has no requirements element.
        /// </summary>
        public FacetGroup Requirement { get; set; }
    }

    public class FacetGroup
    {
        public List<IFacet> Facets { get; } = new List<IFacet>();
        /// <summary>
        /// Matched to Facets by index.
        /// </summary>
        public List<RequirementCardinalityOptions> RequirementOptions { get; set; }
    }

    /// <summary>
    /// Carries whether a requirement facet is required, optional or prohibited.
    /// </summary>
    public class RequirementCardinalityOptions
    {
        public enum Cardinality { Required, Optional, Prohibited }

        public Cardinality RelatedFacetCardinality { get; }

        public RequirementCardinalityOptions(Cardinality cardinality)
        {
            RelatedFacetCardinality = cardinality;
        }
    }
}

namespace Xbim.InformationSpecifications.Cardinality
{
    public interface ICardinality
    {
    }

    /// <summary>
    /// Occurrence limits from the applicability's minOccurs and maxOccurs; null where unset or unbounded.
    /// </summary>
    public class MinMaxCardinality : ICardinality
    {
        public int? MinOccurs { get; set; }
        public int? MaxOccurs { get; set; }
    }
}
