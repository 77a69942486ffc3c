/*
 * Backs the screening-group editor by loading one screening group type's screen groups, filter
 * templates and master filters through IFilterData, plus the round lookup table, and answering the
 * view's queries from these in-memory tables. InitData must run first: it stores the type row,
 * loads the data and sets the mode. A group key of -1 means a new group, and a positive key
 * selects that existing group's row. UpdateScreenGroup then either adds a row or edits the
 * selected one, and saves the whole dataset in one call. Name checks go to IAdminGroupsService,
 * and renames are sent out through a root work item command.
 */
using Qualerex.MassScheduling.Services.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.Datastore;
using System.Data;
using Qualerex.CompositeUI.Common;
using Qualerex.MassScheduling.Common;
using System.Globalization;


namespace Qualerex.MassScheduling.Filters
{
    public class ScreenGroupPresenter
    {

        /// <summary>
        /// A value of -1 marks new-group mode and a positive value marks edit mode; only InitData
        /// sets it.
        /// </summary>
        private decimal screenGroupKey;

        /// <summary>
        /// Row of the group being edited; it stays null in new-group mode. IsGroupNameLegal,
        /// ChangeSGName and the edit branch of UpdateScreenGroup read it.
        /// </summary>
        MassSchedulingFilterGroups.MM_SCREEN_GROUPRow selectedGroupRow = null;
        private Velneto.RISr2.Datastore.WebReference.MassScreeningType.MASS_SCREENING_GROUP_TYPERow screeningGroupTypeRow;
        private MassSchedulingFilterGroups dsMassScheduling;
        private MassSchedulingFilterGroups.MM_SCREEN_GROUPDataTable dtScreenGroups;
        private MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATEDataTable dtTemplates;
        private MassSchedulingFilterGroups.MM_MASTER_FILTERDataTable dtMasterFilters;
        private MassSchedulingFilterGroups.MM_SCREEN_GRP_X_PATIENTDataTable dtScreenGroupXPatients;
        /// <summary>
        /// Round lookup data, filled by reloadDataSets through RISDataStore; GetRoundNumbers and
        /// GetDefaultRoundNumber filter it by type key.
        /// </summary>
        private Velneto.RISr2.Datastore.WebReference.MMRound dsMMRound = new Velneto.RISr2.Datastore.WebReference.MMRound();
        private IFilterData dataService;
        private IAdminGroupsService adminService;

        public MassSchedulingFilterGroups.MM_SCREEN_GROUPRow SelectedGroupRow
        {
            get { return selectedGroupRow; }
        }

        public Velneto.RISr2.Datastore.WebReference.MassScreeningType.MASS_SCREENING_GROUP_TYPERow ScreeningGroupTypeRow
        {
            get { return screeningGroupTypeRow; }
        }

        public MassSchedulingFilterGroups.MM_SCREEN_GROUPDataTable GetScreenGroups()
        {
            return dtScreenGroups;
        }

        public Velneto.RISr2.Datastore.WebReference.MMRound.MM_ROUNDRow[] GetRoundNumbers()
        {
            // Rows of the round table for the current type; InitData must have set the type row
            // first.
            return dsMMRound.Tables["MM_ROUND"].Select("SCREENING_GROUP_TYPE_KEY = " + screeningGroupTypeRow.SCREENING_GROUP_TYPE_KEY.ToString()) as Velneto.RISr2.Datastore.WebReference.MMRound.MM_ROUNDRow[];
        }

        public MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow[] GetFilterTemplates()
        {
            // For a new group, all active templates are offered alphabetically; for an existing
            // group, only the row of the template it was saved with.
            if (screenGroupKey == -1)
            {
                return dtTemplates.Select("ACTIVE = 'Y'", "NAME ASC") as MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow[];
            }
            else
            {
                return dtTemplates.Select("MM_SCREEN_GRP_TEMPLATE_KEY = " + selectedGroupRow.FILTER_TEMPLATE_KEY.ToString()) as MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow[];
            }
        }

        /// <summary>
        /// Injected by CompositeUI from the work item's services when the presenter is built
        /// through the container; reloadDataSets and UpdateScreenGroup use it.
        /// </summary>
        [ServiceDependency]
        public IFilterData DataService
        {
            get { return dataService; }
            set { dataService = value; }
        }

