/*
 * A modal dialog for adding or editing a screening group template: its name, Active and Default
 * flags, a master filter chosen from a combo box, and a set of filter field panels. InitData takes
 * the template row, with null meaning add mode, then resets the controls, fills the combo and the
 * field panel factory, and snapshots the loaded fields. The factory owns the available and
 * selected fields and their panels. Saving serializes each panel into one FilterFields XML
 * document and hands it to the presenter, which returns the template key or -1 on failure. The
 * saved flag links btnSave_Click to FormClosing so that a close caused by Save skips the
 * unsaved-changes prompt.
 */
namespace Qualerex.MassScheduling.Filters
{ 
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml.Linq;
    using Qualerex.MassScheduling.Common;
    using Qualerex.MassScheduling.Services.Interface;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinToolTip;
    using static Velneto.RISr2.Datastore.WebReference.MassSchedulingFilterGroups;
    using Velneto.RISr2.r2Common.Controls;
    using Velneto.RISr2.r2Common.ControlIntercept;
    using Velneto.RISr2.r2Common.Utils;
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.ObjectBuilder;
    using r2DynamicSearch.Controls;
    using r2DynamicSearch.Filters;
    using DisplayState = r2DynamicSearch.Filters.DisplayState;
    using SiteTableDetails = Velneto.RISr2.Datastore.WebReference.SiteTableDetails;

    [SmartPart]
    public partial class EditFilterTemplate : Form, IFilterTemplateView, ISmartPartInfoProvider
    {
        const string DW_DLL_NAME = "DataWindow.dll";

        #region Fields (13) 

        /// <summary>
        /// Set only through the Presenter property, so the presenter's View always refers back to
        /// this form.
        /// </summary>
        private FilterTemplatesPresenter presenter;
        /// <summary>
        /// Builds filter field panels into filtersContainerPanel and holds both the available
        /// FilterFields and the SelectedFields; the Save button state and the XML that is saved
        /// both come from it.
        /// </summary>
        private FilterFieldPanelFactory filterFieldPanelFactory;
        /// <summary>
        /// Cache for NullFilterRow; it stays null until the combo box is first populated.
        /// </summary>
        private MM_MASTER_FILTERRow nullFilterRow;
        
        /// <summary>
        /// Added to filtersContainerPanel only when a save on closing finds no fields, and removed
        /// again once the user picks at least one field.
        /// </summary>
        private Label errorMissingFieldsLabel = new Label();
        UltraToolTipR2 toolTipper;

        private int filterFieldsPanelYLocation;
        private int labelMessageYLocation;
        private int buttonsYLocation;
        /// <summary>
        /// The designer client height, which ClearControls restores after InitData has grown the
        /// form to make room for labelMessage.
        /// </summary>
        private int formHeight;
        /// <summary>
        /// Cleared on each InitData and on each unsaved close; it only ever marks the name box.
        /// </summary>
        private ErrorProvider errorProvider;
        /// <summary>
        /// Strings of the selected fields, taken right after loading. It is null from ClearControls
        /// until LoadFilterFieldsList runs, and empty in add mode.
        /// </summary>
        private List<string> originalFilterFields;
        /// <summary>
        /// True only between a successful Save click and the FormClosing that follows it.
        /// </summary>
        private bool saved = false;
        private Dictionary<string, SiteTableDetails.MetaDataDataTable> tablesMetadata = new Dictionary<string, SiteTableDetails.MetaDataDataTable>();
            
        #endregion Fields 

        #region Properties (5) 

        /// <summary>
        /// The object builder creates a fresh presenter for this property and passes it to the
        /// setter, which makes this form the presenter's view.
        /// </summary>
        [CreateNew]
        public FilterTemplatesPresenter Presenter
        {
            get
            {
                return presenter;
            }

            set
            {
                presenter = value;
                presenter.View = this;

            }

        }

