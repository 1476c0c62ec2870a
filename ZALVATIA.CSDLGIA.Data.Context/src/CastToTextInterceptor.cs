using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Common.CommandTrees.ExpressionBuilder;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure.Interception;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    /// <summary>
    /// The SQLite EF6 provider drops every CAST, so x.ToString() of a number comes back as a number
    /// and can't be read into a string: this one sends such a cast as SQLite's TRIM(x), which
    /// answers x as text (registered at the start).
    /// </summary>
    public class CastToTextInterceptor : IDbCommandTreeInterceptor
    {
        public void TreeCreated(DbCommandTreeInterceptionContext interceptionContext)
        {
            if (interceptionContext.Result is DbQueryCommandTree tree)
                interceptionContext.Result = new DbQueryCommandTree(tree.MetadataWorkspace, tree.DataSpace, tree.Query.Accept(new CastVisitor()), false, tree.UseDatabaseNullSemantics, tree.DisableFilterOverProjectionSimplificationForCustomFunctions);
        }

        private class CastVisitor : DefaultExpressionVisitor
        {
            public override DbExpression Visit(DbCastExpression expression)
            {
                var cast = base.Visit(expression) as DbCastExpression;
                if (cast == null || !IsText(cast.ResultType) || IsText(cast.Argument.ResultType)) return cast;
                var trim = EdmFunction.Create("TRIM", "SQLite", DataSpace.SSpace, new EdmFunctionPayload
                {
                    IsBuiltIn = true,
                    IsComposable = true,
                    Parameters = new[] { FunctionParameter.Create("x", cast.Argument.ResultType.EdmType, ParameterMode.In) },
                    ReturnParameters = new[] { FunctionParameter.Create("ReturnValue", cast.ResultType.EdmType, ParameterMode.ReturnValue) }
                }, null);
                return trim.Invoke(cast.Argument);
            }

            private static bool IsText(TypeUsage type)
            {
                return type.EdmType is PrimitiveType primitive && primitive.PrimitiveTypeKind == PrimitiveTypeKind.String;
            }
        }
    }
}
