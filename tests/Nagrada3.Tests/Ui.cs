/*
 * Gives every test a new SQLite database built from the shipped script, answers modal windows from
 * a timer on the UI thread, and reaches the forms' non-public fields and methods by reflection.
 * Parallel test runs are turned off because DataDirectory is an AppDomain-wide setting and
 * Application.OpenForms lists every form in the process.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Nagrada3.Tests
{
    /// <summary>
    /// Test helpers: a fresh database from the shipped schema, answers to modal windows, and
    /// access to the forms' private members.
    /// </summary>
    static class Ui
    {
        public static void NewDatabase()
        {
            string dir = Path.Combine(Path.GetTempPath(), "nagrada3-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Connection strings written with |DataDirectory| resolve to this new folder, so each
            // test starts from its own database.
            AppDomain.CurrentDomain.SetData("DataDirectory", dir);
            using (SQLiteConnection connection = new SQLiteConnection("data source=" + Path.Combine(dir, "nagrada3.db")))
            {
                connection.Open();
                // The whole script runs as one command, and SQLite executes its statements in
                // turn.
                using (SQLiteCommand command = new SQLiteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "nagrada3.sql")), connection))
                {
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// When the next modal window of type T shows, runs answer on it (on the window's thread).
        /// </summary>
        public static void Answer<T>(Action<T> answer, string type_name = null) where T : Form
        {
            // The timer ticks on this thread's message loop, which keeps running inside
            // ShowDialog. Answer must therefore be called before the click that opens the window.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Modal && f.Visible && (type_name == null || f.GetType().Name == type_name));
                if (form == null) return;
                // Stopping and disposing before answer runs makes the handler fire once, even if
                // answer opens another window.
                timer.Stop();
                timer.Dispose();
                answer(form);
            };
            timer.Start();
        }

        /// <summary>Answers the next message box with result.</summary>
        public static void AnswerMessageBox(DialogResult result)
        {
            // Setting DialogResult closes a modal form, and ShowDialog returns that result.
            Answer<Form>(f => f.DialogResult = result, "MessageBoxForm");
        }

        public static T Get<T>(object target, string name)
        {
            // An unknown name makes GetField return null, and the call then fails with a
            // NullReferenceException.
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        public static void Set(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static).Invoke(target, args);
        }
    }
}
