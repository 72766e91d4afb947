/*
 * Lets items carry a tick. FilterSelected has the shape of FilterableBindingList's FilterProvider,
 * so it can narrow a list to ticked items, ignoring the property name and filter it is given.
 * SelectableStrings holds text values with ticks, finds them by text, copies ticks between lists
 * and clones itself.
 */
using System.Collections.Generic;
using System.Linq;

namespace Dravidor.Business
{
    public interface ISelectable
    {
        bool Selected { get; set; }
    }

    public static class SelectableFilter
    {
        /// <summary>A filter provider that keeps the ticked items.</summary>
        public static bool FilterSelected(object item, string propertyName, object filter)
        {
            // Items that are not ISelectable never pass.
            ISelectable selectable = item as ISelectable;
            return selectable != null && selectable.Selected;
        }
    }

    public class SelectableValue<T> : ISelectable
    {
        public SelectableValue(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }

        public object Tag { get; set; }

        public bool Selected { get; set; }
    }

    /// <summary>Strings that can be ticked, such as the columns a search looks in.</summary>
    public class SelectableStrings : List<SelectableValue<string>>
    {
        public SelectableValue<string> Add(string text)
        {
            var value = new SelectableValue<string>(text);
            Add(value);
            return value;
        }

        public SelectableValue<string> GetSelectableValue(string text)
        {
            // With duplicate texts the first match wins; null when no value has this text.
            return this.FirstOrDefault(v => v.Value == text);
        }

        public int SelectedCount
        {
            get { return this.Count(v => v.Selected); }
        }

        public void SetAllSelected(bool selected)
        {
            ForEach(v => v.Selected = selected);
        }

        /// <summary>Copies the ticks of the values found in the other list by text.</summary>
        public void SetSelectedFrom(SelectableStrings other)
        {
            // Texts found only in the other list are ignored, and own values missing from it keep
            // their ticks.
            foreach (SelectableValue<string> value in other)
            {
                SelectableValue<string> own = GetSelectableValue(value.Value);
                if (own != null)
                    own.Selected = value.Selected;
            }
        }

        public SelectableStrings Clone()
        {
            // New value objects are made, so ticking the clone leaves this list unchanged; Tag is
            // copied as the same reference.
            var clone = new SelectableStrings();
            foreach (SelectableValue<string> value in this)
                clone.Add(new SelectableValue<string>(value.Value) { Tag = value.Tag, Selected = value.Selected });
            return clone;
        }
    }
}
