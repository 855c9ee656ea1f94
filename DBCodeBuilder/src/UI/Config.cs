/*
 * Edits the shared SessionInfo.Instance settings. Each enum setting appears as its member names in
 * a drop-down list. Save parses those names back into the settings, persists them through
 * SessionInfo.SaveConfig and closes with OK. Cancel closes without touching the settings, so
 * nothing changes until Save is pressed.
 */
using System;
using System.Windows.Forms;
using DBCodeBuilder.Core.Classes;
using DCore = DBCodeBuilder.Core.Enum;

namespace DBCodeBuilder.UI
{
    /// <summary>
    /// Edits the user settings of SessionInfo.Instance and saves them.
    /// </summary>
    public partial class Config : Form
    {
        public Config()
        {
            InitializeComponent();
            SessionInfo settings = SessionInfo.Instance;
            // The list holds the enum names, and ToString of a defined member returns one of them.
            // Selecting settings.OrmCodeGeneration.ToString() therefore picks the matching entry;
            // for NHibernate that is "NHibernate".
            cmbOrm.Items.AddRange(Enum.GetNames(typeof(DCore.Orm)));
            cmbOrm.SelectedItem = settings.OrmCodeGeneration.ToString();
            cmbSaveMode.Items.AddRange(Enum.GetNames(typeof(DCore.SaveMode)));
            cmbSaveMode.SelectedItem = settings.FileSaveMode.ToString();
            cmbSaveAction.Items.AddRange(Enum.GetNames(typeof(DCore.SaveAction)));
            cmbSaveAction.SelectedItem = settings.SaveAction.ToString();
            txtSaveFolder.Text = settings.SaveFolder;
            chkEqualityComparer.Checked = settings.MapGenSettings.GenereteDomainEqualityComparer;
            chkPartialDomain.Checked = settings.MapGenSettings.GeneretePartialDomain;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SessionInfo settings = SessionInfo.Instance;
            // Enum.Parse reverses the name-to-item mapping made in the constructor, so the
            // selected string always parses.
            settings.OrmCodeGeneration = (DCore.Orm)Enum.Parse(typeof(DCore.Orm), cmbOrm.SelectedItem.ToString());
            settings.FileSaveMode = (DCore.SaveMode)Enum.Parse(typeof(DCore.SaveMode), cmbSaveMode.SelectedItem.ToString());
            settings.SaveAction = (DCore.SaveAction)Enum.Parse(typeof(DCore.SaveAction), cmbSaveAction.SelectedItem.ToString());
            settings.SaveFolder = txtSaveFolder.Text;
            settings.MapGenSettings.GenereteDomainEqualityComparer = chkEqualityComparer.Checked;
            settings.MapGenSettings.GeneretePartialDomain = chkPartialDomain.Checked;
            // The settings are written to the instance first, so the saved configuration includes
            // the new values.
            SessionInfo.SaveConfig();
            // Setting OK tells the caller of ShowDialog that the settings changed.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // The dialog opens at the current folder, and the text changes only when the user
            // confirms with OK.
            folderBrowserDialog.SelectedPath = txtSaveFolder.Text;
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                txtSaveFolder.Text = folderBrowserDialog.SelectedPath;
        }
    }
}
