/*
 * Lets the user browse and edit the project's substance and mixture list. A read-only grid on the
 * left lists rows of a working Components table, and the right panel hosts one embedded editor,
 * MCComponentsEdit or MCMixtureEdit, built over the same Components and MixtureComponents tables.
 * Clicking a row first offers to keep any pending editor changes, then opens the matching editor;
 * menu and toolbar actions add, copy, delete, filter, load an .sdf file or save to one. The tables
 * start as copies of DataProvider's and are handed back by SaveChanges, which the Ok and Bewaren
 * actions call after confirmation. Loading a file needs the three Register hooks set first,
 * because the file's schema check runs through them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TorvoVo.Database;
using WeifenLuo.WinFormsUI.Docking;
using TorvoVo.Utils;
using TorvoVo.nodes;
using System.Data.SqlServerCe;
using System.IO;
using TorvoVo.DataUtils;
using System.Configuration;

namespace TorvoVo.Forms
{
    /// <summary>
    /// Editing form for the project's substance list. It works on copies of DataProvider's tables,
    /// and changes reach DataProvider only through SaveChanges.
    /// </summary>
    public class ManageComponents : Form
    {
        /// <summary>
        /// Hooks set from outside through Register and called only in CheckAndUpdateComponentFile.
        /// Each must be set before a file is loaded: invoking a null delegate throws
        /// NullReferenceException, which the load handlers then show as an error dialog.
        /// </summary>
        static Func<string, ProteusEntities, bool> CheckDbUpdate;
        static Func<string, string, List<string>> HandleDatabaseForImportComponents;
        static Func<string, string, int> VersionComparison;

        /// <summary>
        /// Text that FindRowIndex compares against every grid cell when the form opens with
        /// AutoOpened set.
        /// </summary>
        public string Stof { get; internal set; }
        public bool AutoOpened { get; internal set; }

        /// <summary>
        /// The three Register overloads differ only in delegate type, and each replaces a static
        /// hook shared by every instance of this form.
        /// </summary>
        public static void Register(Func<string, ProteusEntities, bool> checkDbUpdate)
        {
            CheckDbUpdate = checkDbUpdate;
        }
        public static void Register(Func<string, string, List<string>> handleDatabaseForImportComponents)
        {
            HandleDatabaseForImportComponents = handleDatabaseForImportComponents;
        }
        public static void Register(Func<string, string, int> versionComparison)
        {
            VersionComparison = versionComparison;
        }

        /// <summary>
        /// Working Components and MixtureComponents tables. Both editors receive these same objects
        /// in their constructors, so an editor's changes land directly in them.
        /// </summary>
        private DataTable _Dt = null;
        private DataTable _DtMix = null;
        /// <summary>
        /// Scratch row, written only while DataBindingComplete walks the grid.
        /// </summary>
        private DataRow _Dr = null;
        /// <summary>
        /// At most one editor is non-null at a time: OpenComponentEdit and OpenMixtureEdit each
        /// null the other, and DeleteOneRecord nulls both.
        /// </summary>
        private MCMixtureEdit _Mcm = null;
        private MCComponentsEdit _Mcc = null;
        ProteusEntities pe = new ProteusEntities();

        public ManageComponents()
        {
            InitializeComponent();
            // Mono raises DataBindingComplete only when the grid binds, not after each change.
            DataGridViewHelper.RaiseBindingCompleteOnListChanges(Dgv_CompontsList);
            // InitializeComponent has to run before these calls, because both of them work on the
            // grid it creates.
            InitComponentGrid();
            this.Shown += ManageComponents_Shown;
        }

        private void ManageComponents_Shown(object sender, EventArgs e)
        {
            // With AutoOpened set, the row holding Stof is selected and handled as a click on its
            // second column. When nothing matches, FindRowIndex returns -1, so CellClick takes its
            // no-row branch and disables copy and delete.
            if (AutoOpened)
            {
                Dgv_CompontsList_CellClick(Dgv_CompontsList, new DataGridViewCellEventArgs(1, FindRowIndex()));
            }
        }
        /// <summary>
        /// Returns the index of the first grid row where the text of any cell, not only Name,
        /// equals Stof, and leaves that row as the only selection. Returns -1 when no row matches.
        /// </summary>
        private int FindRowIndex()
        {
            int i = 0;
            Dgv_CompontsList.ClearSelection();
            foreach (DataGridViewRow row in Dgv_CompontsList.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    if (cell.Value.ToString() == Stof)
                    {
                        row.Selected = true;
                        return i;
                    }
                }
                i++;
            }
            return -1;
        }
        private void newComponentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                OpenComponentEdit(null, "add");
            }
            catch (Exception ex)
            {
                CommonDialogs.ShowErrorDialog(ex);
            }
        }
        private void newMixtureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                OpenMixtureEdit(null, "add");
            }
            catch (Exception ex)
            {
                CommonDialogs.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Checks the acid-base fields. A null or negative ZbFlag fails and zero passes on its own.
        /// A positive flag also needs ZbNumber, ZbConcentration, ZbChgIC50 and ZbChgEC50 to be set.
        /// For example, ZbFlag 2 with ZbNumber null fails, while ZbFlag 0 passes whatever the other
        /// four hold.
        /// </summary>
        private static bool IsAcidBaseValid(DataRow cpt)
        {
            if (cpt["ZbFlag"] == DBNull.Value) return false;
            var flag = (int)(cpt["ZbFlag"]);
            if (flag < 0) return false;
            if (flag > 0)
            {
                if (cpt["ZbNumber"] == DBNull.Value || 
                    cpt["ZbConcentration"] == DBNull.Value ||
                    cpt["ZbChgIC50"] == DBNull.Value ||
                    cpt["ZbChgEC50"] == DBNull.Value) return false;
            }
            return true;
        }

        /// <summary>
        /// Recomputes every row's validity after each binding or list change. A row is valid when
        /// Name is non-empty, at least one of LC50Vis, EC50Daphnia, IC50Algae or IC50Bacterie is
        /// filled, all of BZV, MolecuulMassa, Dichtheid, Oplosbaarheid, DampDruk and Vlampunt are
        /// filled, and IsAcidBaseValid holds.
        /// </summary>
        private void Dgv_CompontsList_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            int i = 0;
            for (; i < Dgv_CompontsList.Rows.Count; i++)
            {
                // An exception on any row is swallowed, so that row keeps its earlier image and
                // flag and the loop goes on to the next row.
                try
                {
                    _Dr = ((DataRowView)(Dgv_CompontsList.Rows[i].DataBoundItem)).Row;
                    if (_Dr["Name"].ToString() != "")
                    {
                        if (_Dr["LC50Vis"].ToString() != "" || _Dr["EC50Daphnia"].ToString() != "" || _Dr["IC50Algae"].ToString() != "" || _Dr["IC50Bacterie"].ToString() != "")
                        {
                            // A valid row gets the valid image in column 3 and "1" in hidden
                            // column 6, which CellClick reads to open valid Systeem rows
                            // read-only. The continue skips the fallback that marks the row blank
                            // and "0".
                            if (_Dr["BZV"].ToString() != "" && _Dr["MolecuulMassa"].ToString() != "" && _Dr["Dichtheid"].ToString() != "" && _Dr["Oplosbaarheid"].ToString() != "" && _Dr["DampDruk"].ToString() != "" && _Dr["Vlampunt"].ToString() != "" && IsAcidBaseValid(_Dr))
                            {
                                ((DataGridViewImageCell)Dgv_CompontsList.Rows[i].Cells[3]).Value = TorvoVo.Properties.Resources.valid;
                                ((DataGridViewTextBoxCell)Dgv_CompontsList.Rows[i].Cells[6]).Value = "1";
                                continue;
                            }
                        }
                    }
                    ((DataGridViewImageCell)Dgv_CompontsList.Rows[i].Cells[3]).Value = TorvoVo.Properties.Resources.blank;
                    ((DataGridViewTextBoxCell)Dgv_CompontsList.Rows[i].Cells[6]).Value = "0";
                }
                catch
                { }
            }

            // After the loop i equals Rows.Count, so i-1 is the last grid row. An added row, such
            // as one added by copyComponent_Click, is selected there and made the current cell.
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                Dgv_CompontsList.Rows[i-1].Selected = true;
                Dgv_CompontsList.CurrentCell = Dgv_CompontsList.SelectedRows[0].Cells[0];
            }
        }
        private void Dgv_CompontsList_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // Pads the 1-based row number with zeros to the digit count of RowCount. For example,
            // with 120 rows, row index 4 is drawn as "005".
            string rownum = (e.RowIndex + 1).ToString();
            while (rownum.Length < Dgv_CompontsList.RowCount.ToString().Length)
            {
                rownum = "0" + rownum;
            }

            SizeF size = e.Graphics.MeasureString(rownum, this.Font);
            // The header only grows: it is widened when the text plus 20 pixels no longer fits,
            // and it is never narrowed.
            if (Dgv_CompontsList.RowHeadersWidth < (int)(size.Width + 20))
            {
                Dgv_CompontsList.RowHeadersWidth = (int)(size.Width + 20);
            }

            Brush b = SystemBrushes.ControlText ;
            // The number starts 15 pixels into the row and is centred vertically in the row's
            // height.
            e.Graphics.DrawString(rownum, this.Font, b, e.RowBounds.Location.X + 15, e.RowBounds.Location.Y + ((e.RowBounds.Height - size.Height) / 2));
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            try
            {
                OpenComponentEdit(null, "add");
            }
            catch (Exception ex)
            {
                CommonDialogs.ShowErrorDialog(ex);
            }
        }
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            try
            {
                OpenMixtureEdit(null, "add");
            }
            catch (Exception ex)
            {
                CommonDialogs.ShowErrorDialog(ex);
            }
        }

        private void ManageComponents_Load(object sender, EventArgs e)
        {
            try
            {
                Dgv_CompontsList.ClearSelection();
                // F1 on this form opens the help file's keyword index at the Stofen keyword.
                helpProvider1.HelpNamespace = Resources.HelpKeywords.HelpFile_Path;
                this.helpProvider1.SetShowHelp(this, true);
                this.helpProvider1.SetHelpNavigator(this, HelpNavigator.KeywordIndex);
                this.helpProvider1.SetHelpKeyword(this, Resources.HelpKeywords.Stofen);
            }
            catch (Exception ex)
            {
                CommonDialogs.ShowErrorDialog(ex);
            }
        }

        private void Dgv_CompontsList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Before another row opens, an open editor whose _EditStrip is enabled gets a save
                // prompt. _Mcm is tested first for the name, which is correct because only one
                // editor is ever set.
                if (((_Mcm != null) && (_Mcm._EditStrip.Enabled)) || ((_Mcc != null) && (_Mcc._EditStrip.Enabled)))
                {
                    string componentTypeName = _Mcm != null ? _Mcm._TbName.Text : _Mcc._TbName.Text;
                    if (CommonDialogs.ShowWarningConfirmDialog(Resources.ManageComponentsCode.Ask_Save_Change, componentTypeName))
                    {
                        if (_Mcm != null)
                        {
                            _Mcm.AcceptChanges();
                        }
                        else
                        {
                            // If saving a component fails, the user is asked whether to drop the
                            // changes. Declining returns here, which leaves the current editor
                            // open and the clicked row unopened.
                            try
                            {
                                _Mcc.AcceptChanges();
                                _Mcc.UpdateRelatedMixture(_Dt);


                            }
                            catch (Exception ex)
                            {
                                if (!CommonDialogs.ShowErrorConfirmDialog(ex.Message + "\r\n" + Resources.ManageComponentsCode.AskCancelChange))
                                {
                                    return;
                                }
                            }
                        }
                    }
                }

                // The toolbar delete button is enabled on every click, including clicks on a
                // header where RowIndex is -1.
                toolStripButton3.Enabled = true;
                if (Dgv_CompontsList.SelectedRows.Count > 0 && e.RowIndex != -1)
                {
                    deleteRecordToolStripMenuItem1.Enabled = true;
                    // Cells 2, 5 and 6 hold Bron, the hidden isMixture value and the hidden
                    // validity flag, in the column order set by InitComponentGrid.
                    string source = Dgv_CompontsList.Rows[e.RowIndex].Cells[2].Value.ToString();
                    if (Dgv_CompontsList.Rows[e.RowIndex].Cells[5].Value.ToString() == "0")
                    {
                        // A Systeem row that is valid opens in view mode. An invalid Systeem row,
                        // or a row from any other source, opens for editing. Mixtures take the
                        // other branch and open for editing.
                        if (source == "Systeem" && Dgv_CompontsList.Rows[e.RowIndex].Cells[6].Value.ToString() == "1")
                        {
                            OpenComponentEdit(((DataRowView)Dgv_CompontsList.Rows[e.RowIndex].DataBoundItem).Row, "view");
                        }
                        else
                        {
                            OpenComponentEdit(((DataRowView)Dgv_CompontsList.Rows[e.RowIndex].DataBoundItem).Row, "edit");
                        }
                        calculateChangesToolStripMenuItem.Enabled = false;
                        copyComponent.Enabled = true;
                    }
                    else
                    {
                        OpenMixtureEdit(((DataRowView)Dgv_CompontsList.Rows[e.RowIndex].DataBoundItem).Row, "edit");
                        calculateChangesToolStripMenuItem.Enabled = true;
                        copyComponent.Enabled = false;
                    }
                }
                else
                {
                    copyComponent.Enabled = false;
                    deleteRecordToolStripMenuItem1.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                CommonDialogs.ShowErrorDialog(ex);
            }
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The link's own text holds the toggle state. Hiding clears the row filter.
                // Showing restores the controls for the current comboBox2 choice and applies its
                // filter again.
                if (linkLabel2.Text == "Verberg filter")
                {
                    label2.Visible = false;
                    comboBox2.Visible = false;
                    Tb_Filter.Visible = false;
                    Cb_Filter.Visible = false;
                    linkLabel2.Text = "Toon filter";
                    _Dt.DefaultView.RowFilter = null;
                }
                else
                {
                    label2.Visible = true;
                    comboBox2.Visible = true;



                    // No case matches while comboBox2 has no selection, so only the label and the
                    // combo box reappear.
                    switch (comboBox2.Text)
                    {
                        case "Alles":
                            Tb_Filter.Visible = false;
                            Cb_Filter.Visible = false;

                            break;
                        case "Naam":
                            Tb_Filter.Visible = true;
                            Cb_Filter.Visible = false;

                            this.EnableTbFilter();
                            break;
                        case "Mengsel":
                        case "Bron":
                        case "Valide":
                            Tb_Filter.Visible = false;
                            Cb_Filter.Visible = true;
                            EnableCbFilter();
                            break;
                    }

                    linkLabel2.Text = "Verberg filter";
                }
            }
            catch (Exception ex)
            {
                CommonDialogs.ShowErrorDialog(ex);
            }
        }

        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // A new filter kind resets its input control. "Alles" clears the filter at once,
                // and the other kinds take effect through the input handlers once the user enters
                // a value.
                switch (comboBox2.Text)
                {
                    case "Alles":
                        Tb_Filter.Visible = false;
                        Cb_Filter.Visible = false;
                        _Dt.DefaultView.RowFilter = null;
                        break;
                    case "Naam":
                        Tb_Filter.Visible = true;
                        Cb_Filter.Visible = false;
                        // Emptying text that was not already empty raises TextChanged, which
                        // applies the name filter again through EnableTbFilter.
                        Tb_Filter.Text = "";
                        break;
                    case "Mengsel":
                    case "Valide":
                        Tb_Filter.Visible = false;
                        Cb_Filter.Visible = true;
                        // Mengsel and Valide offer the same Ja/Nee items, and EnableCbFilter reads
                        // comboBox2 to tell the two apart.
                        Cb_Filter.Items.Clear();
                        Cb_Filter.Items.Add("Ja");
                        Cb_Filter.Items.Add("Nee");
                        Cb_Filter.Text = "";
                        break;
                    case "Bron":
                        Tb_Filter.Visible = false;
                        Cb_Filter.Visible = true;
                        Cb_Filter.Items.Clear();
                        Cb_Filter.Items.Add("G");
                        Cb_Filter.Items.Add("S");
                        Cb_Filter.Items.Add("G/S");
                        Cb_Filter.Text = "";
                        break;
                }
            }
            catch (Exception ex)
            {
                CommonDialogs.ShowErrorDialog(ex);
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void cancleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // Saves after confirmation and then closes. The close still goes through
                // ManageComponents_FormClosing and its own prompt.
                if (CommonDialogs.ShowWarningConfirmDialog(Resources.ManageComponentsCode.ConfirmSave))
                {
                    SaveChanges();
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                CommonDialogs.ShowErrorDialog(ex);
            }
        }

        private void okToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (CommonDialogs.ShowWarningConfirmDialog(Resources.ManageComponentsCode.ConfirmSave))
                {
                    SaveChanges();
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                CommonDialogs.ShowErrorDialog(ex);
            }
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Saves without closing, so further edits continue on the same tables.
                if (CommonDialogs.ShowWarningConfirmDialog(Resources.ManageComponentsCode.ConfirmSave))
                {
                    SaveChanges();
                }
            }
            catch (Exception ex)
            {
                CommonDialogs.ShowErrorDialog(ex);
            }
        }

        private void stoffenbestandLadenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Replaces the working tables with the contents of an .sdf file chosen by the
                // user, after confirmation.
                if (CommonDialogs.ShowWarningConfirmDialog(Resources.ManageComponentsCode.ConfirmLoad))
                {
                    OpenFileDialog loadComponentsDlg = new OpenFileDialog();
                    loadComponentsDlg.Multiselect = false;
                    loadComponentsDlg.Filter = "Components file(*.sdf)|*.sdf";
                    loadComponentsDlg.Title = "Stoffenbestand laden";
                    loadComponentsDlg.CheckFileExists = true;
                    if (loadComponentsDlg.ShowDialog() == DialogResult.OK)
                    {

                        string filePath = loadComponentsDlg.FileName;
                        // Takes the text after the last dot, compared without regard to case. For
                        // example, "list.SDF" gives "SDF", which passes as "sdf".
                        string ext = filePath.Substring(filePath.LastIndexOf(".") + 1);
                        if (ext.ToLower() != "sdf")
                        {
                            return;
                        }
                        LoadComponentFile(filePath);
                    }
                    // Runs even when the dialog is cancelled, emptying the editor panel. The
                    // editors were built over the previous tables.
                    splitContainer1.Panel2.Controls.Clear();
                }
            }
            catch (Exception ex)
            {
                CommonDialogs.ShowErrorDialog(ex);
            }
        }

        private void loadSystemComponentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (CommonDialogs.ShowWarningConfirmDialog(Resources.ManageComponentsCode.ConfirmLoad))
                {
                    // Loads SysComponents.sdf from the user's application data folder, replacing
                    // the working tables in the same way as a chosen file.
                    string filePath = CommonPath.GetUserAppDataFilePath("SysComponents.sdf");
                    LoadComponentFile(filePath);
                    splitContainer1.Panel2.Controls.Clear();
                }
            }
            catch (Exception ex)
            {
                CommonDialogs.ShowErrorDialog(ex);
            }
        }

        private void CheckAndUpdateComponentFile(string filePath)
        {
            var existingConnection = SqlCeHelper.GetDataSource(filePath);
            // Opens two views of the same file: a plain data source passed to the hooks, and an
            // entity connection built from the EFConnectionTemplate setting, used for the check
            // and for reading the version.
            var dbEntities = new ProteusEntities(SqlCeHelper.GetDataSource(ConfigurationManager.AppSettings["EFConnectionTemplate"].ToString(), filePath));

            // When CheckDbUpdate returns false, the version handling and the warning are skipped,
            // and loading carries on.
            if (!CheckDbUpdate(existingConnection, dbEntities)) return;
            var versionNo = SqlCeHelper.GetProjectVersionNo(dbEntities);
            HandleDatabaseForImportComponents(versionNo, existingConnection);
            if (VersionComparison(versionNo, "5.0.0.0") < 0) CommonDialogs.ShowWarningDialog(Resources.ManageComponentsCode.WarningAcidBase);
        }

        /// <summary>
        /// Throws FileNotFoundException for a missing path. Otherwise it replaces _Dt and _DtMix
        /// with every row of the file's Components and MixtureComponents tables and rebinds the
        /// grid.
        /// </summary>
        private void LoadComponentFile(string filePath)
        {
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException(string.Format("the file '{0}' is not found", filePath));
            }
            // The check runs before the reads, so the tables are read after
            // HandleDatabaseForImportComponents has worked on the file.
            CheckAndUpdateComponentFile(filePath);

            _Dt = SqlCeHelper.ExecuteDataTable(AppConfigHelper.GetValue("DbConnectStringTemplete") + filePath, "SELECT * FROM Components");
            AddMixtureTextField(_Dt);
            _DtMix = SqlCeHelper.ExecuteDataTable(AppConfigHelper.GetValue("DbConnectStringTemplete") + filePath, "SELECT * FROM MixtureComponents");

            // Rows read from the file are Unchanged. SetAdded makes each one Added, so a later
            // data adapter update treats them as inserts and not as rows already stored.
            foreach (DataRow row in _Dt.Rows)
            {
                if (row.RowState == DataRowState.Unchanged)
                    row.SetAdded();
            }
            foreach (DataRow row in _DtMix.Rows)
            {
                if (row.RowState == DataRowState.Unchanged)
                    row.SetAdded();
            }

            // Rebinding to the new view raises DataBindingComplete, which fills the validity cells
            // for the loaded rows.
            Dgv_CompontsList.DataSource = _Dt.DefaultView;

        }

        /// <summary>
        /// Writes the working tables to a new .sdf file. The file is copied from an empty template,
        /// and then receives every current component, every mixture row and the project's
        /// ProjectProperty rows.
        /// </summary>
        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog saveComponentDlg = new SaveFileDialog();
                saveComponentDlg.Filter = "Components file(*.sdf)|*.sdf";
                saveComponentDlg.Title = "Bewaren als...";

                // The default file name stamps the current date as yyyyMMdd, followed directly by
                // the time as HHmmss.
                saveComponentDlg.FileName = string.Format("ComponentsList_User_{0}{1}.sdf", DateTime.Now.ToString("yyyyMMdd"), DateTime.Now.ToString("HHmmss"));

                saveComponentDlg.AddExtension = true;
                saveComponentDlg.OverwritePrompt = true;
                if (saveComponentDlg.ShowDialog() == DialogResult.OK)
                {
                    string targetPath = saveComponentDlg.FileName;

                    string sourcePath = CommonPath.GetUserAppDataFilePath("EmptyComponents.sdf");

                    // The target starts as a copy of EmptyComponents.sdf and replaces any existing
                    // file, even a read-only one.
                    CopyFile(sourcePath, targetPath, true);

                    DataTable comListDt = _Dt.Copy();
                    DataTable mixListDt = _DtMix.Copy();
                    // AcceptChanges on the copies removes rows marked Deleted and makes the rest
                    // Unchanged. The loops then mark each remaining row Added, so an adapter
                    // update inserts all of them. The working tables themselves are left as they
                    // are.
                    comListDt.AcceptChanges();
                    mixListDt.AcceptChanges();
                    foreach (DataRow dr in comListDt.Rows)
                    {
                        if (dr.RowState == DataRowState.Unchanged)
                        {
                            dr.SetAdded();
                        }
                    }
                    foreach (DataRow dr in mixListDt.Rows)
                    {
                        if (dr.RowState == DataRowState.Unchanged)
                        {
                            dr.SetAdded();
                        }
                    }

                    // The ProjectProperty rows come from the open project file at
                    // DataProvider.FilePath, not from this form's tables.
                    var ds = SqlCeHelper.GetDataSource(DataProvider.FilePath);
                    DataTable prpDt = SqlCeHelper.ExecuteDataTable(ds, "SELECT * FROM ProjectProperty");

                    // WHERE 1=2 selects no rows; the query only supplies the table shape for the
                    // update.
                    SqlCeHelper.UpdateDataTable(AppConfigHelper.GetValue("DbConnectStringTemplete") + targetPath, mixListDt, "SELECT * FROM MixtureComponents WHERE 1=2");
                    SqlCeHelper.UpdateDataTable(AppConfigHelper.GetValue("DbConnectStringTemplete") + targetPath, comListDt, "SELECT * FROM Components WHERE 1=2");
                    SqlCeHelper.UpdateDataTable(AppConfigHelper.GetValue("DbConnectStringTemplete") + targetPath, prpDt, "SELECT * FROM ProjectProperty WHERE 1=2");

                }
            }
            catch (Exception ex)
            {
                CommonDialogs.ShowErrorDialog(ex);
            }
        }

        private void Tb_Filter_TextChanged(object sender, EventArgs e)
        {
            try
            {
                EnableTbFilter();
            }
            catch (Exception ex)
            {
                CommonDialogs.ShowErrorDialog(ex);
            }
        }

        private void Cb_Filter_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                EnableCbFilter();
            }
            catch (Exception ex)
            {
                CommonDialogs.ShowErrorDialog(ex);
            }
        }

        private void deleteRecordToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                DeleteOneRecord();
            }
            catch (Exception ex)
            {
                CommonDialogs.ShowErrorDialog(ex);
            }
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            try
            {
                DeleteOneRecord();
            }
            catch (Exception ex)
            {
                CommonDialogs.ShowErrorDialog(ex);
            }
        }

        private void calculateChangesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this._Mcm != null)
                    _Mcm.CalculateMixture(true);
            }
            catch (Exception ex)
            {
                CommonDialogs.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Clears the read-only flag on an existing target first, because File.Copy fails to
        /// overwrite a read-only file.
        /// </summary>
        private void CopyFile(string SourcePath, string TargetPath, bool Overwrite)
        {
            FileInfo fi = new FileInfo(TargetPath);
            if (fi.Exists)
            {
                fi.IsReadOnly = false;
            }
            File.Copy(SourcePath, TargetPath, Overwrite);
        }

        /// <summary>
        /// Applies a prefix match on Name: the text, passed through GetFilterString, gets a
        /// trailing * wildcard. Any exception while building or setting the filter clears it, so
        /// all rows show.
        /// </summary>
        private void EnableTbFilter()
        {
            try
            {
                string strStof = SqlCeHelper.GetFilterString(Tb_Filter.Text);
                _Dt.DefaultView.RowFilter = "Name like '" + strStof + "*'";
            }
            catch
            {
                _Dt.DefaultView.RowFilter = null;
            }
        }
        /// <summary>
        /// Builds the row filter from comboBox2's kind and Cb_Filter's choice. For example, Mengsel
        /// with "Ja" gives "IsMixture = 1", and with "Nee" or an empty choice gives "IsMixture =
        /// 0".
        /// </summary>
        private void EnableCbFilter()
        {
            switch (comboBox2.Text)
            {
                case "Mengsel":
                    _Dt.DefaultView.RowFilter = string.Format("IsMixture = {0}", Cb_Filter.Text == "Ja" ? "1" : "0");
                    break;
                case "Bron":
                    // "G" maps to Gebruiker and "S" to Systeem. Any other choice, "G/S" included,
                    // filters on the literal value "G/S".
                    _Dt.DefaultView.RowFilter = string.Format("Bron = '{0}'",
                        Cb_Filter.Text == "G" ? "Gebruiker" : (Cb_Filter.Text == "S" ? "Systeem" : "G/S"));
                    break;
                case "Valide":
                    // "Ja" keeps rows whose required fields are all present. Any other choice
                    // applies the complementary expression, which keeps rows with at least one of
                    // them missing.
                    if (Cb_Filter.Text == "Ja")
                    {
                        _Dt.DefaultView.RowFilter = @"Name is not null and 
                        (LC50Vis is not null or EC50Daphnia is not null or IC50Algae is not null or IC50Bacterie is not null) and
                        BZV is not null and MolecuulMassa is not null and Dichtheid is not null and 
                        Oplosbaarheid is not null and DampDruk is not null and Vlampunt is not null";
                    }
                    else
                    {
                        _Dt.DefaultView.RowFilter = @"Name is null or
                        (LC50Vis is null and EC50Daphnia is null and IC50Algae is null and IC50Bacterie is null) or
                        BZV is null or MolecuulMassa is null or Dichtheid is null or
                        Oplosbaarheid is null or DampDruk is null or Vlampunt is null";


                    }
                    break;
            }
        }

        /// <summary>
        /// Replaces whatever editor is open with a component editor over the shared tables. The
        /// editor is embedded borderless to fill the right panel. Dr is null when type is "add";
        /// other callers pass "edit" or "view".
        /// </summary>
        private void OpenComponentEdit(DataRow Dr, string type)
        {
            splitContainer1.Panel2.Controls.Clear();
            DisposeMyForm();
            _Mcm = null;
            _Mcc = new MCComponentsEdit(_Dt, _DtMix, Dr, type);
            _Mcc.MdiParent = this;
            _Mcc.Parent = splitContainer1.Panel2;
            _Mcc.FormBorderStyle = FormBorderStyle.None;
            _Mcc.Dock = DockStyle.Fill;
            _Mcc.Show();
        }
        /// <summary>
        /// Same as OpenComponentEdit but with a mixture editor; the recalculation menu item is
        /// enabled only while this kind of editor is open.
        /// </summary>
        private void OpenMixtureEdit(DataRow Dr, string type)
        {
            splitContainer1.Panel2.Controls.Clear();
            DisposeMyForm();
            _Mcc = null;
            _Mcm = new MCMixtureEdit(_Dt, _DtMix, Dr, type);
            _Mcm.MdiParent = this;
            _Mcm.Parent = splitContainer1.Panel2;
            _Mcm.FormBorderStyle = FormBorderStyle.None;
            _Mcm.Dock = DockStyle.Fill;
            _Mcm.Show();
            calculateChangesToolStripMenuItem.Enabled = true;
        }
        /// <summary>
        /// Disposes whichever editors exist but leaves the fields set. The callers assign or null
        /// them afterwards.
        /// </summary>
        private void DisposeMyForm()
        {
            if (_Mcm != null)
            {
                _Mcm.Dispose();

            }
            if (_Mcc != null)
            {
                _Mcc.Dispose();
            }
        }

        /// <summary>
        /// Copies DataProvider's tables, so nothing reaches DataProvider before SaveChanges. It
        /// then defines the grid's seven columns by hand and binds the grid to the copy's default
        /// view.
        /// </summary>
        private void InitComponentGrid()
        {
            _Dt = DataProvider.ComponentsDt.Copy();
            AddMixtureTextField(_Dt);
            _DtMix = DataProvider.MixtureDt.Copy();

            Dgv_CompontsList.AutoGenerateColumns = false;
            DataGridViewTextBoxColumn namec = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn mixc = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn mixcText = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn srcc = new DataGridViewTextBoxColumn();
            DataGridViewImageColumn validc = new DataGridViewImageColumn();
            DataGridViewTextBoxColumn idc = new DataGridViewTextBoxColumn();
            // valid is an unbound hidden column, which DataBindingComplete fills with "1" or "0".
            DataGridViewTextBoxColumn valid = new DataGridViewTextBoxColumn();

            namec.HeaderText = "Naam";
            namec.DataPropertyName = "Name";
            mixc.DataPropertyName = "isMixture";
            mixcText.HeaderText = "Mengsel";
            mixcText.DataPropertyName = "isMixtureText";
            srcc.HeaderText = "Bron";
            srcc.DataPropertyName = "Bron";
            validc.HeaderText = "Valide";
            idc.DataPropertyName = "ComponentID";


            namec.Width = 140;
            mixcText.Width = 60;
            srcc.Width = 60;
            validc.Width = 40;
            idc.Visible = false;
            mixc.Visible = false;
            valid.Visible = false;
            
            // The order of these adds sets the cell indexes used throughout the form: 0 Name, 1
            // isMixtureText, 2 Bron, 3 validity image, 4 ComponentID, 5 isMixture, 6 validity
            // flag.
            Dgv_CompontsList.Columns.Add(namec);
            Dgv_CompontsList.Columns.Add(mixcText);
            Dgv_CompontsList.Columns.Add(srcc);
            Dgv_CompontsList.Columns.Add(validc);
            Dgv_CompontsList.Columns.Add(idc);
            Dgv_CompontsList.Columns.Add(mixc);
            Dgv_CompontsList.Columns.Add(valid);
            
            



            Dgv_CompontsList.DataSource = _Dt.DefaultView;
            Dgv_CompontsList.ClearSelection();



        }

        /// <summary>
        /// Adds a display column that shows isMixture as Ja or Nee, once per table. The values are
        /// set only here, so later changes to isMixture do not refresh them.
        /// </summary>
        private static void AddMixtureTextField(DataTable dt)
        {
            if (!dt.Columns.Contains("isMixtureText"))
            {
                dt.Columns.Add("isMixtureText");
                foreach (DataRow dr in dt.Rows)
                {
                    // "as byte?" yields null for DBNull or for any value not boxed as a byte. A
                    // byte 1 gives "Ja", while a byte 0, DBNull or another type gives "Nee".
                    var mixtureFlag = dr["isMixture"] as byte?;
                    dr["isMixtureText"] = mixtureFlag.HasValue && mixtureFlag.Value == 1 ? "Ja" : "Nee";
                }
            }
        }

        /// <summary>
        /// Deletes the selected row after confirmation, but only when its source is Gebruiker and
        /// it is neither used in the current view nor an ingredient of any mixture. Needs a
        /// selected row, because it reads SelectedRows[0] straight away.
        /// </summary>
        private void DeleteOneRecord()
        {
            if (CommonDialogs.ShowWarningConfirmDialog(Resources.ManageComponentsCode.Ask_Delete,
                Dgv_CompontsList.SelectedRows[0].Cells[0].Value.ToString()))
            {
                if (Dgv_CompontsList.SelectedRows[0].Cells[2].Value.ToString() == "Gebruiker")
                {
                    string nodeName = string.Empty;
                    if (Calculation.IsStoffenUsed(DataUtils.AppStatus.CurrentView, Dgv_CompontsList.SelectedRows[0].Cells[0].Value.ToString(), out nodeName))
                    {
                        CommonDialogs.ShowErrorDialog(Resources.ManageComponentsCode.StoffenIsUsed, nodeName);
                        return;
                    }
                    // A MixtureComponents row whose MixComponentID is this ComponentID means the
                    // row is an ingredient. For example, deleting component 3 while mixture 12
                    // lists it is refused, and the message names mixture 12 from its first such
                    // row.
                    if (_DtMix.Select(string.Format("MixComponentID={0}", Dgv_CompontsList.SelectedRows[0].Cells[4].Value)).Count() > 0)
                    {
                        nodeName = _Dt.Select(string.Format("ComponentID={0}", _DtMix.Select(string.Format("MixComponentID={0}", Dgv_CompontsList.SelectedRows[0].Cells[4].Value)).First()["ComponentID"])).First()["Name"].ToString();
                        CommonDialogs.ShowErrorDialog(Resources.ManageComponentsCode.StoffenIsInMixture, nodeName);
                        return;
                    }
                    // For a mixture, this takes its own ingredient rows, where ComponentID equals
                    // the mixture's ID. For example, mixture 12 with ingredients 3 and 5 loses
                    // both rows along with its Components row.
                    var rows = _DtMix.Select(string.Format("ComponentID={0} or MixComponentID={0}", Dgv_CompontsList.SelectedRows[0].Cells[4].Value));
                    foreach (DataRow dr in rows)
                        dr.Delete();
                    ((DataRowView)Dgv_CompontsList.SelectedRows[0].DataBoundItem).Row.Delete();

                    // The open editor may show the deleted row, so it is removed and both editor
                    // fields are cleared.
                    splitContainer1.Panel2.Controls.Clear();
                    DisposeMyForm();
                    this._Mcm = null;
                    this._Mcc = null;
                }
                else
                {
                    CommonDialogs.ShowErrorDialog(Resources.ManageComponentsCode.Warning_Remove);
                }
            }
            // The toolbar button is disabled whatever the outcome, until the next grid click
            // enables it again.
            this.toolStripButton3.Enabled = false;
        }

        private bool IsStoffenUsed(string stoffenName, out string nodeName)
        {
            return Calculation.IsStoffenUsed(DataUtils.AppStatus.CurrentView, stoffenName, out nodeName);
        }
        /// <summary>
        /// Commits the open editor if its _EditStrip is enabled, then gives this form's tables to
        /// DataProvider. The component list is rebuilt and the document is marked modified.
        /// </summary>
        private void SaveChanges()
        {
            if (_Mcc != null && _Mcc._EditStrip.Enabled)
            {
                _Mcc.AcceptChanges();
                _Mcc.UpdateRelatedMixture(this._Dt);
            }
            if (_Mcm != null && _Mcm._EditStrip.Enabled)
            {
                _Mcm.AcceptChanges();
            }
            // These are reference assignments, so after a save _Dt and _DtMix are the objects
            // DataProvider holds. Later edits in this form then change DataProvider's tables
            // without another save.
            DataProvider.ComponentsDt = _Dt;
            DataProvider.MixtureDt = _DtMix;
            DataProvider.Components = ManageComponentHelper.GetComponentListFromTable();
            DataUtils.AppStatus.SetCurrentDocModified(true);
        }

        private void ManageComponents_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Asks only when an editor still has its _EditStrip enabled; answering no cancels the
            // close.
            if ((_Mcc != null && _Mcc._EditStrip.Enabled) || (_Mcm != null && _Mcm._EditStrip.Enabled))
            {
                if (!CommonDialogs.ShowWarningConfirmDialog(Resources.ManageComponentsCode.ConfirmDelete))
                {
                    e.Cancel = true;
                }
                else
                {

                    e.Cancel = false;
                }
            }
        }

        /// <summary>
        /// Clones the selected component as a new Gebruiker row named "Kopie " plus the original
        /// name. It has its own ID, is not a mixture, and has reset acid-base fields; the new row
        /// is then opened for editing.
        /// </summary>
        private void copyComponent_Click(object sender, EventArgs e)
        {
            try
            {
                if (Dgv_CompontsList.SelectedRows.Count > 0)
                {
                    DataRow newRow = _Dt.NewRow();
                    DataRow oldRow = ((DataRowView)Dgv_CompontsList.SelectedRows[0].DataBoundItem).Row;
                    foreach (DataColumn col in _Dt.Columns)
                    {

                        newRow[col.ColumnName] = oldRow[col.ColumnName];
                    }


                    newRow["ComponentID"] = ManageComponentHelper.GetMaxComponentId(_Dt);
                    newRow["isMixture"] = 0;
                    newRow["Bron"] = "Gebruiker";
                    newRow["Name"] = "Kopie " + oldRow["Name"].ToString();

                    // ZbFlag -1 fails IsAcidBaseValid, so the copy shows as not valid until its
                    // acid-base data is entered.
                    newRow["ZbFlag"] = -1;
                    newRow["ZbNumber"] = 0;
                    newRow["ZbConcentration"] = 0;
                    newRow["ZbChgIC50"] = 0;
                    newRow["ZbChgEC50"] = 0;
                    // The name is checked before the row is added. For example, copying X a second
                    // time finds "Kopie X" already present and stops with an error.
                    if (ManageComponentHelper.CheckDuplicateName(newRow["Name"].ToString(), _Dt))
                    {
                        CommonDialogs.ShowErrorDialog(Resources.ManageComponentsCode.ErrorDuplicateName, newRow["Name"].ToString());
                        return;
                    }
                    // Adding the row raises ItemAdded, so DataBindingComplete selects it as the
                    // last grid row before the editor opens.
                    _Dt.Rows.Add(newRow);
                    OpenComponentEdit(newRow, "edit");
                }
            }
            catch (Exception ex)
            {
                CommonDialogs.ShowErrorDialog(ex);
            }
        }

        private void Dgv_CompontsList_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // Enables the copy action that fits the selected row's isMixture value in cell 5,
                // and enables delete. With no selection, copy component and delete are disabled.
                if (Dgv_CompontsList.SelectedRows != null && Dgv_CompontsList.SelectedRows.Count > 0)
                {
                    if (Dgv_CompontsList.SelectedRows[0].Index > -1)
                    {
                        if (Dgv_CompontsList.Rows[Dgv_CompontsList.SelectedRows[0].Index].Cells[5].Value.ToString() == "0")
                        {
                            copyComponent.Enabled = true;
                            copyMixtureToolStripMenuItem.Enabled = false;
                        }
                        else
                        {
                            copyComponent.Enabled = false;
                            copyMixtureToolStripMenuItem.Enabled = true;
                        }
                        deleteRecordToolStripMenuItem1.Enabled = true;

                    }
                }
                else
                {
                    copyComponent.Enabled = false;
                    deleteRecordToolStripMenuItem1.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                CommonDialogs.ShowErrorDialog(ex);
            }
        }

        private void toolStripCopyButton_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clones the selected mixture row like copyComponent_Click, but keeps its mixture and
        /// acid-base fields, and also duplicates every ingredient row under the new mixture's ID.
        /// </summary>
        private void copyMixtureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // copy the component
                if (Dgv_CompontsList.SelectedRows.Count > 0)
                {
                    DataRow newRow = _Dt.NewRow();
                    DataRow oldRow = ((DataRowView)Dgv_CompontsList.SelectedRows[0].DataBoundItem).Row;
                    foreach (DataColumn col in _Dt.Columns)
                    {

                        newRow[col.ColumnName] = oldRow[col.ColumnName];
                    }


                    newRow["ComponentID"] = ManageComponentHelper.GetMaxComponentId(_Dt);
                    newRow["Bron"] = "Gebruiker";
                    newRow["Name"] = "Kopie " + oldRow["Name"].ToString();

                    if (ManageComponentHelper.CheckDuplicateName(newRow["Name"].ToString(), _Dt))
                    {
                        CommonDialogs.ShowErrorDialog(Resources.ManageComponentsCode.ErrorDuplicateName, newRow["Name"].ToString());
                        return;
                    }

                    _Dt.Rows.Add(newRow);
                    // copy the mixture components

                    var newMixRows = new List<DataRow>();
                    // The new MixtureIDs count up from the value returned by GetMaxMixtureId. For
                    // example, a return of 40 and three ingredient rows give IDs 40, 41 and 42.
                    int maxMixId = ManageComponentHelper.GetMaxMixtureId(_DtMix);
                    foreach (DataRow row in _DtMix.Select(string.Format("ComponentID={0}", oldRow["ComponentID"])))
                    {
                        var dr = _DtMix.NewRow();
                        dr["MixtureID"] = maxMixId++;
                        dr["ComponentID"] = newRow["ComponentID"];
                        dr["MixComponentID"] = row["MixComponentID"];
                        // "Massafractie" and "MassaFractie" differ only in case. DataTable column
                        // lookup falls back to a case-insensitive match, so both names reach the
                        // same column.
                        dr["MassaFractie"] = row["Massafractie"];
                        newMixRows.Add(dr);
                    }
                    foreach (var dr in newMixRows)
                    {
                        _DtMix.Rows.Add(dr);
                    }

                    // opent for edit
                    OpenMixtureEdit(newRow, "edit");
                }

            }
            catch (Exception ex)
            {
                CommonDialogs.ShowErrorDialog(ex);
            }

        }

        private void Dgv_CompontsList_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Container for designer-created components such as helpProvider1, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // Releases the designer container only on an explicit dispose, then lets Form release
            // its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menus, toolbar, filter bar, grid and split layout, and wires every event
        /// handler used above. The grid is read-only with single full-row selection, and the text
        /// and choice filter inputs start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.bestandToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stoffenbestandLadenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadSystemComponentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.newComponentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyComponent = new System.Windows.Forms.ToolStripMenuItem();
            this.newMixtureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyMixtureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteRecordToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.deleteRecordToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.cancleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.okToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mengselsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.calculateChangesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.Dgv_CompontsList = new System.Windows.Forms.DataGridView();
            this.panel5 = new System.Windows.Forms.Panel();
            this.Cb_Filter = new System.Windows.Forms.ComboBox();
            this.Tb_Filter = new System.Windows.Forms.TextBox();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.menuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Dgv_CompontsList)).BeginInit();
            this.panel5.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bestandToolStripMenuItem,
            this.mengselsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(8, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(1076, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // bestandToolStripMenuItem
            // 
            this.bestandToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stoffenbestandLadenToolStripMenuItem,
            this.loadSystemComponentsToolStripMenuItem,
            this.toolStripSeparator1,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripSeparator2,
            this.newComponentToolStripMenuItem,
            this.copyComponent,
            this.newMixtureToolStripMenuItem,
            this.copyMixtureToolStripMenuItem,
            this.deleteRecordToolStripMenuItem,
            this.deleteRecordToolStripMenuItem1,
            this.toolStripSeparator3,
            this.cancleToolStripMenuItem,
            this.okToolStripMenuItem});
            this.bestandToolStripMenuItem.Name = "bestandToolStripMenuItem";
            this.bestandToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            this.bestandToolStripMenuItem.Text = "Bestand";
            // 
            // stoffenbestandLadenToolStripMenuItem
            // 
            this.stoffenbestandLadenToolStripMenuItem.Name = "stoffenbestandLadenToolStripMenuItem";
            this.stoffenbestandLadenToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.stoffenbestandLadenToolStripMenuItem.Text = "Stoffenbestand laden";
            this.stoffenbestandLadenToolStripMenuItem.Click += new System.EventHandler(this.stoffenbestandLadenToolStripMenuItem_Click);
            // 
            // loadSystemComponentsToolStripMenuItem
            // 
            this.loadSystemComponentsToolStripMenuItem.Name = "loadSystemComponentsToolStripMenuItem";
            this.loadSystemComponentsToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.loadSystemComponentsToolStripMenuItem.Text = "Laad systeemstoffen";
            this.loadSystemComponentsToolStripMenuItem.Click += new System.EventHandler(this.loadSystemComponentsToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(183, 6);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.saveToolStripMenuItem.Text = "Bewaren";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.saveAsToolStripMenuItem.Text = "Bewaren als...";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(183, 6);
            // 
            // newComponentToolStripMenuItem
            // 
            this.newComponentToolStripMenuItem.Name = "newComponentToolStripMenuItem";
            this.newComponentToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.newComponentToolStripMenuItem.Text = "Nieuwe stof";
            this.newComponentToolStripMenuItem.Click += new System.EventHandler(this.newComponentToolStripMenuItem_Click);
            // 
            // copyComponent
            // 
            this.copyComponent.Enabled = false;
            this.copyComponent.Name = "copyComponent";
            this.copyComponent.Size = new System.Drawing.Size(186, 22);
            this.copyComponent.Text = "Kopieer stof";
            this.copyComponent.Click += new System.EventHandler(this.copyComponent_Click);
            // 
            // newMixtureToolStripMenuItem
            // 
            this.newMixtureToolStripMenuItem.Name = "newMixtureToolStripMenuItem";
            this.newMixtureToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.newMixtureToolStripMenuItem.Text = "Nieuw mengsel";
            this.newMixtureToolStripMenuItem.Click += new System.EventHandler(this.newMixtureToolStripMenuItem_Click);
            // 
            // copyMixtureToolStripMenuItem
            // 
            this.copyMixtureToolStripMenuItem.Name = "copyMixtureToolStripMenuItem";
            this.copyMixtureToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.copyMixtureToolStripMenuItem.Text = "Kopieer mengsel";
            this.copyMixtureToolStripMenuItem.Click += new System.EventHandler(this.copyMixtureToolStripMenuItem_Click);
            // 
            // deleteRecordToolStripMenuItem
            // 
            this.deleteRecordToolStripMenuItem.Name = "deleteRecordToolStripMenuItem";
            this.deleteRecordToolStripMenuItem.Size = new System.Drawing.Size(183, 6);
            // 
            // deleteRecordToolStripMenuItem1
            // 
            this.deleteRecordToolStripMenuItem1.Enabled = false;
            this.deleteRecordToolStripMenuItem1.Name = "deleteRecordToolStripMenuItem1";
            this.deleteRecordToolStripMenuItem1.Size = new System.Drawing.Size(186, 22);
            this.deleteRecordToolStripMenuItem1.Text = "Verwijder record";
            this.deleteRecordToolStripMenuItem1.Click += new System.EventHandler(this.deleteRecordToolStripMenuItem1_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(183, 6);
            // 
            // cancleToolStripMenuItem
            // 
            this.cancleToolStripMenuItem.Name = "cancleToolStripMenuItem";
            this.cancleToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.cancleToolStripMenuItem.Text = "Annuleren";
            this.cancleToolStripMenuItem.Click += new System.EventHandler(this.cancleToolStripMenuItem_Click);
            // 
            // okToolStripMenuItem
            // 
            this.okToolStripMenuItem.Name = "okToolStripMenuItem";
            this.okToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.okToolStripMenuItem.Text = "Ok";
            this.okToolStripMenuItem.Click += new System.EventHandler(this.okToolStripMenuItem_Click);
            // 
            // mengselsToolStripMenuItem
            // 
            this.mengselsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.calculateChangesToolStripMenuItem});
            this.mengselsToolStripMenuItem.Name = "mengselsToolStripMenuItem";
            this.mengselsToolStripMenuItem.Size = new System.Drawing.Size(69, 20);
            this.mengselsToolStripMenuItem.Text = "Mengsels";
            // 
            // calculateChangesToolStripMenuItem
            // 
            this.calculateChangesToolStripMenuItem.Enabled = false;
            this.calculateChangesToolStripMenuItem.Name = "calculateChangesToolStripMenuItem";
            this.calculateChangesToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.calculateChangesToolStripMenuItem.Text = "Eigenschappen berekenen";
            this.calculateChangesToolStripMenuItem.Click += new System.EventHandler(this.calculateChangesToolStripMenuItem_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 524);
            this.panel1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1076, 37);
            this.panel1.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.button2);
            this.panel2.Controls.Add(this.button1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(860, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(216, 37);
            this.panel2.TabIndex = 1;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(112, 4);
            this.button2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(100, 28);
            this.button2.TabIndex = 0;
            this.button2.Text = "Annuleren";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(4, 4);
            this.button1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 28);
            this.button1.TabIndex = 0;
            this.button1.Text = "Ok";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 55);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.Dgv_CompontsList);
            this.splitContainer1.Panel1.Controls.Add(this.panel5);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.AutoScroll = true;
            this.splitContainer1.Size = new System.Drawing.Size(1076, 469);
            this.splitContainer1.SplitterDistance = 365;
            this.splitContainer1.SplitterWidth = 5;
            this.splitContainer1.TabIndex = 3;
            // 
            // Dgv_CompontsList
            // 
            this.Dgv_CompontsList.AllowUserToAddRows = false;
            this.Dgv_CompontsList.AllowUserToDeleteRows = false;
            this.Dgv_CompontsList.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.Dgv_CompontsList.BackgroundColor = System.Drawing.SystemColors.Control;
            this.Dgv_CompontsList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Dgv_CompontsList.Location = new System.Drawing.Point(0, 37);
            this.Dgv_CompontsList.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Dgv_CompontsList.MultiSelect = false;
            this.Dgv_CompontsList.Name = "Dgv_CompontsList";
            this.Dgv_CompontsList.ReadOnly = true;
            this.Dgv_CompontsList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.Dgv_CompontsList.Size = new System.Drawing.Size(365, 432);
            this.Dgv_CompontsList.TabIndex = 1;
            this.Dgv_CompontsList.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Dgv_CompontsList_CellClick);
            this.Dgv_CompontsList.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Dgv_CompontsList_CellContentClick);
            this.Dgv_CompontsList.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.Dgv_CompontsList_DataBindingComplete);
            this.Dgv_CompontsList.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.Dgv_CompontsList_RowPostPaint);
            this.Dgv_CompontsList.SelectionChanged += new System.EventHandler(this.Dgv_CompontsList_SelectionChanged);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.Cb_Filter);
            this.panel5.Controls.Add(this.Tb_Filter);
            this.panel5.Controls.Add(this.linkLabel2);
            this.panel5.Controls.Add(this.comboBox2);
            this.panel5.Controls.Add(this.label2);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(365, 37);
            this.panel5.TabIndex = 0;
            // 
            // Cb_Filter
            // 
            this.Cb_Filter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Cb_Filter.FormattingEnabled = true;
            this.Cb_Filter.Location = new System.Drawing.Point(168, 7);
            this.Cb_Filter.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Cb_Filter.Name = "Cb_Filter";
            this.Cb_Filter.Size = new System.Drawing.Size(91, 24);
            this.Cb_Filter.TabIndex = 4;
            this.Cb_Filter.Visible = false;
            this.Cb_Filter.SelectedIndexChanged += new System.EventHandler(this.Cb_Filter_SelectedIndexChanged);
            // 
            // Tb_Filter
            // 
            this.Tb_Filter.Location = new System.Drawing.Point(168, 7);
            this.Tb_Filter.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Tb_Filter.Name = "Tb_Filter";
            this.Tb_Filter.Size = new System.Drawing.Size(91, 22);
            this.Tb_Filter.TabIndex = 3;
            this.Tb_Filter.Visible = false;
            this.Tb_Filter.TextChanged += new System.EventHandler(this.Tb_Filter_TextChanged);
            // 
            // linkLabel2
            // 
            this.linkLabel2.Location = new System.Drawing.Point(267, 7);
            this.linkLabel2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new System.Drawing.Size(96, 23);
            this.linkLabel2.TabIndex = 2;
            this.linkLabel2.TabStop = true;
            this.linkLabel2.Text = "Verberg filter";
            this.linkLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // comboBox2
            // 
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Items.AddRange(new object[] {
            "Alles",
            "Naam",
            "Mengsel",
            "Bron",
            "Valide"});
            this.comboBox2.Location = new System.Drawing.Point(76, 7);
            this.comboBox2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(84, 24);
            this.comboBox2.TabIndex = 1;
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(4, 10);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 17);
            this.label2.TabIndex = 0;
            this.label2.Text = "Filter op:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.button3);
            this.panel3.Controls.Add(this.button4);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(627, 521);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(162, 24);
            this.panel3.TabIndex = 0;
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(84, 1);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 23);
            this.button3.TabIndex = 0;
            this.button3.Text = "Cancel";
            this.button3.UseVisualStyleBackColor = true;
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(3, 1);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(75, 23);
            this.button4.TabIndex = 0;
            this.button4.Text = "Ok";
            this.button4.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.linkLabel1);
            this.panel4.Controls.Add(this.comboBox1);
            this.panel4.Controls.Add(this.label1);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(3, 3);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(390, 24);
            this.panel4.TabIndex = 4;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(321, 6);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(83, 16);
            this.linkLabel1.TabIndex = 2;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Verberg filter";
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(60, 3);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(98, 24);
            this.comboBox1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Filter op:";
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripButton3});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1076, 31);
            this.toolStrip1.TabIndex = 4;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::TorvoVo.Properties.Resources.AddRecordStof;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(28, 28);
            this.toolStripButton1.Text = "toolStripButton1";
            this.toolStripButton1.ToolTipText = "Voeg een nieuwe stof toe";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = global::TorvoVo.Properties.Resources.AddRecordMengsel;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(28, 28);
            this.toolStripButton2.Text = "toolStripButton2";
            this.toolStripButton2.ToolTipText = "Voeg een nieuw mengsel toe";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Enabled = false;
            this.toolStripButton3.Image = global::TorvoVo.Properties.Resources.DelRecordStof;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(28, 28);
            this.toolStripButton3.Text = "toolStripButton3";
            this.toolStripButton3.ToolTipText = "Verwijder het geselecteerde record uit het bestand";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // ManageComponents
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1076, 561);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.menuStrip1);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "ManageComponents";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Project stoffenlijst";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ManageComponents_FormClosing);
            this.Load += new System.EventHandler(this.ManageComponents_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Dgv_CompontsList)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem bestandToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stoffenbestandLadenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mengselsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadSystemComponentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem newComponentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newMixtureToolStripMenuItem;
        /// <summary>
        /// Despite its name, this is a separator; the delete menu entry is
        /// deleteRecordToolStripMenuItem1.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator deleteRecordToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteRecordToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem cancleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem okToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem calculateChangesToolStripMenuItem;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.LinkLabel linkLabel2;
        /// <summary>
        /// Grid whose column order, set in InitComponentGrid, fixes the cell indexes read
        /// throughout the form.
        /// </summary>
        private System.Windows.Forms.DataGridView Dgv_CompontsList;
        private System.Windows.Forms.TextBox Tb_Filter;
        private System.Windows.Forms.ComboBox Cb_Filter;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.ToolStripMenuItem copyComponent;
        private System.Windows.Forms.ToolStripMenuItem copyMixtureToolStripMenuItem;
    }
}