        /// <summary>
        /// Injected the same way; IsGroupNameLegal uses it.
        /// </summary>
        [ServiceDependency]
        public IAdminGroupsService AdminService
        {
            get { return adminService; }
            set { adminService = value; }
        }

        /// <summary>
        /// Parent work item injected by ObjectBuilder; ChangeSGName reaches the root command
        /// collection through it.
        /// </summary>
        [Dependency]
        public WorkItem ParentWorkItem { get; set; }

        public IUserNotification View { get; set; }
        public decimal ScreeningGroupTypeKey { get; set;}

        /// <summary>
        /// This and the next two properties read the type row, so they throw a
        /// NullReferenceException until InitData has set it.
        /// </summary>
        public bool UseMMROUND
        {
            get { return screeningGroupTypeRow.USE_ROUND_NUMBER == "Y"; }
        }

        public bool UseExtraField
        {
            get { return screeningGroupTypeRow.USE_EXTRA_FIELD == "Y"; }
        }

        public decimal MaxGroupSize
        {
            get { return screeningGroupTypeRow.MAX_SCREENING_GROUP_SIZE; }
        }

        /// <summary>
        /// Order matters: the type row must be stored before reloadDataSets, which reads its key,
        /// and the group lookup runs only after the tables are loaded. A key of 7 selects the row
        /// whose MM_SCREEN_GROUP_KEY is 7. If there is none, Select returns an empty array and
        /// indexing it throws; the error is logged and rethrown as "No matching screen group
        /// found". Keys of zero or below skip the lookup and leave selectedGroupRow as it was.
        /// </summary>
        public void InitData(decimal screening_group_key, DataRow screening_group_row)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("ScreenGroupPresenter Init Data. loading dataset... group id {0}", screening_group_key.ToString()));

            screeningGroupTypeRow = screening_group_row as Velneto.RISr2.Datastore.WebReference.MassScreeningType.MASS_SCREENING_GROUP_TYPERow;
            // Keeps the public key in step with the row, so IsGroupNameLegal queries the same
            // type.
            ScreeningGroupTypeKey = screeningGroupTypeRow.SCREENING_GROUP_TYPE_KEY; 
            reloadDataSets();

