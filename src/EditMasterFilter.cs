/*
 * Hosts the dialog for adding or editing one master filter, made of a name, an SQL text and an
 * active flag. The injected presenter gets this form as its view, and every save, validation,
 * deactivation and change check goes through it. InitData must run before the form is shown: a
 * null row means add mode, and a row means edit mode. Saving returns a key where -1 marks failure.
 * The closing handler reads the saved flag and the loaded row to decide whether to offer saving
 * unsaved changes.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Velneto.RISr2.r2Common.Controls;
using Velneto.RISr2.r2Common.Utils;
using Velneto.RISr2.r2Common.ControlIntercept;
using static Velneto.RISr2.Datastore.WebReference.MassSchedulingFilterGroups;

namespace Qualerex.MassScheduling.Filters
{
    [SmartPart]
    public partial class EditMasterFilter : Form, IMasterFilterView, ISmartPartInfoProvider
    {
        #region Properties
        /// <summary>
        /// Set only through the Presenter property. InitData in edit mode, saving, validation and
        /// the closing check all call it, so it must be set before those run.
        /// </summary>
        private MasterFiltersPresenter presenter;
        private UltraToolTipR2 toolTipper;
        private ErrorProvider errorProvider;

        /// <summary>
        /// Null in add mode and while InitData loads values. The active handler and the closing
        /// handler test it to tell add mode from edit mode.
        /// </summary>
        private MM_MASTER_FILTERRow MasterFilterRow { get; set; }

        /// <summary>
        /// Holds -1 in add mode until a save. After each save it holds the key the presenter
        /// returned, which is again -1 when the save failed.
        /// </summary>
        public decimal EditedFilterKey { get; set; }

        /// <summary>
        /// ObjectBuilder creates a new presenter for this attribute, and the setter links it back
        /// to this form as its view.
        /// </summary>
        [CreateNew]
        public MasterFiltersPresenter Presenter
        {
            set
            {
                presenter = value;
                presenter.View = this;
            }
            get => presenter;
        }

        public string MasterFilterName
        {
            set => textBoxName.Text = value;
            get => textBoxName.Text;
        }

        public string MasterFilterSql
        {
            set => richTextBoxSql.Text = value;
            get => richTextBoxSql.Text;
        }

        public bool MasterFilterActive
        {
            set => checkBoxActive.Checked = value;
            get => checkBoxActive.Checked;
        }
        #endregion

        #region c'tor
        /// <summary>
        /// Set true only by the Save button after a save that did not return -1. The closing
        /// handler reads it to skip its save prompt once, then resets it.
        /// </summary>
        private bool saved = false;
        public EditMasterFilter()
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("EditMasterFilter C'tor"));

            // Created before the controls, and used only by the closing handler to mark the Name
            // and SQL labels when those fields are blank.
            errorProvider = new ErrorProvider(this);

            InitializeComponent();
            base.BackColor = Velneto.RISr2.r2Common.Utils.ColourManager.getInstance().BackColour;

            // Runs after InitializeComponent because it translates the texts the designer put on
            // the controls.
            TranslateStrings();
            SetToolTips();
        }
        #endregion

        #region Methods

        private void TranslateStrings()
        {
            btnSave.Text = GUIIntercept.ApplyTranslation(btnSave.Text);
            btnClose.Text = GUIIntercept.ApplyTranslation(btnClose.Text);
            btnValidateSql.Text = GUIIntercept.ApplyTranslation(btnValidateSql.Text);
            labelName.Text = GUIIntercept.ApplyTranslation(labelName.Text);
            labelSQL.Text = GUIIntercept.ApplyTranslation(labelSQL.Text);
            checkBoxActive.Text = GUIIntercept.ApplyTranslation(checkBoxActive.Text);

            // The designer text of this label is replaced outright. InitData shows the label only
            // for a filter linked to filter templates.
            labelMessage.Text= GUIIntercept.ApplyTranslation("Cannot edit this master filter because it is associated with a filter template.");
        }

        private void SetToolTips()
        {
            // Wraps the designer's tooltip manager so the three buttons get titled tooltips.
            toolTipper = new UltraToolTipR2(ultraToolTipManager);
            toolTipper.AddToolTip(btnValidateSql, "Validate", "Validate the SQL query.");
            toolTipper.AddToolTip(btnSave, "Save", "Save the master filter.");
            toolTipper.AddToolTip(btnClose, "Close", "Close the Edit Master Filter window.");
        }


        public void InitData(MM_MASTER_FILTERRow dr)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("EditMasterFilter InitData. MM_MASTER_FILTER_KEY = {0}",
                                                                            dr != null ? dr.MM_MASTER_FILTER_KEY : -1));

            // Close closes with Cancel without any click-handler code; the closing handler still
            // decides whether the close goes ahead. Save sets OK itself once the filter is stored.
            btnClose.DialogResult = DialogResult.Cancel;

            this.labelMessage.Visible = false;
            // No row while the values load, so loading an inactive filter's flag is not taken for
            // the user unchecking it; the row is set once they are loaded.
            MasterFilterRow = null;
            // Reset on every call because the edit branch below disables it for a linked filter,
            // and InitData is public and can run again on the same form.
            this.richTextBoxSql.Enabled = true;
            errorProvider.Clear();

            if (dr == null)//new mode
            {
                Text = GUIIntercept.ApplyTranslation("Add Master Filter");
                // Stays disabled until both name and SQL have text; the text-changed handlers
                // recompute it.
                btnSave.Enabled = false;
                MasterFilterName = string.Empty;
                MasterFilterSql = string.Empty;
                MasterFilterActive = true;
                EditedFilterKey = -1;
            }
            else //edit mode
            {
                Text = GUIIntercept.ApplyTranslation("Edit Master Filter");

                EditedFilterKey = dr.MM_MASTER_FILTER_KEY;
                MasterFilterName = dr.NAME;
                // Only the exact value "Y" checks the box; any other value leaves it unchecked.
                MasterFilterActive = (dr.ACTIVE == "Y");
                MasterFilterSql = dr.VALUE;

                this.btnSave.Enabled = true;
                this.btnValidateSql.Enabled = true;
                // For a linked filter only the SQL is locked; the name and the active flag stay
                // editable and saveable.
                if (presenter.IsMasterFilterAssociatedToFilterTemplates(dr))
                {
                    this.richTextBoxSql.Enabled = false;
                    this.labelMessage.Visible = true;
                }
            }
            MasterFilterRow = dr;
        }

        private decimal SaveMasterFilter()
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("EditMasterFilter SaveMasterFilter."));

            // The result is kept in the public key property as well as returned, so the key can be
            // read after the dialog closes.
            EditedFilterKey = presenter.SaveMasterFilter(MasterFilterName, MasterFilterSql, MasterFilterActive, MasterFilterRow);
            return EditedFilterKey;
        }

        private void btnSaveMasterFilter_Click(object sender, EventArgs e)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("EditMasterFilter btnSaveMasterFilter_Click"));

            // OK closes the dialog, so the flag is set first for the closing handler; on a -1 key
            // the result is None so the form stays open.
            if (SaveMasterFilter() != -1)
            {
                saved = true;
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                this.DialogResult = DialogResult.None;
                saved = false;
            }
        }

        private void btnCloseMasterFilterEdit_Click(object sender, EventArgs e)
        {
        }

        private void checkBoxActive_CheckedChanged(object sender, EventArgs e)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("EditMasterFilter checkBoxActive_CheckedChanged"));
            if (MasterFilterRow == null)
            {//add                 
            }
            else
            {//edit
                // In edit mode, unchecking asks the presenter to deactivate the row. If that
                // returns false, the box is checked again, which raises this event once more, but
                // with Checked true it does nothing.
                if (!checkBoxActive.Checked)
                {
                    checkBoxActive.Checked = !Presenter.DeactivateMasterFilter(MasterFilterRow);
                }
            }
        }

        private bool IsSaveButtonEnabled()
        {
            // Counts raw length, so text made only of spaces counts as filled here, unlike the
            // trimmed checks in the closing handler.
            return textBoxName.Text.Length > 0 && richTextBoxSql.Text.Length > 0;
        }

        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            btnSave.Enabled = IsSaveButtonEnabled();
        }

        private void textBoxSql_TextChanged(object sender, EventArgs e)
        {
            btnSave.Enabled = IsSaveButtonEnabled();
        }

        #endregion

        #region Implementation of ISmartPartInfoProvider

        /// <summary>
        /// Answers from the designer's provider, which holds the single simpleInfo entry.
        /// </summary>
        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return infoProvider.GetSmartPartInfo(smartPartInfoType);
        }

        #endregion

        #region Implementation of IMasterFilterView

        public void UserNotification(String text, String title)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("EditMasterFilter_UserNotification: {0}", text));

            // The two-argument form always asks for the text to be localized.
            UserNotification(text, title, true);
        }

        public void UserNotification(String text, String title, bool localize)
        {
            MessageBoxCS.Show(text, title, localize);
        }

        public bool UserYesNoQuestion(String text, String title)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("EditMasterFilter_UserYesNoQuestion : {0}", text));

            DialogResult boxResult = MessageBoxCS.Show(text, title, MessageBoxButtons.YesNo);

            // Any answer other than Yes, including closing the box, gives false.
            return boxResult == DialogResult.Yes;
        }

        public void ShowException(System.Exception ex, string caption, string text)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("EditMasterFilter ShowException: {0}", text));

            MessageBoxCS.ShowException(null, ex, caption, text);
        }
        #endregion IMasterFilterView

        private void richTextBoxSql_TextChanged(object sender, EventArgs e)
        {
            btnSave.Enabled = IsSaveButtonEnabled();
        }

        private void btnValidateSql_Click(object sender, EventArgs e)
        {
            // Leading and trailing whitespace is trimmed before validation; the presenter reports
            // the outcome.
            this.presenter.ValidateSql(this.richTextBoxSql.Text.Trim());
        }

        private void EditMasterFilter_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("EditMasterFilter btnCloseMasterFilterEdit_Click"));

            // A close that follows a successful Save click needs no prompt, since nothing is left
            // unsaved.
            if (saved == true)
            {
                saved = false;
                return;
            }

            errorProvider.Clear();
            bool updateDBNeeded = false;
            // In add mode any non-blank name or SQL counts as a change; for example, name "A" with
            // an empty SQL still triggers the prompt.
            if (MasterFilterRow == null)
            {//add         
                if ((MasterFilterName != null && MasterFilterName.Trim().Length > 0) ||
                    (MasterFilterSql != null && MasterFilterSql.Trim().Length > 0))
                    updateDBNeeded = true;
            }
            else
            {//edit

                // In edit mode the presenter compares the current values with the loaded row.
                if (presenter.LineChanged(MasterFilterName, MasterFilterSql, MasterFilterActive, MasterFilterRow))
                {
                    updateDBNeeded = true;
                }
            }

            if (updateDBNeeded)
            {

                // On No, or when nothing changed, the close goes ahead with whatever result the
                // dialog already has, such as Cancel from the Close button.
                DialogResult result = MessageBoxCS.Show("Do you want to save the changes?", "Closing Confirmation", MessageBoxButtons.YesNo);

                if (result == DialogResult.Yes)
                {
                    if (IsSaveButtonEnabled())
                    {
                        // A failed save cancels the close so the user can correct the input
                        // instead of losing it.
                        if (SaveMasterFilter() != -1)
                            this.DialogResult = DialogResult.OK;
                        else
                            e.Cancel = true;
                    }
                    else
                    {
                        // With a required field empty, each blank field's label is marked and the
                        // close is cancelled.
                        result = MessageBoxCS.Show("Please fill in all required fields", "Save Error", MessageBoxButtons.OK);
                        if (textBoxName.Text.Trim() == string.Empty)
                        {
                            errorProvider.SetError(labelName, GUIIntercept.ApplyTranslation("Name is missing"));
                        }
                        if (richTextBoxSql.Text.Trim() == string.Empty)
                        {
                            errorProvider.SetError(labelSQL, GUIIntercept.ApplyTranslation("SQL is missing"));
                        }
                        e.Cancel = true;
                    }
                }
            }

            // Cleared on every path through the handler, so a later close starts without the flag.
            saved = false;
        }

    }
}
