// Stand-in for the host program's search SDK: builders of the search set tree.
using System.Collections.Generic;
using Welletec.Pilot.Bim.Search.SDK.SearchExpressions;

namespace Welletec.Pilot.Bim.Search.SDK.Builders
{
    public interface IModelSearchGroupBuilder
    {
        void AddExpressions(ModelSearchExpressionsBuilder expressions);
        IModelSearchGroupBuilder NewGroup();
    }

    public interface IModelSearchSetBuilder
    {
        void AddExpressions(ModelSearchExpressionsBuilder expressions);
        IModelSearchGroupBuilder NewGroup();
        IModelSearchGroupBuilder NewGroup(SearchSetLogicalOperator logicalOperator);
        SearchSetState Build();
    }

    public class ModelSearchExpressionsBuilder
    {
        internal List<IModelSearchExpression> Expressions { get; } = new List<IModelSearchExpression>();

        public static ModelSearchExpressionsBuilder CreateBuilder() => new ModelSearchExpressionsBuilder();

        public ModelSearchExpressionsBuilder AddExpression(IModelSearchExpression expression)
        {
            Expressions.Add(expression);
            return this;
        }
    }

    /// <summary>
    /// Adds expressions and subgroups to one group; a new subgroup joins its items with AND unless told otherwise.
    /// </summary>
    public class ModelSearchGroupBuilder : IModelSearchGroupBuilder
    {
        protected readonly SearchSetGroup group;

        public ModelSearchGroupBuilder(SearchSetGroup group)
        {
            this.group = group;
        }

        public void AddExpressions(ModelSearchExpressionsBuilder expressions) => group.Expressions.AddRange(expressions.Expressions);

        public IModelSearchGroupBuilder NewGroup() => NewGroup(SearchSetLogicalOperator.AND);

        public IModelSearchGroupBuilder NewGroup(SearchSetLogicalOperator logicalOperator)
        {
            var child = new SearchSetGroup { Operator = logicalOperator };
            group.Groups.Add(child);
            return new ModelSearchGroupBuilder(child);
        }
    }

    public class ModelSearchSetBuilder : ModelSearchGroupBuilder, IModelSearchSetBuilder
    {
        private ModelSearchSetBuilder() : base(new SearchSetGroup { Operator = SearchSetLogicalOperator.AND })
        {
        }

        public static IModelSearchSetBuilder CreateBuilder() => new ModelSearchSetBuilder();

        public SearchSetState Build() => new SearchSetState(group);
    }
}
