using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Dravidor.Business
{
    public interface IFilterable
    {
        void ApplyFilter(string propertyName, object filter);
        void RemoveFilter();
        bool IsFiltered { get; }
        IList SourceList { get; }
    }

    /// <summary>
    /// A bindable view of a source list that shows only the items passing the current filter.
    /// </summary>
    public class FilterableBindingList<T> : BindingList<T>, IFilterable
    {
        private readonly IList<T> m_source;

        public FilterableBindingList(IList<T> source)
        {
            m_source = source;
            RemoveFilter();
        }

        /// <summary>
        /// Decides which items pass a filter given without a property name: it gets the item, the
        /// property name and the filter.
        /// </summary>
        public Func<object, string, object, bool> FilterProvider { get; set; }

        public bool IsFiltered { get; private set; }

        public IList SourceList
        {
            get { return (IList)m_source; }
        }

        /// <summary>
        /// Several property names may be joined with '|': an item passes when any of them does.
        /// Text is matched case-insensitively anywhere in the value; other filters by equality.
        /// </summary>
        public void ApplyFilter(string propertyName, object filter)
        {
            Func<object, string, object, bool> provider = propertyName.Length == 0 && FilterProvider != null ? FilterProvider : Matches;
            string[] names = propertyName.Split('|');
            Show(m_source.Where(item => names.Any(name => provider(item, name, filter))));
            IsFiltered = true;
        }

        public void RemoveFilter()
        {
            Show(m_source);
            IsFiltered = false;
        }

        private static bool Matches(object item, string propertyName, object filter)
        {
            PropertyDescriptor property = TypeDescriptor.GetProperties(item)[propertyName];
            if (property == null)
                return false;
            object value = property.GetValue(item);
            string text = filter as string;
            if (text == null)
                return Equals(value, filter);
            return value != null && value.ToString().IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private void Show(IEnumerable<T> items)
        {
            // One reset afterwards rather than an event for each item.
            RaiseListChangedEvents = false;
            ClearItems();
            foreach (T item in items)
                Add(item);
            RaiseListChangedEvents = true;
            ResetBindings();
        }
    }
}
