/*
 * Builds and handles several tabs of the reference-data window: the territory structure,
 * enterprises by territory, the award classifier and approval routes per award kind. Every handler
 * works through the shared context_identity. Tree and grid builders query it, dialogs receive it
 * or its tracked entities, and add, edit and delete handlers call SaveChanges and then rebuild the
 * affected tree or grid. Tree nodes carry entities or IDs in Tag, and handlers tell the levels
 * apart by the Tag's type and the parent's Tag. The click handlers therefore rely on the level
 * order that the update methods build.
 */
namespace Nagrada3 {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using nagrada3_vs2010net4cs.Universal_Tables;

    
    
    public partial class Справочники : Form {
        
        /// <summary>
        /// Обновляет дерево : ТерриториальнаяПривязка_Структура
        /// </summary>
        private void updateТерриторияСтруктура() {
            // Roots are the main territories. A dependent one is attached only when its ParentID
            // equals a root's ID, so the tree has exactly two levels, and a dependent whose parent
            // is also dependent is not shown.
            var main_ter = from ter in context_identity.M_Territory
                           where ter.IsMainTer == true
                           orderby ter.Name_Ip
                           select ter;
            var dep_ter = from ter in context_identity.M_Territory
                          where ter.IsMainTer == false
                          orderby ter.Name_Ip
                          select ter;
            treeView2.Nodes.Clear();
            foreach (var n in main_ter) {
                treeView2.Nodes.Add(n.Name_Ip).Tag = n;
            }
            foreach (TreeNode n in this.treeView2.Nodes) {
                // dep_ter is a deferred query, so it runs against the database again for each root
                // node.
                foreach (var t in dep_ter) {
                    if (((M_TerritoryIdentity)n.Tag).M_TerritoryID == t.ParentID) {
                        n.Nodes.Add(t.Name_Ip).Tag = t;
                    }
                }
            }
            // Rebuilding drops the selection, so the edit panel is hidden rather than left showing
            // a record that is no longer selected.
            panel17.Visible = false;
        }
        /// <summary>
        /// Обновляет дерево : ТерриториальнаяПривязка_ПредприятияОрганизации
        /// </summary>
        private void updateПредприятииОрганизации() {
            // Same two-level build as updateТерриторияСтруктура, applied to the enterprise tab's
            // tree; panel17 is not touched.
            var main_ter = from ter in context_identity.M_Territory
                           where ter.IsMainTer == true
                           orderby ter.Name_Ip
                           select ter;
            var dep_ter = from ter in context_identity.M_Territory
                          where ter.IsMainTer == false
                          orderby ter.Name_Ip
                          select ter;
            treeView3.Nodes.Clear();
            foreach (var n in main_ter) {
                treeView3.Nodes.Add(n.Name_Ip).Tag = n;
            }
            foreach (TreeNode n in this.treeView3.Nodes) {
                foreach (var t in dep_ter) {
                    if (((M_TerritoryIdentity)n.Tag).M_TerritoryID == t.ParentID) {
                        n.Nodes.Add(t.Name_Ip).Tag = t;
                    }
                }
            }
        }
        /// <summary>
        /// Устанавливает значение Tag у формы с структурой : ТерриториальнаяПривязка_Структура/Save
        /// </summary>
        private void setТерриториальнаяПривязка_Структура_ControlsTag(object tag) {
            // textBox1.Tag is what button49_Click reads as the record to save, and null there
            // makes Сохранить do nothing. numericUpDown1 gets 0, not the record.
            textBox2.Tag = tag;
            textBox3.Tag = tag;
            textBox1.Tag = tag;
            numericUpDown1.Tag = 0;
        }
        /// <summary>
        /// Вывод панели с данными по территориальной единице : ТерриториальнаяПривязка_Структура/Click
        /// </summary>
        private void treeView2_AfterSelect(object sender, TreeViewEventArgs e) {
            // Root nodes have no ParentID, so they can take a new child but cannot be deleted, and
            // their fields are not editable here. The panel is hidden and the save target is
            // cleared.
            if (((M_TerritoryIdentity)e.Node.Tag).ParentID == null) {
                setТерриториальнаяПривязка_Структура_ControlsTag(null);
                panel17.Visible = false;
                button38.Enabled = true;
                button39.Enabled = false;
            }
            else {
                panel17.Visible = true;
                button38.Enabled = false;
                button39.Enabled = true;
                M_TerritoryIdentity ter = (M_TerritoryIdentity)e.Node.Tag;
                textBox2.Text = ter.Name_Ip;
                textBox3.Text = ter.Name_Dp;
                textBox1.Text = ter.OKATO;
                try {
                    // Order is nullable. Value throws for null, and a number outside the control's
                    // range throws on assignment; both cases show 0.
                    numericUpDown1.Value = ter.Order.Value;
                }
                catch {
                    numericUpDown1.Value = 0;
                }
                setТерриториальнаяПривязка_Структура_ControlsTag(e.Node.Tag);
            }
        }
        /// <summary>
        /// Сохранения измнений для записи территориальной привязки : ТерриториальнаяПривязка_Структура/[«Сохранить»]
        /// </summary>
        private void button49_Click(object sender, EventArgs e) {
            // The record comes from the Tag set on selection, not from the tree's current node.
            M_TerritoryIdentity ter = (M_TerritoryIdentity)textBox1.Tag;
            if (ter == null) {
                return;
            }
            ter.OKATO = textBox1.Text;
            ter.Name_Ip = textBox2.Text;
            ter.Name_Dp = textBox3.Text;
            ter.Order = (int)numericUpDown1.Value;
            // Fields are written straight into the tracked entity, so SaveChanges persists them.
            // The rebuild then clears the selection and hides the panel.
            context_identity.SaveChanges();
            updateТерриторияСтруктура();
        }
        /// <summary>
        /// Добавление нового узла : ТерриториальнаяПривязка_Структура/[«Добавить»]
        /// </summary>
        private void button38_Click(object sender, EventArgs e) {
            M_TerritoryIdentity t = new M_TerritoryIdentity();
            Guid? parent_id = null;
            // button38 is enabled only for root nodes, so the new territory becomes a child of the
            // selected main territory. With no node selected, ParentID stays null.
            if (treeView2.SelectedNode != null) {
                parent_id = ((M_TerritoryIdentity)treeView2.SelectedNode.Tag).M_TerritoryID;
            }
            try {
                // Every territory added here gets the M_TerVid row with ID 2, and button39 deletes
                // only rows of that kind, so only nodes created through this button can be removed
                // there. First throws if that row is missing, which is reported and aborts the
                // add.
                t.M_TerVid = context_identity.M_TerVid.Where(tv => tv.M_TerVidID == 2).First();
                t.ParentID = parent_id;
            }
            catch (Exception ex) {
                work_with_oledb.show_err_exception(ex);
                return;
            }
            t.Name_Ip = "Новый тер. субъект";
            t.IsMainTer = false;
            // The key is generated here rather than by the database.
            t.M_TerritoryID = Guid.NewGuid();
            t.Order = 0;

            try {
                context_identity.M_Territory.Add(t);
                context_identity.SaveChanges();
            }
            catch (Exception ex) {
                work_with_oledb.show_err_exception(ex);
                return;
            }
            updateТерриторияСтруктура();
        }
        /// <summary>
        /// Удаление узла из структуры : ТерриториальнаяПривязка_Структура/[«Удалить»]
        /// </summary>
        private void button39_Click(object sender, EventArgs e) {
            M_TerritoryIdentity ter = (M_TerritoryIdentity)treeView2.SelectedNode.Tag;
            try {
                // A node of any other kind returns silently, without asking for confirmation.
                if (ter.M_TerVidID != 2) {
                    return;
                }
            }
            catch (Exception ex) {
                work_with_oledb.show_err_exception(ex);
                return;
            }
            if (MessageBox.Show("Удалить объект структуры ?", this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel) {
                return;
            }
            try {
                context_identity.M_Territory.Remove(ter);
                context_identity.SaveChanges();
            }
            catch (Exception ex) {
                work_with_oledb.show_err_exception(ex);
                return;
            }
            updateТерриторияСтруктура();
        }
        /// <summary>
        /// Заполнение DataGrid для справочника - Наименование предп. (орг.)
        /// </summary>
        private void treeView3_AfterSelect(object sender, TreeViewEventArgs e) {
            updateНаименованиеПредпрятияОрганизацииDataGrid(e.Node);
        }
        /// <summary>
        /// Заполение DataGrid для справочника - Наименование предп. (орг.)
        /// </summary>
        private void updateНаименованиеПредпрятияОрганизацииDataGrid(TreeNode node) {
            // A node without a territory in Tag leaves the grid as it is.
            M_TerritoryIdentity terr = (M_TerritoryIdentity)node.Tag;
            if (terr == null) {
                return;
            }
            var fact = from f in context_identity.O_Factory
                       where f.M_TerritoryID == terr.M_TerritoryID
                       orderby f.Name
                       select f;
            // Position is reset before the new list replaces the old one. Enterprises are filtered
            // by the node's territory and sorted by name.
            this.bindingSourceНаименованиеПредпрятияОрганизации.Position = 0;
            this.bindingSourceНаименованиеПредпрятияОрганизации.DataSource = fact.ToList();
        }
        /// <summary>
        /// Добавление записи в справочник - Наименование предп. (орг.) : ТерриториальнаяПривязка_ПредприятияОрганизации
        /// </summary>
        private void button40_Click(object sender, EventArgs e) {
            if (this.treeView3.SelectedNode == null) {
                MessageBox.Show("Выберите территориальное образование из справочника.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            ПредприятияОрганизации f = new ПредприятияОрганизации();
            f.параметры.mode = 0;
            // A new enterprise defaults to the sphere whose name, upper-cased, equals ДРУГИЕ, and
            // to the selected territory. The dialog can change the sphere but not the territory.
            f.параметры.factory.M_SferaDeyat = context_identity.M_SferaDeyat.Where(p => p.Name.ToUpper() == "ДРУГИЕ").First();
            f.параметры.factory.M_Territory = (M_TerritoryIdentity)this.treeView3.SelectedNode.Tag;
            f.параметры.context = context_identity;
            f.ShowDialog();
            if (f.параметры.result == DialogResult.Cancel) {
                return;
            }
            // The ID is assigned, and the entity added to the context, only after OK, so a
            // cancelled dialog leaves nothing pending.
            f.параметры.factory.O_FactoryID = Guid.NewGuid();
            context_identity.O_Factory.Add(f.параметры.factory);
            context_identity.SaveChanges();
            updateНаименованиеПредпрятияОрганизацииDataGrid(this.treeView3.SelectedNode);
        }
        /// <summary>
        /// Редактирование записи в справочнике - Наименование предп. (орг.) : ТерриториальнаяПривязка_ПредприятияОрганизации
        /// </summary>
        private void button41_Click(object sender, EventArgs e) {
            if (this.treeView3.SelectedNode == null) {
                MessageBox.Show("Выберите территориальное образование из справочника.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (bindingSourceНаименованиеПредпрятияОрганизации.Current == null) {
                return;
            }
            ПредприятияОрганизации f = new ПредприятияОрганизации();
            f.параметры.context = context_identity;
            // The dialog edits this tracked entity in place. On OK only SaveChanges is needed; on
            // cancel the entity stays untouched, because the form writes back only from OK.
            f.параметры.factory = bindingSourceНаименованиеПредпрятияОрганизации.Current as O_FactoryIdentity;
            f.параметры.mode = 1;
            f.ShowDialog();
            if (f.параметры.result == DialogResult.Cancel) {
                return;
            }
            context_identity.SaveChanges();
            updateНаименованиеПредпрятияОрганизацииDataGrid(this.treeView3.SelectedNode);
        }
        /// <summary>
        /// Удаление записи в справочнике - Наименование предп. (орг.) : ТерриториальнаяПривязка_ПредприятияОрганизации
        /// </summary>
        private void button42_Click(object sender, EventArgs e) {
            if (this.treeView3.SelectedNode == null) {
                MessageBox.Show("Выберите территориальное образование из справочника.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (bindingSourceНаименованиеПредпрятияОрганизации.Current == null) {
                return;
            }
            if (MessageBox.Show("Удалить запись из справочника ?", this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel) {
                return;
            }
            // Removes the row behind the grid's current item, then reloads the grid for the same
            // territory.
            context_identity.O_Factory.Remove(bindingSourceНаименованиеПредпрятияОрганизации.Current as O_FactoryIdentity);
            context_identity.SaveChanges();
            updateНаименованиеПредпрятияОрганизацииDataGrid(this.treeView3.SelectedNode);
        }
        /// <summary>
        /// Обновляет дерево для справочника - Виды наград и Классификатор видов наград
        /// </summary>
        private void updateНаградыКлассификатор() {
            button43.Enabled = false;
            button44.Enabled = false;
            button45.Enabled = false;
            
            // Four levels are built. Each вид node has its entity in Tag. Under it is one
            // «Учредители» node whose Tag is the вид ID as an int. Under that is each founder with
            // IsUch true, with its entity in Tag. Under each founder is one node per distinct
            // award category, whose Tag is the M_NagrKatID int.
            treeView4.Nodes.Clear();
            foreach (var nv in context_identity.M_NagrVid.OrderBy(nv => nv.M_NagrVidID)) {
                TreeNode wn = treeView4.Nodes.Add(nv.Name);
                wn.Tag = nv;
                TreeNode un = wn.Nodes.Add("Учредители");
                un.Tag = nv.M_NagrVidID;
                foreach (var uch in context_identity.M_NagrUch.Where(uch => uch.M_NagrVidID == nv.M_NagrVidID && uch.IsUch == true).OrderBy(uch => uch.Name)) {
                    TreeNode n = un.Nodes.Add(uch.Name);
                    n.Tag = uch;
                    // The founder's awards are left-joined to categories and projected to category
                    // name and ID. Distinct merges awards that share a category into one node:
                    // three awards in category 2 and one in category 5 give two child nodes.
                    var nk = from p in context_identity.M_Nagr 
                             where p.M_NagrUchID == uch.M_NagrUchID 
                             join c in context_identity.M_NagrKat on p.M_NagrKatID equals c.M_NagrKatID into d
                             from b in d.DefaultIfEmpty()
                             select new { b.Name, b.M_NagrKatID };
                    foreach (var a in nk.Distinct()) {
                        n.Nodes.Add(a.Name).Tag = a.M_NagrKatID;
                    }
                }
            }
            
        }
        /// <summary>
        /// Вывод данных по выбранному узлу : Классификация_видов_наград_и_поощрений/treeView/AfterSelect
        /// </summary>
        private void treeView4_AfterSelect(object sender, TreeViewEventArgs e) {
            updateКлассификаторNode(e.Node);
        }
        /// <summary>
        /// Вывод данных по выбранному узлу в DataGrid : Классификация_видов_наград_и_поощрений/DataGrid
        /// </summary>
        private void updateКлассификаторNode(TreeNode Node) {
            // Вид nodes show no grid and keep editing disabled.
            if (Node.Tag is M_NagrVidIdentity) {
                bindingSourceКлассификатор.DataSource = null;
                button43.Enabled = false;
                button44.Enabled = false;
                button45.Enabled = false;
                return;
            }
            // Int tags occur on two levels, so the parent's Tag tells them apart: under a вид the
            // node is «Учредители», which also shows nothing, and under a founder it is a category
            // node.
            if (Node.Tag is int && Node.Parent.Tag is M_NagrVidIdentity) {
                bindingSourceКлассификатор.DataSource = null;
                button43.Enabled = false;
                button44.Enabled = false;
                button45.Enabled = false;
                return;
            }
            if (Node.Tag is M_NagrUchIdentity) {
                var nagrs = from n in context_identity.M_Nagr
                              where n.M_NagrUchID == ((M_NagrUchIdentity)Node.Tag).M_NagrUchID
                              orderby n.Name, n.Cod
                              select n;
                // For a founder node the grid gets all of that founder's awards, sorted by name
                // and then code, and the three buttons are enabled.
                this.bindingSourceКлассификатор.Position = 0;
                this.bindingSourceКлассификатор.DataSource = nagrs.ToList();
                button43.Enabled = true;
                button44.Enabled = true;
                button45.Enabled = true;
                return;
            }
            if (Node.Tag is int && Node.Parent.Tag is M_NagrUchIdentity) {
                // For a category node the grid gets the founder's awards limited to that category.
                var nagrs = from n in context_identity.M_Nagr
                              where n.M_NagrUchID == ((M_NagrUchIdentity)Node.Parent.Tag).M_NagrUchID && n.M_NagrKatID == (int)Node.Tag
                              orderby n.Name, n.Cod
                              select n;
                this.bindingSourceКлассификатор.Position = 0;
                this.bindingSourceКлассификатор.DataSource = nagrs.ToList();
                button43.Enabled = true;
                button44.Enabled = true;
                button45.Enabled = true;
                return;
            }
        }
        /// <summary>
        /// Добавление записи : Классификация_видов_наград_и_поощрений/[«Добавить»]
        /// </summary>
        private void button43_Click(object sender, EventArgs e) {
            НаградыКлассификатор f = new НаградыКлассификатор();
            f.параметры.mode = 0;
            f.параметры.context = context_identity;
            M_NagrUchIdentity u = null;
            M_NagrVidIdentity v = null;
            // button43 is enabled only for founder and category nodes, and the casts follow the
            // tree levels. From a category node the founder is one level up and the вид three
            // levels up. From a founder node the вид is two levels up, above «Учредители».
            if (treeView4.SelectedNode.Tag is int) {
                u = (M_NagrUchIdentity)treeView4.SelectedNode.Parent.Tag;
                v = (M_NagrVidIdentity)treeView4.SelectedNode.Parent.Parent.Parent.Tag;
            }
            else {
                u = (M_NagrUchIdentity)treeView4.SelectedNode.Tag;
                v = (M_NagrVidIdentity)treeView4.SelectedNode.Parent.Parent.Tag;
            }
            // The new award gets the first M_NagrVidRealiz row as a default, together with the
            // selected founder and вид.
            f.параметры.nagr.M_NagrVidRealiz = context_identity.M_NagrVidRealiz.First();
            f.параметры.nagr.M_NagrUch = u;
            f.параметры.nagr.M_NagrVid = v;
            f.ShowDialog();
            if (f.параметры.result == DialogResult.Cancel) {
                return;
            }
            try {
                // The connection stays open until the insert is saved, so that SET IDENTITY_INSERT
                // and the insert share one session.
                context_identity.Database.Connection.Open();
                context_identity.Database.ExecuteSqlCommand("SET IDENTITY_INSERT dbo.M_Nagr ON");

                // The key is the highest existing M_NagrID plus one, so 57 gives 58. With an empty
                // table, First throws and the key falls back to 0.
                int key = 0;
                try {
                    key = context_identity.M_Nagr.OrderByDescending(nk => nk.M_NagrID).First().M_NagrID + 1;
                }
                catch {
                    key = 0;
                }

                f.параметры.nagr.M_NagrID = key;
                context_identity.M_Nagr.Add(f.параметры.nagr);
                context_identity.SaveChanges();

                // Runs only after a successful save. On failure the catch returns, and finally
                // still closes the connection.
                context_identity.Database.ExecuteSqlCommand("SET IDENTITY_INSERT dbo.M_Nagr OFF");
            }
            catch (Exception ex) {
                work_with_oledb.show_err_exception(ex);
                return;
            }
            finally {
                context_identity.Database.Connection.Close();
            }
            // The grid is reloaded first, while the selected node still exists. Rebuilding the
            // tree then clears the nodes and disables the three buttons, and the tab control is
            // switched to index 14.
            updateКлассификаторNode(treeView4.SelectedNode);
            updateНаградыКлассификатор();
            tabControl1.SelectedIndex = 14;
        }
        /// <summary>
        /// Редактирование записи : Классификация_видов_наград_и_поощрений/[Редактировать]
        /// </summary>
        private void button44_Click(object sender, EventArgs e) {
            if (bindingSourceКлассификатор.Current == null) {
                return;
            }
            НаградыКлассификатор f = new НаградыКлассификатор();
            f.параметры.mode = 1;
            f.параметры.context = context_identity;
            // The dialog edits the tracked entity from the grid in place, so the SaveChanges below
            // persists whatever OK wrote into it.
            f.параметры.nagr = bindingSourceКлассификатор.Current as M_NagrIdentity;
            f.ShowDialog();
            if (f.параметры.result == DialogResult.Cancel) {
                return;
            }
            context_identity.M_Nagr.Where(n => n.M_NagrID == f.параметры.nagr.M_NagrID).First();
            context_identity.SaveChanges();
            updateКлассификаторNode(treeView4.SelectedNode);
            updateНаградыКлассификатор();
            tabControl1.SelectedIndex = 14;
        }
        /// <summary>
        /// Удаление записи;из таблицы : Классификация_видов_наград_и_поощрений/[Удалить]
        /// </summary>
        private void button45_Click(object sender, EventArgs e) {
            if (bindingSourceКлассификатор.Current == null) {
                return;
            }
            if (MessageBox.Show("Удалить запись из справочника ?", "Классификатор", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel) {
                return;
            }
            try {
                var current = bindingSourceКлассификатор.Current as M_NagrIdentity;
                // The record is fetched again by ID before removal. Any failure in fetching,
                // removing or saving is reported and skips the refresh.
                var nagr = context_identity.M_Nagr.Where(n => n.M_NagrID == current.M_NagrID).First();
                context_identity.M_Nagr.Remove(nagr);
                context_identity.SaveChanges();
            }
            catch (Exception ex) {
                work_with_oledb.show_err_exception(ex);
                return;
            }
            updateКлассификаторNode(treeView4.SelectedNode);
            updateНаградыКлассификатор();
            tabControl1.SelectedIndex = 14;
        }
        /// <summary>
        /// One root node per вид, ordered by ID, with the вид entity in Tag. The three route
        /// buttons are disabled on every rebuild.
        /// </summary>
        private void updateНаградыСогласование() {
            button46.Enabled = false;
            button47.Enabled = false;
            button48.Enabled = false;
            treeView5.Nodes.Clear();
            foreach (var nv in context_identity.M_NagrVid.OrderBy(nv => nv.M_NagrVidID)) {
                treeView5.Nodes.Add(nv.Name).Tag = nv;
            }
        }
        private void treeView5_AfterSelect(object sender, TreeViewEventArgs e) {
            updateМаршрутыСогласования(e.Node);
        }

        private void button46_Click(object sender, EventArgs e) {
            МаршрутыСогласования f = new МаршрутыСогласования();
            f.параметры.context = context_identity;
            f.параметры.mode = 0;
            f.ShowDialog();
            if (f.параметры.result == DialogResult.Cancel) {
                return;
            }
            M_PointMarshrutIdentity p = f.параметры.point_marshrut;
            // The new route point is tied to the вид of the selected root node; the dialog
            // supplies everything else.
            p.M_NagrVidID = ((M_NagrVidIdentity)treeView5.SelectedNode.Tag).M_NagrVidID;
            context_identity.M_PointMarshrut.Add(p);
            context_identity.SaveChanges();
            updateМаршрутыСогласования(treeView5.SelectedNode);
        }

        private void button47_Click(object sender, EventArgs e) {
            if (bindingSourceМаршрутСогласования.Current == null) {
                return;
            }
            МаршрутыСогласования f = new МаршрутыСогласования();
            var current = bindingSourceМаршрутСогласования.Current;
            // Grid items are read through reflection, so any item type that exposes an
            // M_PointMarshrutID property works. The boxed value is then unboxed as int, which
            // requires the property to be an int.
            System.Reflection.PropertyInfo propertyInfo = current.GetType().GetProperty("M_PointMarshrutID");
            var id = propertyInfo.GetValue(current, null);
            f.параметры.context = context_identity;
            f.параметры.mode = 1;
            // The tracked route point is fetched by that ID and handed to the dialog, which edits
            // it in place before SaveChanges.
            f.параметры.point_marshrut = context_identity.M_PointMarshrut.Where(pm => pm.M_PointMarshrutID == (int)id).First();
            f.ShowDialog();
            if (f.параметры.result == DialogResult.Cancel) {
                return;
            }
            context_identity.M_PointMarshrut.Where(n => n.M_PointMarshrutID == f.параметры.point_marshrut.M_PointMarshrutID).First();
            context_identity.SaveChanges();
            updateМаршрутыСогласования(treeView5.SelectedNode);
        }
    }
}
