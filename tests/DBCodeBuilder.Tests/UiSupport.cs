using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrightIdeasSoftware;
using DBCodeBuilder.Core.Interfaces;
using DBCodeBuilder.UI;

namespace DBCodeBuilder.Tests
{
    /// <summary>Reaches the program's private controls and handlers, and answers its modal dialogs.</summary>
    internal static class Ui
    {
        private const BindingFlags Members = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, Members).GetValue(owner);
        }

        public static object Call(object owner, string method, params object[] arguments)
        {
            return owner.GetType().GetMethods(Members).Single(m => m.Name == method && m.GetParameters().Length == arguments.Length).Invoke(owner, arguments);
        }

        /// <summary>Clicks a menu item, or a button that the user has brought into view.</summary>
        public static void Click(object owner, string field)
        {
            object item = Get<object>(owner, field);
            if (item is ToolStripItem)
                ((ToolStripItem)item).PerformClick();
            else
                ((Button)item).PerformClick();
            Application.DoEvents();
        }

        /// <summary>Runs the action; each modal form it opens is handed, in turn, to the next answer.</summary>
        public static List<string> WithDialogs(Action action, params Action<Form>[] answers)
        {
            var seen = new List<string>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (dialog == null || seen.Count >= answers.Length)
                    return;
                FieldInfo message = dialog.GetType().GetField("msgbox_text", Members);
                seen.Add(dialog.Text + ": " + (message != null ? message.GetValue(dialog) : string.Join(" ", All(dialog).OfType<Label>().Select(l => l.Text))));
                answers[seen.Count - 1](dialog);
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
            }
            Application.DoEvents();
            return seen;
        }

        /// <summary>An answer that presses the dialog's button with this text.</summary>
        public static Action<Form> Press(string button)
        {
            return dialog => All(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
        }

        /// <summary>An answer to a file dialog: the file name typed in, then Save or Open.</summary>
        public static Action<Form> File(string path)
        {
            return dialog =>
            {
                All(dialog).OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList && c.GetType() == typeof(ComboBox)).Text = path;
                All(dialog).OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
            };
        }

        public static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                    yield return grandChild;
            }
        }

        /// <summary>Runs xdotool's commands on the X display while the window goes on handling its events.</summary>
        public static void XdoTool(string commands)
        {
            using (Process tool = Process.Start(new ProcessStartInfo("xdotool", commands) { UseShellExecute = false }))
            {
                while (!tool.HasExited)
                    Application.DoEvents();
            }
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(25);
            }
        }

        /// <summary>Chooses a schema and an object type in the selector.</summary>
        public static ObjectListView Browse(Main_Designer form, string owner, string objectType)
        {
            var selector = Get<ObjectSelector_Designer>(form, "objectSelector");
            Get<ComboBox>(selector, "cmBoxSchema").SelectedValue = owner;
            Get<ComboBox>(selector, "cmBoxObjectType").SelectedValue = objectType;
            Application.DoEvents();
            return Get<ObjectListView>(selector, "olvItems");
        }

        /// <summary>Drags the named objects of the selector's list onto the diagram at a point of the display.</summary>
        public static void Drop(Main_Designer form, Point at, params string[] names)
        {
            var list = Browse(form, Shop.Owner, "All");
            var dragged = list.Objects.Cast<IDbObjectModel>().Where(m => names.Contains(m.Name)).ToList();
            Point screen = Get<Control>(form, "dspTables").PointToScreen(at);
            Call(form, "displayer_DragDrop", form, new DragEventArgs(new OLVDataObject(dragged), 0, screen.X, screen.Y, DragDropEffects.Move, DragDropEffects.Move));
            Application.DoEvents();
        }
    }
}
