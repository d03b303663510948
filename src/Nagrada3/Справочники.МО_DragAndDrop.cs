/*
 * Backs several event handlers of the Справочники form. Approval-route points are taken out of
 * their group, and the factory grid is filtered by typed text within the selected territory.
 * M_MunObr records are added, edited and deleted in a two-level tree, and two factories are merged
 * by dragging one grid row onto another. M_MunObr changes go through a fresh context from
 * utils.get_context() and then rebuild treeView6 with buildMOtree. Factory and route changes use
 * the shared context_identity. The drag handlers share valueFromMouseDown and
 * dragBoxFromMouseDown: MouseDown sets them, and MouseMove and DragDrop read them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using nagrada3_vs2010net4cs.Universal_Tables;
using LinqKit;
using NPOI.HPSF;
using System.Collections.Generic;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Ent;

namespace Nagrada3
{
    public partial class Справочники : Form
    {
        /// <summary>
        /// Keeps the route point as a row and adds 1000 to its PointGroupNumber, so group 3 becomes
        /// 1003. The id is read by reflection from the binding source's current item, so the item
        /// only needs an int property named M_PointMarshrutID. A missing property, a non-int value
        /// or no matching row throws inside the try and is reported. On any error the handler
        /// returns without refreshing the route tree.
        /// </summary>
        private void button48_Click(object sender, EventArgs e)
        {
            if (bindingSourceМаршрутСогласования.Current == null) return;
            if (MessageBox.Show("Удалить запись из справочника ?", "Маршруты согласования", MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Question) == DialogResult.Cancel) return;
            try
            {
                object current = bindingSourceМаршрутСогласования.Current;
                PropertyInfo property = current.GetType().GetProperty("M_PointMarshrutID");
                object id = property.GetValue(current, null);
                M_PointMarshrutIdentity po =
                    context_identity.M_PointMarshrut.Where(pm => pm.M_PointMarshrutID == (int) id).First();
                po.PointGroupNumber = po.PointGroupNumber + 1000;
                context_identity.SaveChanges();
            }
            catch (Exception exe)
            {
                work_with_oledb.show_err_exception(exe);
                return;
            }
            updateМаршрутыСогласования(treeView5.SelectedNode);
        }

        /// <summary>
        /// Non-blank text replaces the grid's data with factories whose Name contains the text. The
        /// tree is disabled meanwhile so the territory scope cannot change under the filter.
        /// Clearing the text re-enables the tree and reloads the grid for the selected node.
        /// </summary>
        private void textBox4_TextChanged(object sender, EventArgs e)
        {
            if (textBox4.Text.Trim().Length > 0)
            {
                IOrderedQueryable<O_FactoryIdentity> factories = null;
                M_TerritoryIdentity terr = null;
                try
                {
                    // With no selected node, or a Tag that is not a territory, the cast throws and
                    // is swallowed, leaving terr null so the search spans all factories.
                    terr = (M_TerritoryIdentity) treeView3.SelectedNode.Tag;
                }
                catch (Exception)
                {
                }
                if (terr == null)
                {
                    factories = context_identity.O_Factory.Where(f => f.Name.IndexOf(textBox4.Text) >= 0).OrderBy(f => f.Name);
                }
                else if (terr.ParentID == null)
                {
                    // A top-level territory (ParentID null) matches factories in itself and in its
                    // direct child territories. A nested territory matches only its own factories.
                    factories =
                        context_identity.O_Factory.Where(
                            f =>
                            (f.M_TerritoryID == terr.M_TerritoryID || f.M_Territory.ParentID == terr.M_TerritoryID) &&
                            f.Name.IndexOf(textBox4.Text) >= 0).OrderBy(f => f.Name);
                }
                else
                {
                    factories =
                        context_identity.O_Factory.Where(
                            f => f.M_TerritoryID == terr.M_TerritoryID && f.Name.IndexOf(textBox4.Text) >= 0).OrderBy(
                                f => f.Name);
                }
                bindingSourceНаименованиеПредпрятияОрганизации.Position = 0;
                bindingSourceНаименованиеПредпрятияОрганизации.DataSource = factories.ToList();
                treeView3.Enabled = false;
            }
            else
            {
                treeView3.Enabled = true;
                updateНаименованиеПредпрятияОрганизацииDataGrid(treeView3.SelectedNode);
            }
        }

        /// <summary>
        /// Adds a top-level record: the dialog gets a new entity with a fresh Guid and mode 0, and
        /// the entity is saved only when the dialog sets result.
        /// </summary>
        private void button52_Click(object sender, EventArgs e)
        {
            МОДобавить f = new МОДобавить();
            f.munobr = new M_MunObr();
            f.munobr.M_MunObrID = Guid.NewGuid();
            f.mode = 0;
            f.ShowDialog();
            if (!f.result) return;
            try
            {
                Model1 newcontext = utils.get_context();
                newcontext.M_MunObr.Add(f.munobr);
                newcontext.SaveChanges();
            }
            catch (Exception exe)
            {
                work_with_oledb.show_err_exception(exe);
                return;
            }
            buildMOtree();
        }

        /// <summary>
        /// Deletes the selected record together with the rows whose IDParent is its id. Only that
        /// one level of children is queried. A top-level node gets a stronger warning because it
        /// may own children.
        /// </summary>
        private void button50_Click(object sender, EventArgs e)
        {
            if (treeView6.SelectedNode == null)
            {
                MessageBox.Show("Для удаления МО из списка выберите МО.", this.Text);
                return;
            }
            M_MunObr mo = (M_MunObr) treeView6.SelectedNode.Tag;
            if (mo == null) return;
            if (mo.IDParent == null)
            {
                if (
                    MessageBox.Show(
                        "Узел будет удален из справочника. \r\n\r\n Все подчиненные узлы также будут удалены. \r\n\r\n Подтверждаете ?", this.Text,MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                    return;
            }
            else
            {
                if (
                   MessageBox.Show(
                       "Узел Будет удален из справочника. \r\n\r\n Подтверждаете ?", this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                    return;
            }
                try
                {
                    Model1 newcontext = utils.get_context();
                    // The node's Tag entity comes from the context used by buildMOtree, so the
                    // children and the record itself are reloaded in this new context before being
                    // removed.
                    var children = from m in newcontext.M_MunObr where m.IDParent == mo.M_MunObrID select m;
                    foreach (M_MunObr mm in children)
                    {
                        newcontext.M_MunObr.Remove(mm);
                    }


                    newcontext.M_MunObr.Remove(
                        newcontext.M_MunObr.Where(m => m.M_MunObrID == mo.M_MunObrID).First());
                    newcontext.SaveChanges();
                }
                catch (Exception exe)
                {
                    // Errors here are shown as the bare exception message rather than through
                    // show_err_exception.
                    MessageBox.Show(exe.Message);
                    return;
                }

                buildMOtree();
            }

        /// <summary>
        /// Rebuilds treeView6 from scratch: top-level rows (IDParent null) ordered by Order, each
        /// followed by its direct children ordered by Order. Deeper rows are not shown. Every
        /// node's Tag holds the entity, which the add, edit and delete handlers read.
        /// </summary>
        private void buildMOtree()
        {
            treeView6.Nodes.Clear();
            Model1 newcontext = utils.get_context();
            var query = from m in newcontext.M_MunObr
                        where m.IDParent == null
                        orderby m.Order
                        select m;

            foreach (M_MunObr mo in query)
            {
                TreeNode node = treeView6.Nodes.Add(mo.Name);
                node.Tag = mo;
                var query2 = from m in newcontext.M_MunObr
                             where m.IDParent == mo.M_MunObrID
                             orderby m.Order
                             select m;
                foreach (M_MunObr mm in query2)
                {
                    TreeNode nn = node.Nodes.Add(mm.Name);
                    nn.Tag = mm;
                }
                node.ExpandAll();
            }
        }

        /// <summary>
        /// The dialog edits the tree's Tag entity in place. Only Name, CountPeople and Order are
        /// then copied onto the row reloaded in a new context, so other edited fields are not
        /// saved.
        /// </summary>
        private void button51_Click(object sender, EventArgs e)
        {
            if (treeView6.SelectedNode == null) return;
            МОДобавить f = new МОДобавить();
            f.mode = 1;
            f.munobr = (M_MunObr) treeView6.SelectedNode.Tag;
            f.ShowDialog();
            if (!f.result) return;
            try
            {
                Model1 newcontext = utils.get_context();
                M_MunObr mo = newcontext.M_MunObr.Where(m => m.M_MunObrID == f.munobr.M_MunObrID).First();
                mo.Name = f.munobr.Name;
                mo.CountPeople = f.munobr.CountPeople;
                mo.Order = f.munobr.Order;
                newcontext.SaveChanges();
            }
            catch (Exception exe)
            {
                work_with_oledb.show_err_exception(exe);
                return;
            }
            buildMOtree();
        }

        /// <summary>
        /// Adds a child under the selected node. Children are refused under a node that already has
        /// a parent, which keeps the tree at two levels. With nothing selected the handler returns
        /// silently.
        /// </summary>
        private void button53_Click(object sender, EventArgs e)
        {
            M_MunObr mo = null;
            Guid? parentid = null;
            if (treeView6.SelectedNode != null)
            {
                mo = (M_MunObr) treeView6.SelectedNode.Tag;
                if (mo.IDParent != null)
                {
                    MessageBox.Show("Невозможно добавить МО.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                parentid = mo.M_MunObrID;
            }
            else
            {
                return;
            }

            МОДобавить f = new МОДобавить();
            f.munobr = new M_MunObr();
            f.munobr.IDParent = parentid;
            f.munobr.M_MunObrID = Guid.NewGuid();
            f.mode = 0;
            f.ShowDialog();
            if (!f.result) return;
            try
            {
                Model1 newcontext = utils.get_context();
                newcontext.M_MunObr.Add(f.munobr);
                newcontext.SaveChanges();
            }
            catch (Exception exe)
            {
                work_with_oledb.show_err_exception(exe);
                return;
            }

            buildMOtree();
        }

        private void dataGridView13_DragEnter(object sender, DragEventArgs e)
        {
            // Copy is the only effect DoDragDrop offers from MouseMove, and DragDrop acts only on
            // Copy.
            e.Effect = DragDropEffects.Copy;

        }

        /// <summary>
        /// Dragging starts only while the left button is held and the pointer leaves the box
        /// centred on the press point. For example, with a 4×4 drag size and a press at (100,50),
        /// the box is (98,48,4,4). A move to (103,50) lies outside it (98+4=102) and starts the
        /// drag.
        /// </summary>
        private void dataGridView13_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left &&
                dragBoxFromMouseDown != Rectangle.Empty &&
                !dragBoxFromMouseDown.Contains(e.X, e.Y))
            {
                dataGridView13.DoDragDrop(
                  valueFromMouseDown, DragDropEffects.Copy);
            }
        }

        /// <summary>
        /// Takes the factory id from the bound list by the hit row index, so the grid's row order
        /// must match the list order and the DataSource must be an IList&lt;O_FactoryIdentity&gt;.
        /// A press on a header or outside the cells gives index -1 and clears the drag box, so no
        /// drag can start.
        /// </summary>
        private void dataGridView13_MouseDown(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo htInfo = dataGridView13.HitTest(e.X, e.Y);
            if (htInfo.RowIndex != -1 && htInfo.ColumnIndex != -1)
            {
                valueFromMouseDown = ((IList<O_FactoryIdentity>) bindingSourceНаименованиеПредпрятияОрганизации.DataSource).ToList()[htInfo.RowIndex].O_FactoryID;
                valueFromMouseDown_rowindex = htInfo.RowIndex;
                if (valueFromMouseDown != null)
                {
                    Size dragSize = SystemInformation.DragSize;
                    dragBoxFromMouseDown = new Rectangle(
                       new Point(e.X - (dragSize.Width / 2),
                       e.Y - (dragSize.Height / 2)), dragSize);
                }
            }
            else
                dragBoxFromMouseDown = Rectangle.Empty;

        }


        private void dataGridView13_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;

            // e.Y is in screen coordinates. Within 40 px of the top edge or 10 px of the bottom
            // edge, the grid scrolls one row per DragOver event while there is a row to scroll to.
            if (e.Y <= this.PointToScreen(new Point(dataGridView13.Location.X, dataGridView13.Location.Y)).Y + 40 && dataGridView13.FirstDisplayedScrollingRowIndex > 0)
                dataGridView13.FirstDisplayedScrollingRowIndex -= 1;
            if (e.Y >= this.PointToScreen(new Point(dataGridView13.Location.X + dataGridView13.Width, dataGridView13.Location.Y + dataGridView13.Height)).Y - 10 && dataGridView13.FirstDisplayedScrollingRowIndex < dataGridView13.RowCount - 1)
                dataGridView13.FirstDisplayedScrollingRowIndex += 1;
        }

        private void dataGridView13_DragDrop(object sender, DragEventArgs e)
        {
            // DragEventArgs carries screen coordinates, and HitTest needs client coordinates.
            Point clientPoint = dataGridView13.PointToClient(new Point(e.X, e.Y));
            if (e.Effect == DragDropEffects.Copy)
            {
                DataGridView.HitTestInfo htInfo = dataGridView13.HitTest(clientPoint.X, clientPoint.Y);
                if (htInfo.ColumnIndex != -1 && htInfo.RowIndex != -1)
                {
                    Guid act_o_factory_id =
                        ((IList<O_FactoryIdentity>) bindingSourceНаименованиеПредпрятияОрганизации.DataSource).ToList()
                            [htInfo.RowIndex].O_FactoryID;
                    // Dropping a factory onto its own row does nothing.
                    if (act_o_factory_id == (Guid) valueFromMouseDown)
                        return;
                    // The dialog receives the dragged factory as v1 and the drop target as v2.
                    // Result 1 keeps the target and deletes the dragged one, result 2 does the
                    // reverse, and any other result cancels.
                    ПредприятияОрганизации_DragAndDrop dial = new ПредприятияОрганизации_DragAndDrop();
                    dial.v1 = (Guid) valueFromMouseDown;
                    dial.v2 = act_o_factory_id;
                    dial.ShowDialog();
                    Guid work_factory_id_save, work_factory_id_del;
                    switch (dial.result)
                    {
                        case 1:
                            work_factory_id_save = dial.v2;
                            work_factory_id_del = dial.v1;
                            break;
                        case 2:
                            work_factory_id_save = dial.v1;
                            work_factory_id_del = dial.v2;
                            break;
                            default:
                            return;
                    }


                    // Cards and representations of the factory being deleted are pointed at the
                    // kept factory before it is removed. One SaveChanges then writes the
                    // reassignments and the delete together. Unlike the other handlers, no
                    // try/catch wraps this save.
                    var cards = context_identity.O_Uchkarta.Where(u=>u.O_FactoryID==work_factory_id_del);
                    foreach (O_UchkartaIdentity card in cards)
                    {
                        card.O_FactoryID = work_factory_id_save;
                    }
                    var representations = context_identity.O_Representation.Where(r => r.O_FactoryID == work_factory_id_del);
                    foreach (O_RepresentationIdentity r in representations)
                    {
                        r.O_FactoryID = work_factory_id_save;
                    }
                    context_identity.O_Factory.Remove(
                        context_identity.O_Factory.Where(f => f.O_FactoryID == work_factory_id_del).First());
                    context_identity.SaveChanges();
                    updateНаименованиеПредпрятияОрганизацииDataGrid(treeView3.SelectedNode);
                }
            }
        }

        /// <summary>
        /// Disposes the designer's components container on explicit disposal, then lets Form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
