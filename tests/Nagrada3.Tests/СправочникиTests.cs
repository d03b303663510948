/*
 * Drives the reference-book form Справочники on each tab: territories, organisations, award
 * classifier, approval route points and municipal formations. It clicks the form's private buttons
 * and sets its private controls, checks the tree, grid or binding list on screen, and reads the
 * stored rows back through a new context. Every dialog a click opens is answered by Ui.Answer or
 * Ui.AnswerMessageBox, registered just before that click.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ent;
using nagrada3_vs2010net4cs.Universal_Tables;
using Xunit;

namespace Nagrada3.Tests
{
    public class СправочникиTests
    {
        private static Справочники Open(int tab = 0)
        {
            Справочники f = new Справочники();
            // The form is shown modeless, so its controls get handles and the modal dialogs its
            // handlers open can run on this thread.
            f.Show();
            Ui.Get<TabControl>(f, "tabControl1").SelectedIndex = tab;
            return f;
        }

        private static void Click(Form f, string button)
        {
            Ui.Get<Button>(f, button).PerformClick();
        }

        private static TreeView Tree(Form f, string name)
        {
            return Ui.Get<TreeView>(f, name);
        }

        private static IList<T> List<T>(Form f, string binding_source)
        {
            // The cast holds only while the binding source's DataSource is a list of T.
            return (IList<T>)Ui.Get<BindingSource>(f, binding_source).DataSource;
        }

        [Fact]
        public void Territory_nodes_are_added_edited_and_deleted()
        {
            Ui.NewDatabase();
            Справочники f = Open();
            TreeView tree = Tree(f, "treeView2");
            tree.SelectedNode = tree.Nodes[0];
            // With the root selected, button38 adds a child named "Новый тер. субъект", and
            // selecting that child opens its editor panel.
            Click(f, "button38");
            tree.SelectedNode = tree.Nodes[0].Nodes[0];
            Assert.True(Ui.Get<Panel>(f, "panel17").Visible);
            Assert.Equal("Новый тер. субъект", Ui.Get<TextBox>(f, "textBox2").Text);
            Ui.Get<TextBox>(f, "textBox2").Text = "Заречный район";
            Ui.Get<TextBox>(f, "textBox1").Text = "123";
            // button49 stores the edited name and code, and reopening the form shows they reached
            // the database.
            Click(f, "button49");
            f.Close();

            f = Open();
            tree = Tree(f, "treeView2");
            Assert.Equal("Заречный район", tree.Nodes[0].Nodes[0].Text);
            tree.SelectedNode = tree.Nodes[0].Nodes[0];
            Assert.Equal("123", Ui.Get<TextBox>(f, "textBox1").Text);
            Ui.AnswerMessageBox(DialogResult.OK);
            // The delete waits for a confirmation box, answered OK. Afterwards the territory table
            // is back to a single row.
            Click(f, "button39");
            Assert.Empty(tree.Nodes[0].Nodes);
            Assert.Equal(1, new ContextIdentity().M_Territory.Count());
        }

        [Fact]
        public void Organisations_are_added_edited_searched_and_deleted()
        {
            Ui.NewDatabase();
            Data.Factory("Артель", Data.Territory("Заречный район"));
            Справочники f = Open(1);
            TreeView tree = Tree(f, "treeView3");
            tree.SelectedNode = tree.Nodes[0].Nodes[0];
            Ui.Answer<ПредприятияОрганизации>(d =>
            {
                d.Controls.OfType<TextBox>().Single().Text = "Завод";
                // AcceptButton reaches the dialog's confirm button without relying on its field
                // name.
                d.AcceptButton.PerformClick();
            });
            Click(f, "button40");
            DataGridView grid = Ui.Get<DataGridView>(f, "dataGridView13");
            Assert.Equal(new[] { "Артель", "Завод" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
            O_FactoryIdentity factory = List<O_FactoryIdentity>(f, "bindingSourceНаименованиеПредпрятияОрганизации")[1];
            // With no sphere chosen in the dialog, the organisation gets the sphere "Другие" and
            // the territory of the selected tree node.
            Assert.Equal("Другие", factory.M_SferaDeyat.Name);
            Assert.Equal(tree.Nodes[0].Nodes[0].Tag, factory.M_Territory);
            // This makes the new organisation current, so it is the row that button41 edits and
            // button42 later deletes.
            Ui.Get<BindingSource>(f, "bindingSourceНаименованиеПредпрятияОрганизации").Position = 1;

            Ui.Answer<ПредприятияОрганизации>(d =>
            {
                d.Controls.OfType<TextBox>().Single().Text = "Механический завод";
                d.AcceptButton.PerformClick();
            });
            Click(f, "button41");
            Assert.Equal("Механический завод", new ContextIdentity().O_Factory.Find(factory.O_FactoryID).Name);

            // The search matches part of the name regardless of case, and the district tree stays
            // disabled while a search is active.
            Ui.Get<TextBox>(f, "textBox4").Text = "меха";
            Assert.Equal("Механический завод", grid.Rows.Cast<DataGridViewRow>().Single().Cells[0].Value);
            Assert.False(tree.Enabled);

            Ui.AnswerMessageBox(DialogResult.OK);
            Click(f, "button42");
            Assert.Equal(new[] { "Артель" }, new ContextIdentity().O_Factory.Select(o => o.Name));
        }

        [Fact]
        public void Dropping_one_organisation_on_its_duplicate_merges_them()
        {
            Ui.NewDatabase();
            Guid district = Data.Territory("Заречный район");
            Guid dragged = Data.Factory("Завод №1", district);
            Guid target = Data.Factory("Завод N1", district);
            Guid client = Data.Person("Петров");
            // Each organisation has one card of the same person, so the merge must move a card as
            // well as delete a row.
            Data.Card(client, 1, null, factory: dragged);
            Data.Card(client, 1, null, factory: target);
            Справочники f = Open(1);
            TreeView tree = Tree(f, "treeView3");
            tree.SelectedNode = tree.Nodes[0].Nodes[0];
            DataGridView grid = Ui.Get<DataGridView>(f, "dataGridView13");
            // Dragged over the top edge, then twice over the bottom edge, the grid scrolls only
            // within its two rows.
            Assert.Equal(new[] { 0, 1, 1 }, new[] { 0, 10000, 10000 }.Select(y =>
            {
                // OnDragOver is protected, so it is called by reflection. DragEventArgs carries
                // screen coordinates, where y = 0 lies above the grid and 10000 lies below it.
                Ui.Call(grid, "OnDragOver", new DragEventArgs(new DataObject(), 0, 0, y, DragDropEffects.Copy, DragDropEffects.Copy));
                return grid.FirstDisplayedScrollingRowIndex;
            }).ToArray());
            // The drag source that the form would record on mouse down is set directly to the
            // dragged organisation's id.
            Ui.Set(f, "valueFromMouseDown", (Guid?)dragged);
            // Dropped on its own row ("Завод №1" is the second), it opens no dialog: this answer is
            // for the drop on its duplicate.
            Ui.Answer<ПредприятияОрганизации_DragAndDrop>(d => Ui.Get<Button>(d, "button1").PerformClick());
            foreach (int row in new[] { 1, 0 })
            {
                Rectangle cell = grid.GetCellDisplayRectangle(0, row, false);
                // Each drop point sits 5 pixels into the row's first cell, converted to screen
                // coordinates.
                Point drop = grid.PointToScreen(new Point(cell.X + 5, cell.Y + 5));
                Ui.Call(grid, "OnDragDrop", new DragEventArgs(new DataObject(), 0, drop.X, drop.Y, DragDropEffects.Copy, DragDropEffects.Copy));
                // A drop on row 1 leaves both organisations (1+1 = 2), and a drop on row 0 merges
                // them, leaving 1.
                Assert.Equal(1 + row, new ContextIdentity().O_Factory.Count());
            }
            ContextIdentity context = new ContextIdentity();
            Assert.Equal(new[] { target }, context.O_Factory.Select(o => o.O_FactoryID));
            // Every card now points at the surviving organisation, and the form's own list shows
            // only that one.
            Assert.All(context.O_Uchkarta.ToList(), u => Assert.Equal(target, u.O_FactoryID));
            Assert.Equal(new[] { target }, List<O_FactoryIdentity>(f, "bindingSourceНаименованиеПредпрятияОрганизации").Select(o => o.O_FactoryID));
        }

        [Fact]
        public void Classifier_awards_are_added_with_the_next_key_edited_and_deleted()
        {
            Ui.NewDatabase();
            Data.Nagr(7, "Орден Почета");
            Справочники f = Open(2);
            TreeView tree = Tree(f, "treeView4");
            TreeNode founder = tree.Nodes[0].Nodes[0].Nodes[0];
            Assert.Equal("Президент Российской Федерации", founder.Text);
            tree.SelectedNode = founder;
            Ui.Answer<НаградыКлассификатор>(d =>
            {
                Ui.Get<TextBox>(d, "textBox1").Text = "Медаль Ушакова";
                Ui.Get<TextBox>(d, "textBox2").Text = "М-1";
                Ui.Get<ComboBox>(d, "comboBox1").SelectedIndex = 1;
                d.AcceptButton.PerformClick();
            });
            string log = "";
            // Every line the form's context logs is collected so the insert can be checked.
            Ui.Get<ContextIdentity>(f, "context_identity").Database.Log = line => log += line;
            Click(f, "button43");
            int on = log.IndexOf("M_Nagr ON"), off = log.IndexOf("M_Nagr OFF");
            // The log between the "M_Nagr ON" and "M_Nagr OFF" entries must show no closed
            // connection, so those statements run on one open connection.
            Assert.DoesNotContain("Closed connection", log.Substring(on, off - on));
            M_NagrIdentity added = new ContextIdentity().M_Nagr.Single(n => n.Name == "Медаль Ушакова");
            // Award 7 is already stored, so the new award takes key 7 + 1 = 8.
            Assert.Equal(8, added.M_NagrID);
            Assert.Equal(new object[] { 2, 1, 1, 1, "М-1" }, new object[] { added.M_NagrKatID, added.M_NagrUchID, added.M_NagrVidID, added.M_NagrVidRealizID, added.Cod });
            // The founder node then holds both category nodes, and sorting descending makes the
            // check independent of tree order.
            Assert.Equal(new[] { "Ордена", "Медали" }, tree.Nodes[0].Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).OrderByDescending(n => n));

            tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0];
            // Position 0 makes the new award current, and the edit dialog opens already filled
            // with its name.
            Ui.Get<BindingSource>(f, "bindingSourceКлассификатор").Position = 0;
            Ui.Answer<НаградыКлассификатор>(d =>
            {
                Assert.Equal("Медаль Ушакова", Ui.Get<TextBox>(d, "textBox1").Text);
                Ui.Get<TextBox>(d, "textBox1").Text = "Медаль Нахимова";
                d.AcceptButton.PerformClick();
            });
            Click(f, "button44");
            Assert.Equal("Медаль Нахимова", new ContextIdentity().M_Nagr.Find(8).Name);

            tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0];
            Ui.AnswerMessageBox(DialogResult.OK);
            Click(f, "button45");
            // Deleting after OK leaves only the seeded award 7.
            Assert.Equal(new[] { 7 }, new ContextIdentity().M_Nagr.Select(n => n.M_NagrID));

            tree.SelectedNode = tree.Nodes[1].Nodes[0].Nodes[0];
            // No answer is registered here, so this click on a node under the second root must
            // return without opening a modal window and without throwing.
            Click(f, "button44");
        }

        [Fact]
        public void Route_points_are_added_edited_and_deleted()
        {
            Ui.NewDatabase();
            Справочники f = Open(3);
            TreeView tree = Tree(f, "treeView5");
            tree.SelectedNode = tree.Nodes[1];
            Ui.Answer<МаршрутыСогласования>(d =>
            {
                Ui.Get<TextBox>(d, "textBox1").Text = "Отдел кадров";
                Ui.Get<NumericUpDown>(d, "numericUpDown1").Value = 2;
                d.AcceptButton.PerformClick();
            });
            Click(f, "button46");
            M_PointMarshrutIdentity point = List<M_PointMarshrutIdentity>(f, "bindingSourceМаршрутСогласования").Single();
            // The added point is expected to carry M_NagrVidID 2 along with group number 2 from
            // numericUpDown1.
            Assert.Equal(new object[] { "Отдел кадров", 2, 2 }, new object[] { point.Name, point.PointGroupNumber, point.M_NagrVidID });

            Ui.Answer<МаршрутыСогласования>(d =>
            {
                Ui.Get<TextBox>(d, "textBox1").Text = "Юридический отдел";
                d.AcceptButton.PerformClick();
            });
            Click(f, "button47");
            Assert.Equal("Юридический отдел", new ContextIdentity().M_PointMarshrut.Single().Name);

            Ui.AnswerMessageBox(DialogResult.OK);
            Click(f, "button48");
            Assert.Empty(List<M_PointMarshrutIdentity>(f, "bindingSourceМаршрутСогласования"));
            // Deleting removes the point from the route list but keeps its row, with the group
            // number raised by 1000, so 2 becomes 1002.
            Assert.Equal(1002, new ContextIdentity().M_PointMarshrut.Single().PointGroupNumber);
        }

        [Fact]
        public void Municipal_formations_are_added_as_root_and_child_edited_and_deleted_with_children()
        {
            Ui.NewDatabase();
            Справочники f = Open(4);
            TreeView tree = Tree(f, "treeView6");
            Ui.Answer<МОДобавить>(d =>
            {
                Ui.Get<TextBox>(d, "textBox1").Text = "Город";
                Ui.Get<NumericUpDown>(d, "numericUpDown1").Value = 5000;
                d.AcceptButton.PerformClick();
            });
            // button52 adds a root formation of 5000 people, and button53 then adds a child under
            // the selected root.
            Click(f, "button52");
            tree.SelectedNode = tree.Nodes[0];
            Ui.Answer<МОДобавить>(d =>
            {
                Ui.Get<TextBox>(d, "textBox1").Text = "Поселок";
                d.AcceptButton.PerformClick();
            });
            Click(f, "button53");
            Assert.Equal("Поселок", tree.Nodes[0].Nodes[0].Text);

            tree.SelectedNode = tree.Nodes[0].Nodes[0];
            Ui.Answer<МОДобавить>(d =>
            {
                Ui.Get<TextBox>(d, "textBox1").Text = "Село";
                Ui.Get<NumericUpDown>(d, "numericUpDown2").Value = 3;
                d.AcceptButton.PerformClick();
            });
            // button51 edits the selected child, so the only row with a parent is now "Село", with
            // order 3, under the root.
            Click(f, "button51");
            M_MunObr child = utils.get_context().M_MunObr.Single(m => m.IDParent != null);
            Assert.Equal(new object[] { "Село", 3, ((M_MunObr)tree.Nodes[0].Tag).M_MunObrID }, new object[] { child.Name, child.Order, child.IDParent });
            Assert.Equal(5000, ((M_MunObr)tree.Nodes[0].Tag).CountPeople);

            tree.SelectedNode = tree.Nodes[0];
            Ui.AnswerMessageBox(DialogResult.OK);
            // Deleting the root after OK removes its child too, both from the tree and from the
            // table.
            Click(f, "button50");
            Assert.Empty(tree.Nodes);
            Assert.Empty(utils.get_context().M_MunObr);
        }
    }
}
