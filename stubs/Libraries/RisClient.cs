// Stand-in for the RIS client libraries (Velneto.RISr2 r2Common, Lib): translation, message boxes, colours, tool tips and logging.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolTip;
using Velneto.RISr2.r2Common.ControlIntercept;

namespace Velneto.RISr2.r2Common.ControlIntercept
{
    public static class GUIIntercept
    {
        /// <summary>The user's language is English, so the text is its own translation.</summary>
        public static string ApplyTranslation(string text)
        {
            return text;
        }
    }
}

namespace Velneto.RISr2.r2Common.Utils
{
    public class ColourManager
    {
        private static readonly ColourManager instance = new ColourManager();

        public static ColourManager getInstance()
        {
            return instance;
        }

        public Color BackColour => SystemColors.Control;
    }
}

namespace Velneto.RISr2.r2Common.Controls
{
    /// <summary>
    /// Modal message boxes. The static forms answer with a DialogResult; an instance shows custom
    /// buttons and answers with the value paired with the button pressed. Localize means the text
    /// is translated first.
    /// </summary>
    public class MessageBoxCS
    {
        private readonly List<KeyValuePair<string, string>> buttons = new List<KeyValuePair<string, string>>();

        public string Text { get; set; }
        public string Caption { get; set; }

        public void AddButton(string caption, string value)
        {
            buttons.Add(new KeyValuePair<string, string>(caption, value));
        }

        public string Show()
        {
            int pressed = Ask(Text, Caption, buttons.Select(button => GUIIntercept.ApplyTranslation(button.Key)).ToArray());
            return pressed < 0 ? null : buttons[pressed].Value;
        }

        public static DialogResult Show(string text)
        {
            return Show(text, string.Empty);
        }

        public static DialogResult Show(string text, string caption)
        {
            return Show(text, caption, MessageBoxButtons.OK);
        }

        public static DialogResult Show(string text, string caption, bool localize)
        {
            return Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, localize);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return Show(text, caption, buttons, MessageBoxIcon.None);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(text, caption, buttons, icon, true);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool localize)
        {
            if (localize)
            {
                text = GUIIntercept.ApplyTranslation(text);
                caption = GUIIntercept.ApplyTranslation(caption);
            }
            // "YesNo" gives Yes and No, "OKCancel" gives OK and Cancel, and so on.
            DialogResult[] results = Regex.Split(buttons.ToString(), "(?<!^)(?=[A-Z][a-z])")
                .Select(name => (DialogResult)Enum.Parse(typeof(DialogResult), name)).ToArray();
            int pressed = Ask(text, caption, results.Select(result => GUIIntercept.ApplyTranslation(result.ToString())).ToArray());
            // Closing the box without a button counts as its last button: No, Cancel or OK.
            return pressed < 0 ? results.Last() : results[pressed];
        }

        public static void ShowException(IWin32Window owner, Exception ex, string caption, string text)
        {
            Show(GUIIntercept.ApplyTranslation(text) + Environment.NewLine + ex.Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error, false);
        }

        /// <summary>Shows the text with one button per caption; returns the index pressed, or -1.</summary>
        private static int Ask(string text, string caption, string[] captions)
        {
            using (Form box = new Form())
            {
                box.Text = caption;
                box.FormBorderStyle = FormBorderStyle.FixedDialog;
                box.StartPosition = FormStartPosition.CenterScreen;
                box.MinimizeBox = box.MaximizeBox = box.ShowInTaskbar = false;
                Label label = new Label { Text = text, Dock = DockStyle.Fill, Padding = new Padding(12) };
                FlowLayoutPanel buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
                int pressed = -1;
                for (int i = captions.Length - 1; i >= 0; i--)
                {
                    int index = i;
                    Button button = new Button { Text = captions[i], AutoSize = true };
                    button.Click += (sender, e) => { pressed = index; box.Close(); };
                    buttonPanel.Controls.Add(button);
                }
                box.Controls.Add(label);
                box.Controls.Add(buttonPanel);
                box.ClientSize = new Size(460, Math.Max(110, label.GetPreferredSize(new Size(436, 0)).Height + 60));
                box.ShowDialog();
                return pressed;
            }
        }
    }

    /// <summary>Adds titled tool tips to controls through the form's tool tip manager.</summary>
    public class UltraToolTipR2
    {
        private readonly UltraToolTipManager manager;

        public UltraToolTipR2(UltraToolTipManager manager)
        {
            this.manager = manager;
        }

        public void AddToolTip(Control control, string title, string text)
        {
            manager.ToolTip.SetToolTip(control, GUIIntercept.ApplyTranslation(title) + Environment.NewLine + GUIIntercept.ApplyTranslation(text));
        }
    }
}

namespace Velneto.RISr2.Lib.LogWriter
{
    public static class LogManager
    {
        /// <summary>The log4net logger of that name.</summary>
        public static log4net.ILog GetCachedLogger(string name)
        {
            return log4net.LogManager.GetLogger(name);
        }
    }
}
