/*
 * Exercises SearchBox, ToolStripSearchBox and GridSelectable against a grid of three rows, each
 * test inside Ui.Run on the single UI thread. ShowGrid builds and shows a form with the grid and
 * the search host, and each test then binds a filterable list through the binding source or the
 * grid. Typing in a search box filters only after a pause, so the tests wait with Ui.Pump.
 * Changing the ticked options or loading the list again filters at once.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Csla;
using Dravidor.Business;
using Xunit;

namespace Dravidor.Windows.Csla.Tests
{
    public class SearchAndSelectTests
    {
        /// <summary>
        /// The second argument is the friendly name that the options menu and the cue show, so City
        /// appears as "Town", as in "Search Town".
        /// </summary>
        private static readonly PropertyInfo<string> NameProperty = new PropertyInfo<string>("Name", "Name");
        private static readonly PropertyInfo<string> CityProperty = new PropertyInfo<string>("City", "Town");

        /// <summary>
        /// With "os" searched in both columns, Alpha matches by its city Oslo and Oscar by its
        /// name, while Gamma matches neither, leaving two rows.
        /// </summary>
        private static List<FilterTests.Row> Rows()
        {
            return new List<FilterTests.Row>
            {
                new FilterTests.Row { Name = "Alpha", City = "Oslo" },
                new FilterTests.Row { Name = "Oscar", City = "Paris" },
                new FilterTests.Row { Name = "Gamma", City = "Lima" },
            };
        }

        /// <summary>
        /// Reads the names in display order and expects every bound item to be a FilterTests.Row.
        /// </summary>
        private static string[] Names(DataGridView grid)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => ((FilterTests.Row)r.DataBoundItem).Name).ToArray();
        }

        /// <summary>A shown form with a grid of the rows, bound through a binding source.</summary>
        private static Form ShowGrid(Grid grid, Control searchHost, out BindingSource source)
        {
            var form = new Form();
            // Binding to the type first gives the source the row's properties before any list is
            // bound.
            source = new BindingSource { DataSource = typeof(FilterTests.Row) };
            grid.AddTextBoxColumn(NameProperty);
            grid.AddTextBoxColumn(CityProperty);
            // Turned off so the grid shows only the columns added here, not one column per public
            // property of the row.
            grid.AutoGenerateColumns = false;
            grid.Dock = DockStyle.Fill;
            grid.DataSource = source;
            form.Controls.Add(grid);
            form.Controls.Add(searchHost);
            // The form is shown so the grid is laid out and fills its rows. The caller disposes of
            // it through using.
            form.Show();
            return form;
        }

        /// <summary>
        /// OnPreviewKeyDown is protected, so reflection calls it on the control as if the key had
        /// been pressed there.
        /// </summary>
        private static void PressKey(Control control, Keys key)
        {
            typeof(Control).GetMethod("OnPreviewKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new PreviewKeyDownEventArgs(key) });
        }

        [Fact]
        public void SearchBoxFiltersTickedColumnsAfterAPauseKeepsCurrentAndClearsOnEscape()
        {
            Ui.Run(() =>
            {
                var grid = new Grid();
                var searchBox = new SearchBox();
                BindingSource source;
                using (ShowGrid(grid, searchBox, out source))
                {
                    // Both columns start ticked, which gives the cue "Search All".
                    source.BindUI(new FilterableBindingList<FilterTests.Row>(Rows()), NameProperty, grid, searchBox);
                    Assert.Equal("Search All", searchBox.Cue);
                    // Position 1 is Oscar, and it must stay current through filtering.
                    source.Position = 1;

                    searchBox.Text = "os";
                    // Straight after typing the grid still shows all three rows, because the
                    // search waits for a pause.
                    Assert.Equal(3, grid.Rows.Count);
                    Assert.True(Ui.Pump(() => grid.Rows.Count == 2));
                    Assert.Equal(new[] { "Alpha", "Oscar" }, Names(grid));
                    Assert.Equal("Oscar", ((FilterTests.Row)source.Current).Name);

                    // Unticking the town in the options menu searches the name alone.
                    IHasCtlSelectableStrings options = searchBox;
                    // Only Name stays ticked, so "os" matches Oscar alone and the cue names just
                    // that column.
                    SelectableStrings strings = options.GetSelectableStrings();
                    strings.GetSelectableValue("Town").Selected = false;
                    options.OnSelectableStringsChanged(strings);
                    Assert.Equal("Search Name", searchBox.Cue);
                    Assert.True(Ui.Pump(() => grid.Rows.Count == 1));

                    // Loading the list again keeps the user's ticks in the search and its cue.
                    source.BindUI(new FilterableBindingList<FilterTests.Row>(Rows()), NameProperty, grid, searchBox);
                    Assert.Equal("Search Name", searchBox.Cue);
                    // No pump is needed here, because loading again filters at once with the kept
                    // ticks.
                    Assert.Equal(1, grid.Rows.Count);

                    // The inner text box of the search box receives the key. Escape empties the
                    // text, shows all three rows at once and leaves Oscar current.
                    PressKey(searchBox.Controls.Find("txtSearch", true)[0], Keys.Escape);
                    Assert.Equal(string.Empty, searchBox.Text);
                    Assert.Equal(3, grid.Rows.Count);
                    Assert.Equal("Oscar", ((FilterTests.Row)source.Current).Name);
                }
            });
        }

        /// <summary>
        /// A single option is added by hand instead of through BindUI, and the list is wired to the
        /// source and to the search box's Filter directly.
        /// </summary>
        [Fact]
        public void SearchOptionAddedAloneSearchesItsProperty()
        {
            Ui.Run(() =>
            {
                var grid = new Grid();
                var searchBox = new SearchBox();
                BindingSource source;
                using (ShowGrid(grid, searchBox, out source))
                {
                    var list = new FilterableBindingList<FilterTests.Row>(Rows());
                    source.DataSource = list;
                    searchBox.Filter = list;
                    searchBox.AddSearchOption("Town", "City", true, grid);
                    Assert.Equal("Search Town", searchBox.Cue);
                    // "lim" matches only the city Lima, so Gamma is the one row left.
                    searchBox.Text = "lim";
                    Assert.True(Ui.Pump(() => grid.Rows.Count == 1));
                    Assert.Equal(new[] { "Gamma" }, Names(grid));
                }
            });
        }

        /// <summary>
        /// The grid is bound to the list itself, which replaces the binding source that ShowGrid
        /// set.
        /// </summary>
        [Fact]
        public void SearchBoxFiltersAGridBoundToTheListItself()
        {
            Ui.Run(() =>
            {
                var grid = new Grid();
                var searchBox = new SearchBox();
                BindingSource source;
                using (ShowGrid(grid, searchBox, out source))
                {
                    var list = new FilterableBindingList<FilterTests.Row>(Rows());
                    grid.DataSource = list;
                    searchBox.Filter = list;
                    searchBox.AddSearchOptions(grid);
                    grid.Rows[1].Selected = true;

                    // Changing the ticked columns searches at once.
                    searchBox.Text = "os";
                    // Passing back the unchanged options runs the search at once, so the names are
                    // checked without pumping.
                    IHasCtlSelectableStrings options = searchBox;
                    options.OnSelectableStringsChanged(options.GetSelectableStrings());
                    Assert.Equal(new[] { "Alpha", "Oscar" }, Names(grid));
                }
            });
        }

        /// <summary>
        /// The search box sits inside a tool strip item. "par" matches only Oscar's city, Paris.
        /// </summary>
        [Fact]
        public void ToolStripSearchBoxFiltersTheGrid()
        {
            Ui.Run(() =>
            {
                var grid = new Grid();
                var host = new ToolStripSearchBox();
                var toolStrip = new ToolStrip { Dock = DockStyle.Top };
                toolStrip.Items.Add(host);
                BindingSource source;
                using (ShowGrid(grid, toolStrip, out source))
                {
                    source.BindUI(new FilterableBindingList<FilterTests.Row>(Rows()), NameProperty, grid, host.SearchBox);
                    host.SearchBox.Text = "par";
                    Assert.True(Ui.Pump(() => grid.Rows.Count == 1));
                    Assert.Equal(new[] { "Oscar" }, Names(grid));
                }
            });
        }

        /// <summary>
        /// Alpha and Gamma are ticked. The menu item, the mirror check box and the filtered view
        /// must follow each other both ways.
        /// </summary>
        [Fact]
        public void GridSelectableShowsSelectedItemsOnlyWithCountAndSelectNoneSwitchesItOff()
        {
            Ui.Run(() =>
            {
                var grid = new GridSelectable();
                var mirror = new CheckBox();
                BindingSource source;
                using (ShowGrid(grid, mirror, out source))
                {
                    List<FilterTests.Row> rows = Rows();
                    // CreateFilter wraps the rows so that the grid can hide the unticked ones.
                    source.DataSource = grid.CreateFilter(rows);
                    grid.SetChkShowSelectedItemsOnly(mirror);
                    rows[0].Selected = rows[2].Selected = true;

                    grid.MenuShowSelectedItemsOnly.PerformClick();
                    Assert.True(mirror.Checked);
                    Assert.Equal(new[] { "Alpha", "Gamma" }, Names(grid));

                    // Unticking a row in the grid drops it out of the view at once.
                    grid.CurrentCell = grid.Rows[0].Cells["colSelected"];
                    grid.BeginEdit(false);
                    ((IDataGridViewEditingCell)grid.CurrentCell).EditingCellFormattedValue = false;
                    typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, 0) });
                    Assert.False(rows[0].Selected);
                    Assert.True(Ui.Pump(() => grid.Rows.Count == 1));
                    Assert.Equal("Show selected items only (1)", mirror.Text);

                    // Unticking the mirror switches the menu item off and shows all three rows
                    // again.
                    mirror.Checked = false;
                    Assert.False(grid.MenuShowSelectedItemsOnly.Checked);
                    Assert.Equal(3, grid.Rows.Count);

                    // The view is switched on again. Select none then clears every tick and also
                    // switches the view off, so all rows show.
                    grid.ToggleShowSelectedItemsOnly();
                    grid.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Select none").PerformClick();
                    Assert.DoesNotContain(rows, r => r.Selected);
                    Assert.False(grid.MenuShowSelectedItemsOnly.Checked);
                    Assert.Equal(3, grid.Rows.Count);
                }
            });
        }

        /// <summary>
        /// Bound to a plain list, the grid has nothing to filter with, so the show-selected item
        /// stays hidden.
        /// </summary>
        [Fact]
        public void GridSelectableWithoutAFilterTicksAndShowsItsToggleOnceFiltered()
        {
            Ui.Run(() =>
            {
                var grid = new GridSelectable();
                BindingSource source;
                using (ShowGrid(grid, new CheckBox(), out source))
                {
                    List<FilterTests.Row> rows = Rows();
                    source.DataSource = rows;
                    // The menu is opened before its item is read, since a tool strip item reports
                    // itself visible only while its menu is shown.
                    grid.ContextMenuStrip.Show(grid, System.Drawing.Point.Empty);
                    Assert.False(grid.MenuShowSelectedItemsOnly.Visible);
                    grid.ContextMenuStrip.Close();

                    // F4 with nothing to filter, then Select all.
                    grid.ToggleShowSelectedItemsOnly();
                    grid.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Select all").PerformClick();
                    Assert.True(rows.All(r => r.Selected));

                    // Once a filter is in place the item appears and counts the three ticked rows.
                    source.DataSource = grid.CreateFilter(rows);
                    grid.ContextMenuStrip.Show(grid, System.Drawing.Point.Empty);
                    Assert.True(grid.MenuShowSelectedItemsOnly.Visible);
                    Assert.Equal("Show selected items only (3)", grid.MenuShowSelectedItemsOnly.Text);
                    grid.ContextMenuStrip.Close();
                }
            });
        }
    }
}
