/*
 * Implements the part of the main form that checks the diagram's units, runs the calculation and
 * saves or reopens projects. Property-grid events call DataValidate and RefreshTwinkleNodeList:
 * DataValidate rebuilds Calculation.ErrorList and the error table, and RefreshTwinkleNodeList adds
 * or removes unit IDs in listTwinkleNode. A calculation runs in two background steps: the
 * calculation worker reports to progressForm, and if that run succeeds its completion handler
 * starts backgroundWaiting, which builds the result form while a WaitingForm is shown. Saving
 * writes the diagram bytes and question answers into the project file, then records the path in a
 * recent-projects file of at most ten lines that rebuilds the Recent menu.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Northwoods.Go;
using TorvoVo.subgraphing;
using TorvoVo.nodes;
using System.ComponentModel;
using TorvoVo.Resources;
using TorvoVo.Forms;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Data.OleDb;
using System.Linq;
using CustomSearchTextbox;
using TorvoVo.DataModel;
using TorvoVo.Database;
using TorvoVo.Utils;
using System.Drawing;
using TorvoVo.DataUtils;
using TorvoVo.Database.ProteusTableAdapters;

namespace TorvoVo
{
	public partial class MainForm : System.Windows.Forms.Form, IAppStatus
	{
        /// <summary>
        /// Walks a subgraph's children first, then decides the node's own state. An APUNode's ID
        /// stays listed if it is forced, invalid or has a sub-node with unfilled fields, and is
        /// removed otherwise.
        /// </summary>
        private void RefreshTwinkleNodeList(GoObject obj, bool isTwinkleNode = false)
        {
            if (obj is TreeSubGraph)
            {
                foreach (var item in obj as TreeSubGraph)
                {
                    RefreshTwinkleNodeList(item, isTwinkleNode);
                }
            }

            var node = obj as APUNode;
            if (node != null)
            {
                var checkValid = CheckAddListTwinkleNode(node, isTwinkleNode);
                if (!checkValid)
                    checkValid = CheckAddListTwinkSubNode(node);

                if (!checkValid && listTwinkleNode.Contains(node.UniqueId))
                    listTwinkleNode.Remove(node.UniqueId);
            }         
        }
        /// <summary>
        /// The isTwinkleNode flag lists the node without any checks. Otherwise the node is listed
        /// when any one of the fields-filled, ports-connected or fields-valid checks fails.
        /// </summary>
        private bool CheckAddListTwinkleNode(APUNode n, bool isTwinkleNode = false)
        {
            if (isTwinkleNode)
            {
                listTwinkleNode.Add(n.UniqueId);
                return true;
            }
            if (!n.isAllFieldsFilledByUser() || !n.isAllPortsConnected() || !n.FieldsAreValid())
            {
                listTwinkleNode.Add(n.UniqueId);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Only units that have a graphDocBuffer have sub-nodes to check. If any collected sub-node
        /// has fields the user has not filled, the parent's ID is listed, not the sub-node's. Port
        /// and validity checks are not applied to sub-nodes here.
        /// </summary>
        private bool CheckAddListTwinkSubNode(APUNode n)
        {
            if(n.graphDocBuffer != null)
            {                
                List<APUNode> list = new List<APUNode>();
                Calculation.GetSubNode(n, list);
                foreach (var item in list)
                {
                    if (!item.isAllFieldsFilledByUser())
                    {
                        listTwinkleNode.Add(n.UniqueId);
                        return true;
                    }                        
                }
            }
            return false;
        }

        public void PropertyValueValidating(object s, ProteusDataGridViewCellValidatingEventArgs e)
        {
            // Runs with isCalculate false, so the error list and table are refreshed without
            // showing a message box or adding the cancel message.
            DataValidate(false);

            if (s is DataGridView)
            {
                RefreshTwinkleNodeList(e.PropertyBrowser.SelectedNode);
            }
        }

        public void PropertyValueLeave(object s, ProteusDataGridViewLeaveEventArgs e)
        {
            if (s is DataGridView)
            {
                RefreshTwinkleNodeList(e.PropertyBrowser.SelectedNode);

            }
        }

        public void PropertyValueChanged(object s, DataGridViewCellEventArgs e)
        {
            if (s is DataGridView)
            {
                // Takes the node from the properties panel rather than from the event, because
                // DataGridViewCellEventArgs carries no property browser.
                RefreshTwinkleNodeList(myUnitProperties.SelectedNode);
                
            }

            UpdateNodeComboBox();
        }

        private void orthoLinksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            myView.NewGoLabeledLink.Orthogonal = true;
        }

        private void orthoLinksUitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            myView.NewGoLabeledLink.Orthogonal = false;
        }

        /// <summary>
        /// Removes the cached form entry keyed by the type's short name. It returns true whether or
        /// not an entry existed and false only if an exception is thrown.
        /// </summary>
        private bool DisposeForm(Type type)
        {
            try
            {
                if (dicForms.ContainsKey(type.Name))
                {
                    dicForms.Remove(type.Name);
                    return true;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void gelijkeBreedteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            myView.MakeWidthsSame();
        }

        private void gelijkeHoogteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            myView.MakeHeightsSame();
        }

        private void backgroundCalculationWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var worker = sender as IBackgroundWorker;
            // Passes the worker and the DoWorkEventArgs to RekenMR, so the calculation can report
            // progress and set Cancel or Result. The completion handler reads both.
            Calculation.RekenMR(myView, progressForm, worker, e);
        }

        private void backgroundCalculationWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var progressBar = progressForm.GetCompletePercentBar();
            // Out-of-range percentages are skipped, because ProgressBar.Value throws for values
            // outside Minimum..Maximum (0..100 by default).
            if (e.ProgressPercentage >= 0 && e.ProgressPercentage <= 100)
                progressBar.Value = e.ProgressPercentage;

            if (e.UserState != null)
            {
                // A CustomProgress state drives the second bar and its text label with the current
                // unit's name and progress.
                var progress = e.UserState as CustomProgress;
                if (progress != null)
                {
                    var pbarThisUnit = progressForm.GetProgressBar();
                    progressForm.GetProgressText().Text = progress.UnitName;
                    if (progress.ProgressValue >= 0 && progress.ProgressValue <= 100)
                        pbarThisUnit.Value = progress.ProgressValue;
                }
            }
        }

        private void backgroundCalculationWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancelled is tested first, then Error, then a non-null Result is treated as an error
            // text. Only a run that is none of these moves on to building results. A run with an
            // Error shows its message.
            if (progressForm != null)
            {
                // This order also keeps the Result read safe: RunWorkerCompletedEventArgs.Result
                // throws when the run was cancelled or ended with an error.
                if (e.Cancelled)
                {
                    progressForm.showCancelMessage();
                }
                else if (e.Error != null)
                {
                    progressForm.showErrorMessage(e.Error.Message);
                }
                else if (e.Result != null)
                {
                    progressForm.showErrorMessage(e.Result.ToString());
                }
                else if (e.Error == null)
                {
                    // On success the progress window closes and backgroundWaiting starts. Its
                    // completion handler closes waitingForm and shows the result form. If
                    // progressForm is null, none of these branches runs.
                    progressForm.closeWindow();
                    waitingForm = new Forms.WaitingForm();
                    waitingForm.Show();
                    backgroundWaiting.RunWorkerAsync();
                
                }
            }
        }

        private bool DataValidate(bool isCalculate = true)
        {
            // Errors are cleared first so that the list and table reflect only this pass. Each
            // check below adds its messages to Calculation.ErrorList again.
            Calculation.ErrorList.Clear();
            var isvalidate = true;
            if (!Calculation.HasRiskNode(myView))
            {
                Calculation.AddPropertyError(CalculationMSG.NoRiskUnitNodeError);
                 isvalidate = false;
            }

            var noNodeCount = 0;
            foreach (var item in Calculation.GetAllUnitsIncludeSubNodes(myView))
            {
                noNodeCount++;
                // Because || short-circuits, ValidateForRiskNode runs only for units that pass the
                // other three checks. Every unit, including sub-nodes, is counted for the
                // empty-diagram test.
                if (!item.isAllFieldsFilledByUser() || !item.isAllPortsConnected() || !item.FieldsAreValid() || !ValidateForRiskNode(item))
                    isvalidate = false;
            }
            ShowErrorsTable(Calculation.ErrorList.Count > 0);
            var nameValidate = ValidateHelper.ValidateDuplicatedNameForAllNodes();
            // The duplicate-name check always runs, but it can only turn a valid result invalid.
            // An earlier false is kept.
            isvalidate = isvalidate ? nameValidate : isvalidate;
            if (!isvalidate)
            {
                // Only a calculation request adds the cancel message and shows the collected
                // errors. Silent callers just get false.
                if (isCalculate)
                {
                    Calculation.AddPropertyError(CalculationMSG.Calculation_Cancelled);
                    ScrollableMsgBox.Show(this, Calculation.GetPropertyErrorMessage(), CalculationMSG.Error);
                }
                return false;
            }
            // This test is reached only when every check passed. A diagram with no units then gets
            // its own message.
            if(noNodeCount == 0)
            {
                ScrollableMsgBox.Show(this, string.Format(CalculationMSG.NoNode), CalculationMSG.Error);
                return false;
            }
            return isvalidate;
        }

        /// <summary>
        /// For bulk storage, piece-goods storage and production units, the tank list is refreshed
        /// and at least one sub-unit is required. A unit named "T1" with none gives the error
        /// "T1:sub units". That error goes to both the message text and the error table, where it
        /// is linked to the node.
        /// </summary>
        private bool ValidateForRiskNode(APUNode node)
        {
            var bulkNode = node as BulkOpslagNode;
            if(bulkNode != null)
            {
                bulkNode.RefreshTankList();
                if(bulkNode.Tanks.Count == 0)
                {
                    var error = string.Format("{0}:{1}", bulkNode.data.naam.propertyValue, "sub units");
                    Calculation.AddPropertyError(error);
                    Calculation.AddErrorInfo(error, node);
                    return false;
                }
            }

            var stukgoedTankNode = node as StukgoedOpslagNode;
            if (stukgoedTankNode != null)
            {
                stukgoedTankNode.RefreshTankList();
                if (stukgoedTankNode.Tanks.Count == 0)
                {
                    var error = string.Format("{0}:{1}", stukgoedTankNode.data.naam.propertyValue, "sub units");
                    Calculation.AddPropertyError(error);
                    Calculation.AddErrorInfo(error, node);
                    return false;
                }
            }

            var processUnitNode = node as ProductieUnitNode;
            if(processUnitNode != null)
            {
                processUnitNode.RefreshTankList();
                if (processUnitNode.Tanks.Count == 0)
                {
                    var error = string.Format("{0}:{1}", processUnitNode.data.naam.propertyValue, "sub units");
                    Calculation.AddPropertyError(error);
                    Calculation.AddErrorInfo(error, node);
                    return false;
                }
            }
            return true;
        }

        public void SetProjectName(string pName)
        {
            // The window title becomes the version text, " -- ", then the project path.
            this.Text = _proteusVersion + " -- " + pName;
            CurrentProjectName = pName;
        }

       
        private void tsmi_ShowLabel_Click(object sender, EventArgs e)
        {
            IsShowLabel = !IsShowLabel;
            myView.SetBottomLabelVisibility(IsShowLabel);

        }

        /// <summary>
        /// Returns the non-empty lines in file order. Because AddProjectNameToRecent writes the
        /// newest path first, the first entry is the most recent project.
        /// </summary>
        List<string> GetRecentProjectName()
        {
            var rList = new List<string>();
            var pathProject = CommonPath.GetUserAppPath("RecentProjects");
            CommonPath.CheckFileExistedAndCreate(pathProject);
            var sr = new StreamReader(pathProject);
            var str1 = "";
            while (sr.Peek() != -1)
            {
                str1 = sr.ReadLine();
                if (string.IsNullOrEmpty(str1)) continue;

                rList.Add(str1);
            }
            sr.Close();
            return rList;
        }

         void AddProjectNameToRecent(string projectName)
        {
            var pathProject = CommonPath.GetUserAppPath("RecentProjects");
            // The empty file is disposed at once so that its handle is released before the reader
            // opens the same path.
            if (!File.Exists(pathProject))
                File.Create(pathProject).Dispose();

            StreamReader sr = null;
            sr = new StreamReader(pathProject);
             var rList = new List<string>();
            var str1 = "";

            // The new path goes first, and its earlier copy is skipped by an exact, case-sensitive
            // comparison. For example, a file holding B, A, C becomes A, B, C when A is opened.
            rList.Add(projectName);
            while (sr.Peek() != -1)
            {
                str1 = sr.ReadLine();
                if (string.IsNullOrEmpty(str1)) continue;
                if (projectName == str1) continue;
                rList.Add(str1);
            }
            // The reader must be closed before FileMode.Create truncates and rewrites the same
            // file.
            sr.Close();

            using (var sw = new StreamWriter(new FileStream(pathProject, FileMode.Create, FileAccess.Write)))
            {
                // Writes at most ten entries. With fifteen paths, only the first ten survive.
                for (int i = 0; i <= 9; i++)
                {
                    if (rList.Count <= i) continue;
                    sw.WriteLine(rList[i]);
                }
            }
        }

        void LoadRecentprojectMenu()
        {
            tsmi_Recent.DropDownItems.Clear();
            var list = GetRecentProjectName();
            if (list.Count == 0)
            {
                tsmi_Recent.Enabled = false;
                return;
            }
            tsmi_Recent.Enabled = true;
            // Each item shows only the file name, and its Tag keeps the full path that
            // RecentSubProject_Click opens.
            for (int i = 0; i < list.Count; i++)
            {
                var tsm = new ToolStripMenuItem();
                tsm.Text = GetFileNameByFullPath(list[i]);
                tsm.Tag = list[i];
                tsm.Click += RecentSubProject_Click;
                tsmi_Recent.DropDownItems.Add(tsm);
            }
        }

        void RecentSubProject_Click(object sender, EventArgs e)
        {
            // Opening another project is refused while either background worker is running.
            if (CheckBackgroundAlreadyRun()) return;
            if (IsDocModified())
            {
                // Yes saves and then continues opening, No discards the changes, and Cancel
                // aborts.
                var message = new MessagesForm(GeneralForm.Info_Open, GeneralForm.Info_Save_Title, MessageBoxButtons.YesNoCancel);
                DialogResult result = message.ShowDialog();
                if (result == DialogResult.Yes)
                    Tsb_Save_Click(null, null);
                else if (result == DialogResult.Cancel)
                    return;
            }
            var fileName = (sender as ToolStripMenuItem).Tag.ToString();
            // A path that no longer exists is silently ignored.
            if (File.Exists(fileName))
            {
                if (OpenProject(fileName))
                {
                    // After a successful open, the unit ID counter is reset from the highest unit
                    // ID found in the loaded view. The view is fitted, its scale is set to 1, and
                    // the errors are revalidated silently.
                    Calculation.ResetUnitID(Calculation.GetMaxAvailabelUnitID(myView));
                    myView.RescaleToFit();
                    myView.DocScale = 1.00f;
                    UpdateNodeComboBox();
                    Calculation.ErrorList.Clear();
                    DataValidate(false);
                }
            }
        }

        /// <summary>
        /// Splits on the system's folder separator. "C:\p\a.sdf" gives "a.sdf" on Windows,
        /// "/p/a.sdf" gives "a.sdf" under Mono on Linux; a path without a separator gives "".
        /// </summary>
        private string GetFileNameByFullPath(string fileFullName)
        {
            if (string.IsNullOrEmpty(fileFullName)) return "";
            var index = fileFullName.LastIndexOf(Path.DirectorySeparatorChar);
            if (index >= 0)
                return fileFullName.Substring(index + 1);
            return "";
        }

        private bool CheckBackgroundAlreadyRun()
        {
            // A worker that has not been created counts as idle.
            if ((calculateWorker != null && calculateWorker.IsBusy)
                || (backgroundWaiting != null && backgroundWaiting.IsBusy))
                return true;
            return false;
        }

       
        private void SaveProject(string fileName)
        {
            string TemplateDataSource = SqlCeHelper.GetDataSource(fileName);
            // Runs before the document is serialized, so the saved bytes are taken after this call
            // has finished.
            Calculation.SetNodeListAndClearEffect(myView);
            SqlCeHelper.SaveNetwork(TemplateDataSource, myView.Doc.ToBytes());

            Database.Proteus.QuestionsDataTable table = new Database.Proteus.QuestionsDataTable();
            QuestionsTableAdapter adapter = new QuestionsTableAdapter();
            adapter.Connection.ConnectionString = TemplateDataSource;
            adapter.Fill(table);
            foreach (var item in DataProvider.Questions)
            {
                // Every question in DataProvider.Questions must have a row in the file's Questions
                // table. Otherwise [0] throws, and the save stops after the network has already
                // been written.
                Database.Proteus.QuestionsRow row = (Database.Proteus.QuestionsRow)table.Select("QuestionID = " + item.QuestionID.ToString())[0];
                // Null answers and flags are stored as database nulls through the typed row's
                // Set...Null methods.
                if (item.ActualAnswer == null) row.SetActualAnswerNull();
                else row.ActualAnswer = item.ActualAnswer.Value;
                if (item.Enabled == null) row.SetEnabledNull();
                else row.Enabled = item.Enabled.Value;
            }
            // Writes only the rows changed above back to the project file.
            adapter.Update(table);

            SqlCeHelper.UpdateTablesProject(TemplateDataSource);         
            UpdateVersionNo(TemplateDataSource);


            // The remaining steps run only after every write has succeeded. They mark the project
            // as saved and named, then refresh the recent list, the menu and the flashing units.
            DataSourceFilePath = fileName;
            // Later writes of the open project (company data, constants, substances) go to the
            // file just saved, as after opening it.
            DataProvider.FilePath = fileName;
            IsNewProject = false;
            SetCurrentDocModified(false);
            SetProjectName(fileName);
            AddProjectNameToRecent(fileName);
            LoadRecentprojectMenu();
            RefreshTwinkleNodeList();
        }

        static void UpdateVersionNo(string connectionString)
        {
            try
            {
                // A missing ReleaseNo setting is written as an empty string. Single quotes are
                // doubled for the SQL literal, so 1'2 becomes 1''2.
                var releaseNo = AppConfigHelper.GetValue("ReleaseNo") ?? "";
                SqlCeHelper.ExecuteNonQuery(string.Format("update  ProjectProperty set PropertyValue = '{0}' where PropertyName = 'Version'", releaseNo.Replace("'", "''")), connectionString);
            }
            catch (Exception ex)
            {
                // A failed version update is only logged, and the save still completes.
                LogHelper.LogError("Save language error:" + ex.StackTrace);
            }
        }

        protected string GetStringFromGraphView(GraphView graphView)
        {
            // Returns the serialized document of the given view as Base64 text.
            var str = Convert.ToBase64String(GraphDoc.ToBytes(graphView.Document));
            return str;
        }

        public void SetCurrentDocModified(bool modified)
        {
            // The form's own flag is kept next to the document's flag, so IsDocModified can report
            // changes that the document flag does not track.
            isModified = modified;
            if (!modified)
            {
                // An empty transaction runs before the flag is cleared. The flag is set last, so
                // it keeps the requested value whatever the transaction does to it.
                myView.StartTransaction();
                myView.FinishTransaction("x");
            }
            myView.Document.IsModified = modified;
        }

        private bool IsDocModified()
        {
            return myView.Document.IsModified || isModified;
        }

        private void Tsmi_ToggleName_Click(object sender, EventArgs e)
        {
            // Cycles the bottom label through the enum, wrapping from Name back to ShortName (the
            // ID). This relies on ShortName..Name being consecutive values.
            int temp = (int)NodeBottomLabelType + 1;
            if (temp > (int)UnitBottomLabelType.Name)
                temp = (int)UnitBottomLabelType.ShortName;
            NodeBottomLabelType = (UnitBottomLabelType)temp;

            myView.SetBottomLabelText(NodeBottomLabelType);
        }

        private void backgroundWaiting_DoWork(object sender, DoWorkEventArgs e)
        {
            // Builds the result form and saves the graph for the report while WaitingForm is
            // shown. The form is displayed only from the completion handler.
            resultForm = new CalculationResultForm(myView);
            resultForm.SaveGraphForReport();
        }

        private void backgroundWaiting_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            
        }

        private void backgroundWaiting_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The waiting window closes in every case. After an error, the message is shown and
            // the result form is not opened.
            waitingForm.Close();
            if (e.Error != null)
            {
                ScrollableMsgBox.Show(this, e.Error.Message, CalculationMSG.Error);
                return;
            }
            resultForm.Show();   
        }

        private void Tsmi_removeBackground_Click(object sender, EventArgs e)
        {
            // Removes the image only if it is still in the layer. The backGroundImage reference
            // itself is kept.
            if (backGroundImage != null && myView.BackgroundLayer.Contains(backGroundImage))
                myView.BackgroundLayer.Remove(backGroundImage);
        }

        private void Tsmi_Analyse_DropDownOpening(object sender, EventArgs e)
        {
            // The enabled states are recomputed each time the menu opens, so they follow the
            // current selection and the highlighted path.
            Tsmi_BerekenGeselecteerde.Enabled = Calculation.CanCalculateSelectedNodes(myView);
            Tsmi_CalculateHighlightPath.Enabled = Calculation.HasHighLightPath(myView);
        }
       
        private void Tsmi_Modify2dParameters_Click(object sender, EventArgs e)
        {
            var form = new Forms.Mod2DParametersForm();
            form.ShowDialog();
        }

        private void ErrorListTable_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells report a negative row index.
            if (e.RowIndex < 0) return;
            // Table rows map to ErrorList by position, so the table must list the errors in the
            // same order as ErrorList.
            var errorInfo = Calculation.ErrorList.ElementAt(e.RowIndex);
            if (errorInfo.Type == Calculation.ErrorComponentType.Unit)
            {
                // Selects the unit by simulating a single click at its document location.
                GoInputEventArgs args = new GoInputEventArgs();
                args.DocPoint = errorInfo.Unit.Location;
                args.ViewPoint = new Point(0, 0);
                myView.DoSingleClick(args);
            }
            if (errorInfo.Type == Calculation.ErrorComponentType.Stof)
            {
                if (errorInfo.Stof == null) return;

                OpenStoffenEditor(errorInfo.Stof);
            }
        }

        private void SearchTextBox_TextChanged(object sender, EventArgs e)
        {
            var unitlist =  Calculation.GetAllUnitsNotIncludeSubNodes(myView);
            // An empty, focused box fills the drop-down with top-level units only, sorted by name.
            // Each entry is "name, description, id", for example "P1, Pump, 7".
            if (SearchTextBox.Focused && SearchTextBox.Text == "")
            {
               var list = unitlist.OrderBy(x => x.data.GetNaam()).Select(x => x.data.GetNaam() + ", " + x.data.GetOmschrijving() + ", " + x.UniqueId).ToArray();
                SearchTextBox.Items.Clear();
                SearchTextBox.Items.AddRange(list);
                SearchTextBox.DropList();
            }
            // Any text is matched exactly against the same format, but across all units including
            // sub-nodes. Each match is clicked, zoomed in on and scrolled into view.
            if (SearchTextBox.Text != "")
            {
               var list =  Calculation.GetAllUnitsIncludeSubNodes(myView);
                foreach (var item in list)
                {
                    if (item.data.GetNaam() + ", " + item.data.GetOmschrijving() + ", " + item.UniqueId == SearchTextBox.Text)
                    {
                        GoInputEventArgs args = new GoInputEventArgs();
                        myView.RaiseObjectSingleClicked(item, args);
                        myView.ZoomIn(5.0F);
                        myView.ScrollRectangleToVisible(item.Bounds);
                    }
                }
            }
        } 

        private void Tsmi_Bestand_Click(object sender, EventArgs e)
        {
        }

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