        /// <summary>
        /// The template being edited, or null in add mode; it is passed to the presenter for
        /// filtering, saving and change detection.
        /// </summary>
        public MM_SCREEN_GRP_TEMPLATERow TemplateDataRow { get; set; }

        /// <summary>
        /// -1 until a save returns a key. When the form closes without Save in edit mode, it is set
        /// to the row's own key.
        /// </summary>
        public decimal EditedTemplateKey { get; set; }

        /// <summary>
        /// Built once from the presenter's MasterFilters table and reused on every repopulation.
        /// Its key of -1 is the value ClearControls selects and the value SaveTemplate passes on
        /// when no real master filter is chosen.
        /// </summary>
        private MM_MASTER_FILTERRow NullFilterRow
        {
            get
            {
                if (nullFilterRow == null)
                {
                    nullFilterRow = Presenter.MasterFilters.NewMM_MASTER_FILTERRow();
                    nullFilterRow["NAME"] = "";
                    nullFilterRow["MM_MASTER_FILTER_KEY"] = -1;
                    nullFilterRow["VALUE"] = "";
                    nullFilterRow["ACTIVE"] = "N";
                }

                return nullFilterRow;
            }
        }

        #endregion Properties 

        #region Constructors (1) 

        /// <summary>
        /// Configures the missing-fields label, then builds the designer controls, then translates,
        /// adds tooltips and records layout values. Those later steps read designer controls, so
        /// they must follow InitializeComponent.
        /// </summary>
        public EditFilterTemplate()
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("EditFilterTemplate C'tor"));

            errorProvider = new ErrorProvider(this);
            errorMissingFieldsLabel.Text = GUIIntercept.ApplyTranslation("Click Add Field to select filter fields.");
            errorMissingFieldsLabel.ForeColor = Color.Red;
            errorMissingFieldsLabel.AutoSize = true;
            InitializeComponent();

            this.BackColor = ColourManager.getInstance().BackColour;
            filterFieldPanelFactory = new FilterFieldPanelFactory();

            EditedTemplateKey = -1;

            TranslateStrings();
            SetToolTips();

            // Keeps the Save button in step with the field count when the user removes a panel.
            filterFieldPanelFactory.PanelRemoved += new EventHandler(filterFieldPanelFactory_PanelRemoved);

