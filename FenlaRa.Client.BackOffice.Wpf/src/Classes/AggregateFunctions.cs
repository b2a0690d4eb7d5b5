using System.Collections;
using System.Collections.Generic;
using Telerik.Reporting.Expressions;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary>
    /// Aggregate function returning all values
    /// </summary>
    [AggregateFunction(Description = "Collects all values", Name = "AllValues")]
    public class AllValuesAggregateFunction : IAggregateFunction
    {
        /// <summary>
        /// Created by Init; Accumulate, GetValue and Merge rely on Init having run first.
        /// </summary>
        ArrayList values;

        /// <summary>
        /// Collect the values in a list
        /// </summary>
        /// <param name="values"></param>
        public void Accumulate(object[] values)
        {
            // Only the first argument of the aggregate call is kept; any further arguments are
            // ignored.
            var o = values[0];

            // Every value is kept in arrival order, including nulls and duplicates.
            this.values.Add(o);
        }

        /// <summary>
        /// Return the list of values
        /// </summary>
        /// <returns></returns>
        public object GetValue()
        {
            // The live list is returned, so later Accumulate or Merge calls change what the caller
            // holds.
            return this.values;
        }

        /// <summary>
        /// Initialize a new ArrayList for the values
        /// </summary>
        public void Init()
        {
            this.values = new ArrayList();
        }

        /// <summary>
        /// Merge the function with another instance of same type
        /// </summary>
        /// <param name="aggregateFunction"></param>
        public void Merge(IAggregateFunction aggregateFunction)
        {
            // The cast throws if the function is merged with an aggregate of another type.
            AllValuesAggregateFunction other = (AllValuesAggregateFunction)aggregateFunction;
            // The other instance's values are appended after this one's, keeping both orders.
            this.values.AddRange(other.values);
        }
    }

    /// <summary>
    /// Aggregate function returning all the selected values
    /// </summary>
    [AggregateFunction(Description = "Collects selected values", Name = "SelectedValues")]
    public class SelectedValuesAggregateFunction : IAggregateFunction
    {
        /// <summary>
        /// Created by Init; the other members depend on Init having run first.
        /// </summary>
        ArrayList values;

        /// <summary>
        /// Collect the values in a list
        /// </summary>
        /// <param name="values"></param>
        public void Accumulate(object[] values)
        {
            var o = values[0];

            // A second argument acts as the selection flag; with only one argument every value is
            // kept.
            if (values.Length > 1)
            {
                // The flag must be a boolean: null or another type makes this cast throw, and
                // false skips the value.
                if ((bool)values[1] == true)
                {
                    this.values.Add(o);
                }
            }
            else
            {
                this.values.Add(o);
            }
        }


        /// <summary>
        /// return the list of selected values
        /// </summary>
        /// <returns></returns>
        public object GetValue()
        {
            return this.values;
        }


        /// <summary>
        /// initialize a new ArrayList for the values
        /// </summary>
        public void Init()
        {
            this.values = new ArrayList();
        }

        /// <summary>
        /// Merge the function with another instance of same type
        /// </summary>
        /// <param name="aggregateFunction"></param>
        public void Merge(IAggregateFunction aggregateFunction)
        {
            // The cast throws if the other aggregate is of a different type; its selected values
            // are appended in order.
            SelectedValuesAggregateFunction other = (SelectedValuesAggregateFunction)aggregateFunction;
            this.values.AddRange(other.values);
        }
    }
}
