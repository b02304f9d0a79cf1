// Stand-in for DevExpress WinForms (not served): DevExpress.Data.Linq (LinqInstantFeedbackSource,
// LinqServerModeSource, GetQueryableEventArgs). The sources read their query into a list when a grid binds them.
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;

namespace DevExpress.Data.Linq
{
    public class GetQueryableEventArgs : EventArgs
    {
        public IQueryable QueryableSource { get; set; }

        public object Tag { get; set; }

        public string KeyExpression { get; set; }

        public bool AreSourceRowsThreadSafe { get; set; }
    }

    /// <summary>A list source that asks GetQueryable for its rows and DismissQueryable to let them go.</summary>
    public class LinqInstantFeedbackSource : Component, IListSource, ISupportInitialize
    {
        public event EventHandler<GetQueryableEventArgs> GetQueryable;

        public event EventHandler<GetQueryableEventArgs> DismissQueryable;

        public string KeyExpression { get; set; } = "";

        public bool AreSourceRowsThreadSafe { get; set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        public bool ContainsListCollection
        {
            get { return false; }
        }

        private bool _querying;

        private IList _rows;

        /// <summary>
        /// Runs the query and returns its rows. A grid that asks again while the query's own
        /// handlers run (one that clears the find filter) gets the last query's rows: the grid is
        /// not served in the handler's call.
        /// </summary>
        public IList GetList()
        {
            if (_querying)
            {
                return _rows ?? ToList(null);
            }
            _querying = true;
            try
            {
                GetQueryableEventArgs e = new GetQueryableEventArgs();
                e.KeyExpression = KeyExpression;
                e.AreSourceRowsThreadSafe = AreSourceRowsThreadSafe;
                GetQueryable?.Invoke(this, e);
                _rows = ToList(e.QueryableSource);
                DismissQueryable?.Invoke(this, e);
                return _rows;
            }
            finally
            {
                _querying = false;
            }
        }

        public void Refresh()
        {
        }

        internal static IList ToList(IEnumerable source)
        {
            Type itemType = typeof(object);
            IQueryable q = source as IQueryable;
            if (q != null)
            {
                itemType = q.ElementType;
            }
            IList list = (IList)Activator.CreateInstance(typeof(BindingList<>).MakeGenericType(itemType));
            if (source != null)
            {
                foreach (object o in source)
                {
                    list.Add(o);
                }
            }
            return list;
        }
    }

    /// <summary>A list source over a query set in QueryableSource.</summary>
    public class LinqServerModeSource : Component, IListSource, ISupportInitialize
    {
        public Type ElementType { get; set; }

        public string KeyExpression { get; set; } = "";

        public IQueryable QueryableSource { get; set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        public bool ContainsListCollection
        {
            get { return false; }
        }

        public IList GetList()
        {
            return LinqInstantFeedbackSource.ToList(QueryableSource);
        }

        public void Reload()
        {
        }
    }
}
