/*
 * Checks that a shell built with 2 handles both open commands, and that a work item added under
 * its root carries that 2 into the screening group form's presenter.
 */
using System;
using Qualerex.MassScheduling.Filters;
using Xunit;

namespace Filters.Tests
{
    public class StartTests
    {
        [Fact]
        public void LoadedModuleHandlesTheCommandsAndItsWorkItemUsesTheShellsGroupType()
        {
            Shell shell = new Shell(2);

            // Each command runs together with a scripted click on the Close button of the window
            // with the given title.
            User.Run(() => shell.Execute("OpenMasterFiltersCommand", EventArgs.Empty), User.Click("Master Filters", "&Close"));
            User.Run(() => shell.Execute("OpenScreeningGroupTemplatesCommand", EventArgs.Empty), User.Click("Screening Group Filter Templates", "&Close"));

            FiltersWorkItem filtersWorkItem = shell.Root.WorkItems.AddNew<FiltersWorkItem>();
            filtersWorkItem.Run();
            // The expected 2m is the value given to the Shell constructor.
            Assert.Equal(2m, filtersWorkItem.Items.Get<EditScreeningGroup>(FiltersWorkItem.ScreenGroupFormName).Presenter.ScreeningGroupTypeKey);
        }
    }
}
