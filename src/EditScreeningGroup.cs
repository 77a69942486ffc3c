/*
 * A modal form that creates, edits or shows a screening group: name, description, round number,
 * extra text and a filter template, with a panel of filter fields built from that template. The
 * caller sets the Presenter, calls InitData with the event args and then shows the form. Load
 * binds the round list and fills the fields for the mode, and EnableDisableControls lays out the
 * rows and rebuilds the filter panels from filterFieldContentString. Template changes rebuild the
 * panels from the template's parameters, with lastTemplatedChoosed and isFirstTemplateChange
 * deciding when. In Add mode the action button counts matching patients, asks the user whether to
 * keep or exclude patients already in active groups, saves the group and attaches the patients; in
 * Edit mode it saves the fields and renames the group when the name changed.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Qualerex.MassScheduling.Common;
using Qualerex.CompositeUI.Common;
using System.Xml.Linq;
using Infragistics.Win;
using r2DynamicSearch.Filters;
using System.Linq;
using Microsoft.Practices.ObjectBuilder;
using System.Collections.Generic;
using Velneto.RISr2.r2Common.Controls;
using System.Data;
using Velneto.RISr2.r2Common.Utils;
using Velneto.RISr2.r2Common.Login;
using Velneto.RISr2.r2Common.ControlIntercept;
using Velneto.RISr2.Datastore.WebReference;
using DisplayState = Qualerex.MassScheduling.Common.DisplayState;

namespace Qualerex.MassScheduling.Filters
{
    [SmartPart()]
    public partial class EditScreeningGroup : Form , IUserNotification
    {
        #region Members

        MMRound dsMMround = new MMRound();

        /// <summary>
        /// An event args to raise for the calling process
        /// </summary>
        private ScreeningGroupEventArgs _screenGroupEventArgs;

        /// <summary>
        /// A reference to the manager presenter
        /// </summary>
        private ScreenGroupPresenter presenter;

        // Local indication variables based on the presented data 
        private DisplayState screenGroupDisplayState;
        /// <summary>
        /// Display state handed to the filter panels: Edit when the group is being added, View in
        /// every other mode, as set by EnableDisableControls.
        /// </summary>
        private DisplayState filtersDisplayState;

        /// <summary>
        /// Builds the filter field panels inside pnlScreenGroupFilters and keeps them in
        /// FilterFieldPanels, which GetParameterValues and the required-field check read.
        /// EnableDisableControls creates it if it is missing, and the template handler replaces it.
        /// </summary>
        private FilterFieldPanelFactory filterFieldFactory;

        /// <summary>
        /// XML that describes the filter fields to show. It comes from the chosen template's
        /// parameters or, for an existing group, from its stored PARAMETER_VALUES, and
        /// EnableDisableControls rebuilds the panels from it.
        /// </summary>
        private string filterFieldContentString;

        /// <summary>
        /// Created in InitData from the designer's tooltip manager; setToolTips needs it, so
        /// InitData must run before Load.
        /// </summary>
        private UltraToolTipR2 tooltipper;

        /// <summary>
        /// Key of the template whose filters are in the panel now. The template handler skips a
        /// rebuild when the selection equals it, so the panels and the values typed into them stay.
        /// It is 0 until PopulateFilterTemplates seeds it with the default.
        /// </summary>
        private decimal lastTemplatedChoosed = 0;
        // indicate that the during a notification about "the template is inactive" a "SelectionValueChanged" for the template is initiated 
        private bool isFirstTemplateChange = true;

        #endregion

        #region public properties

        // The view presenter.
        [CreateNew()]
        public ScreenGroupPresenter Presenter
        {
            get
            {
                return presenter;
            }
            set
            {
                presenter = value;
            }
        }

        /// <summary>
        /// Used by the Master Filters and Templates buttons to look up their shared dialog by name,
        /// and to create it on first use.
        /// </summary>
        private WorkItem parentWorkItem;
        /// <summary>
        /// Sets the parent WorkItem
        /// </summary>
        [ServiceDependency]
        public WorkItem ParentWorkItem
        {
            set { this.parentWorkItem = value; }
            get { return this.parentWorkItem; }
        }

        #endregion

        /// <summary>
        /// Ctor
        /// </summary>
        public EditScreeningGroup()
        {
            // The designer leaves the template combo disabled; PopulateFilterTemplates reads that
            // flag to tell a first load from a later reload.
            InitializeComponent();
        }

        /// <summary>
        /// Initiate the form, should be called prior to Form_Load and after Presenter setting
        /// </summary>
        /// <param name="screenGroupEventArgs"></param>
        public void InitData(ScreeningGroupEventArgs screenGroupEventArgs)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("Initating EditScreeningGroup with state: {0} and group id {1}", screenGroupEventArgs.State.ToString(), screenGroupEventArgs.ScreeningGroupId.ToString()));

            // Stored before Load runs. Load uses it to choose between loadNewScreenGroup and
            // loadExistingScreenGroup, and EnableDisableControls uses it to decide what is
            // enabled.
            screenGroupDisplayState = screenGroupEventArgs.State;

            // Lets the presenter load the group row (SelectedGroupRow) and the group type before
            // Load reads them, so the Presenter property must already be injected.
            presenter.InitData(screenGroupEventArgs.ScreeningGroupId, screenGroupEventArgs.ScreeningGroupTypeRow);

            presenter.View = this;

            tooltipper = new UltraToolTipR2(ultraToolTipManager);

            // Kept so the Add save path can write the new group key into it and OnFormClosing can
            // clear GroupUpdated.
            this._screenGroupEventArgs = screenGroupEventArgs;
        }

        /// <summary>
        /// Order matters here. The round list is bound first so the load methods can select a round
        /// by key. EnableDisableControls then sets the enabled state and rebuilds the filter
        /// panels, and setToolTips comes last because its texts depend on each control's Enabled
        /// value.
        /// </summary>
        private void EditScreeningGroup_Load(object sender, EventArgs e)
        {
            //Set Colour
            this.BackColor = ColourManager.getInstance().BackColour;
            AuthorizationManager.Register(this);

            // ROUND_NUMBER is shown and MM_ROUND_KEY is the value, so SelectedValue, both here and
            // in updateScreenGroupTable, is the round key rather than the number displayed.
            cbScreeningGroupRoundNumber.DataSource = presenter.GetRoundNumbers();
            cbScreeningGroupRoundNumber.DisplayMember = "ROUND_NUMBER";
            cbScreeningGroupRoundNumber.ValueMember = "MM_ROUND_KEY";

            // Any state other than Add, such as Edit or View, loads the stored group row.
            if (screenGroupDisplayState == DisplayState.Add)
            {
                loadNewScreenGroup();
            }
            else
            {
                loadExistingScreenGroup();
            }

            EnableDisableControls();
            setToolTips();

            txtScreeningGroupName.Focus();

        }

        private void loadNewScreenGroup()
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug("loadNewScreenGroup()");

            btnFormAction.Text = GUIIntercept.ApplyTranslation("Create");
            this.Text = GUIIntercept.ApplyTranslation("Create New Screening Group");

            decimal defaultRoundNumber = presenter.GetDefaultRoundNumber();
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug(string.Format("Default Round Number is {0}", defaultRoundNumber.ToString()));
            // -1 means the presenter has no default round; the combo then keeps whatever item the
            // binding selected.
            if (defaultRoundNumber != -1)
            {
                cbScreeningGroupRoundNumber.SelectedValue = defaultRoundNumber;
            }

            // Selects the default template and builds its panels while filtersDisplayState is not
            // yet set. EnableDisableControls rebuilds them afterwards in Edit state from the
            // string the handler stored.
            PopulateFilterTemplates();

        }

        private void loadExistingScreenGroup()
        {
            btnFormAction.Text = GUIIntercept.ApplyTranslation("Save");
            // The title is the state name plus a suffix; for example, Edit gives Edit Screening
            // Group before translation.
            this.Text = GUIIntercept.ApplyTranslation(screenGroupDisplayState.ToString() + " Screening Group");

            txtScreeningGroupName.Text = presenter.SelectedGroupRow.NAME;

            // Each optional column is checked for DBNull first, because a typed row property
            // throws when its column is null.
            if (!(presenter.SelectedGroupRow["DESCRIPTION"] is DBNull))
            {
                txtScreeningGroupDescription.Text = presenter.SelectedGroupRow.DESCRIPTION;
                if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug(string.Format("Description Number is {0}", presenter.SelectedGroupRow.DESCRIPTION.ToString()));
            }

            // Only a positive key is selected; a null or non-positive key leaves the combo's
            // current selection.
            if (!(presenter.SelectedGroupRow["MM_ROUND_KEY"] is DBNull) && presenter.SelectedGroupRow.MM_ROUND_KEY > 0)
            {
                cbScreeningGroupRoundNumber.SelectedValue = presenter.SelectedGroupRow.MM_ROUND_KEY;
                if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug(string.Format("Round Number is {0}", presenter.SelectedGroupRow.MM_ROUND_KEY.ToString()));
            }

            if (!(presenter.SelectedGroupRow["EXTRA_FIELD"] is DBNull))
            {
                txtExtraField.Text = presenter.SelectedGroupRow.EXTRA_FIELD;
                if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug(string.Format("Extra Field is: {0}", presenter.SelectedGroupRow.EXTRA_FIELD.ToString()));
            }

            // Outside Add mode this only binds the template list; it selects nothing and builds no
            // panels.
            PopulateFilterTemplates();

            // Set after PopulateFilterTemplates, which does not touch this string outside Add
            // mode. EnableDisableControls later loads it into the filter panels.
            filterFieldContentString = presenter.SelectedGroupRow.PARAMETER_VALUES;
        }

        /// <summary>
        /// Rebinds the template list and, in Add mode only, chooses the template to show. On a
        /// first load it takes the default; on a reload it keeps the previous choice if that
        /// template is still active, and otherwise warns and falls back to the default.
        /// </summary>
        private void PopulateFilterTemplates()
        {
            // Detached so that rebinding the list and setting SelectedValue below cannot trigger a
            // rebuild. The rebuilds that are wanted call the handler directly, and the handler is
            // attached again at the end.
            cbScreeningGroupTemplate.SelectedValueChanged -= cbScreeningGroupTemplate_SelectedValueChanged;

            decimal oldTemplate = -1;
            // The combo is enabled only after an earlier Add-mode call found a default template.
            // On a first load oldTemplate therefore stays -1, and on a reload it holds the current
            // choice.
            if (cbScreeningGroupTemplate.Enabled)
            {
                oldTemplate = (decimal)cbScreeningGroupTemplate.SelectedValue;
            }

            // The MM_SCREEN_GRP_TEMPLATE_KEY column becomes SelectedValue, which the rest of the
            // form casts to decimal.
            cbScreeningGroupTemplate.DataSource = presenter.GetFilterTemplates();
            cbScreeningGroupTemplate.DisplayMember = "NAME";
            cbScreeningGroupTemplate.ValueMember = "MM_SCREEN_GRP_TEMPLATE_KEY";

            if (screenGroupDisplayState == DisplayState.Add)
            {
                decimal defaultTemplate = presenter.GetDefaultTemplate();

                // Seeding the last choice with the default lets the handler skip a rebuild when
                // the default is picked again. isFirstTemplateChange still forces the first
                // rebuild. A choice kept from before a reload stays the last choice, so replacing
                // it rebuilds the panels.
                if (oldTemplate == -1) lastTemplatedChoosed = defaultTemplate;

                if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug(string.Format("Default Template is: {0}", defaultTemplate.ToString()));
                // -1 means there is no default template. On a first load the combo then stays
                // disabled and no filter panels are built here.
                if (defaultTemplate != -1)
                {
                    cbScreeningGroupTemplate.Enabled = true;
                    if (oldTemplate != -1)
                    {
                        // If the previous template is still active it is reselected without a
                        // rebuild, so the filter values already entered stay in the panels.
                        if (presenter.IsTemplateStillActive(oldTemplate))
                        {
                            cbScreeningGroupTemplate.SelectedValue = oldTemplate;
                        }
                        else
                        {
                            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug(string.Format("Old template is no longer active so we must load the screen group with new default template {0}", presenter.GetDefaultTemplate().ToString()));
                            // For example, if template 7 was chosen and then deactivated in the
                            // Templates dialog, the user is warned and the default is selected.
                            // Because lastTemplatedChoosed still holds 7, the direct handler call
                            // rebuilds the panels for the default.
                            MessageBoxCS.Show("Note that the currently used template is no longer active.\n Use a differnet template.", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            cbScreeningGroupTemplate.SelectedValue = presenter.GetDefaultTemplate();
                            cbScreeningGroupTemplate_SelectedValueChanged(cbScreeningGroupTemplate, new System.EventArgs());
                        }
                    }
                    else
                    {
                        // On a first load lastTemplatedChoosed already equals the default, so the
                        // direct call below rebuilds the panels only because isFirstTemplateChange
                        // is still true.
                        cbScreeningGroupTemplate.SelectedValue = defaultTemplate;
                        cbScreeningGroupTemplate_SelectedValueChanged(cbScreeningGroupTemplate, new System.EventArgs());
                    }
                }
            }
            cbScreeningGroupTemplate.SelectedValueChanged += cbScreeningGroupTemplate_SelectedValueChanged;
        }

        /// <summary>
        /// Change controls enable state base on display state
        /// </summary>
        private void EnableDisableControls()
        {
            // With the designer positions (Name label at Y 34, Description label at Y 63), the
            // step is 29 pixels, the height of one form row.
            int spacesToRemove = Math.Abs(lblScreeningGroupName.Location.Y - lblScreeningGroupDescription.Location.Y); // This is the space that SG-round number use

            // Hiding the round row pulls the rows below it up by one step and gives that space to
            // the filters group box. For example, the Extra Field label moves from Y 121 to 92,
            // the main panel shrinks from 166 to 137, and the group box moves from Y 189 to 160
            // while growing from 382 to 411.
            if (!presenter.UseMMROUND)
            {
                lblScreeningGroupRroundNumber.Visible = cbScreeningGroupRoundNumber.Visible = false;

                lblScreeningGroupExtraField.Location = new Point(lblScreeningGroupExtraField.Location.X,
                    lblScreeningGroupExtraField.Location.Y - spacesToRemove);
                txtExtraField.Location = new Point(txtExtraField.Location.X,
    txtExtraField.Location.Y - spacesToRemove);

                lblScreenGroupTemplate.Location = new Point(lblScreenGroupTemplate.Location.X,
    lblScreenGroupTemplate.Location.Y - spacesToRemove);
                cbScreeningGroupTemplate.Location = new Point(cbScreeningGroupTemplate.Location.X,
    cbScreeningGroupTemplate.Location.Y - spacesToRemove);
                pnlMainControls.Height = pnlMainControls.Height - spacesToRemove;
                gpScreeningGroupFilters.Location = new Point(gpScreeningGroupFilters.Location.X, gpScreeningGroupFilters.Location.Y - spacesToRemove);
                gpScreeningGroupFilters.Height = gpScreeningGroupFilters.Height + spacesToRemove;
 
            }

            // This shift adds to the round-row shift. With both rows hidden, the template label
            // moves from 150 to 92, the main panel drops to 108, and the group box sits at Y 131
            // with height 440.
            if (!presenter.UseExtraField)
            {
                lblScreeningGroupExtraField.Visible = txtExtraField.Visible = false;

                lblScreenGroupTemplate.Location = new Point(lblScreenGroupTemplate.Location.X,
                    lblScreenGroupTemplate.Location.Y - spacesToRemove);
                cbScreeningGroupTemplate.Location = new Point(cbScreeningGroupTemplate.Location.X,
                    cbScreeningGroupTemplate.Location.Y - spacesToRemove);
                pnlMainControls.Height = pnlMainControls.Height - spacesToRemove;
                gpScreeningGroupFilters.Location = new Point(gpScreeningGroupFilters.Location.X, gpScreeningGroupFilters.Location.Y - spacesToRemove);
                gpScreeningGroupFilters.Height = gpScreeningGroupFilters.Height + spacesToRemove;
            }

            // Always disabled
            if (screenGroupDisplayState != DisplayState.Add)
            {
                // Edit enables the text fields, the round combo and the action button, while View
                // disables them all. In both modes the template cannot be changed and the filters
                // are shown read-only.
                btnFormAction.Enabled = txtScreeningGroupName.Enabled =
                    txtScreeningGroupDescription.Enabled = cbScreeningGroupRoundNumber.Enabled =
                    txtExtraField.Enabled = (screenGroupDisplayState == DisplayState.Edit);

                cbScreeningGroupTemplate.Enabled = false;
                filtersDisplayState = DisplayState.View;
            }
            else
            {
                // Add mode starts with empty text fields, every input enabled and editable
                // filters.
                btnFormAction.Enabled = true;
                filtersDisplayState = DisplayState.Edit;
                txtScreeningGroupName.Text = txtScreeningGroupDescription.Text = txtExtraField.Text = string.Empty;
                txtExtraField.Enabled = txtScreeningGroupDescription.Enabled =
                    txtScreeningGroupName.Enabled = cbScreeningGroupRoundNumber.Enabled = true;
            }

            // Rebuilds the filter panels from scratch with filtersDisplayState, which is now set.
            // The factory is created only if the template handler has not already made one, and it
            // is reset either way.
            pnlScreenGroupFilters.Controls.Clear();
            if (filterFieldFactory == null)
            {
                filterFieldFactory = new FilterFieldPanelFactory();
            }
            filterFieldFactory.ResetFactory(ConvertToDynamicSearchDisplayState(filtersDisplayState), pnlScreenGroupFilters);

            // The state of the filter panel data should be preserved throughout the session.
            // In other words: Once the wrkflow moves onto the filter panel editor and returns
            // the form should present the parameters used for the view as set.
            if (filterFieldContentString != null)
            {
                // In Add mode with no default template nothing has set the string, so the panel
                // stays empty.
                filterFieldFactory.LoadFilterFieldsListFromXML(filterFieldContentString);
            }

        }

        /// <summary>
        /// Convert the state object to DynamicSearch's state object
        /// </summary>
        /// <param name="displayState"></param>
        /// <returns></returns>
        private r2DynamicSearch.Filters.DisplayState ConvertToDynamicSearchDisplayState(DisplayState displayState)
        {

            // Maps the states by matching names; any other value falls back to Edit.
            r2DynamicSearch.Filters.DisplayState returnState = r2DynamicSearch.Filters.DisplayState.Edit;

            if (displayState == DisplayState.Edit) returnState = r2DynamicSearch.Filters.DisplayState.Edit;
            else if (displayState == DisplayState.Add) returnState = r2DynamicSearch.Filters.DisplayState.Add;
            else if (displayState == DisplayState.View) returnState = r2DynamicSearch.Filters.DisplayState.View;

            return returnState;
        }
        #region Button events
        /// <summary>
        /// Enable Opening the Master Filters form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOpenMasterFilters_Click(object sender, EventArgs e)
        {
            // The dialog is kept in the parent work item under a fixed name, so later clicks reuse
            // the same instance and only the first click creates it.
            MasterFiltersView masterFilters = ParentWorkItem.Items.Get<MasterFiltersView>(FiltersWorkItem.MasterFilterFormName);
            if (masterFilters == null)
            {
                masterFilters = ParentWorkItem.Items.AddNew<MasterFiltersView>(FiltersWorkItem.MasterFilterFormName);
            }

            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug("Launching Master Filters");
            
            // InitData is called on every opening, not only when the dialog is created.
            masterFilters.InitData();
            masterFilters.ShowDialog();

            // Only in Add mode are the presenter's data sets reloaded after the dialog closes. The
            // round selection is saved before the reload and restored after it, and the template
            // list is not rebound here, unlike in the Templates button handler.
            if (screenGroupDisplayState == DisplayState.Add)
            {
                Object selectValue = cbScreeningGroupRoundNumber.SelectedValue;
                presenter.reloadDataSets();
                if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug(string.Format("Reload DataSet (return from Master Filters)"));
                if (selectValue != null)
                {
                    cbScreeningGroupRoundNumber.SelectedValue = selectValue;
                }
            }

        }

        /// <summary>
        /// Enable Opening the Filter Templates form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOpenTemplates_Click(object sender, System.EventArgs e)
        {
            FilterTemplatesView filterTemplates = ParentWorkItem.Items.Get<FilterTemplatesView>(FiltersWorkItem.FilterTemplatesFormName);
            if (filterTemplates == null)
            {
                filterTemplates = ParentWorkItem.Items.AddNew<FilterTemplatesView>(FiltersWorkItem.FilterTemplatesFormName);
            }

            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug("Launching Filter Templates");

            filterTemplates.InitData();
            filterTemplates.ShowDialog();

            // In Add mode the data sets are reloaded and the template list is rebound, which keeps
            // the chosen template if it is still active or falls back to the default with a
            // warning. The round selection is saved before and restored after.
            if (screenGroupDisplayState == DisplayState.Add)
            {
                Object selectValue = cbScreeningGroupRoundNumber.SelectedValue;
                presenter.reloadDataSets();
                if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug(string.Format("Reload DataSet (return from Filter Templates with new screen group status)"));
                PopulateFilterTemplates();
                if (selectValue != null)
                {
                    cbScreeningGroupRoundNumber.SelectedValue = selectValue;
                }
            }

        }

        /// <summary>
        /// Create or save the screening group
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFormAction_Click(object sender, EventArgs e)
        {
            // Validation runs in a fixed order and stops with a message at the first failure. It
            // checks the name (at most 100 characters), the description (400) and the extra field
            // (4000), then that a name is given, then that a template is selected, before the Add
            // or Edit save path runs.
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug(string.Format("EditScreeningGroup.btnFormAction_Click() started."));


            // Filled by RequiredFieldsMissing with the message shown when mandatory filter fields
            // are empty.
            String missingRequiredFields;

            // do some validations
            if (txtScreeningGroupName.Text.Length > 100)
            {
                MessageBoxCS.Show("The screening group name should not exceed 100 characters. Use a different name.", "Screening Group Name Too Long", 
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            else
            if (txtScreeningGroupDescription.Text.Length > 400)
            {
                MessageBoxCS.Show("The screening group description should not exceed 400 characters. Use a different description.", "Screening Group Description Too Long", 
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            else
            if (txtExtraField.Text.Length > 4000)
            {
                MessageBoxCS.Show("The value in the Extra Field field should not exceed 4000 characters. Use different text.", "Screening Group Extra Field Text Too Long", 
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (txtScreeningGroupName.Text.Length > 0)
            {
                if (cbScreeningGroupTemplate.SelectedValue != null)
                {
                    if (screenGroupDisplayState == DisplayState.Add)
                    {
                        // The name must pass the presenter's legality check before any filter or
                        // patient work is done.
                        if (presenter.IsGroupNameLegal(txtScreeningGroupName.Text))
                        {
                            // Required filter fields are checked before the count, so the data
                            // service is called only with complete filters.
                            if (!filterFieldFactory.RequiredFieldsMissing(out missingRequiredFields))
                            {

                                int duplicatesCount = 0;
                                // Counts the patients who match the current filter XML, template
                                // key and group type. duplicatesCount receives how many of them
                                // already belong to active screening groups, as the prompt texts
                                // describe.
                                int patientsCount = presenter.DataService.GetNumberOfPatientsMatchFilter(GetParameterValues(),
                                    (decimal)cbScreeningGroupTemplate.SelectedValue,
                                    Presenter.ScreeningGroupTypeKey,
                                    out duplicatesCount);

                                if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug(string.Format("patientsCount = {0}, MMMaxScreeningGroupSize = {1}, duplicatesCount {2}",
                                    patientsCount, Presenter.ScreeningGroupTypeRow.MAX_SCREENING_GROUP_SIZE, duplicatesCount));

                                // A count of -1 reports an error; 1 up to MaxGroupSize goes on to
                                // the prompt; 0 reports no results; anything else is refused as
                                // too large. For example, with MaxGroupSize 500, a count of 320
                                // prompts, 0 informs and 650 is refused.
                                if (patientsCount == -1)
                                {
                                    MessageBoxCS.Show("There was an error creating the screening group. Please contact administrator.");
                                }
                                else
                                if (patientsCount > 0 && patientsCount <= presenter.MaxGroupSize)
                                {
                                    //Check with user if he is ok with the patient count returned.
                                    bool excludeDuplicates = false;
                                    if (PromptUserBeforeGroupCreation(patientsCount, duplicatesCount, out excludeDuplicates))
                                    {
                                        if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug(string.Format("User decided to create the group. excludeDuplicate = {0}", excludeDuplicates));

                                        // The group row is written first so its key exists. The
                                        // filter then runs again with the user's excludeDuplicates
                                        // choice, and the returned patient keys are linked to that
                                        // key.
                                        decimal screeningGroupNewKey = updateScreenGroupTable();
                                        // -1 in the args marks a new group; the key returned by
                                        // the save replaces it.
                                        if (_screenGroupEventArgs.ScreeningGroupId == -1)
                                        {
                                            _screenGroupEventArgs.ScreeningGroupId = screeningGroupNewKey;  // essential for the calling process in order to refresh the empty list properly
                                        }
                                        // obtain patient keys that match the search parameters
                                        DataSet patientKeysDataSet = presenter.DataService.RunGroupFilter(GetParameterValues(),
                                            (decimal)cbScreeningGroupTemplate.SelectedValue,
                                            excludeDuplicates,
                                            Presenter.ScreeningGroupTypeKey);

                                        // Add patient to the group
                                        presenter.DataService.UpdateScreenGroupXPatientTable(screeningGroupNewKey, patientKeysDataSet);

                                        if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug(string.Format("Patients were added to screen group {0}",
                                            screeningGroupNewKey.ToString()));
                                        // DialogResult is set to OK before Close, so OnFormClosing
                                        // leaves GroupUpdated as it is.
                                        this.DialogResult = DialogResult.OK;
                                        this.Close();
                                    }
                                }
                                else if (patientsCount == 0)
                                {
                                    if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug("No patients were found");
                                    MessageBoxCS.Show("The requested search yielded no results. Try to change your search criteria.", "Create Screening Group", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                else
                                {
                                    if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug("Too many patient in group (ScreenGroupType max size");
                                    MessageBoxCS.Show(string.Format(GUIIntercept.ApplyTranslation("The number of patients found ({0}) exceeds the maximum screening group size({1}). Please change the search criteria."),
                                        patientsCount.ToString(), presenter.MaxGroupSize.ToString())
                                        , GUIIntercept.ApplyTranslation("Create Screening Group")
                                        , MessageBoxButtons.OK, MessageBoxIcon.Information
                                        , false);
                                }
                            }
                            else
                            {
                                MessageBoxCS.Show(missingRequiredFields, "Mandatory filter fields",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }

                        }
                        else
                        {
                            MessageBoxCS.Show("The screening group name already exists. Use a differnet name.", "Screening Group Name Already Exists.", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else
                    {
                        // This path is reached in Edit mode, since the action button is disabled
                        // in View. It records whether the name changed, saves every field, and
                        // calls ChangeSGName only for a changed name; the group's patients are not
                        // touched here.
                        bool groupNameIsChanged = false;
                        if (presenter.SelectedGroupRow.NAME != txtScreeningGroupName.Text)
                        {
                            groupNameIsChanged = true;
                        }
                        if (presenter.IsGroupNameLegal(txtScreeningGroupName.Text))
                        {
                            updateScreenGroupTable();
                            if (groupNameIsChanged)
                            {
                                presenter.ChangeSGName(txtScreeningGroupName.Text);
                            }

                            this.DialogResult = DialogResult.OK;
                            this.Close();
                        }
                        else
                        {
                            MessageBoxCS.Show("The screening group name already exists. Use a differnet name.", "Screening Group Name Already Exists.", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
                else
                {
                    MessageBoxCS.Show("You must select a template for the screening group.", "Create Screening Group", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                MessageBoxCS.Show("You must provide a name for the screening group.", "Create Screening Group", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Returns true when the user agrees to create the group, and sets excludeDuplicates to the
        /// user's choice. excludeDuplicates is true only after the exclude option of the
        /// three-button prompt, and every path assigns it.
        /// </summary>
        private bool PromptUserBeforeGroupCreation(int patientsCount, int duplicatesCount, out bool excludeDuplicates)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug(string.Format("EditScreeningGroup.PromptUserBeforeGroupCreation() started., patientsCount = {0}, duplicatesCount = {1}", patientsCount, duplicatesCount));

            string messageTitle = GUIIntercept.ApplyTranslation("Create Screening Group");
            string message = string.Empty;

            DialogResult dr = DialogResult.No;

            // With no duplicates the user gets a Yes/No question, using a singular text for
            // exactly one patient. For example, 12 patients give the plural text with 12.
            if (duplicatesCount == 0)
            {
                // no duplicates
                if (patientsCount == 1)
                {
                    message = GUIIntercept.ApplyTranslation("The group you are about to create includes one patient. Do you want to continue?");
                }
                else
                {
                    message = string.Format(GUIIntercept.ApplyTranslation("The group you are about to create includes {0} patients. Do you want to continue?"), patientsCount);
                }

                dr = MessageBoxCS.Show(
                    message
                    , messageTitle
                    , MessageBoxButtons.YesNo
                    , MessageBoxIcon.Question
                    , false);

                if (dr == DialogResult.Yes)
                {
                    excludeDuplicates = false;
                    return true;
                }
                else
                {
                    excludeDuplicates = false;
                    return false;
                }
            }
            else
                if (duplicatesCount > 0)
                {
                    // some duplicates
                    // Even if duplicatesCount == patientsCount allow creating (present the user with the relevant message)
                    if (duplicatesCount > 1 && duplicatesCount == patientsCount)
                    {
                        // For example, with 5 patients who are all duplicates, excluding them
                        // would leave nothing, so only Yes/No is offered and Yes keeps them all. A
                        // single patient who is a duplicate is handled in the branch below.
                        message = string.Format(GUIIntercept.ApplyTranslation("The group you are about to create includes {0} patients, all of whom already belong to active screening groups. Do you want to continue?"), patientsCount);
                        dr = MessageBoxCS.Show(
                        message
                        , messageTitle
                        , MessageBoxButtons.YesNo
                        , MessageBoxIcon.Question
                        , false);

                        if (dr == DialogResult.Yes)
                        {
                            excludeDuplicates = false;
                            return true;
                        }
                        else
                        {
                            excludeDuplicates = false;
                            return false;
                        }
                    }
                    else
                    {
                        // One duplicate among one patient is again a Yes/No question. One
                        // duplicate among more patients falls through to the three-button prompt.
                        if (duplicatesCount == 1)
                        {
                            if (patientsCount == 1)
                            {
                                message = GUIIntercept.ApplyTranslation("The group you are about to create includes one patient who already belongs to an active screening group. Do you want to continue?");
                                dr = MessageBoxCS.Show(
                                message
                                , messageTitle
                                , MessageBoxButtons.YesNo
                                , MessageBoxIcon.Question
                                , false);

                                if (dr == DialogResult.Yes)
                                {
                                    excludeDuplicates = false;
                                    return true;
                                }

                                excludeDuplicates = false;
                                return false;
                            }
                            // For example, 8 patients with 1 duplicate produce this message.
                            message = string.Format(GUIIntercept.ApplyTranslation("The group you are about to create includes {0} patients, one of whom already belongs to an active screening group. Do you want to continue?"), patientsCount);
                        }
                        if (duplicatesCount > 1)
                        {
                            // For example, 10 patients with 3 duplicates produce this message and
                            // the three-button choice.
                            message = string.Format(GUIIntercept.ApplyTranslation("The group you are about to create includes {0} patients, {1} of them already belong to active screening groups. Do you want to continue?"), patientsCount, duplicatesCount);
                        }

                        // Captions and result values pair by index, and the result strings must
                        // match the comparisons below exactly.
                        string[] buttonsTexts = new string[3];
                        buttonsTexts[0] = "Yes, include duplicates";
                        buttonsTexts[1] = "Yes, exclude duplicates";
                        buttonsTexts[2] = "No";
                        string[] resultsOfButtons = new string[3];
                        resultsOfButtons[0] = "Include Duplicates"; // result when "Yes, include duplicates" is pressed
                        resultsOfButtons[1] = "Exclude Duplicates"; // result when "Yes, exclude duplicates" is pressed
                        resultsOfButtons[2] = "No"; // result when "No" is pressed

                        // Any answer other than the two Yes values, including No, declines the
                        // creation.
                        string answer = UserNotification(messageTitle, message, buttonsTexts, resultsOfButtons);

                        if (answer == "Include Duplicates")
                        {
                            excludeDuplicates = false;
                            return true;
                        }
                        else if (answer == "Exclude Duplicates")
                        {
                            excludeDuplicates = true;
                            return true;
                        }
                        else
                        {
                            excludeDuplicates = false;
                            return false;
                        }
                    }

                }
                else
                {
                    // duplicatesCount < 0
                    excludeDuplicates = false;
                    // A negative duplicate count declines without asking the user.
                    return false;
                }

        }

        /// <summary>
        /// Sends the current field values, the filter XML and the logged-in user's key to the
        /// presenter, and returns the group key it reports. -1 is sent as the round when no round
        /// is selected.
        /// </summary>
        private decimal updateScreenGroupTable()
        {
            decimal roundKey = cbScreeningGroupRoundNumber.SelectedValue != null ? (decimal)cbScreeningGroupRoundNumber.SelectedValue : -1;
            string parameterValues = GetParameterValues();

            return presenter.UpdateScreenGroup(txtScreeningGroupName.Text,
                txtScreeningGroupDescription.Text, roundKey, (decimal)cbScreeningGroupTemplate.SelectedValue, txtExtraField.Text, parameterValues, UserContext.getInstance().userPersonKey);

        }

        /// <summary>
        /// Wraps each panel's serialized XML in one FilterFields root; for example, two panels give
        /// a FilterFields element with those two elements as children. Each SerializePanel result
        /// must be a single well-formed element, or XElement.Parse throws. The method is called for
        /// the count, the filter run and the save, so each call reflects the panels at that moment.
        /// </summary>
        private string GetParameterValues()
        {
            XDocument parametersToStore = new XDocument(new XElement("FilterFields"
                , from panel in filterFieldFactory.FilterFieldPanels.Values
                select XElement.Parse(panel.SerializePanel())));
            return parametersToStore.ToString();

        }

        /// <summary>
        /// Close the form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Rebuilds the filter panels for the selected template and discards the values entered for
        /// the previous one. For example, once the first change is done and lastTemplatedChoosed is
        /// 4, reselecting 4 does nothing while choosing 6 rebuilds.
        /// </summary>
        private void cbScreeningGroupTemplate_SelectedValueChanged(object sender, EventArgs e)
        {
            if (lastTemplatedChoosed != (decimal)cbScreeningGroupTemplate.SelectedValue || isFirstTemplateChange)
            {
                isFirstTemplateChange = false;
                lastTemplatedChoosed = (decimal)cbScreeningGroupTemplate.SelectedValue;
                pnlScreenGroupFilters.Controls.Clear();

                // A new factory is created here, whereas EnableDisableControls reuses an existing
                // one. The state applied is whatever filtersDisplayState holds at that moment.
                filterFieldFactory = new FilterFieldPanelFactory();
                filterFieldFactory.ResetFactory(ConvertToDynamicSearchDisplayState(filtersDisplayState), pnlScreenGroupFilters);

                // The template's parameters replace filterFieldContentString, so a later
                // EnableDisableControls would rebuild the panels from them.
                filterFieldContentString = presenter.GetTemplateParametersAsFilterContentString((decimal)cbScreeningGroupTemplate.SelectedValue);
                filterFieldFactory.LoadFilterFieldsListFromXML(filterFieldContentString);

                if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug(string.Format("Template was replace to {0}", cbScreeningGroupTemplate.SelectedValue.ToString()));
            }
        }

        /// <summary>
        /// Each text depends on the control's Enabled value, so this must run after
        /// EnableDisableControls.
        /// </summary>
        private void setToolTips()
        {
            tooltipper.AddToolTip(txtScreeningGroupName, "Screening Group Name",
                txtScreeningGroupName.Enabled ? "Enter a name for the screening group." :
                "The screening group name.");

            tooltipper.AddToolTip(txtScreeningGroupDescription, "Screening Group Description",
                txtScreeningGroupDescription.Enabled ? "Enter the screening group description." :
                "The screening group description.");

            tooltipper.AddToolTip(cbScreeningGroupRoundNumber, "Screening Group Round Number",
                cbScreeningGroupRoundNumber.Enabled ? "Select the round number for the screening group." :
                "The screening group's round number.");

            tooltipper.AddToolTip(cbScreeningGroupTemplate, "Screening Group Filter Template",
                cbScreeningGroupTemplate.Enabled ? "Select a filter template for the screening group.\nIf needed, open the Filter Template window to create a new template." :
                "The screenining group template.");

            // The title reuses the translated button text, for example Save screening group.
            tooltipper.AddToolTip(btnFormAction, btnFormAction.Text + " screening group.", "Store the currently displayed information to the database.");

            tooltipper.AddToolTip(btnClose, "Close the Screening Group.", "Close the screening group window.");
        }

        #endregion

        #region IUserNotification

        public void UserNotification(string text)
        {
            MessageBoxCS.Show(text);
        }

        /// <summary>
        /// Present a message with title and body using the default message box
        /// </summary>
        /// <param name="title">tof the form</param>
        /// <param name="body">of the form</param>
        public void UserNotification(string title, string body)
        {
            MessageBoxCS.Show(body, title);
        }

        public DialogResult UserNotification(string title, string body, MessageBoxButtons buttons, MessageBoxIcon icon, bool localize)
        {
            return MessageBoxCS.Show(body, title, buttons, icon, localize);
        }

        /// <summary>
        /// Adds one button per caption, pairing buttonsCaptions[i] with buttonsValues[i], so the
        /// values array must be at least as long as the captions. It returns what popup.Show
        /// returns, which PromptUserBeforeGroupCreation compares with those values.
        /// </summary>
        public string UserNotification(string title, string message, string[] buttonsCaptions, string[] buttonsValues)
        {
            MessageBoxCS popup = new MessageBoxCS();

            for (int i = 0; i < buttonsCaptions.Length; i++)
            {
                popup.AddButton(buttonsCaptions[i], buttonsValues[i]);
            }

            popup.Text = message;
            popup.Caption = title;

            return popup.Show();

        }

        #endregion

        /// <summary>
        /// Remove the CRLF when insert text in the first line of the description
        /// Seems like a framework bug
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtScreeningGroupDescription_TextChanged(object sender, EventArgs e)
        {
            // Setting Text inside this handler raises TextChanged again, and the second pass finds
            // no line break and stops. For example, pasting ab, a line break and cd leaves abcd
            // with the caret at position 4.
            if (txtScreeningGroupDescription.Text.StartsWith("\r\n"))
            {
                txtScreeningGroupDescription.Text = txtScreeningGroupDescription.Text.Remove(0, 2);
            }

            // not only the first line needs special handling - the components's width is limited to prevent multi lines
            if (txtScreeningGroupDescription.Text.Contains("\r\n"))
            {
                txtScreeningGroupDescription.Text = txtScreeningGroupDescription.Text.Replace("\r\n", "");
              
                // move cursor back to the end
                if (txtScreeningGroupDescription.Text.Length > 0)
                {
                    txtScreeningGroupDescription.SelectionStart = txtScreeningGroupDescription.Text.Length;
                }
            }
        }

        #region FormEvents

        /// <summary>
        /// assure that create group event indicate some issue to the calling process only if the group was not created or updated
        /// </summary>
        /// <param name="e"></param>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // A close without a successful save leaves GroupUpdated false for the caller. Both
            // successful save paths set OK before closing; Mono has not yet set Cancel here.
            if (this.DialogResult != DialogResult.OK)
            {
                // InitData must already have run, because the args object is stored there.
                _screenGroupEventArgs.GroupUpdated = false;
            }
        }

        #endregion

    }
}
