// The example shell: the host application's part (root work item, services, state, the shell's own commands) and a window that fires the module's four commands.
using System;
using System.Windows.Forms;
using FiltersBackEnd;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Qualerex.CompositeUI.Common;
using Qualerex.MassScheduling.Common;
using Qualerex.MassScheduling.Filters;
using Qualerex.MassScheduling.Services.Interface;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;

namespace FiltersHost
{
    /// <summary>
    /// Builds the root work item in a fixed order: services, then state, then the shell's command
    /// handlers, then the module, and only then the window that fires commands at them.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Windows Forms needs the UI thread to be a single-threaded apartment for dialogs and
        /// other COM-based features.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // Sends log4net output to the console, where the shell's command handlers also print.
            log4net.Config.BasicConfigurator.Configure();
            Application.EnableVisualStyles();

            WorkItem root = new WorkItem();
            // One service object is registered under both interfaces, so filter data and group
            // administration resolve to the same in-memory tables.
            FilterDataService backEnd = new FilterDataService();
            root.Services.Add<IFilterData>(backEnd);
            root.Services.Add<IAdminGroupsService>(backEnd);

            MassScreeningType groupTypes = new MassScreeningType();
            // Fills the data set with the screening group types; the shell then works with the
            // first row, so the table must have at least one row or the index below throws.
            RISDataStore.getInstance().loadLookupTable(groupTypes);
            MassScreeningType.MASS_SCREENING_GROUP_TYPERow groupType = groupTypes.MASS_SCREENING_GROUP_TYPE[0];
            // MassSchedulingWorkItem reads this key back from the root state, so it must be stored
            // before the module is loaded below.
            root.State["ScreeningGroupTypeKey"] = groupType.SCREENING_GROUP_TYPE_KEY;
            root.State["ScreeningGroupTypeRow"] = groupType;

            // Building ShellCommands through the work item wires its CommandHandler methods to the
            // named commands the module fires.
            root.Items.AddNew<ShellCommands>();
            root.Items.AddNew<FiltersModuleInit>().Load();

            Application.Run(new HostWindow(root, groupType));
        }
    }

    /// <summary>
    /// The shell's own commands that the module fires: each prints what it got.
    /// </summary>
    public class ShellCommands
    {
        /// <summary>
        /// Casts e to the module's argument type, so executing this command with any other
        /// EventArgs throws InvalidCastException.
        /// </summary>
        [CommandHandler("DistributeMassReportsCommand")]
        public void DistributeMassReports(object sender, EventArgs e)
        {
            DistributeMassCallInLettersEventArgs args = (DistributeMassCallInLettersEventArgs)e;
            Console.WriteLine("DistributeMassReportsCommand: SGTypeKey = {0}, SPSIDs = {1}, isBatch = {2}, showForm = {3}, reGenerate = {4}",
                args.SGTypeKey, string.Join(", ", args.SPSIDs), args.isBatch, args.showForm, args.reGenerate);
            // The result goes back through the same args object the command was executed with;
            // left unset, it stays false.
            args.Distributed = true;
        }

        [CommandHandler("ChangeSGNameinUnscheduledViewCommand")]
        public void ChangeSGNameinUnscheduledView(object sender, EventArgs e)
        {
            ScreeningGroupEventArgs args = (ScreeningGroupEventArgs)e;
            Console.WriteLine("ChangeSGNameinUnscheduledViewCommand: ScreeningGroupId = {0}, ScreeningGroupName = {1}", args.ScreeningGroupId, args.ScreeningGroupName);
        }
    }

    public class HostWindow : Form
    {
        private readonly WorkItem root;
        private readonly MassScreeningType.MASS_SCREENING_GROUP_TYPERow groupType;
        /// <summary>
        /// Minimum keeps its default of 0, so the id fields give 0 to 1,000,000; only "New group"
        /// passes the -1 below.
        /// </summary>
        private readonly NumericUpDown groupId = new NumericUpDown { Maximum = 1000000, Value = 1 };
        private readonly NumericUpDown spsId = new NumericUpDown { Maximum = 1000000, Value = 1001 };

        public HostWindow(WorkItem root, MassScreeningType.MASS_SCREENING_GROUP_TYPERow groupType)
        {
            this.root = root;
            this.groupType = groupType;
            Text = "Filters module - " + groupType.NAME;
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(8) };
            panel.Controls.Add(CommandButton("New group", () => OpenGroup(DisplayState.Add, -1)));
            panel.Controls.Add(new Label { Text = "Group id", AutoSize = true });
            panel.Controls.Add(groupId);
            // The lambda reads groupId.Value at click time, not when the button is built.
            panel.Controls.Add(CommandButton("Edit group", () => OpenGroup(DisplayState.Edit, groupId.Value)));
            panel.Controls.Add(CommandButton("View group", () => OpenGroup(DisplayState.View, groupId.Value)));
            panel.Controls.Add(CommandButton("Master filters", () => Execute("OpenMasterFiltersCommand", EventArgs.Empty)));
            panel.Controls.Add(CommandButton("Filter templates", () => Execute("OpenScreeningGroupTemplatesCommand", EventArgs.Empty)));
            panel.Controls.Add(new Label { Text = "SPS id", AutoSize = true });
            panel.Controls.Add(spsId);
            // The arguments are built per click, from the SPS field and the group type row chosen
            // in Main.
            panel.Controls.Add(CommandButton("Letter preview", () => Execute("OpenPdfPreviewCommand", new OpenPdfPreviewEventArgs { SPSId = spsId.Value, SGTypeKey = groupType.SCREENING_GROUP_TYPE_KEY })));
            Controls.Add(panel);
            ClientSize = new System.Drawing.Size(200, 330);
        }

        private Button CommandButton(string text, Action action)
        {
            Button button = new Button { Text = text, Width = 160 };
            // The closure runs the action given for this button, so each button carries its own
            // command.
            button.Click += (sender, e) => action();
            return button;
        }

        private void OpenGroup(DisplayState state, decimal screeningGroupId)
        {
            ScreeningGroupEventArgs args = new ScreeningGroupEventArgs { State = state, ScreeningGroupId = screeningGroupId, ScreeningGroupTypeRow = groupType };
            Execute("OpenGroupCommand", args);
            // After Execute returns, args holds what the handlers wrote: for a create, the new
            // group's key, and GroupUpdated stays true unless a handler cleared it.
            Console.WriteLine("OpenGroupCommand: ScreeningGroupId = {0}, GroupUpdated = {1}", args.ScreeningGroupId, args.GroupUpdated);
        }

        private void Execute(string command, EventArgs args)
        {
            // The command is looked up by name in the root work item, and args is passed on, so a
            // handler can write results back into it.
            CustomCommandHelper.Execute(root.Commands[command], args);
        }
    }
}
