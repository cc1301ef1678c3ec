/*
 * Reaches FormEditor's private handlers and fields by reflection and answers its modal dialogs.
 * ShowDialog and message boxes block the test thread while pumping messages, so WhenOpen arms a
 * WinForms timer beforehand; its ticks run inside that modal loop and act on the dialog once it is
 * visible. Editor sets the invariant culture so that number text such as "0.5" parses and saves
 * the same on every machine.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using FendeVel;

namespace FendeVel.Tests
{
    /// <summary>Reaches the program's private handlers and fields, and drives its modal dialogs.</summary>
    static class Ui
    {
        /// <summary>
        /// Only instance members are searched, public or not.
        /// </summary>
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        public static object Call(object o, string name, params object[] args) =>
            o.GetType().GetMethod(name, Any).Invoke(o, args);

        public static T Get<T>(object o, string name) => (T)o.GetType().GetField(name, Any).GetValue(o);

        public static void Set(object o, string name, object value) => o.GetType().GetField(name, Any).SetValue(o, value);

        /// <summary>
        /// The arguments are the left button, a click count that defaults to 1, the position and a
        /// wheel delta of 0.
        /// </summary>
        public static MouseEventArgs Mouse(int x, int y, int clicks = 1) => new MouseEventArgs(MouseButtons.Left, clicks, x, y, 0);

        public static void Down(FormEditor f, int x, int y) => Call(f, "panelNetEditor_MouseDown", null, Mouse(x, y));
        public static void Move(FormEditor f, int x, int y) => Call(f, "panelNetEditor_MouseMove", null, Mouse(x, y));
        public static void Up(FormEditor f, int x, int y) => Call(f, "panelNetEditor_MouseUp", null, Mouse(x, y));

        public static void Menu(FormEditor f, string handler) => Call(f, handler, null, EventArgs.Empty);

        /// <summary>Once a visible form that <paramref name="match"/> accepts is open, runs <paramref name="act"/> on it.</summary>
        public static void WhenOpen(Func<Form, bool> match, Action<Form> act)
        {
            // The timer checks every 50 ms for a matching form.
            var t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.Visible && match(f))
                    {
                        // Stopping before act makes act run only once. act may itself block in a
                        // nested modal loop, where the timer would otherwise keep firing.
                        t.Stop();
                        t.Dispose();
                        act(f);
                        return;
                    }
                }
            };
            t.Start();
        }

        /// <summary>Answers the next file dialog with a full path, as a user typing it and pressing Open or Save.</summary>
        public static void AnswerFileDialog(FormEditor editor, FileDialog dialog, string path)
        {
            // The name is set in advance so that the simulated Open or Save press accepts this
            // path.
            dialog.FileName = path;
            // The first visible form other than the editor is taken to be the file dialog, and the
            // press goes through FileDialog's non-public Open/Save handler.
            WhenOpen(f => f != editor, f =>
                typeof(FileDialog).GetMethod("OnClickOpenSaveButton", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(dialog, new object[] { null, EventArgs.Empty }));
        }

        /// <summary>Closes the next message box and returns, through the callback, the text it showed.</summary>
        public static void CloseMessageBox(FormEditor editor, Action<string> shown)
        {
            // Every non-empty string field that differs from the box's caption is passed on, so
            // callers keep the first one with shown ?? s.
            WhenOpen(f => f != editor && f.GetType().Name.Contains("MessageBox"), f =>
            {
                foreach (FieldInfo fi in f.GetType().GetFields(Any))
                    if (fi.FieldType == typeof(string) && fi.GetValue(f) is string s && s.Length > 0 && s != f.Text)
                        shown(s);
                f.Close();
            });
        }

        public static FormEditor Editor()
        {
            // The culture is fixed before the form is built, so the form's parsing and formatting
            // use '.' as the decimal point.
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            var f = new FormEditor();
            // The form is shown so that its controls exist and the timer-driven helpers can find
            // it among the open forms.
            f.Show();
            return f;
        }

        public static Neuron N(FormEditor f, object key) => (Neuron)f.neurons[key];
    }
}
