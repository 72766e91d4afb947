/*
 * Checks FilterableBindingList on three fixed ISelectable rows, then the copying and cloning of
 * SelectableStrings ticks. Filters are applied one after another on the same list, and each result
 * is checked against which of Name, City, IsArchived and Selected the rows carry.
 */
using System.Collections.Generic;
using System.Linq;
using Dravidor.Business;
using Xunit;

namespace Dravidor.Windows.Csla.Tests
{
    public class FilterTests
    {
        public class Row : ISelectable
        {
            public string Name { get; set; }
            public string City { get; set; }
            public bool IsArchived { get; set; }
            public bool Selected { get; set; }
        }

        /// <summary>
        /// Only Beta is archived and only Beta has "lo" in Name or City, which is Oslo; Beta and
        /// Gamma are ticked, which the selected filter relies on.
        /// </summary>
        private static readonly List<Row> s_rows = new List<Row>
        {
            new Row { Name = "Alpha", City = "Paris" },
            new Row { Name = "Beta", City = "Oslo", IsArchived = true, Selected = true },
            new Row { Name = "Gamma", City = "Lima", Selected = true },
        };

        [Fact]
        public void FilterRules()
        {
            var list = new FilterableBindingList<Row>(s_rows);
            Assert.False(list.IsFiltered);
            Assert.Equal(3, list.Count);

            // Several properties joined with '|': any may contain the text, in any case.
            list.ApplyFilter("Name|City", "LO");
            Assert.True(list.IsFiltered);
            Assert.Equal(new[] { "Beta" }, list.Select(r => r.Name));
            list.ApplyFilter("Name|City", "a");
            // All three names contain "a", and Beta reappears with Alpha and Gamma, so a new
            // ApplyFilter replaces the previous one rather than narrowing it.
            Assert.Equal(new[] { "Alpha", "Beta", "Gamma" }, list.Select(r => r.Name));

            // A value that is not text is compared for equality.
            list.ApplyFilter("IsArchived", false);
            Assert.Equal(new[] { "Alpha", "Gamma" }, list.Select(r => r.Name));

            // An unknown property matches nothing.
            list.ApplyFilter("Country", "a");
            Assert.Empty(list);

            list.RemoveFilter();
            Assert.False(list.IsFiltered);
            Assert.Equal(3, list.Count);
            Assert.Same(s_rows, list.SourceList);

            // The filter provider decides when no property is named: the selected filter keeps
            // ticked rows, and a search by property still works.
            list.FilterProvider = SelectableFilter.FilterSelected;
            // With FilterSelected set, an empty property name and true keep the ticked rows Beta
            // and Gamma, archived Beta included.
            list.ApplyFilter(string.Empty, true);
            Assert.Equal(new[] { "Beta", "Gamma" }, list.Select(r => r.Name));
            // "par" matches only Paris, so Alpha comes back although it is not ticked: a search by
            // a named property ignores the ticks.
            list.ApplyFilter("City", "par");
            Assert.Equal(new[] { "Alpha" }, list.Select(r => r.Name));
        }

        [Fact]
        public void SelectableStringsCopyTicksByValueAndCloneDeeply()
        {
            var strings = new SelectableStrings();
            strings.Add("Name").Tag = "Name";
            strings.Add("City").Tag = "City";
            strings.SetAllSelected(true);
            SelectableStrings clone = strings.Clone();
            clone.GetSelectableValue("City").Selected = false;
            // Unticking City on the clone leaves both entries of the original ticked, so the clone
            // does not share entries with the original.
            Assert.Equal(2, strings.SelectedCount);

            var other = new SelectableStrings();
            other.Add("City");
            other.Add("Unknown").Selected = true;
            // Entries are matched by their text: Name, which other lacks, keeps its tick; City
            // takes other's untick; and Unknown, ticked only in other, is not added.
            strings.SetSelectedFrom(other);
            Assert.Equal(new[] { true, false }, strings.Select(s => s.Selected));
            Assert.Null(strings.GetSelectableValue("Unknown"));
        }
    }
}
