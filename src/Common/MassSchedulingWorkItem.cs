using Microsoft.Practices.CompositeUI;

namespace Qualerex.MassScheduling.Common
{
    /// <summary>
    /// Base work item of the mass scheduling modules. The shell keeps the screening group type it
    /// works on in the root work item's state under "ScreeningGroupTypeKey".
    /// </summary>
    public class MassSchedulingWorkItem : WorkItem
    {
        public decimal ScreeningGroupTypeKey
        {
            get { return (decimal)RootWorkItem.State["ScreeningGroupTypeKey"]; }
        }
    }
}
