// Stand-in for the host program's search SDK: the search set tree that the builders make and the serializer writes.
using System.Collections.Generic;
using Welletec.Pilot.Bim.Search.SDK.SearchExpressions;

namespace Welletec.Pilot.Bim.Search.SDK
{
    public enum SearchSetLogicalOperator { AND, OR }

    /// <summary>
    /// A group joins its expressions and its subgroups with one logical operator.
    /// </summary>
    public class SearchSetGroup
    {
        public SearchSetLogicalOperator Operator { get; set; }
        public List<IModelSearchExpression> Expressions { get; } = new List<IModelSearchExpression>();
        public List<SearchSetGroup> Groups { get; } = new List<SearchSetGroup>();
    }

    /// <summary>
    /// The built search set: its root group joins its items with AND.
    /// </summary>
    public class SearchSetState
    {
        public SearchSetGroup Root { get; }

        public SearchSetState(SearchSetGroup root)
        {
            Root = root;
        }
    }
}