            screenGroupKey = screening_group_key;
            if (screenGroupKey > 0)
            {
                try
                {
                    selectedGroupRow = dtScreenGroups.Select("MM_SCREEN_GROUP_KEY = " + screenGroupKey.ToString())[0] as MassSchedulingFilterGroups.MM_SCREEN_GROUPRow;
                }

                catch (Exception ex)
                {
                    FiltersWorkItem.Logger.Error(string.Format("Exception on selecting the group row. Exeption: {0}", ex.Message));
                    throw new Exception("No matching screen group found", ex);
                }
            }
        }

        /// <summary>
        /// Re-reads the filter-group dataset for the current type and reloads the round lookup;
        /// selectedGroupRow is not refreshed here.
        /// </summary>
        public void reloadDataSets()
        {
            dsMassScheduling = dataService.GetFilterGroupsByType(screeningGroupTypeRow.SCREENING_GROUP_TYPE_KEY);
            dtScreenGroups = dsMassScheduling.MM_SCREEN_GROUP;
            dtTemplates = dsMassScheduling.MM_SCREEN_GRP_TEMPLATE;
            dtMasterFilters = dsMassScheduling.MM_MASTER_FILTER;    
            RISDataStore.getInstance().loadLookupTable(dsMMRound);
        }

        
        /// <summary>
        /// Returns the data service's result for the save, or returns -1 without saving when in
        /// edit mode with no selected row.
        /// </summary>
        public decimal UpdateScreenGroup(string name, string description, decimal round_number_key, decimal filter_template_key, string extra_field, string parameter_values, decimal created_by)
        {
            if (screenGroupKey == -1)
            {
                //add a new row to dt
                MassSchedulingFilterGroups.MM_SCREEN_GROUPRow row = dtScreenGroups.NewMM_SCREEN_GROUPRow();

                row.SCREENING_GROUP_TYPE_KEY = screeningGroupTypeRow.SCREENING_GROUP_TYPE_KEY;
                row.NAME = name;
                row.DESCRIPTION = description;
                // A round key of -1 means none was chosen; the round is stored only when the type
                // uses round numbers, otherwise MM_ROUND_KEY is left unset.
                if (round_number_key != -1 && screeningGroupTypeRow.USE_ROUND_NUMBER == "Y")
                    row.MM_ROUND_KEY = round_number_key;
                row.FILTER_TEMPLATE_KEY = filter_template_key;
                if (screeningGroupTypeRow.USE_EXTRA_FIELD == "Y")
                    row.EXTRA_FIELD = extra_field;
                row.PARAMETER_VALUES = parameter_values;
                // The creation stamp and ACTIVE = 'Y' are set only for new rows.
                row.CREATED_DATE = DateTime.Now;
                row.CREATED_BY = created_by;
                row.ACTIVE = "Y";
                dtScreenGroups.Rows.Add(row);

                if (FiltersWorkItem.Logger.IsDebugEnabled)
                    FiltersWorkItem.Logger.Debug(string.Format("Adding a new row for screen group with following:\n name: {0}, description: {1}, round_number {2}, template {3}, extra_field {4}, parameter_values {5}created by {6}", name, description, round_number_key.ToString(), filter_template_key.ToString(), extra_field, parameter_values, created_by.ToString()));
            }
            else
            {
                // Edits change only the name, description, round and extra field; the template,
                // parameter values and creator passed in are ignored.
                if (selectedGroupRow != null)
                {
                    selectedGroupRow.NAME = name;
                    selectedGroupRow.DESCRIPTION = description;
                    if (round_number_key != -1 && screeningGroupTypeRow.USE_ROUND_NUMBER == "Y")
                        selectedGroupRow.MM_ROUND_KEY = round_number_key;
                    if (screeningGroupTypeRow.USE_EXTRA_FIELD == "Y")
                        selectedGroupRow.EXTRA_FIELD = extra_field;

                    if (FiltersWorkItem.Logger.IsDebugEnabled)
                        FiltersWorkItem.Logger.Debug(string.Format("Updating group_id {0}, name {1}, descirption {2}, round_number {3}, extra_field {4}", selectedGroupRow.MM_SCREEN_GROUP_KEY.ToString(), name, description, round_number_key.ToString(), extra_field));
                }
                else
                {
                    if (FiltersWorkItem.Logger.IsDebugEnabled)
                        FiltersWorkItem.Logger.Debug("No group was selected");

                    return -1;
                }
            }

            // Both branches save the whole dataset in one call, naming the table to update.
            return dataService.UpdateMassSchedulingFiltersData(dsMassScheduling, "UpdateMMScreenGroupTable");
        }

        /// <summary>
        /// Picks a round of this type for which FROM_DATE &lt; now &lt; TO_DATE, with both bounds
        /// strict. Now is formatted with the invariant culture inside #...#, so the DataTable
        /// expression parser reads it as a date whatever the user's locale. A round running from
        /// last week to next week yields its key; if no round spans now, the result is -1. When
        /// several rounds match, the first row in table order wins.
        /// </summary>
        public decimal GetDefaultRoundNumber()
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug("Finding defualt round number per GroupTypeKey (" + screeningGroupTypeRow.SCREENING_GROUP_TYPE_KEY.ToString() + ") date: TO_DATE > #" + DateTime.Now.ToString(CultureInfo.InvariantCulture) + "# and  FROM_DATE < #" + DateTime.Now.ToString(CultureInfo.InvariantCulture) + "#");
            Velneto.RISr2.Datastore.WebReference.MMRound.MM_ROUNDRow[] roundRowsArray = dsMMRound.Tables[0].Select(string.Format("SCREENING_GROUP_TYPE_KEY = " + screeningGroupTypeRow.SCREENING_GROUP_TYPE_KEY.ToString() + " and TO_DATE > #" + DateTime.Now.ToString(CultureInfo.InvariantCulture) + "# and  FROM_DATE < #" + DateTime.Now.ToString(CultureInfo.InvariantCulture) + "#")) as Velneto.RISr2.Datastore.WebReference.MMRound.MM_ROUNDRow[];
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("Found round number {0}", roundRowsArray.Length != 0? roundRowsArray[0].MM_ROUND_KEY.ToString() : "-1"));

            return roundRowsArray.Length != 0? roundRowsArray[0].MM_ROUND_KEY : -1;
        }

        /// <summary>
        /// Returns the key of the row chosen by GetDefaultTemplateRow, or -1 when there is no
        /// candidate template.
        /// </summary>
        public decimal GetDefaultTemplate()
        {
            MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow defaultTemplate = GetDefaultTemplateRow();
            if (defaultTemplate != null)
            {
                if (FiltersWorkItem.Logger.IsDebugEnabled)
                    FiltersWorkItem.Logger.Debug(string.Format("Default template is: {0} - id:{1}", defaultTemplate.MM_SCREEN_GRP_TEMPLATE_KEY.ToString(),defaultTemplate.NAME));

                return defaultTemplate.MM_SCREEN_GRP_TEMPLATE_KEY;
            }
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("There is no default template"));

            return -1;
        }

        /// <summary>
        /// Returns the PARAMETERS text of the first template with this key; an unknown key yields
        /// an empty array, and indexing it throws an IndexOutOfRangeException.
        /// </summary>
        public string GetTemplateParametersAsFilterContentString(decimal templateKey)
        {
            MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow[] templateRow = dtTemplates.Select("MM_SCREEN_GRP_TEMPLATE_KEY = " + templateKey.ToString()) as MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow[];
            return templateRow[0].PARAMETERS;
        }

        /// <summary>
        /// Prefers a row flagged DEFAULT_TEMPLATE = 'Y', without checking its ACTIVE flag, then the
        /// alphabetically first active template, else null. For example, active templates "Beta"
        /// and "Alpha" with neither flagged give "Alpha".
        /// </summary>
        private MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow GetDefaultTemplateRow()
        {
            MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow[] templateRowsArray = dtTemplates.Select("DEFAULT_TEMPLATE = 'Y'") as MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow[];
            if (templateRowsArray.Length != 0)
            {
                return templateRowsArray[0];
            }
            else
            {
                templateRowsArray = dtTemplates.Select("ACTIVE = 'Y'", "NAME ASC") as MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow[];
                if (templateRowsArray.Length != 0)
                    return templateRowsArray[0];
                else
                    return null;
            }
        }

        /// <summary>
        /// True when a template with this key and ACTIVE = 'Y' exists in the tables as of the last
        /// reload.
        /// </summary>
        public bool IsTemplateStillActive(decimal template_key)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("Validating template {0} is active. ", template_key.ToString()));
            
            string select = "MM_SCREEN_GRP_TEMPLATE_KEY = " + template_key.ToString() + "and ACTIVE = 'Y'";
            MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow[] templateRowsArray = dtTemplates.Select(select) as MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow[];

            return templateRowsArray.Length != 0;
        }

        /// <summary>
        /// A name is legal if no other active group of this type uses it. The edited group's
        /// current name is removed from the list first, so saving a group under its own name
        /// passes. The comparison is exact and case-sensitive. With active groups "North" and
        /// "South", while editing "North": "North" is legal, "South" is not, and "south" is legal.
        /// </summary>
        public bool IsGroupNameLegal(string groupName)
        {
            List<string> activeScreeningGroups = adminService.GetActiveGroupsNames(ScreeningGroupTypeKey);

            if (selectedGroupRow != null)
            {
                activeScreeningGroups.Remove(selectedGroupRow.NAME);
            }
            return (!activeScreeningGroups.Contains(groupName));
        }
        /// <summary>
        /// Sends the new name and the selected group's key through the root work item's
        /// ChangeSGNameinUnscheduledViewCommand; it needs a selected group, so it applies only in
        /// edit mode.
        /// </summary>
        public void ChangeSGName(string newName)
        {
            ScreeningGroupEventArgs myArgs = new ScreeningGroupEventArgs
            {
                ScreeningGroupId = selectedGroupRow.MM_SCREEN_GROUP_KEY,
                ScreeningGroupName  = newName
            };
            CustomCommandHelper.Execute(ParentWorkItem.RootWorkItem.Commands["ChangeSGNameinUnscheduledViewCommand"], myArgs);
        }
    }
}
