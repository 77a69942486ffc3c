/*
 * Manages the filter templates for one screening group type. GetDataSet stores the fetched data
 * set in the work item's shared state under "DataSet", and the table properties read it from
 * there, so GetDataSet must run before they are used. Save and delete first check for duplicate
 * names, the default flag and links to screening groups, asking the user through the view where
 * needed. They then send the whole data set to the data service and reload it. Other helpers list
 * the master filter choices and detect unsaved edits, and UpgradeTemplates rewrites type keys and
 * parameter XML in a data set it fetches separately.
 */
using Qualerex.MassScheduling.Common;
using Qualerex.MassScheduling.Services.Interface;
using Velneto.RISr2.Datastore.WebReference;
using Microsoft.Practices.CompositeUI;
using r2DynamicSearch.Filters;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Qualerex.MassScheduling.Filters
{
    /// <summary>
    /// The data service is injected and the view is assigned from outside; both must be set before
    /// the methods that use them are called.
    /// </summary>
    public class FilterTemplatesPresenter : Controller
    {
        private IFilterData dataService;
        private IFilterTemplateView view;

        /// <summary>
        /// Selects which templates GetDataSet loads, and FillRow stamps it onto every row it
        /// writes.
        /// </summary>
        public decimal ScreeningGroupTypeKey { get; set; }
        public object ScreeningGroupTypeRow { get; set; }
        
        public MassSchedulingFilterGroups DataSet
        {
            get
            {
                // Reads the shared state, so this is null until GetDataSet has stored a data set;
                // the as cast also gives null if an object of another type is stored under the
                // key.
                return this.WorkItem.State["DataSet"] as MassSchedulingFilterGroups;
            }
        }
        public MassSchedulingFilterGroups.MM_MASTER_FILTERDataTable MasterFilters
        {
            get
            {
                return this.DataSet.MM_MASTER_FILTER;
            }
        }
        public MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATEDataTable FilterTemplates
        {
            get
            {
                return this.DataSet.MM_SCREEN_GRP_TEMPLATE;
            }
        }
        public MassSchedulingFilterGroups.MM_SCREEN_GROUPDataTable ScreeningGroups
        {
            get
            {
                return this.DataSet.MM_SCREEN_GROUP;
            }
        }

        /// <summary>
        /// Filled in by the composite UI container when the presenter is built.
        /// </summary>
        [ServiceDependency]
        public IFilterData DataService
        {
            get { return dataService; }
            set { dataService = value; }
        }

        public void GetDataSet()
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug(string.Format("FilterTemplatesPresenter_GetFilterTemplates"));
            // Replaces the shared entry, so the table properties then read whatever the service
            // returned for the current type key.
            this.WorkItem.State["DataSet"] = dataService.GetFilterGroupsByType(ScreeningGroupTypeKey);
        }
        public IFilterTemplateView View
        {
            get { return view; }
            set { view = value; }
        }
        
        /// <summary>
        /// Returns the saved template's key, or -1 when the save is refused because the name is a
        /// duplicate or the current default would lose its flag. A null templateRow means a new
        /// template, and a masterFilterKey of -1 means no master filter.
        /// </summary>
        public decimal SaveFilterTemplate(MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow templateRow, string name, decimal masterFilterKey, string fieldsXml, bool isDefault, bool active)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug(string.Format("FilterTemplatesPresenter SaveFilterTemplate"));

            if (TemplateNameExist(name, templateRow))
            {
                View.UserNotification("Cannot save this screening group template because the template name is already used", "Cannot Save Screening Group Template");
                return -1;
            }

            // The current default cannot be unflagged directly; another template must be made the
            // default instead, which clears this one.
            if (!isDefault && templateRow?.DEFAULT_TEMPLATE == "Y")
            {
                View.UserNotification("Mass Schedling must include a  default template. To select another default template, edit the template and check the Default Template option.", "Save Error");
                return -1;
            }

            // The first template of a type becomes the default automatically; with an empty table
            // and a new row, the confirmation below is skipped.
            if (FilterTemplates.Count == 0)
            {
                isDefault = true;
            }

            if (isDefault)
            {
                // Asks only when the default would move: an existing row marked N, or a new row
                // added to a non-empty table. Editing a row already marked Y skips the question.
                if ((templateRow != null && templateRow.DEFAULT_TEMPLATE == "N") || (templateRow == null && FilterTemplates.Count > 0))
                {
                    if (View.UserYesNoQuestion("Do you wish to make this template the new default template?", "Warning"))
                    {
                        active = true;
                        if (templateRow == null || templateRow.DEFAULT_TEMPLATE == "N")
                        {
                            string colName = FilterTemplates.DEFAULT_TEMPLATEColumn.ColumnName;
                            // Clears every loaded row flagged Y before this row is flagged, so
                            // this row becomes the only default among the loaded rows. Because the
                            // whole data set is sent in the update, those cleared flags are saved
                            // in the same call.
                            MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow[] drs = FilterTemplates.Select(colName + "= 'Y'") as MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow[];
                            if (drs.Length > 0)
                            {
                                foreach (var dr in drs)
                                {
                                    dr.DEFAULT_TEMPLATE = "N";
                                }
                            }
                        }
                    }
                    else
                    {
                        // Declining keeps this row non-default and leaves the other templates
                        // unchanged.
                        isDefault = false;
                    }
                }
            }
            // A default template is always saved as active, whichever path set the flag.
            if (isDefault)
            {
                active = true;
            }
            decimal templateKey = -1;
            if (templateRow == null)
            {
                templateRow = FilterTemplates.NewMM_SCREEN_GRP_TEMPLATERow();
                FillRow(templateRow, name, masterFilterKey, fieldsXml, isDefault, active);
                FilterTemplates.AddMM_SCREEN_GRP_TEMPLATERow(templateRow);
                // A new row exists only locally until this call, so its key is taken from the
                // update call's return value.
                templateKey = DataService.UpdateMassSchedulingScreenGroupTemplates(this.DataSet);
            }
            else
            {
                FillRow(templateRow, name, masterFilterKey, fieldsXml, isDefault, active);
                DataService.UpdateMassSchedulingScreenGroupTemplates(this.DataSet);
                // An existing row keeps its key, which is read from the row after the update.
                templateKey = templateRow.MM_SCREEN_GRP_TEMPLATE_KEY;
            }
            // Reloads the shared data set for the type key after each save that reaches the
            // update.
            this.GetDataSet();
            return templateKey;
        }
        /// <summary>
        /// Writes all pending changes in the shared data set without any of the checks that
        /// SaveFilterTemplate makes.
        /// </summary>
        public void SaveFilterTemplates()
        {
            DataService.UpdateMassSchedulingScreenGroupTemplates(this.DataSet);
        }
        /// <summary>
        /// Copies the editor values into the row, encoding both flags as Y or N strings.
        /// </summary>
        private void FillRow(MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow templateRow, string name, decimal masterFilterKey, string fieldsXml, bool isDefault, bool active)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug(string.Format("FilterTemplatesPresenter FillRow with key = {0}, name = {1}, masterFilterKey = {2}, fieldsXml = {3}, isDefault = {4}, active = {5}", templateRow == null ? -1 : templateRow.MM_SCREEN_GRP_TEMPLATE_KEY, name, masterFilterKey, fieldsXml, isDefault, active));

            templateRow.NAME = name;
            // -1 marks "no master filter" and is stored as a database null.
            if (masterFilterKey != -1)
                templateRow.MM_MASTER_FILTER_KEY = masterFilterKey;
            else
                templateRow["MM_MASTER_FILTER_KEY"] = DBNull.Value;
            templateRow.PARAMETERS = fieldsXml;
            templateRow.DEFAULT_TEMPLATE = isDefault ? "Y" : "N";
            templateRow.ACTIVE = active ? "Y" : "N";
            templateRow.SCREENING_GROUP_TYPE_KEY = ScreeningGroupTypeKey;
        }
        /// <summary>
        /// Reverses FillRow's mapping: a null master filter key comes back as -1.
        /// </summary>
        public decimal GetMasterFilterKey(MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow dr)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug(string.Format("FilterTemplatesPresenter GetMasterFilterKey with id = {0}", dr == null ? -1 : dr.MM_SCREEN_GRP_TEMPLATE_KEY));

            string colName = FilterTemplates.MM_MASTER_FILTER_KEYColumn.ToString();
            decimal masterFilterKeyValue = -1;
            if (!(dr[colName] is DBNull))
            {
                masterFilterKeyValue = dr.MM_MASTER_FILTER_KEY;
            }
            return masterFilterKeyValue;
        }
        /// <summary>
        /// Compares names case-insensitively against every loaded template, leaving out the edited
        /// row by its key so that keeping its own name passes. With templates "Adults" and "Kids",
        /// editing Kids and typing "ADULTS" returns true.
        /// </summary>
        public bool TemplateNameExist(string name, MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow editedRow)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug(string.Format("FilterTemplatesPresenter TemplateNameExist with id = {0}", editedRow == null ? -1 : editedRow.MM_SCREEN_GRP_TEMPLATE_KEY));

            EnumerableRowCollection<string> templateNames = null;
            if (editedRow != null)
            {
                string keyColumnName = FilterTemplates.MM_SCREEN_GRP_TEMPLATE_KEYColumn.ColumnName;
                decimal templateKey = editedRow.MM_SCREEN_GRP_TEMPLATE_KEY;
                // Excludes by key rather than by row reference.
                templateNames = FilterTemplates.AsEnumerable().Where(dr => dr.Field<decimal>(keyColumnName) != templateKey)
                    .Select(dr => dr["NAME"].ToString().ToLower());
            }
            else
            {
                templateNames = FilterTemplates.AsEnumerable().Select(dr => dr["NAME"].ToString().ToLower());
            }

            return templateNames.ToArray().Contains(name.ToLower());
        }
        /// <summary>
        /// Builds the master filter choices: active filters sorted by name. If the edited template
        /// points at a filter that is not active, that filter is appended at the end so the current
        /// choice can still be shown.
        /// </summary>
        public List<MassSchedulingFilterGroups.MM_MASTER_FILTERRow> ActiveMasterFilters(MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow editedTemplate)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug(string.Format("FilterTemplatesPresenter GetMasterFilterKey with id = {0}", editedTemplate == null ? -1 : editedTemplate.MM_SCREEN_GRP_TEMPLATE_KEY));

            List<MassSchedulingFilterGroups.MM_MASTER_FILTERRow> masterFilters = null;
            string masterFilterKeyColumnName = this.MasterFilters.MM_MASTER_FILTER_KEYColumn.ColumnName;
            string masterFilterActiveColumnName = MasterFilters.ACTIVEColumn.ColumnName;

            var mf = MasterFilters.AsEnumerable().Where(dr => dr.Field<string>(masterFilterActiveColumnName) == "Y").OrderBy(dr => dr.Field<string>("NAME"))
                .Select(dr => dr as MassSchedulingFilterGroups.MM_MASTER_FILTERRow);
            
            masterFilters = mf.ToList();

            if (editedTemplate != null)
            {
                if (editedTemplate["MM_MASTER_FILTER_KEY"] != DBNull.Value)
                {
                    decimal currentMasterFilterKey = editedTemplate.MM_MASTER_FILTER_KEY;
                    // mf is a deferred query, so it is enumerated again here against the current
                    // table contents.
                    var masterFilterKeys = mf.Select(mFilter => mFilter.MM_MASTER_FILTER_KEY);
                    if (!masterFilterKeys.ToList().Contains(currentMasterFilterKey))
                    {
                        var changedMasterFilter = MasterFilters.AsEnumerable().Where(dr => dr.Field<decimal>(masterFilterKeyColumnName) == currentMasterFilterKey);
                        masterFilters.Add(changedMasterFilter.ToList()[0] as MassSchedulingFilterGroups.MM_MASTER_FILTERRow);
                    }
                }
            }
            return masterFilters;
        }
        /// <summary>
        /// Reports unsaved edits. For a new template, any non-blank name, a chosen master filter or
        /// changed fields count as an edit. For an existing row, a different name (compared with
        /// case), a different master filter key or changed fields count. For example, an existing
        /// row with a null master filter compared against -1 is unchanged, because
        /// GetMasterFilterKey maps null to -1.
        /// </summary>
        public bool LineChanged(MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow dr, string name, decimal masterFilterKey, bool filterFieldsChanged)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug(string.Format("FilterTemplatesPresenter ContinueToClose with id = {0}, name = {1}, masterFilterKey = {2}", dr == null ? -1 : dr.MM_SCREEN_GRP_TEMPLATE_KEY, name, masterFilterKey));

            bool areFieldChanged = false;
            if (dr == null)
            {
                areFieldChanged = ((name != string.Empty && name.Trim().Length > 0) || masterFilterKey != -1) || filterFieldsChanged;
            }
            else
            {
                string oldName = dr.NAME;
                decimal oldMasterFilterKey = this.GetMasterFilterKey(dr);
                areFieldChanged = (oldName != name || oldMasterFilterKey != masterFilterKey) || filterFieldsChanged;
            }
            return areFieldChanged;
        }
        /// <summary>
        /// Returns false when nothing was deleted: no row was given, the template is still used by
        /// a screening group, it is the default, or the user declined.
        /// </summary>
        public bool DeleteFilterTemplate(MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow templateRow)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug(string.Format("FilterTemplatesPresenter DeleteFilterTemplate with key = " + (templateRow == null ? "-1" : templateRow.MM_SCREEN_GRP_TEMPLATE_KEY.ToString())));
            if (templateRow == null)
                return false;
            if (IsFilterTemplateAssociatedToScreeningGroup(templateRow))
            {
                View.UserNotification("Cannot delete this screening group template because it is associated with a screening group.", "Cannot Delete Template");
                return false;
            }
            bool isDefaultTemplate = templateRow.DEFAULT_TEMPLATE == "Y";
            if (isDefaultTemplate)
            {
                View.UserNotification("Cannot delete this screening group template because it is the default template.", "Cannot Delete Template");
                return false;
            }
            if (!View.UserYesNoQuestion("Are you sure you want to continue?", "Deletion Confirmation"))
                return false;

            // Only marks the row as deleted; the database delete happens when the data set is sent
            // in the update below.
            templateRow.Delete();
            try
            {
                dataService.UpdateMassSchedulingScreenGroupTemplates(this.DataSet);
            }
            catch(Exception ex)
            {
                FiltersWorkItem.Logger.Error("FilterTemplatesPresenter DeleteFilterTemplate dataService.UpdateMassSchedulingScreenGroupTemplates exception", ex);
                View.UserNotification("Failed to delete the filter template. Try again later.", "Error");
            }
            this.GetDataSet();
            return true;
        }

        /// <summary>
        /// True when any loaded screening group has a filter template key equal to this row's key.
        /// The match uses a DataTable filter expression built from the decimal key.
        /// </summary>
        public bool IsFilterTemplateAssociatedToScreeningGroup(MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow dr)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug(string.Format("FilterTemplatesPresenter IsFilterTemplateAssociatedToScreeningGroup with key = " + (dr == null ? "-1" : dr.MM_SCREEN_GRP_TEMPLATE_KEY.ToString())));

            decimal oldTemplateKey = dr.MM_SCREEN_GRP_TEMPLATE_KEY;
            string colName = ScreeningGroups.FILTER_TEMPLATE_KEYColumn.ColumnName;
            DataRow[] drs = ScreeningGroups.Select(colName + " = " + oldTemplateKey.ToString());
            if (drs.Length > 0)
                return true;
            return false;
        }

        /// <summary>
        /// Works on a data set it fetches itself rather than the shared one, writes both tables
        /// back, and does not reload the shared state.
        /// </summary>
        public void UpgradeTemplates()
        {
            MassSchedulingFilterGroups dataSet = dataService.GetFilterGroupsByType(this.ScreeningGroupTypeKey);

            foreach(MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow row in dataSet.MM_SCREEN_GRP_TEMPLATE)
            {
                // Rows with no type key are given type 2.
                if (row.IsSCREENING_GROUP_TYPE_KEYNull())
                {
                    row.SCREENING_GROUP_TYPE_KEY = 2;
                }
                string newParameters = FilterFieldPanelFactory.FixTemplateParametersXML(row.PARAMETERS);
                // An empty result from FixTemplateParametersXML leaves the stored XML unchanged;
                // the same rule applies to screening groups below.
                if (newParameters != string.Empty)
                {
                    row.PARAMETERS = newParameters;
                }
            }

            foreach (MassSchedulingFilterGroups.MM_SCREEN_GROUPRow row in dataSet.MM_SCREEN_GROUP)
            {
                if (row.IsSCREENING_GROUP_TYPE_KEYNull())
                {
                    row.SCREENING_GROUP_TYPE_KEY = 2;
                }
                string newParameters = FilterFieldPanelFactory.FixTemplateParametersXML(row.PARAMETER_VALUES);
                if (newParameters != string.Empty)
                {
                    row.PARAMETER_VALUES = newParameters;
                }
            }

            // Template changes and screening group changes go through separate update calls; the
            // second call names the screening group table update.
            dataService.UpdateMassSchedulingScreenGroupTemplates(dataSet);
            dataService.UpdateMassSchedulingFiltersData(dataSet, "UpdateMMScreenGroupTable");
        }
    }
}