            filterFieldsPanelYLocation = groupBoxFilterFeilds.Location.Y;
            labelMessageYLocation = labelMessage.Location.Y;
            buttonsYLocation = btnAddField.Location.Y;
            // Taken before any InitData call grows the form, so it is the designer height of 539.
            formHeight = this.ClientSize.Height; 
        }

        #endregion Constructors 

        #region Methods (34) 

        // Private Methods (33) 

        private void ClearControls()
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("EditFilterTemplate ClearControls"));

            // Clears the inputs before each InitData, so a reused dialog keeps nothing from the
            // previous template.
            filtersContainerPanel.Controls.Clear();
            nameTextBox.Text = string.Empty;

            checkBoxActive.Enabled = true;
            checkBoxActive.Checked = true;
            checkBoxSetasDefault.Checked = false;
            // Selects the -1 placeholder row if the combo box is already bound.
            // PopulateMasterFiltersCombo sets it again anyway.
            comboBoxMasterFilters.SelectedValue = -1;

            EditedTemplateKey = -1;

            labelMessage.Visible = false;
            // Undoes the growth from InitData. Without it, each edit of an associated template
            // would make the form taller by about 15 pixels (a 13-pixel label plus 2).
            ClientSize = new Size(ClientSize.Width, formHeight);

            labelMessage.Visible = false;
            originalFilterFields = null;

            errorProvider.Clear();
        }

        /// <summary>
        /// Call this before showing the form. The order matters: TemplateDataRow must be set before
        /// the combo and the row values load, and the factory must be reset with the panel before
        /// fields are loaded into it.
        /// </summary>
        public void InitData(MM_SCREEN_GRP_TEMPLATERow dr)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("EditFilterTemplate_InitData MM_SCREEN_GRP_TEMPLATE_KEY = {0}", dr != null ? dr.MM_SCREEN_GRP_TEMPLATE_KEY : -1));

            ClearControls();

            // Only a template tied to a screening group keeps Edit. Add mode and unassociated
            // templates get Delete, and that is the state the factory receives.
            Common.DisplayState displayState = Common.DisplayState.Edit;

            if (dr == null) // Add Mode
            {
                this.Text = GUIIntercept.ApplyTranslation("Add Screening Group Template");
                displayState = Common.DisplayState.Delete;
                
            }
            else // Edit or Delete Mode
            {
                if (presenter.IsFilterTemplateAssociatedToScreeningGroup(dr) == false)
                {
                    displayState = Common.DisplayState.Delete;
                    
                }
                else
                {
                    // The message is moved onto the group box position, and the client height
                    // grows by the label height plus 2 pixels so the controls below are not
                    // hidden.
                    labelMessage.Visible = true;
                    labelMessage.Location = groupBoxFilterFeilds.Location;
                    ClientSize = new Size(ClientSize.Width, ClientSize.Height + labelMessage.Height + 2);
                }

                this.Text = GUIIntercept.ApplyTranslation("Edit Screening Group Template");
            }

            TemplateDataRow = dr;

            PopulateMasterFiltersCombo();
            filterFieldPanelFactory.ResetFactory(ConvertToDynamicSearchDisplayState(displayState), filtersContainerPanel);
            LoadTemplateData();
            LoadFilterFieldsList();

            // Starts disabled in add mode, because the name is empty and no fields are selected.
            btnSave.Enabled = CanSave();
        }

        /// <summary>
        /// Maps values one to one between two enums with the same names. Any other value falls back
        /// to Add.
        /// </summary>
        private DisplayState ConvertToDynamicSearchDisplayState(Qualerex.MassScheduling.Common.DisplayState displayState)
        {
            DisplayState ret = DisplayState.Add;
            if (displayState == Common.DisplayState.Add)
                ret = DisplayState.Add;
            else if (displayState == Common.DisplayState.Delete)
                ret = DisplayState.Delete;
            else if (displayState == Common.DisplayState.Edit)
                ret = DisplayState.Edit;

            return ret;
        }

        private void LoadFilterFieldsList()
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("EditFilterTemplate LoadFilterFieldsList"));

            if (TemplateDataRow != null)
            {
                // The template's PARAMETERS XML fills the selected panels. Add Field is disabled
                // unless the template is free of screening groups, in which case the available
                // list is also loaded.
                filterFieldPanelFactory.LoadFilterFieldsListFromXML(TemplateDataRow.PARAMETERS, false, true);
                btnAddField.Enabled = false;
                if (presenter.IsFilterTemplateAssociatedToScreeningGroup(TemplateDataRow) == false)
                {
                    filterFieldPanelFactory.LoadFilterFieldsListFromDW();
                    btnAddField.Enabled = true;
                }

                // The snapshot is taken after loading, so FilterFieldsChanged reports only what
                // the user changed afterwards. The comparison is by order, so the same fields in a
                // new order count as a change.
                IEnumerable<string> list = from filterField in filterFieldPanelFactory.SelectedFields
                                           select filterField.ToString();

                originalFilterFields = list.ToList();
            }
            else
            {
                filterFieldPanelFactory.LoadFilterFieldsListFromDW();
                btnAddField.Enabled = true;
                // An empty snapshot means that adding any field in add mode counts as a change.
                originalFilterFields = new List<string>();
            }
        }

        // load combobox with master filters
        private void PopulateMasterFiltersCombo()
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("EditFilterTemplate PopulateMasterFiltersCombo"));

            comboBoxMasterFilters.Text = string.Empty;
            // TemplateDataRow is passed as it is, null in add mode, to choose which master filters
            // are listed.
            List<MM_MASTER_FILTERRow> tempList = Presenter.ActiveMasterFilters(TemplateDataRow);
            
            // The placeholder row with key -1 is always first, so the "no master filter" entry
            // sits at index 0 and is selected once the list is bound.
            tempList.Insert(0, NullFilterRow);
            masterFiltersBindingSource.DataSource = tempList;
            // The combo shows the NAME column, and SelectedValue returns the row's
            // MM_MASTER_FILTER_KEY. SaveTemplate and FormClosing both cast that key to decimal.
            comboBoxMasterFilters.DisplayMember = Presenter.MasterFilters.NAMEColumn.ColumnName;
            comboBoxMasterFilters.ValueMember = Presenter.MasterFilters.MM_MASTER_FILTER_KEYColumn.ColumnName;
            comboBoxMasterFilters.DataSource = masterFiltersBindingSource;
            comboBoxMasterFilters.DropDownStyle = ComboBoxStyle.DropDownList;
            // Starts on the placeholder. In edit mode LoadTemplateData then selects the row's own
            // key.
            comboBoxMasterFilters.SelectedIndex = 0;
        }

        // Set the language for all controls
        private void TranslateStrings()
        {
            // Runs after InitializeComponent, so it translates the designer texts. InitData later
            // replaces the window title with a translated Add or Edit title.
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("EditFilterTemplate TranslateStrings"));

            checkBoxSetasDefault.Text = GUIIntercept.ApplyTranslation(checkBoxSetasDefault.Text);
            checkBoxActive.Text = GUIIntercept.ApplyTranslation(checkBoxActive.Text);
            labelName.Text = GUIIntercept.ApplyTranslation(labelName.Text);
            labelMasterFilter.Text = GUIIntercept.ApplyTranslation(labelMasterFilter.Text);
            groupBoxFilterFeilds.Text = GUIIntercept.ApplyTranslation(groupBoxFilterFeilds.Text);
            this.Text = GUIIntercept.ApplyTranslation(this.Text);

            //Buttons
            btnAddField.Text = GUIIntercept.ApplyTranslation(btnAddField.Text);
            btnSave.Text = GUIIntercept.ApplyTranslation(btnSave.Text);
            btnClose.Text = GUIIntercept.ApplyTranslation(btnClose.Text);

            // Replaces the designer placeholder text. The label stays hidden unless InitData finds
            // the template associated.
            labelMessage.Text = GUIIntercept.ApplyTranslation("Cannot edit this template because it is associated with a screening group.");
        }

         //Read the data from the MM_SCREEN_GRP_TEMPLATE's row
        private void LoadTemplateData()
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("EditFilterTemplate LoadTemplateData"));

            // In add mode the cleared defaults are kept: Active checked, Default unchecked,
            // placeholder master filter.
            if (TemplateDataRow == null)
            // this is a new tamplate
            {
                return;
            }

            // this is a template that exists in the DB
            nameTextBox.Text = TemplateDataRow.NAME;
            // Only "Y" checks a box. Active is set before Default because checking Default forces
            // Active on. For example, a row with ACTIVE "N" and DEFAULT_TEMPLATE "Y" opens with
            // Active checked.
            checkBoxActive.Checked = TemplateDataRow.ACTIVE == "Y";
            checkBoxSetasDefault.Checked = TemplateDataRow.DEFAULT_TEMPLATE == "Y";
            if (checkBoxSetasDefault.Checked)
            {
                // A template that is already the default shows a status label instead of the "Set
                // as" prompt.
                checkBoxSetasDefault.Text = GUIIntercept.ApplyTranslation("Default Template");
            }
            else
            {
                checkBoxSetasDefault.Text = GUIIntercept.ApplyTranslation("Set as Default Template");
            }

            // Overrides the placeholder selection made in PopulateMasterFiltersCombo.
            comboBoxMasterFilters.SelectedValue = Presenter.GetMasterFilterKey(TemplateDataRow);
        }

         //Opens the SelectFilterField Dialog and creates new FilterPanels based on the user's SelectedFields
        private void btnAddField_Click(object sender, EventArgs e)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("EditFilterTemplate btnAddField_Click"));

            // Let the user select fields not already selected
            List<FilterField> selectionList = new List<FilterField>(filterFieldPanelFactory.FilterFields.Except(filterFieldPanelFactory.SelectedFields));
            
            SelectFilterFields selectFilterFieldDialog = new SelectFilterFields(selectionList);

            // The dialog is already built when this check runs, so it is disposed before
            // returning.
            if (filterFieldPanelFactory.FilterFields.Count == 0)
            {
                //Show a messagebox to tell the user that there are no Filter Fields to select
                MessageBoxCS.Show("There are no filter fields to select from. Please check the Mass Scheduling configuration");
                selectFilterFieldDialog.Dispose();
                return;
            }

            if (selectFilterFieldDialog.ShowDialog() == DialogResult.OK)
            {
                List<FilterField> fieldList = selectFilterFieldDialog.SelectedFields.ToList();
                if (fieldList.Count > 0)
                {
                    // The missing-fields label is dropped once the user picks at least one field.
                    if (filtersContainerPanel.Controls.Contains(errorMissingFieldsLabel))
                        filtersContainerPanel.Controls.Remove(errorMissingFieldsLabel);
                }

                // check how many fields are currently selected.
                int currentSelectedCount = filterFieldPanelFactory.SelectedFields.Count;

                filterFieldPanelFactory.AddPanels(selectFilterFieldDialog.SelectedFields.ToList(), false);

                //This is just a sanity check (There has to be a bug if a field doesn't get added that is brought up)
                if (!(filterFieldPanelFactory.SelectedFields.Count == (fieldList.Count + currentSelectedCount)))
                {
                    List<FilterField> failedFields = new List<FilterField>(fieldList.Except(filterFieldPanelFactory.SelectedFields));
                    // Joins the DataField of each missing field with ", ", for example "A, B".
                    string failedFieldString = failedFields.Select(i => i.DataField).Aggregate((i, j) => i + ", " + j);
                    FiltersWorkItem.Logger.Error(string.Format("The following fields were not added to template: {0}", failedFieldString));
                    // Chooses the singular or plural form of the warning: one field gives "field
                    // ... was", and more give "fields ... were".
                    string plural = failedFields.Count == 1 ? "" : "s";
                    string verb = failedFields.Count == 1 ? "was" : "were";
                    string failureText = string.Format(GUIIntercept.ApplyTranslation("The field{0} [{1}] {2} not added to template. Please check the Mass Scheduling configuration."), plural, failedFieldString, verb);
                    MessageBoxCS.Show(failureText, "Warning", true);
                }
            }
            selectFilterFieldDialog.Dispose();

            btnSave.Enabled = CanSave();
        }

         //Validate and Save the Template
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("EditFilterTemplate btnSave_Click"));

            // A return of -1 is the presenter's failure value.
            if (SaveTemplate() != -1)
            {
                // This flag lets FormClosing skip the unsaved-changes prompt once, when the Save
                // click closes the form, so it is set before the result.
                saved = true;
                // Setting DialogResult on the modal form closes it, so FormClosing runs with saved
                // already true.
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                // None keeps the dialog open after a failed save, so the user can correct the
                // input.
                this.DialogResult = DialogResult.None;
                saved = false;
            }
        }

        /// <summary>
        /// Collects the inputs, serializes the panels and saves through the presenter. The result
        /// is stored in EditedTemplateKey and also returned, -1 on failure.
        /// </summary>
        private decimal SaveTemplate()
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("EditFilterTemplate Save"));

            string name = nameTextBox.Text.Trim();
            bool isDefault = checkBoxSetasDefault.Checked;
            bool isActive = checkBoxActive.Checked;
            // The placeholder row gives -1 here, and that value is passed to the presenter
            // unchanged.
            decimal masterFilterKey = (decimal)comboBoxMasterFilters.SelectedValue;

            // save the screening rule to the DB, depends on the data in the current panels
            XDocument filterFieldsXml = new XDocument(new XElement("FilterFields",
                                                            from panel in filterFieldPanelFactory.FilterFieldPanels.Values
                                                            select XElement.Parse(panel.SerializePanel()))
                                                     );

            // TemplateDataRow is null in add mode and the edited row otherwise.
            EditedTemplateKey = Presenter.SaveFilterTemplate(TemplateDataRow, name, masterFilterKey, filterFieldsXml.ToString(), isDefault, isActive);

            return EditedTemplateKey;
        }

        /// <summary>
        /// Save needs both a name that is not blank after trimming and at least one selected field.
        /// A name of "  " with three fields still returns false.
        /// </summary>
        private bool CanSave()
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("EditFilterTemplate CanSave"));

            bool haveTemplateName = nameTextBox.Text.Trim() != string.Empty;
            bool haveFields = filterFieldPanelFactory.SelectedFields.Count > 0;

            if (haveTemplateName && haveFields)
                return true;
            else
                return false;
        }

        private void nameTextBox_TextChanged(object sender, EventArgs e)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("EditFilterTemplate nameTextBox_TextChanged"));
            btnSave.Enabled = CanSave();
        }

        #region IFilterTemplateView Members

        /// <summary>
        /// The view's hook for the presenter to show a message with a title.
        /// </summary>
        public void UserNotification(string text, string title)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("EditFilterTemplate UserNotification: {0}", text));

            MessageBoxCS.Show(text, title, true);
        }

        /// <summary>
        /// Yes gives true; No gives false.
        /// </summary>
        public bool UserYesNoQuestion(string text, string title)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("EditFilterTemplate UserYesNoQuestion: {0}", text));
            DialogResult returnResult = MessageBoxCS.Show(text, title, MessageBoxButtons.YesNo);

            return returnResult == System.Windows.Forms.DialogResult.Yes;
        }
                
        #endregion

        #region ISmartPartInfoProvider Members

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // Smart part info comes from the designer's provider, whose one item is simpleInfo.
            return infoProvider.GetSmartPartInfo(smartPartInfoType);
        }

        #endregion

        #region EventHandlers

        /// <summary>
        /// Removing a panel can bring the selected count to zero, which disables Save.
        /// </summary>
        private void filterFieldPanelFactory_PanelRemoved(object sender, EventArgs e)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("EditFilterTemplate filterFieldPanelFactory_PanelRemoved"));

            btnSave.Enabled = CanSave();
        }

        private void SetToolTips()
        {
            // Wraps the designer's tooltip manager, whose ContainingControl is this form, so it
            // must run after InitializeComponent.
            toolTipper = new UltraToolTipR2(ultraToolTipManager);

            toolTipper.AddToolTip(btnAddField, "Add", "Add a filter field.");
            toolTipper.AddToolTip(btnSave, "Save", "Save the screening group template.");
            toolTipper.AddToolTip(btnClose, "Close", "Close the Edit Screening Group Template window.");
        }

        #endregion

        /// <summary>
        /// Keeps the rule that the default template is active. Re-checking Active raises this
        /// handler again with Checked true, so it does not loop.
        /// </summary>
        private void checkBoxActive_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxActive.Checked == false && checkBoxSetasDefault.Checked == true)
            {
                MessageBoxCS.Show("The default template must be acitve.", "Warning", true);
                checkBoxActive.Checked = true;
            }
        }

        /// <summary>
        /// Checking Default forces Active on. Unchecking Default leaves Active as it is.
        /// </summary>
        private void checkBoxSetasDefault_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxSetasDefault.Checked)
                checkBoxActive.Checked = true;
        }

        /// <summary>
        /// Compares the current field strings with the snapshot in order. It needs
        /// originalFilterFields to be set by LoadFilterFieldsList, because SequenceEqual throws on
        /// null.
        /// </summary>
        private bool FilterFieldsChanged()
        {
            IEnumerable<string> list = from filterField in filterFieldPanelFactory.SelectedFields
                                       select filterField.ToString();

            List<string> listOfFilterFields = list.ToList();
            if (listOfFilterFields.SequenceEqual(originalFilterFields) == true)
                return false;
            else
                return true;
        }

        private void EditFilterTemplate_FormClosing(object sender, FormClosingEventArgs formEvent)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("EditFilterTemplate EditFilterTemplate_FormClosing"));

            // The close came from a successful Save, so there is no prompt and the flag is reset.
            if (saved)
            {
                saved = false;
            }
            else
            {
                string name = nameTextBox.Text.Trim();
                // Read before the prompt, because the presenter compares these values against
                // TemplateDataRow.
                decimal masterFilterKey = (decimal)comboBoxMasterFilters.SelectedValue;
                errorProvider.Clear();

                // The presenter decides whether anything changed, using the row, the name, the
                // master filter key and the field comparison. If nothing changed, the result is
                // Cancel.
                if (Presenter.LineChanged(TemplateDataRow, name, masterFilterKey, FilterFieldsChanged()))
                {
                    DialogResult result = MessageBoxCS.Show("Do you want to save the changes?", "Closing Confirmation", MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        if (CanSave())
                        {
                            // A failed save cancels the close so that no input is lost. Answering
                            // No lets the form close unsaved.
                            if (SaveTemplate() != -1)
                            {
                                DialogResult = System.Windows.Forms.DialogResult.OK;
                            }
                            else // SaveTemplate has returned error.
                            {
                                formEvent.Cancel = true;
                            }
                        }
                        else // CanSave is false.
                        {
                            // The missing inputs are marked before the close is cancelled. The
                            // label is removed first so that it is added only once, at the end of
                            // the panel, and only when no fields are selected.
                            if (nameTextBox.Text.Trim() == string.Empty)
                            {
                                errorProvider.SetError(nameTextBox, GUIIntercept.ApplyTranslation("Name is missing"));
                            }

                            if (filtersContainerPanel.Controls.Contains(errorMissingFieldsLabel))
                            {
                                filtersContainerPanel.Controls.Remove(errorMissingFieldsLabel);
                            }

                            if (filterFieldPanelFactory.SelectedFields.Count == 0)
                            {
                                filtersContainerPanel.Controls.Add(errorMissingFieldsLabel);
                            }

                            result = MessageBoxCS.Show("Please fill in all required fields", "Save Error", MessageBoxButtons.OK);

                            formEvent.Cancel = true;
                        }
                    }
                }
                else
                    DialogResult = System.Windows.Forms.DialogResult.Cancel;

                // In edit mode this reports the row's own key. In add mode the key stays as
                // SaveTemplate left it: the new key if the prompt saved it, otherwise -1.
                if (TemplateDataRow != null)
                    EditedTemplateKey = TemplateDataRow.MM_SCREEN_GRP_TEMPLATE_KEY;

                saved = false;
            }
        }

        /// <summary>
        /// Repairs a row's PARAMETERS XML through the factory's static method. An empty result
        /// leaves the row untouched; a non-empty one replaces PARAMETERS and then the presenter
        /// saves the templates.
        /// </summary>
        public void FixFilterTemplate(MM_SCREEN_GRP_TEMPLATERow templateRow)
        {
            string fixedParameters = FilterFieldPanelFactory.FixTemplateParametersXML(templateRow.PARAMETERS);
            if (fixedParameters != string.Empty)
            {
                templateRow.PARAMETERS = fixedParameters;
                Presenter.SaveFilterTemplates();
            }
        }
        #endregion Methods 
    }
}
