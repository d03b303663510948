/*
 * Unit tests for the filter settings class фильтр_параметры and for the PerformSafely extension on
 * controls. The filter tests check which fields update_dt, init and CopyFrom change. The thread
 * test calls PerformSafely from a worker thread while the form's own thread keeps handling
 * messages, then checks which thread the action ran on.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Nagrada3Filter;
using Xunit;

namespace Nagrada3.Tests
{
    public class Nagrada3FilterTests
    {
        [Fact]
        public void Init_resets_everything_and_update_dt_moves_only_the_period()
        {
            фильтр_параметры p = new фильтр_параметры();
            p.M_NagrID = 5;
            p.M_NagrVidID = 2;
            p.O_FactoryID = Guid.NewGuid();
            p.orgpower_checked_indexes.Add(3);
            p.показать_500 = true;
            // update_dt moves _from to the first day of the current month and leaves the other
            // settings alone.
            p.update_dt();
            DateTime first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            Assert.Equal(first, p._from);
            Assert.Equal(5, p.M_NagrID);
            // init sets the same period and resets every other setting.
            p.init();
            Assert.Equal(first, p._from);
            // _to is checked within a range rather than for an exact value, since it is taken from
            // the clock at the time init runs.
            Assert.True(p._to <= DateTime.Now && p._to > first.AddSeconds(-1));
            // The reset values: no award (-1), no kind (-1), no factory, показать_500 off, and an
            // empty authority list.
            Assert.Equal(new object[] { -1, -1, Guid.Empty, false, 0 }, new object[] { p.M_NagrID, p.M_NagrVidID, p.O_FactoryID, p.показать_500, p.orgpower_checked_indexes.Count });
        }

        [Fact]
        public void CopyFrom_copies_the_list_items_not_the_list()
        {
            фильтр_параметры source = new фильтр_параметры();
            source._from = new DateTime(2020, 1, 1);
            source.M_NagrID = 7;
            source.orgpower_checked_indexes.Add(2);
            фильтр_параметры copy = new фильтр_параметры();
            // The copy's existing item 9 must be replaced, not added to.
            copy.orgpower_checked_indexes.Add(9);
            copy.CopyFrom(source);
            // Changing the source after copying must not reach the copy, so the copy has its own
            // list.
            source.orgpower_checked_indexes.Add(4);
            Assert.Equal(new[] { 2 }, copy.orgpower_checked_indexes);
            Assert.Equal(new DateTime(2020, 1, 1), copy._from);
            Assert.Equal(7, copy.M_NagrID);
        }

        [Fact]
        public void PerformSafely_runs_the_action_on_the_controls_own_thread()
        {
            Form form = new Form();
            form.Show();
            int owner = Thread.CurrentThread.ManagedThreadId;
            int ran_on = 0;
            Exception error = null;
            Thread other = new Thread(() =>
            {
                try { form.PerformSafely(() => ran_on = Thread.CurrentThread.ManagedThreadId); }
                catch (Exception e) { error = e; }
            });
            other.Start();
            // The worker is not joined; the owner thread pumps messages with DoEvents so that a
            // call sent to it can finish while the worker waits.
            while (other.IsAlive)
            {
                Application.DoEvents();
            }
            Assert.Null(error);
            Assert.Equal(owner, ran_on);
            // The overload that takes an argument passes 42 to the action; here it is called from
            // the owner thread.
            form.PerformSafely(p => ran_on = p, 42);
            Assert.Equal(42, ran_on);
            form.Close();
        }
    }
}
