/*
 * xUnit tests that drive the screening group filter templates window and its presenter against a
 * Shell holding seeded back-end data, then check the rows kept in shell.Stored. Dialog handling is
 * scripted: an action runs under User.Run together with User steps, and each User.Answer pairs a
 * piece of the expected message with the caption of the button to press. The assertions rest on
 * the seed data: the order of the field list, the existing "Women by city" template of type 1 with
 * its master filter key 1, and a type 2 with no templates or groups.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Qualerex.MassScheduling.Filters;
using Velneto.RISr2.Datastore.WebReference;
using Xunit;

namespace Filters.Tests
{
    public class FilterTemplateTests
    {
        /// <summary>
        /// A single optional CITY field in the DataField form; the upgrade test builds the older
        /// Name= form to see it rewritten to this one.
        /// </summary>
        private const string Fields = "<FilterFields><FilterField DataField=\"CITY\" Caption=\"City\" Required=\"false\"></FilterField></FilterFields>";

        /// <summary>
        /// Creates the view under the work item's templates form name and runs InitData before
        /// handing out its presenter, so the tests start from a view that has loaded its data.
        /// </summary>
        private static FilterTemplatesPresenter Presenter(Shell shell)
        {
            FilterTemplatesView view = shell.Root.Items.AddNew<FilterTemplatesView>(FiltersWorkItem.FilterTemplatesFormName);
            view.InitData();
            return view.Presenter;
        }

        /// <summary>
        /// Saves with no master filter (-1) and the CITY field, running the given steps for the
        /// dialogs the save raises. The tests pass null for a new template and the row itself to
        /// edit one, and expect -1 back when the save is refused.
        /// </summary>
        private static decimal Save(FilterTemplatesPresenter presenter, MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow row, string name, bool isDefault, params User.Step[] steps)
        {
            decimal key = 0;
            User.Run(() => key = presenter.SaveFilterTemplate(row, name, -1, Fields, isDefault, true), steps);
            return key;
        }

        private static MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow Template(FilterTemplatesPresenter presenter, string name)
        {
            // Single matches the name exactly, case included, and throws if no template or more
            // than one has it, so each lookup also checks that the name is unique.
            return presenter.FilterTemplates.Single(template => template.NAME == name);
        }

        /// <summary>Opens the templates window as the module does, takes the steps before, then adds a template with the fields at those places in the list and saves it.</summary>
        private static void AddTemplate(Shell shell, string name, int[] fieldIndexes, params User.Step[] before)
        {
            // The steps in the order the windows appear: Add in the list window, name the
            // template, pick fields, save, then close the list window.
            User.Step[] add =
            {
                User.Click("Screening Group Filter Templates", "&Add"),
                User.On<EditFilterTemplate>(form =>
                {
                    User.Named<TextBox>(form, "nameTextBox").Text = name;
                    User.Named<Button>(form, "btnAddField").PerformClick();
                }),
                User.On<SelectFilterFields>(form =>
                {
                    ListBox fields = User.Named<ListBox>(form, "fieldsListBox");
                    foreach (int index in fieldIndexes)
                    {
                        // Each index is selected in turn; the first test expects indexes 2 and 3
                        // to be POSTAL_CODE and INSURANCE.
                        fields.SetSelected(index, true);
                    }
                    User.Named<Button>(form, "okButton").PerformClick();
                }),
                User.On<EditFilterTemplate>(form => User.Named<Button>(form, "btnSave").PerformClick()),
                User.Click("Screening Group Filter Templates", "&Close"),
            };
            // The before steps go first, so they act on the window opened by the command ahead of
            // the scripted add.
            User.Run(() => shell.Execute("OpenScreeningGroupTemplatesCommand", EventArgs.Empty), before.Concat(add).ToArray());
        }

        [Fact]
        public void TemplateAddedWithTwoFieldsIsStoredWithBoth()
        {
            Shell shell = new Shell();
            AddTemplate(shell, "Insured by postal code", new[] { 2, 3 });

            MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow stored = shell.Stored.MM_SCREEN_GRP_TEMPLATE.Single(template => template.NAME == "Insured by postal code");
            Assert.Contains("DataField=\"POSTAL_CODE\"", stored.PARAMETERS);
            Assert.Contains("DataField=\"INSURANCE\"", stored.PARAMETERS);
            // Expected as type 1 and not default; compare the type 2 test, where the first
            // template of a type becomes the default.
            Assert.Equal(1m, stored.SCREENING_GROUP_TYPE_KEY);
            Assert.Equal("N", stored.DEFAULT_TEMPLATE);
        }

        [Fact]
        public void SecondAddWithNoMasterFilterPickedStoresTheTemplateWithNone()
        {
            Shell shell = new Shell();
            // The before steps open an Add window and close it unsaved, so the add under test is
            // the second one, and its template must still be stored with no master filter key.
            AddTemplate(shell, "Everyone by city", new[] { 0 },
                User.Click("Screening Group Filter Templates", "&Add"),
                User.Click("Add Screening Group Template", "Close"));

            Assert.True(shell.Stored.MM_SCREEN_GRP_TEMPLATE.Single(template => template.NAME == "Everyone by city").IsNull("MM_MASTER_FILTER_KEY"));
        }

        [Fact]
        public void TemplatesWindowShownWithoutShowDialogIsOnlyHiddenWhenClosed()
        {
            FilterTemplatesView view = new Shell().Root.Items.AddNew<FilterTemplatesView>(FiltersWorkItem.FilterTemplatesFormName);
            // Shown modeless, the window is expected to be hidden by Close and not disposed.
            view.Show();
            view.Close();
            Assert.False(view.IsDisposed);
            Assert.False(view.Visible);
        }

        [Fact]
        public void FirstTemplateOfATypeIsDefaultAndTheDefaultMovesOnlyWhenConfirmed()
        {
            // Shell(2) works on type 2, which has no templates, so the first save becomes the
            // default even though it passes isDefault false.
            FilterTemplatesPresenter presenter = Presenter(new Shell(2));

            Save(presenter, null, "First", false);
            Assert.Equal("Y", Template(presenter, "First").DEFAULT_TEMPLATE);

            // Asking for default while another template is the default raises a confirmation;
            // answering No stores the new template as not default.
            Save(presenter, null, "Declined", true, User.Answer("new default template", "No"));
            Assert.Equal("N", Template(presenter, "Declined").DEFAULT_TEMPLATE);

            // Answering Yes moves the default: the new template gets Y and the old default drops
            // to N.
            Save(presenter, null, "Second", true, User.Answer("new default template", "Yes"));
            Assert.Equal("Y", Template(presenter, "Second").DEFAULT_TEMPLATE);
            Assert.Equal("N", Template(presenter, "First").DEFAULT_TEMPLATE);

            // Saving the only default again as not default is refused with -1 and leaves it Y; the
            // expected fragment keeps its double space.
            Assert.Equal(-1, Save(presenter, Template(presenter, "Second"), "Second", false, User.Answer("must include a  default template", "OK")));
            Assert.Equal("Y", Template(presenter, "Second").DEFAULT_TEMPLATE);
        }

        [Fact]
        public void TemplateNameExistIgnoresCaseAndTheEditedRow()
        {
            FilterTemplatesPresenter presenter = Presenter(new Shell());
            // Name checks ignore case, and a row passed in is left out, so a template never
            // clashes with its own name.
            Assert.True(presenter.TemplateNameExist("WOMEN BY CITY", null));
            Assert.False(presenter.TemplateNameExist("Women by city", Template(presenter, "Women by city")));
            // A case-only duplicate of a seed name is refused with -1 when saved.
            Assert.Equal(-1, Save(presenter, null, "women by city", false, User.Answer("template name is already used", "OK")));
        }

        [Fact]
        public void DeleteRefusesAUsedOrDefaultTemplateAndAsksBeforeDeleting()
        {
            Shell shell = new Shell();
            FilterTemplatesPresenter presenter = Presenter(shell);
            bool deleted = true;
            // "Women by city" is used by a seed screening group, so the delete is refused with
            // only OK to press.
            User.Run(() => deleted = presenter.DeleteFilterTemplate(Template(presenter, "Women by city")), User.Answer("associated with a screening group", "OK"));
            Assert.False(deleted);

            // Spare is made the default, so the refusal that follows comes from the default rule
            // alone.
            Save(presenter, null, "Spare", true, User.Answer("new default template", "Yes"));
            User.Run(() => deleted = presenter.DeleteFilterTemplate(Template(presenter, "Spare")), User.Answer("it is the default template", "OK"));
            Assert.False(deleted);

            Save(presenter, null, "Unused", false);
            // An unused template that is not the default asks first: No keeps it, Yes deletes it
            // from the stored table as well.
            User.Run(() => deleted = presenter.DeleteFilterTemplate(Template(presenter, "Unused")), User.Answer("Are you sure", "No"));
            Assert.False(deleted);
            User.Run(() => deleted = presenter.DeleteFilterTemplate(Template(presenter, "Unused")), User.Answer("Are you sure", "Yes"));
            Assert.True(deleted);
            Assert.DoesNotContain(shell.Stored.MM_SCREEN_GRP_TEMPLATE, template => template.NAME == "Unused");
        }

        [Fact]
        public void ActiveMasterFiltersKeepsTheTemplatesInactiveFilterLast()
        {
            Shell shell = new Shell();
            MassSchedulingFilterGroups data = shell.BackEnd.GetFilterGroupTemplates();
            // A null key lets the table's auto-increment key column fill it in; the other values
            // follow the column order NAME, VALUE, ACTIVE.
            data.MM_MASTER_FILTER.Rows.Add(null, "Retired", "AGE > 80", "N");
            data.MM_MASTER_FILTER.Rows.Add(null, "All ages", "AGE > 0", "Y");
            // The test takes the returned key as that of "All ages", the last row added, and the
            // key one below it as "Retired"; a return of 7 would give 6.
            decimal retiredKey = shell.BackEnd.UpdateMassSchedulingMasterFilters(data) - 1;
            FilterTemplatesPresenter presenter = Presenter(shell);
            MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow template = Template(presenter, "Women by city");

            // Only active filters are listed while the template uses an active one; pointing it at
            // the inactive Retired filter adds that one at the end.
            Assert.Equal(new[] { "Age 50 to 74", "All ages" }, presenter.ActiveMasterFilters(template).Select(filter => filter.NAME));
            template.MM_MASTER_FILTER_KEY = retiredKey;
            Assert.Equal(new[] { "Age 50 to 74", "All ages", "Retired" }, presenter.ActiveMasterFilters(template).Select(filter => filter.NAME));
        }

        [Fact]
        public void LineChangedComparesNameMasterFilterAndFields()
        {
            FilterTemplatesPresenter presenter = Presenter(new Shell());
            MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow template = Template(presenter, "Women by city");
            // The arguments are the row, the name, the master filter key and a fields-changed
            // flag; for a new line a blank name with -1 and no field change counts as unchanged.
            Assert.False(presenter.LineChanged(null, " ", -1, false));
            Assert.True(presenter.LineChanged(null, "", 1, false));
            Assert.True(presenter.LineChanged(null, "", -1, true));
            // For the seed template the name and key 1 match, so nothing changed; the name
            // comparison here is case-sensitive, unlike TemplateNameExist.
            Assert.False(presenter.LineChanged(template, "Women by city", 1, false));
            Assert.True(presenter.LineChanged(template, "Women By City", 1, false));
            Assert.True(presenter.LineChanged(template, "Women by city", -1, false));
        }

        [Fact]
        public void UpgradeGivesUntypedRowsType2AndRewritesOldParameters()
        {
            Shell shell = new Shell();
            const string oldFields = "<FilterFields><FilterField Name=\"CITY\" Caption=\"City\" Required=\"false\">Riverton</FilterField></FilterFields>";
            MassSchedulingFilterGroups data = shell.BackEnd.GetFilterGroupsByType(1);
            // The values follow the table's column order, leaving the master filter and type keys
            // null and writing the parameters in the old Name= form.
            data.MM_SCREEN_GRP_TEMPLATE.Rows.Add(null, "Old", DBNull.Value, oldFields, "N", "Y", DBNull.Value);
            shell.BackEnd.UpdateMassSchedulingScreenGroupTemplates(data);
            // A group with no type whose parameter values use the same old form.
            data.MM_SCREEN_GROUP.Rows.Add(null, DBNull.Value, "Old group", DBNull.Value, DBNull.Value, 1, DBNull.Value, oldFields, DateTime.Now, 1, "Y");
            shell.BackEnd.UpdateMassSchedulingFiltersData(data, "UpdateMMScreenGroupTable");
            // Read before the upgrade to check that the seed template's parameters come through
            // unchanged.
            string seedParameters = shell.Stored.MM_SCREEN_GRP_TEMPLATE.Single(template => template.NAME == "Women by city").PARAMETERS;

            Presenter(shell).UpgradeTemplates();

            // Type 2 had no templates or groups before, so Single finds exactly the upgraded
            // template and group.
            MassSchedulingFilterGroups upgraded = shell.BackEnd.GetFilterGroupsByType(2);
            MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow oldTemplate = upgraded.MM_SCREEN_GRP_TEMPLATE.Single();
            MassSchedulingFilterGroups.MM_SCREEN_GROUPRow oldGroup = upgraded.MM_SCREEN_GROUP.Single();
            Assert.Equal("Old", oldTemplate.NAME);
            Assert.Contains("DataField=\"CITY\"", oldTemplate.PARAMETERS);
            Assert.DoesNotContain("Name=", oldTemplate.PARAMETERS);
            Assert.Equal("Old group", oldGroup.NAME);
            Assert.Contains("DataField=\"CITY\"", oldGroup.PARAMETER_VALUES);
            Assert.Equal(seedParameters, shell.Stored.MM_SCREEN_GRP_TEMPLATE.Single(template => template.NAME == "Women by city").PARAMETERS);
        }
    }
}
