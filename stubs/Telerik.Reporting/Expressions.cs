// Stand-in for Telerik Reporting (a report renderer not served by any registry): the marks and interface of user functions for report expressions.
using System;

namespace Telerik.Reporting.Expressions
{
    [AttributeUsage(AttributeTargets.Method)]
    public class FunctionAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AggregateFunctionAttribute : Attribute
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }

    public interface IAggregateFunction
    {
        void Init();
        void Accumulate(object[] values);
        void Merge(IAggregateFunction aggregateFunction);
        object GetValue();
    }
}
