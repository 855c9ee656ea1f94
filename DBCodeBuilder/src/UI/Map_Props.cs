/*
 * Edits mapping settings for either a table or view model or a single relationship. The two Init
 * overloads load one and null the other, and AdjustDisplay then collapses the unused half of the
 * split container. Each save handler writes the control values back into the loaded object and
 * raises OnSave. For views, a row of key-field combo boxes is built from ForcedPrimaryKey, a
 * '|'-joined column list, and read back by the names cmbKeyField1 to cmbKeyFieldN.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DBCodeBuilder.Core.Classes;
using DBCodeBuilder.Core.Models;
using DCore = DBCodeBuilder.Core.Enum;

namespace DBCodeBuilder.UI
{
    public partial class Map_Props : HComp
    {
        /// <summary>
        /// Raised with the edited TableModel or DbRelationship as sender and null event args, so a
        /// handler must check the sender's type.
        /// </summary>
        public event EventHandler OnSave;

        #region properties

        /// <summary>
        /// After either Init only one of Model and Relationship is non-null; AdjustDisplay decides
        /// which panel to show from whether Model is null.
        /// </summary>
        private TableModel Model;
        private DbRelationship Relationship;
        /// <summary>
        /// Set by Init(TableModel); it decides whether the key boxes are shown and whether
        /// btnSave_Click writes ForcedPrimaryKey.
        /// </summary>
        private bool isView;
        /// <summary>
        /// Count of key combo boxes in pnlFlow, named cmbKeyField1 up to cmbKeyField{keyFields};
        /// btnSave_Click finds each box by that name, so the count and the names must stay in step.
        /// </summary>
        private int keyFields;

        /// <summary>
        /// Hides Control.Visible: only the split container is shown or hidden, the control itself
        /// is left as it is.
        /// </summary>
        new public bool Visible
        {
            get { return splitContainer1.Visible; }
            set { splitContainer1.Visible = value; }
        }

        #endregion

        public Map_Props()
        {
            InitializeComponent();
            btnAddKeyField.Image = Properties.Resources.add_plus2_24x24;
            if (IsDesignMode)
                return;

            // Items are the enum member names, which the save handlers turn back into values with
            // Enum.Parse, so the items must stay exact names.
            cmbRelType.Items.AddRange(Enum.GetNames(typeof(DCore.DbRelationshipType)));
            cmbRelType.SelectedIndex = 0;
            cmbCascStyleDirect.Items.AddRange(Enum.GetNames(typeof(DCore.DbCascadeStyle)));
            cmbCascStyleDirect.SelectedIndex = 0;
            cmbCascStyleInverse.Items.AddRange(Enum.GetNames(typeof(DCore.DbCascadeStyle)));
            cmbCascStyleInverse.SelectedIndex = 0;
        }

        #region public members
        public void Init(TableModel model)
        {
            lblTab.Text = model.Name;

            Model = model;
            Relationship = null;

            txtClassName.Text = model.UserMapping.ClassName;
            txtCollectionName.Text = model.UserMapping.SetName;
            isView = model.ObjectType == DCore.DbObjectType.View;
            // LoadPanelFlow reads Model.ForcedPrimaryKey and Model.MetaData.Columns, so it has to
            // run after Model is assigned.
            if (isView)
                LoadPanelFlow();

            AdjustDisplay();
        }

        public void Init(DbRelationship rel)
        {
            lblRel.Text = string.Format("{0} ----- {1}", rel.OriginalTable, rel.RefTable);

            Relationship = rel;
            Model = null;

            cmbRelType.SelectedItem = cmbRelType.Items[cmbRelType.Items.IndexOf(rel.RelType.ToString())];
            cmbCascStyleDirect.SelectedItem = cmbCascStyleDirect.Items[cmbCascStyleDirect.Items.IndexOf(rel.CascadeStyleDirect.ToString())];
            cmbCascStyleInverse.SelectedItem = cmbCascStyleDirect.Items[cmbCascStyleDirect.Items.IndexOf(rel.CascadeStyleInverse.ToString())];
            // Setting Checked raises CheckedChanged when the value changes, which re-enables or
            // disables the groups to match the loaded relationship.
            chkGenerate.Checked = rel.Generate;
            chkGenInverse.Checked = rel.GenerateInverse;
            chkLazyDirect.Checked = rel.LazyLoadingDirect;
            chkLazyInverse.Checked = rel.LazyLoadingInverse;
            chkNullableDirect.Checked = rel.NullableDirect;

            AdjustDisplay();
        }
        #endregion

        #region private members
        private void AdjustDisplay()
        {
            // Clears any "Informations updated" message left from saving the previously loaded
            // item.
            lblUpdInfo.Visible = false;
            lblRelInfo.Visible = false;
            Visible = true;
            if (Model == null)
            {
                splitContainer1.Panel1Collapsed = true;
                splitContainer1.Panel2Collapsed = false;
            }
            else
            {
                pnlView.Visible = isView;
                splitContainer1.Panel1Collapsed = false;
                splitContainer1.Panel2Collapsed = true;
            }
        }
        #endregion

        #region event handler
        private void btnSave_Click(object sender, EventArgs e)
        {
            // An empty text box keeps the stored name instead of clearing it.
            Model.UserMapping.ClassName = string.IsNullOrEmpty(txtClassName.Text) ? Model.UserMapping.ClassName : txtClassName.Text;
            Model.UserMapping.SetName = string.IsNullOrEmpty(txtCollectionName.Text) ? Model.UserMapping.SetName : txtCollectionName.Text;
            string key = "";
            // Only a view has key boxes; a table keeps its key.
            for (int i = 0; isView && i < keyFields; i++)
            {
                var cmb = pnlFlow.Controls.Find($"cmbKeyField{i + 1}", true).Single() as ComboBox;
                // A repeated column stops the save before ForcedPrimaryKey is written. The class
                // and collection names above are already stored by then. An empty box repeats
                // nothing.
                if($"{cmb.SelectedItem}" != "" && key.Split('|').Contains($"{cmb.SelectedItem}"))
                {
                    MessageBox.Show("The same key has been added multiple times.");
                    return;
                }
                // Example: boxes Id, empty, Code build "Id|", "Id||", "Id||Code|", and TrimEnd
                // then gives "Id||Code".
                key = $"{key}{cmb.SelectedItem}|";
            }
            key = key.TrimEnd('|');
            if (isView)
                Model.ForcedPrimaryKey = key;
            lblUpdInfo.Visible = true;
            if (OnSave != null)
                OnSave(Model, null);
            // Rebuilds the boxes from the saved key, dropping empty boxes and renumbering:
            // "Id||Code" becomes two boxes, cmbKeyField1 = Id and cmbKeyField2 = Code.
            LoadPanelFlow();
        }

        private void LoadPanelFlow()
        {
            // Copied to a list so that removing controls does not alter the collection being
            // looped over; the designer's first box and the add button are kept.
            var ctrl_to_remove = pnlFlow.Controls.Cast<Control>().ToList();
            foreach (var ctrl in ctrl_to_remove)
            {
                if (!ctrl.In(btnAddKeyField, cmbKeyField1))
                {
                    pnlFlow.Controls.Remove(ctrl);
                    ctrl.Dispose();
                }
            }
            var allkey = Model.ForcedPrimaryKey.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            // With no stored key there is still one box, left on the empty item.
            keyFields = allkey.Any() ? allkey.Count() : 1;
            
            cmbKeyField1.Items.Clear();
            // The leading empty item lets a box be left unset.
            cmbKeyField1.Items.Add(""); 
            cmbKeyField1.Items.AddRange(Model.MetaData.Columns.Select(t => t.Name).ToArray());
            if (!allkey.Any())
                cmbKeyField1.SelectedItem = "";
            else
                cmbKeyField1.SelectedItem = allkey[0];
            // Extra boxes get forcedIndex i + 1 so their names match what btnSave_Click looks up,
            // and the button is moved only once at the end.
            for (int i = 1; i < keyFields; i++)
                AddFieldComboBox(allkey[i], false, forcedIndex: i + 1);
            // SendToBack puts the button last in the Controls collection, and the FlowLayoutPanel
            // lays controls out in that order, so the button follows the last box.
            btnAddKeyField.SendToBack();
        }

        private void btnRelInfoSave_Click(object sender, EventArgs e)
        {
            Relationship.RelType = (DCore.DbRelationshipType)Enum.Parse(typeof(DCore.DbRelationshipType), cmbRelType.SelectedItem.ToString());
            Relationship.CascadeStyleDirect = (DCore.DbCascadeStyle)Enum.Parse(typeof(DCore.DbCascadeStyle), cmbCascStyleDirect.SelectedItem.ToString());
            Relationship.CascadeStyleInverse = (DCore.DbCascadeStyle)Enum.Parse(typeof(DCore.DbCascadeStyle), cmbCascStyleInverse.SelectedItem.ToString());
            Relationship.Generate = chkGenerate.Checked;
            Relationship.GenerateInverse = chkGenInverse.Checked;
            Relationship.LazyLoadingDirect = chkLazyDirect.Checked;
            Relationship.LazyLoadingInverse = chkLazyInverse.Checked;
            Relationship.NullableDirect = chkNullableDirect.Checked;
            lblRelInfo.Visible = true;
            if (OnSave != null)
                OnSave(Relationship, null);
        }

        private void txtentityProp_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter in either name box saves just as the save button does.
            if (e.KeyCode == Keys.Return)
                btnSave_Click(null, null);
        }

        private void chkGenInverse_CheckedChanged(object sender, EventArgs e)
        {
            grpInverse.Enabled = chkGenInverse.Checked;
        }

        private void chkGenerate_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking disables every relationship setting.
            if (!chkGenerate.Checked)
            {
                grpDirect.Enabled = false;
                grpInverse.Enabled = false;
                cmbRelType.Enabled = false;
                chkGenInverse.Enabled = false;
            }
            else
            {
                grpDirect.Enabled = true;
                cmbRelType.Enabled = true;
                chkGenInverse.Enabled = true;
                // Re-checking takes the inverse group's state from chkGenInverse rather than
                // always enabling it.
                chkGenInverse_CheckedChanged(null, null);
            }
        }

        private void cmbRelType_SelectedIndexChanged(object sender, EventArgs e)
        {
            var relType = (DCore.DbRelationshipType)Enum.Parse(typeof(DCore.DbRelationshipType), cmbRelType.SelectedItem.ToString());
            // One-to-one hides the Nullable box and unchecks it, so NullableDirect is saved as
            // false.
            if (relType == DCore.DbRelationshipType.OneToOne)
            {
                chkNullableDirect.Checked = false;
                chkNullableDirect.Visible = false;
            }
            else
                chkNullableDirect.Visible = true;
        }

        private void AddFieldComboBox(string value, bool SendToBackAddButton = true, int? forcedIndex = null)
        {
            // Without forcedIndex the name uses the current keyFields, so the caller must
            // increment it first.
            var cmbKeyField = new ComboBox()
            {
                Name = $"cmbKeyField{(forcedIndex == null ? keyFields : forcedIndex.Value)}",
                DropDownStyle = ComboBoxStyle.DropDownList,
                Margin = new Padding(0, 0, 3, 0),
            };
            cmbKeyField.Items.Add("");
            cmbKeyField.Items.AddRange(Model.MetaData.Columns.Select(t => t.Name).ToArray());
            cmbKeyField.SelectedItem = value;
            pnlFlow.Controls.Add(cmbKeyField);
            if (SendToBackAddButton)
                btnAddKeyField.SendToBack();
        }

        private void btnAddKeyField_Click(object sender, EventArgs e)
        {
            // Incremented before the box is added so the new box takes the next name: with two
            // boxes it becomes cmbKeyField3.
            keyFields++;
            AddFieldComboBox("");
        }
        #endregion
    }
}
