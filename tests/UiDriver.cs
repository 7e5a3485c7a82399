/*
 * Opens a modal dialog through the caller's action while a WinForms timer, ticking every 150 ms on
 * the same thread, runs one step per tick on the last visible modal form. When the steps are used
 * up or one throws, the next tick closes the dialog and open returns; a failed step is rethrown
 * afterwards.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>Drives modal dialogs: while one is open, runs the steps on it, one per timer tick.</summary>
    public static class UiDriver
    {
        public static void Drive(Action open, params Action<Form>[] steps)
        {
            int next = 0;
            Exception failure = null;
            Timer timer = new Timer { Interval = 150 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
                // A tick with no modal form open does nothing, so the steps wait for the dialog to
                // appear.
                if (dialog == null) return;
                if (next < steps.Length && failure == null)
                {
                    // next advances even when the step throws, and the recorded failure stops any
                    // further steps.
                    try { steps[next++](dialog); }
                    catch (Exception ex) { failure = ex; }
                }
                else { timer.Stop(); dialog.Close(); }
            };
            timer.Start();
            // open blocks in the dialog's modal loop, which keeps dispatching the timer's ticks.
            open();
            timer.Stop();
            if (failure != null) throw new Exception("dialog step failed", failure);
        }

        public static Action<Form> Press(params string[] keys)
        {
            return form =>
            {
                foreach (string key in keys)
                    form.Controls.OfType<Button>().First(b => b.Text == key).PerformClick();
            };
        }

        /// <summary>Clicks a control the way the user does, through its OnClick.</summary>
        public static void Click(Control control)
        {
            // OnClick is protected, so reflection reaches it; it works on any control, while
            // PerformClick exists only on buttons.
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(control, new object[] { EventArgs.Empty });
        }
    }
}
