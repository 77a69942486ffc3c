/*
 * Handles four named commands by opening modal forms that are stored as named items in the work
 * item. The screening group editor and the PDF preview are rebuilt on every command: any existing
 * instance is removed and disposed, and a new one is added under the same name and set up from the
 * command's event arguments. The master filter and template forms are reused when present and
 * refreshed with InitData before they are shown.
 */
using Qualerex.MassScheduling.Common;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using System;

namespace Qualerex.MassScheduling.Filters
{
    public class GroupActionController : Controller
    {
        [CommandHandler("OpenGroupCommand")]
        public void Action_OpenGroup(object sender, EventArgs e)
        {
            // The as cast gives null when the command carries another EventArgs type, and that
            // null is passed on to InitData.
            ScreeningGroupEventArgs groupEventArgs = e as ScreeningGroupEventArgs;

            EditScreeningGroup editScreeningGroup = this.WorkItem.Items.Get<EditScreeningGroup>(FiltersWorkItem.ScreenGroupFormName);

            if (editScreeningGroup == null)
            {
                editScreeningGroup = this.WorkItem.Items.AddNew<EditScreeningGroup>(FiltersWorkItem.ScreenGroupFormName);
            }
            else
            {
                // Removing and disposing the old form before adding a new one keeps a single item
                // under the name, so each opening starts with fresh state.
                this.WorkItem.Items.Remove(editScreeningGroup);
                editScreeningGroup.Dispose();
                editScreeningGroup = this.WorkItem.Items.AddNew<EditScreeningGroup>(FiltersWorkItem.ScreenGroupFormName);
            }
            editScreeningGroup.InitData(groupEventArgs);
            // ShowDialog blocks this handler until the user closes the form.
            editScreeningGroup.ShowDialog();
        }

        [CommandHandler("OpenPdfPreviewCommand")]
        public void Action_OpenPdfPreview(object sender, EventArgs e)
        {
            OpenPdfPreviewEventArgs pdfEventArgs = e as OpenPdfPreviewEventArgs;

            PdfPreview pdfPreview = this.WorkItem.Items.Get<PdfPreview>(FiltersWorkItem.PdfPreviewFormName);

            if (pdfPreview == null)
            {
                pdfPreview = this.WorkItem.Items.AddNew<PdfPreview>(FiltersWorkItem.PdfPreviewFormName);
            }
            else
            {
                this.WorkItem.Items.Remove(pdfPreview);
                pdfPreview.Dispose();
                pdfPreview = this.WorkItem.Items.AddNew<PdfPreview>(FiltersWorkItem.PdfPreviewFormName);
            }
            pdfPreview.InitData(pdfEventArgs);
            pdfPreview.ShowDialog();
        }

        [CommandHandler("OpenMasterFiltersCommand")]
        public void Action_OpenMasterFilters(object sender, EventArgs e)
        {
            // Unlike the two handlers above, this form is kept between openings; InitData
            // refreshes it each time it is shown.
            MasterFiltersView masterFilters = this.WorkItem.Items.Get<MasterFiltersView>(FiltersWorkItem.MasterFilterFormName);

            if (masterFilters == null)
            {
                masterFilters = this.WorkItem.Items.AddNew<MasterFiltersView>(FiltersWorkItem.MasterFilterFormName);
            }
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug("GroupActionController Action_OpenMasterFilters");
            masterFilters.InitData();
            masterFilters.ShowDialog();
        }

        [CommandHandler("OpenScreeningGroupTemplatesCommand")]
        public void Action_OpenScreeningGroupTemplates(object sender, EventArgs e)
        {
            FilterTemplatesView filterTemplates = this.WorkItem.Items.Get<FilterTemplatesView>(FiltersWorkItem.FilterTemplatesFormName);

            if (filterTemplates == null)
            {
                filterTemplates = this.WorkItem.Items.AddNew<FilterTemplatesView>(FiltersWorkItem.FilterTemplatesFormName);
            }
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug("GroupActionController Action_OpenScreeningGroupTemplates");
            filterTemplates.InitData();
            filterTemplates.ShowDialog();
        }
    }
}
