/*
 * Combines several filters into one: with the And operator every filter must match, and with any
 * other operator at least one must. Evaluation stops at the first filter that decides the result.
 */
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Utils;


namespace VALRELIO.Runtime.Metadata.ModelTree.Filter.Impl
{
    public class CompositeFilter : IMetadtaFilter
    {
        private List<IMetadtaFilter> _filters = new List<IMetadtaFilter>();

        public CompositeFilterOperator Operator
        {
            get;
            set;
        }

        public void Add(IMetadtaFilter filter)
        {
            this._filters.Add(filter);
        }

        public void Remove(IMetadtaFilter filter)
        {
            this._filters.Remove(filter);
        }

        public IMetadtaFilter[] Filters
        {
            get 
            {
                // Returns a copy, so changing the array does not add or remove filters.
                return this._filters.ToArray();
            }
        }

        /// <summary>
        /// 判断匹配方法
        /// </summary>
        public bool Match(object matchObject)
        {
            // An empty composite matches everything under either operator.
            if (this._filters.Count == 0)
                return true;

            // Any operator value other than And falls through to Or matching.
            if (this.Operator == CompositeFilterOperator.And)
            {
                return AndMatch(matchObject);
            }
            else
                return OrMatch(matchObject);
        }

        private bool AndMatch(object matchObject)
        {
            //the default is true
            foreach (var filter in _filters)
            {
                // Example: with filters returning true and then false, And returns false at the
                // second filter, while Or returns true at the first without calling the second.
                if (!filter.Match(matchObject))
                    return false;
            }
            return true;
        }

        private bool OrMatch(object matchObject)
        {
            //the default is false
            foreach (var filter in _filters)
            {
                if (filter.Match(matchObject))
                    return true;
            }
            return false;
        }
    }
}
