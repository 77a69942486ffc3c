/*
 * Exercises the master filter presenter through its list and edit windows and by direct calls.
 * xUnit builds a new instance, and so a new Shell, for each test, so stored rows start from the
 * seed data. The tests expect the seed to hold exactly one master filter, named "Age 50 to 74" in
 * some casing, and treat it as one a filter template uses. Steps built with User answer each
 * message box the presenter shows, and results are read back from the back end through
 * Shell.Stored.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Qualerex.MassScheduling.Filters;
using Velneto.RISr2.Datastore.WebReference;
using Xunit;

namespace Filters.Tests
{
    public class MasterFilterTests
    {
        private readonly Shell shell = new Shell();
        private readonly MasterFiltersPresenter presenter;
        private readonly MassSchedulingFilterGroups.MM_MASTER_FILTERRow usedFilter;

        public MasterFilterTests()
        {
            // GetMasterFilters must run before MasterFilters is read; the first row is kept as the
            // filter every test treats as in use.
            presenter = shell.Root.Items.AddNew<MasterFiltersView>(FiltersWorkItem.MasterFilterFormName).Presenter;
            presenter.GetMasterFilters();
            usedFilter = presenter.MasterFilters[0];
        }

        private decimal Save(string name, string sql, bool active, params User.Step[] steps)
        {
            // Assigned inside the call so that the value SaveMasterFilter returns survives
            // User.Run; a refused save returns -1, as the tests below expect.
            decimal key = 0;
            User.Run(() => key = presenter.SaveMasterFilter(name, sql, active, null), steps);
            return key;
        }

        [Fact]
        public void MasterFilterAddedInTheListWindowIsStored()
        {
            // Each step waits for its own window, so the edit form opened by &Add is filled and
            // saved before the list window is closed.
            User.Run(() => shell.Execute("OpenMasterFiltersCommand", EventArgs.Empty),
                User.Click("Master Filters", "&Add"),
                User.On<EditMasterFilter>(form =>
                {
                    User.Named<TextBox>(form, "textBoxName").Text = "Privately insured";
                    User.Named<RichTextBox>(form, "richTextBoxSql").Text = "INSURANCE = 'Private'";
                    User.Named<Button>(form, "btnSave").PerformClick();
                }),
                User.Click("Master Filters", "&Close"));

            // The active box is never touched, yet ACTIVE must be "Y", so a new filter is expected
            // to start active.
            Assert.Single(shell.Stored.MM_MASTER_FILTER, filter => filter.NAME == "Privately insured" && filter.VALUE == "INSURANCE = 'Private'" && filter.ACTIVE == "Y");
        }

        [Fact]
        public void InactiveUsedFilterOpensInactiveWithNoDeactivationAsked()
        {
            // The filter is made inactive in the back end before the window opens. No Answer step
            // is given, so any question about deactivating would be left unanswered and fail the
            // run by timeout.
            MassSchedulingFilterGroups data = shell.BackEnd.GetFilterGroupTemplates();
            data.MM_MASTER_FILTER[0].ACTIVE = "N";
            shell.BackEnd.UpdateMassSchedulingMasterFilters(data);
            User.Run(() => shell.Execute("OpenMasterFiltersCommand", EventArgs.Empty),
                User.Click("Master Filters", "&Edit"),
                User.On<EditMasterFilter>(form =>
                {
                    Assert.False(User.Named<CheckBox>(form, "checkBoxActive").Checked);
                    User.Named<Button>(form, "btnClose").PerformClick();
                }),
                User.Click("Master Filters", "&Close"));
        }

        [Fact]
        public void FilterNameExistIgnoresCaseAndTheEditedRow()
        {
            // Names compare without case, and the row being edited is left out of the comparison,
            // so a filter may keep its own name.
            Assert.True(presenter.FilterNameExist("AGE 50 TO 74", null));
            Assert.False(presenter.FilterNameExist("Age 50 to 74", usedFilter));
            Assert.False(presenter.FilterNameExist("Age 50 to 75", null));
        }

        [Fact]
        public void SaveRefusesAUsedNameAndInvalidSql()
        {
            // The name clashes only in case and is refused with -1. "AGE >> 1" is refused as SQL,
            // and the empty text matches any label, so that message may say anything.
            Assert.Equal(-1, Save("age 50 TO 74", "AGE > 1", true, User.Answer("name is already used", "OK")));
            Assert.Equal(-1, Save("Broken", "AGE >> 1", true, User.Answer("", "OK")));
            Assert.Single(shell.Stored.MM_MASTER_FILTER);
        }

        [Fact]
        public void DeleteRefusesAUsedFilterAndAsksBeforeDeleting()
        {
            bool deleted = true;
            // A filter in use is refused outright. A new, unused one is deleted only once the user
            // answers Yes; answering No leaves it stored.
            User.Run(() => deleted = presenter.DeleteMasterFilter(usedFilter), User.Answer("associated with a filter template", "OK"));
            Assert.False(deleted);

            decimal key = Save("Unused", "AGE > 60", true);
            User.Run(() => deleted = presenter.DeleteMasterFilter(presenter.MasterFilters.Single(filter => filter.MM_MASTER_FILTER_KEY == key)), User.Answer("Are you sure", "No"));
            Assert.False(deleted);
            User.Run(() => deleted = presenter.DeleteMasterFilter(presenter.MasterFilters.Single(filter => filter.MM_MASTER_FILTER_KEY == key)), User.Answer("Are you sure", "Yes"));
            Assert.True(deleted);
            Assert.Equal(new[] { usedFilter.MM_MASTER_FILTER_KEY }, shell.Stored.MM_MASTER_FILTER.Select(filter => filter.MM_MASTER_FILTER_KEY));
        }

        [Fact]
        public void DeactivateIsRefusedOnlyForAUsedFilter()
        {
            bool allowed = true;
            User.Run(() => allowed = presenter.DeactivateMasterFilter(usedFilter), User.Answer("Cannot deactivate", "OK"));
            Assert.False(allowed);

            decimal key = Save("Unused", "AGE > 60", true);
            Assert.True(presenter.DeactivateMasterFilter(presenter.MasterFilters.Single(filter => filter.MM_MASTER_FILTER_KEY == key)));
            // Passing null, as for a filter not yet stored, is allowed without any message.
            Assert.True(presenter.DeactivateMasterFilter(null));
        }

        [Fact]
        public void LineChangedComparesNameSqlAndActive()
        {
            // A name of only spaces with empty SQL counts as unchanged for a new line, while any
            // SQL text counts as a change; for an existing row, a different active flag or SQL is
            // a change.
            Assert.False(presenter.LineChanged(" ", "", true, null));
            Assert.True(presenter.LineChanged("", "AGE > 1", true, null));
            Assert.False(presenter.LineChanged(usedFilter.NAME, usedFilter.VALUE, true, usedFilter));
            Assert.True(presenter.LineChanged(usedFilter.NAME, usedFilter.VALUE, false, usedFilter));
            Assert.True(presenter.LineChanged(usedFilter.NAME, "AGE > 1", true, usedFilter));
        }
    }
}
