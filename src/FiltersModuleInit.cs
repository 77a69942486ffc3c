/*
 * When the module loads, creates a FiltersWorkItem under the injected parent work item and runs
 * it.
 */
using Qualerex.MassScheduling.Common;
using Microsoft.Practices.CompositeUI;
using System.Windows.Forms;

namespace Qualerex.MassScheduling.Filters
{
    public class FiltersModuleInit : ModuleInit
    {
        private WorkItem parentWorkItem;
        [ServiceDependency]
        public WorkItem ParentWorkItem
        {
            // Set by the container; Load needs it to add the child work item.
            set { this.parentWorkItem = value; }
        }

        public override void Load()
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug(string.Format("FiltersModuleInit_Load"));
            base.Load();

            FiltersWorkItem filtersWorkItem = parentWorkItem.WorkItems.AddNew<FiltersWorkItem>();
            filtersWorkItem.Run();
        }
    }
}
