using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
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
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Filters.Tests
{
    /// <summary>
    /// The root work item as the example shell sets it up, on a fresh copy of the seed data, with
    /// the module loaded and the shell's own commands recorded.
    /// </summary>
    public class Shell
    {
        public Shell(decimal groupTypeKey = 1)
        {
            MassScreeningType groupTypes = new MassScreeningType();
            RISDataStore.getInstance().loadLookupTable(groupTypes);
            GroupType = (MassScreeningType.MASS_SCREENING_GROUP_TYPERow)groupTypes.MASS_SCREENING_GROUP_TYPE.Rows.Find(groupTypeKey);
            Root.Services.Add<IFilterData>(BackEnd);
            Root.Services.Add<IAdminGroupsService>(BackEnd);
            Root.State["ScreeningGroupTypeKey"] = GroupType.SCREENING_GROUP_TYPE_KEY;
            Root.State["ScreeningGroupTypeRow"] = GroupType;
            Commands = Root.Items.AddNew<ShellCommands>();
            Root.Items.AddNew<FiltersModuleInit>().Load();
        }

        public WorkItem Root { get; } = new WorkItem();
        public FilterDataService BackEnd { get; } = new FilterDataService();
        public MassScreeningType.MASS_SCREENING_GROUP_TYPERow GroupType { get; }
        public ShellCommands Commands { get; }

        public void Execute(string command, EventArgs e)
        {
            CustomCommandHelper.Execute(Root.Commands[command], e);
        }

        public MassSchedulingFilterGroups Stored => BackEnd.GetFilterGroupsByType(GroupType.SCREENING_GROUP_TYPE_KEY);
    }

    public class ShellCommands
    {
        public List<DistributeMassCallInLettersEventArgs> Distributions { get; } = new List<DistributeMassCallInLettersEventArgs>();
        public List<ScreeningGroupEventArgs> Renames { get; } = new List<ScreeningGroupEventArgs>();

        [CommandHandler("DistributeMassReportsCommand")]
        public void DistributeMassReports(object sender, EventArgs e)
        {
            Distributions.Add((DistributeMassCallInLettersEventArgs)e);
            ((DistributeMassCallInLettersEventArgs)e).Distributed = true;
        }

        [CommandHandler("ChangeSGNameinUnscheduledViewCommand")]
        public void ChangeSGNameinUnscheduledView(object sender, EventArgs e)
        {
            Renames.Add((ScreeningGroupEventArgs)e);
        }
    }

    /// <summary>
    /// Acts as the user on the modal windows a call opens: each step waits until the top window
    /// is one it matches, then acts on it; a step may open further windows for the next steps.
    /// </summary>
    public static class User
    {
        public class Step
        {
            public Func<Form, bool> Matches;
            public Action<Form> Act;
        }

        public static void Run(Action call, params Step[] steps)
        {
            Queue<Step> pending = new Queue<Step>(steps);
            Exception failure = null;
            DateTime deadline = DateTime.Now.AddSeconds(30);
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault(form => form.Visible);
                    if (failure == null && DateTime.Now > deadline)
                    {
                        // A window that no step matches fails the call instead of leaving it open.
                        failure = new TimeoutException("No step acted on the window \"" + top?.Text + "\"");
                    }
                    if (failure != null)
                    {
                        // A step failed: hide the windows so that the call returns, even where closing one throws.
                        top?.Hide();
                    }
                    else if (top != null && pending.Count > 0 && pending.Peek().Matches(top))
                    {
                        // Acted on after the tick returns, so a window the act opens gets ticks too.
                        Step step = pending.Dequeue();
                        top.BeginInvoke(new Action(() =>
                        {
                            try
                            {
                                step.Act(top);
                            }
                            catch (Exception ex)
                            {
                                failure = ex;
                            }
                        }));
                    }
                };
                timer.Start();
                call();
            }
            if (failure != null)
            {
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
            Assert.Empty(pending);
        }

        public static Step On<TForm>(Action<TForm> act) where TForm : Form
        {
            return new Step { Matches = form => form is TForm, Act = form => act((TForm)form) };
        }

        /// <summary>Clicks the button with that text in the window with that title.</summary>
        public static Step Click(string title, string button)
        {
            return new Step { Matches = form => form.Text == title && Button(form, button) != null, Act = form => Button(form, button).PerformClick() };
        }

        /// <summary>Answers the message that contains the text with the button.</summary>
        public static Step Answer(string text, string button)
        {
            return new Step
            {
                Matches = form => Find<Label>(form, label => label.Text.Contains(text)) != null && Button(form, button) != null,
                Act = form => Button(form, button).PerformClick(),
            };
        }

        public static Button Button(Control parent, string text)
        {
            return Find<Button>(parent, button => button.Text == text);
        }

        public static TControl Find<TControl>(Control parent, Func<TControl, bool> match) where TControl : Control
        {
            foreach (Control child in parent.Controls)
            {
                TControl found = child is TControl typed && match(typed) ? typed : Find(child, match);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public static TControl Named<TControl>(Control parent, string name) where TControl : Control
        {
            return (TControl)parent.Controls.Find(name, true).Single();
        }
    }
}
