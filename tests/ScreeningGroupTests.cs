/*
 * Tests the screening group editor and its presenter on fresh shells, built for group type 1 or
 * type 2. Most tests drive the edit window through OpenGroupCommand with User steps that fill
 * fields, click buttons and answer the presenter's message boxes. Other tests call presenter
 * methods directly and then read the back end through Shell.Stored or FilterDataService. Group key
 * -1 opens a new group. The seed data is expected to hold group 1, "Riverton spring", of type 1,
 * which uses template 1 and round 1. The tests count what the back end keeps after each action.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Qualerex.MassScheduling.Common;
using Qualerex.MassScheduling.Filters;
using Infragistics.Win.UltraWinGrid;
using r2DynamicSearch.Controls;
using Velneto.RISr2.Datastore.WebReference;
using Xunit;

namespace Filters.Tests
{
    public class ScreeningGroupTests
    {
        /// <summary>
        /// The filter XML used for direct patient counts and as template definitions: GENDER is
        /// required with value F, CITY is optional with value Springfield.
        /// </summary>
        private const string Filter = "<FilterFields><FilterField DataField=\"GENDER\" Caption=\"Gender\" Required=\"true\">F</FilterField><FilterField DataField=\"CITY\" Caption=\"City\" Required=\"false\">Springfield</FilterField></FilterFields>";

        private static ScreenGroupPresenter Presenter(Shell shell, decimal groupKey)
        {
            // The view is added to the root work item under the module's form name, and InitData
            // then loads the group for the key, or prepares a new one for -1, using the shell's
            // group type row.
            ScreenGroupPresenter presenter = shell.Root.Items.AddNew<EditScreeningGroup>(FiltersWorkItem.ScreenGroupFormName).Presenter;
            presenter.InitData(groupKey, shell.GroupType);
            return presenter;
        }

        private static ScreeningGroupEventArgs OpenGroup(Shell shell, DisplayState state, decimal groupKey, params User.Step[] steps)
        {
            // The args are returned because the window writes results back into them: the created
            // group's key and GroupUpdated.
            ScreeningGroupEventArgs args = new ScreeningGroupEventArgs { State = state, ScreeningGroupId = groupKey, ScreeningGroupTypeRow = shell.GroupType };
            User.Run(() => shell.Execute("OpenGroupCommand", args), steps);
            return args;
        }

        private static TextBox FieldBox(Form form, string dataField)
        {
            // The data field is matched with its quotes, so that a field whose name only contains
            // another's, such as CITY within another name, does not match; the first text box
            // inside that panel is the value entry.
            FilterFieldPanel panel = User.Find<FilterFieldPanel>(form, found => found.SerializePanel().Contains("\"" + dataField + "\""));
            return User.Find<TextBox>(panel, box => true);
        }

        [Fact]
        public void CreatedGroupIsStoredWithItsPatients()
        {
            Shell shell = new Shell();
            // Creating asks for confirmation with the patient count, and Yes stores the group.
            ScreeningGroupEventArgs args = OpenGroup(shell, DisplayState.Add, -1,
                User.On<EditScreeningGroup>(form =>
                {
                    User.Named<TextBox>(form, "txtScreeningGroupName").Text = "Springfield women";
                    FieldBox(form, "GENDER").Text = "F";
                    FieldBox(form, "CITY").Text = "Springfield";
                    User.Named<Button>(form, "btnFormAction").PerformClick();
                }),
                User.Answer("includes 3 patients", "Yes"));

            MassSchedulingFilterGroups.MM_SCREEN_GROUPRow group = shell.Stored.MM_SCREEN_GROUP.Single(row => row.NAME == "Springfield women");
            Assert.Equal(group.MM_SCREEN_GROUP_KEY, args.ScreeningGroupId);
            Assert.True(args.GroupUpdated);
            // A new group is expected to take round 2 and template 1 without the test choosing
            // them, and these are the same defaults that GetDefaultRoundNumber and
            // GetDefaultTemplate give for type 1.
            Assert.Equal(2m, group.MM_ROUND_KEY);
            Assert.Equal(1m, group.FILTER_TEMPLATE_KEY);
            Assert.Contains(">Springfield<", group.PARAMETER_VALUES);
            // After creation, all 3 patients matching the filter are counted as already grouped.
            Assert.Equal(3, shell.BackEnd.GetNumberOfPatientsMatchFilter(Filter, 1, 1, out int alreadyGrouped));
            Assert.Equal(3, alreadyGrouped);
        }

        [Fact]
        public void CreateWithDuplicatesCanExcludeThem()
        {
            Shell shell = new Shell();
            OpenGroup(shell, DisplayState.Add, -1,
                User.On<EditScreeningGroup>(form =>
                {
                    User.Named<TextBox>(form, "txtScreeningGroupName").Text = "All women";
                    FieldBox(form, "GENDER").Text = "F";
                    User.Named<Button>(form, "btnFormAction").PerformClick();
                }),
                User.Answer("6 patients, 2 of them already belong", "Yes, exclude duplicates"));

            MassSchedulingFilterGroups data = shell.BackEnd.GetFilterGroupsByType(1);
            data.MM_SCREEN_GROUP.Single(row => row.NAME == "Riverton spring").ACTIVE = "N";
            shell.BackEnd.UpdateMassSchedulingFiltersData(data, "UpdateMMScreenGroupTable");
            Assert.Equal(6, shell.BackEnd.GetNumberOfPatientsMatchFilter(Filter.Replace("Springfield", ""), 1, 1, out int inNewGroup));
            Assert.Equal(4, inNewGroup);
        }

        [Fact]
        public void CreateRefusesTakenNamesMissingFieldsAndEmptyOrOversizedResults()
        {
            // Type 2 starts with no templates or groups here, so "Everyone" is added to be the
            // template the form offers, and "Taken" is added to clash with.
            Shell shell = new Shell(2);
            MassSchedulingFilterGroups data = shell.BackEnd.GetFilterGroupsByType(2);
            data.MM_SCREEN_GRP_TEMPLATE.Rows.Add(null, "Everyone", DBNull.Value, "<FilterFields><FilterField DataField=\"GENDER\" Caption=\"Gender\" Required=\"true\"></FilterField><FilterField DataField=\"CITY\" Caption=\"City\" Required=\"false\"></FilterField></FilterFields>", "Y", "Y", 2);
            shell.BackEnd.UpdateMassSchedulingScreenGroupTemplates(data);
            data.MM_SCREEN_GROUP.Rows.Add(null, 2, "Taken", DBNull.Value, DBNull.Value, 1, DBNull.Value, "<FilterFields/>", DateTime.Now, 1, "Y");
            shell.BackEnd.UpdateMassSchedulingFiltersData(data, "UpdateMMScreenGroupTable");
            Func<string, string, User.Step> create = (name, gender) => User.On<EditScreeningGroup>(form =>
            {
                User.Named<TextBox>(form, "txtScreeningGroupName").Text = name;
                FieldBox(form, "GENDER").Text = gender;
                User.Named<Button>(form, "btnFormAction").PerformClick();
            });

            // The steps all act on the same edit window, because each refusal, and each No answer
            // to the count question, leaves it open. In order they check an empty name, a name
            // over 100 characters, a taken name, and a missing required field, reported by its
            // caption Gender. Then come a filter with no matches and one over the type's size
            // limit.
            ScreeningGroupEventArgs args = OpenGroup(shell, DisplayState.Add, -1,
                create("", "F"), User.Answer("You must provide a name", "OK"),
                create(new string('x', 101), "F"), User.Answer("should not exceed 100 characters", "OK"),
                create("Taken", "F"), User.Answer("name already exists", "OK"),
                create("Bowel group", ""), User.Answer("Gender", "OK"),
                create("Bowel group", "X"), User.Answer("yielded no results", "OK"),
                create("Bowel group", "F"), User.Answer("exceeds the maximum screening group size", "OK"),
                create("Bowel group", "M"), User.Answer("includes 2 patients", "No"),
                User.On<EditScreeningGroup>(form =>
                {
                    FieldBox(form, "CITY").Text = "Riverton";
                    // create's Act is called directly so that the city and the other fields are
                    // set in a single step on the same window; with Riverton added, the women fall
                    // within the limit, giving 3 patients.
                    create("Bowel group", "F").Act(form);
                }),
                User.Answer("includes 3 patients", "No"),
                User.Click("Create New Screening Group", "Close"));

            // Every attempt was refused or declined, so nothing was created and only the group
            // added above is stored.
            Assert.False(args.GroupUpdated);
            Assert.Equal("Taken", shell.Stored.MM_SCREEN_GROUP.Single().NAME);
        }

        [Fact]
        public void BackFromTemplatesTheEditorKeepsAnActiveChoiceElseWarnsAndTakesTheDefault()
        {
            Shell shell = new Shell();
            MassSchedulingFilterGroups data = shell.BackEnd.GetFilterGroupsByType(1);
            // "Men by city" is added active but not as the default, so it must be picked by hand.
            data.MM_SCREEN_GRP_TEMPLATE.Rows.Add(null, "Men by city", DBNull.Value, Filter, "N", "Y", 1);
            decimal menKey = shell.BackEnd.UpdateMassSchedulingScreenGroupTemplates(data);
            Func<EditScreeningGroup, object> chosen = form => User.Named<ComboBox>(form, "cbScreeningGroupTemplate").SelectedValue;

            OpenGroup(shell, DisplayState.Add, -1,
                User.On<EditScreeningGroup>(form =>
                {
                    User.Named<ComboBox>(form, "cbScreeningGroupTemplate").SelectedValue = menKey;
                    User.Named<Button>(form, "btnOpenTemplates").PerformClick();
                }),
                User.Click("Screening Group Filter Templates", "&Close"),
                User.On<EditScreeningGroup>(form =>
                {
                    // Closing the templates window with nothing changed keeps the picked template.
                    Assert.Equal(menKey, chosen(form));
                    User.Named<Button>(form, "btnOpenTemplates").PerformClick();
                }),
                User.On<FilterTemplatesView>(form =>
                {
                    UltraGrid grid = User.Named<UltraGrid>(form, "ugFilterTemplates");
                    // The template is found by name among the grid's data rows and made the active
                    // row before &Edit acts on it.
                    grid.ActiveRow = grid.DisplayLayout.Bands[0].GetRowEnumerator(GridRowType.DataRow).Single(row => (string)row.Cells["NAME"].Value == "Men by city");
                    User.Button(form, "&Edit").PerformClick();
                }),
                User.On<EditFilterTemplate>(form =>
                {
                    User.Named<CheckBox>(form, "checkBoxActive").Checked = false;
                    User.Named<Button>(form, "btnSave").PerformClick();
                }),
                User.Click("Screening Group Filter Templates", "&Close"),
                User.Answer("no longer active", "OK"),
                User.On<EditScreeningGroup>(form =>
                {
                    // Once the picked template has been deactivated, the editor warns and falls
                    // back to the default template 1, and the CITY field it showed is emptied.
                    Assert.Equal(1m, chosen(form));
                    Assert.Equal("", FieldBox(form, "CITY").Text);
                    User.Named<Button>(form, "btnClose").PerformClick();
                }));
        }

        [Fact]
        public void RenamedGroupIsStoredAndTheShellIsTold()
        {
            Shell shell = new Shell();
            OpenGroup(shell, DisplayState.Edit, 1,
                User.On<EditScreeningGroup>(form =>
                {
                    // In Edit state the filter values are shown but read-only; only the name is
                    // changed.
                    Assert.Equal("Riverton", FieldBox(form, "CITY").Text);
                    Assert.True(FieldBox(form, "CITY").ReadOnly);
                    User.Named<TextBox>(form, "txtScreeningGroupName").Text = "Riverton autumn";
                    User.Named<Button>(form, "btnFormAction").PerformClick();
                }));

            // Besides storing the new name, the editor sends ChangeSGNameinUnscheduledViewCommand
            // with the group id and new name, which ShellCommands records.
            Assert.Equal("Riverton autumn", shell.Stored.MM_SCREEN_GROUP.Single().NAME);
            ScreeningGroupEventArgs rename = Assert.Single(shell.Commands.Renames);
            Assert.Equal(1m, rename.ScreeningGroupId);
            Assert.Equal("Riverton autumn", rename.ScreeningGroupName);
        }

        [Fact]
        public void ViewedGroupHasEverythingDisabled()
        {
            Shell shell = new Shell();
            OpenGroup(shell, DisplayState.View, 1,
                User.On<EditScreeningGroup>(form =>
                {
                    Assert.Equal("View Screening Group", form.Text);
                    Assert.Equal("Riverton spring", User.Named<TextBox>(form, "txtScreeningGroupName").Text);
                    Assert.False(User.Named<TextBox>(form, "txtScreeningGroupName").Enabled);
                    Assert.False(User.Named<Button>(form, "btnFormAction").Enabled);
                    User.Named<Button>(form, "btnClose").PerformClick();
                }));
        }

        [Fact]
        public void DefaultRoundIsTheRoundWhoseDatesCoverToday()
        {
            // Type 1 is expected to have round 2 covering today; type 2 gets -1, meaning no
            // default round.
            Assert.Equal(2m, Presenter(new Shell(), -1).GetDefaultRoundNumber());
            Assert.Equal(-1m, Presenter(new Shell(2), -1).GetDefaultRoundNumber());
        }

        [Fact]
        public void DefaultTemplateIsTheFlaggedOneElseTheFirstActiveByName()
        {
            Assert.Equal(1m, Presenter(new Shell(), -1).GetDefaultTemplate());
            Shell shell = new Shell(2);
            // Type 2 has no templates yet, so there is no default and -1 is returned.
            Assert.Equal(-1m, Presenter(shell, -1).GetDefaultTemplate());

            MassSchedulingFilterGroups data = shell.BackEnd.GetFilterGroupsByType(2);
            data.MM_SCREEN_GRP_TEMPLATE.Rows.Add(null, "Beta", DBNull.Value, Filter, "N", "Y", 2);
            data.MM_SCREEN_GRP_TEMPLATE.Rows.Add(null, "Alpha", DBNull.Value, Filter, "N", "Y", 2);
            data.MM_SCREEN_GRP_TEMPLATE.Rows.Add(null, "Aardvark", DBNull.Value, Filter, "N", "N", 2);
            decimal aardvarkKey = shell.BackEnd.UpdateMassSchedulingScreenGroupTemplates(data);
            // No template is flagged, so the first active one by name wins: Alpha, since Aardvark
            // is inactive. The test relies on keys being given in the order the rows were added
            // and on the update returning the last row's key, so aardvarkKey - 1 is Alpha's.
            Assert.Equal(aardvarkKey - 1, Presenter(shell, -1).GetDefaultTemplate());
        }

        [Fact]
        public void GroupNameIsLegalUnlessAnotherActiveGroupHasIt()
        {
            Shell shell = new Shell();
            // A new group may not take an active group's name, but group 1 may keep its own.
            Assert.False(Presenter(shell, -1).IsGroupNameLegal("Riverton spring"));
            Assert.True(Presenter(shell, -1).IsGroupNameLegal("Riverton summer"));
            Assert.True(Presenter(shell, 1).IsGroupNameLegal("Riverton spring"));
        }

        [Fact]
        public void UpdateStoresRoundAndExtraFieldOnlyWhenTheTypeUsesThem()
        {
            Shell shell = new Shell(2);
            // Type 2 is expected not to use rounds or the extra field, so the round key 1 and
            // "extra" passed here are stored as null; the creator and ACTIVE = "Y" are still set.
            Presenter(shell, -1).UpdateScreenGroup("Bowel", "d", 1, 1, "extra", Filter, 7);
            MassSchedulingFilterGroups.MM_SCREEN_GROUPRow added = shell.Stored.MM_SCREEN_GROUP.Single();
            Assert.True(added.IsNull("MM_ROUND_KEY"));
            Assert.True(added.IsNull("EXTRA_FIELD"));
            Assert.Equal(7m, added.CREATED_BY);
            Assert.Equal("Y", added.ACTIVE);

            shell = new Shell();
            Presenter(shell, 1).UpdateScreenGroup("Riverton spring", "d", 1, 1, "Van", Filter, 7);
            MassSchedulingFilterGroups.MM_SCREEN_GROUPRow edited = shell.Stored.MM_SCREEN_GROUP.Single();
            Assert.Equal(1m, edited.MM_ROUND_KEY);
            Assert.Equal("Van", edited.EXTRA_FIELD);
            // The seed group's Riverton value remains in PARAMETER_VALUES even though the XML
            // passed names Springfield.
            Assert.Contains(">Riverton<", edited.PARAMETER_VALUES);
            // A presenter for key 0 is built without error, but its update is refused with -1.
            Assert.Equal(-1, Presenter(shell, 0).UpdateScreenGroup("x", "d", 1, 1, "", Filter, 7));
        }

        [Fact]
        public void NewGroupsOfferActiveTemplatesAndExistingGroupsTheirOwn()
        {
            Shell shell = new Shell();
            MassSchedulingFilterGroups data = shell.BackEnd.GetFilterGroupsByType(1);
            data.MM_SCREEN_GRP_TEMPLATE.Rows.Add(null, "Retired", DBNull.Value, Filter, "N", "N", 1);
            data.MM_SCREEN_GRP_TEMPLATE.Rows.Add(null, "Men by city", DBNull.Value, Filter, "N", "Y", 1);
            shell.BackEnd.UpdateMassSchedulingScreenGroupTemplates(data);
            // A new group lists only active templates, in name order, so "Retired" is left out.
            Assert.Equal(new[] { "Men by city", "Women by city" }, Presenter(shell, -1).GetFilterTemplates().Select(template => template.NAME));
            // An existing group lists only its own template, even though another active template
            // now exists.
            Assert.Equal(new[] { "Women by city" }, Presenter(shell, 1).GetFilterTemplates().Select(template => template.NAME));
        }

        [Fact]
        public void UnknownGroupKeyIsRefused()
        {
            // An unknown key makes the presenter's initialization throw a plain Exception, which
            // surfaces from the helper.
            Exception refused = Assert.Throws<Exception>(() => Presenter(new Shell(), 99));
            Assert.Equal("No matching screen group found", refused.Message);
        }
    }
}
