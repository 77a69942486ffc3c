/*
 * Hosts the mass-scheduling filter screens as a CompositeUI work item. When it starts running, it
 * registers a GroupActionController in the root work item, then creates the screening-group editor
 * and passes it this work item's ScreeningGroupTypeKey. Its static Logger is also used by the
 * presenter and dialog of this module. The string constants are item IDs; ScreenGroupFormName is
 * the one used here.
 */
using Microsoft.Practices.CompositeUI;
using Qualerex.CompositeUI.Common;
using System.Windows;
using log4net;
using System.Windows.Forms;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.r2Common.Utils;
using Qualerex.MassScheduling.Common;
using Qualerex.MassScheduling.Services.Interface;

namespace Qualerex.MassScheduling.Filters
{
    public class FiltersWorkItem : MassSchedulingWorkItem
    {
        #region Data members
        public static readonly ILog Logger = Velneto.RISr2.Lib.LogWriter.LogManager.GetCachedLogger("Vue RIS");
        public static readonly string FilterTemplatesFormName = "FilterTemplates";
        public static readonly string MasterFilterFormName = "MasterFilter";
        public static readonly string ScreenGroupFormName = "ScreenGroups";
        public static readonly string EditTemplateFormName = "EditTemplate";
        public static readonly string EditMasterFilterFormName = "EditMasterFilter";
        public static readonly string PdfPreviewFormName = "PdfPreview";

        #endregion

        /// <summary>
        /// Calls the base start-up before adding items, so whatever the base prepares is in place
        /// before the controller and editor exist.
        /// </summary>
        protected override void OnRunStarted()
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("FiltersWorkItem_RunStarted"));

            base.OnRunStarted();

            // Added to the root work item's Items rather than this work item's, so the controller
            // is held at application level.
            RootWorkItem.Items.AddNew<GroupActionController>();

            EditScreeningGroup screeningForm = Items.AddNew<EditScreeningGroup>(FiltersWorkItem.ScreenGroupFormName);
            // Set right after creation so the editor's presenter knows which screening group type
            // to work with.
            screeningForm.Presenter.ScreeningGroupTypeKey = ScreeningGroupTypeKey;
        }
    }


}
