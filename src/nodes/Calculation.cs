/*
 * Collects unit nodes from a GoDiagram view, renumbers their data ids and runs the per-unit
 * RekenMR calculation, while keeping static lists of errors and property messages. The
 * CalculationSelection flag decides whether the current selection or the whole document is walked.
 * TreeSubGraph groups are searched recursively, and GetSubNode expands the nested unit documents
 * stored in graphDocBuffer. RekenMR fixes the order of work: it resets the id counter, renumbers
 * the units through ResetAllDataId, rebuilds the static nodeList sorted by id, clears old effects,
 * calculates each ProteusUnitNode and then logs the effects. The id lookups read nodeList, so they
 * find nodes only after SetNodeListAndClearEffect has run. GetLoopPath separately searches the
 * unit graph for a cycle.
 */
using Northwoods.Go;
using TorvoVo.DataModel;
using TorvoVo.DataUtils;
using TorvoVo.Forms;
using TorvoVo.Resources;
using TorvoVo.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;

namespace TorvoVo.nodes
{
    /// <summary>
    /// All state is static, so nodeList, the error lists, the id counter and Worker are shared by
    /// every caller and describe the last calculation only.
    /// </summary>
    public static class Calculation
    {
        public static bool CalculationWithQuestionnaire { get; set; } = false;
        /// <summary>
        /// When true, the walkers below read gView.Selection instead of gView.Document.
        /// </summary>
        public static bool CalculationSelection { get; set; } = false;
        public static string CalculationName { get; set; } = String.Empty;
        /// <summary>
        /// Holds the last id handed out; NewUnitID increments before returning, so after
        /// ResetUnitID(1) the first new id is 2.
        /// </summary>
        private static long _unitID = 1;

        /// <summary>
        /// Holds the units of the last SetNodeListAndClearEffect call, sorted by data.Id; the id
        /// lookups search only this list.
        /// </summary>
        private static readonly List<APUNode> nodeList = new List<APUNode>();
        /// <summary>
        /// Holds property messages without duplicates and is cleared at the start of each RekenMR.
        /// </summary>
        private static readonly List<string> propertyErrorList = new List<string>();

        /// <summary>
        /// Holds the bound error rows; AddErrorInfo skips a message that is already present.
        /// </summary>
        private static BindingList<ErrorInfo> ErrorsInfo = new BindingList<ErrorInfo>();

        public static BindingList<ErrorInfo> ErrorList
        {
            get { return ErrorsInfo; }
        }

        /// <summary>
        /// Worker for calculation background process. 
        /// </summary>
        public static IBackgroundWorker Worker { get; set; }
        /// <summary>
        /// One row of ErrorList; Unit and Stof tie the message to a node and a Stof value.
        /// </summary>
        public class ErrorInfo
        {
            public int ID { get; set; }
            public string Error { get; set; }
            public ErrorComponentType Type { get; set; }
            public APUNode Unit { get; set; }
            public string Stof { get; set; }

            public ErrorInfo(int ID, string ErrorMessage, APUNode Node, ErrorComponentType Type, string stof)
            {
                this.ID = ID;
                this.Error = ErrorMessage;
                this.Unit = Node;
                this.Type = Type;
                this.Stof = stof;
            }
        }

        public enum ErrorComponentType
        {
            Unit = 0,
            Stof,
        }

        /// <summary>
        /// Returned by the unit calculations, whose success code is 0.
        /// </summary>
        public enum ErrorCode
        {
            APPEND_PATH_FAIL = 1
        }
        public static long NewUnitID()
        {
            _unitID++;
            return _unitID;
        }

        /// <summary>
        /// Needde for creating new VR modellen for nodes
        /// </summary>
        /// <param name="id"></param>
        public static void ResetUnitID(long id)
        {
            _unitID = id;
        }

        /// <summary>
        /// The ID follows the list count, so rows are numbered 1, 2, 3 in the order they are added;
        /// e.g. with two rows a new message gets ID 3, while a repeated message adds nothing and
        /// uses no number.
        /// </summary>
        public static void AddErrorInfo(string message, APUNode node = null, Calculation.ErrorComponentType ErrorComponentType = ErrorComponentType.Unit, string Stof = null)
        {
            AddErrorInfo(ErrorList.Count + 1, message, node, ErrorComponentType, Stof);
        }

        private static void AddErrorInfo(int ID, string message, APUNode node = null, Calculation.ErrorComponentType ErrorComponentType = ErrorComponentType.Unit, string Stof = null)
        {
            if (!ErrorsInfo.Any(obj => obj.Error == message) || ErrorsInfo.Count < 1)
            {
                ErrorInfo ErrorInfo = new ErrorInfo(ID, message, node, ErrorComponentType, Stof);
                ErrorsInfo.Add(ErrorInfo);
            }
        }
        /// <summary>
        /// Needde for id numbers om nodes te kunnen maken met unieke id nummers voor het BHV model enige kanttekening is nu dat lagere id nummers eerder de berekening
        /// </summary>
        /// <param name="gview"></param>
        /// <returns></returns>
        public static List<APUNode> GetAllUnitsIncludeSubNodes(GoView gview)
        {
            // Walks the selection or the document depending on CalculationSelection.
            IGoCollection doc = null;

            if (CalculationSelection)
            {
                doc = gview.Selection;
            }
            else
            {
                doc = gview.Document;
            }

            List<APUNode> nodes = GetUnitsNotIncludeSubNodes(doc);
            // The count is taken before expanding, so sub nodes appended by GetSubNode are not
            // expanded themselves and only one level of nested documents is added.
            int cnt = nodes.Count;

            for (int i = 0; i < cnt; i++)
            {
                GetSubNode(nodes[i], nodes);
            }
          
            //upgrade data for seperatie unit nodes
            VersionUpgrade.RWZIDataUpgrade(nodes);

            return nodes;
        }

        /// <summary>
        /// Returns true when a TreeSubGraph is selected, or when more than two units are selected
        /// and one of them is a WaterSystemUnitNode; e.g. three units including a water system unit
        /// give true, and any two units give false.
        /// </summary>
        public static bool CanCalculateSelectedNodes(GoView myView)
        {
            bool hasWaterSystemUnitNode = false;
            int units = 0;
            foreach (GoObject item in myView.Selection)
            {
                if (item is TreeSubGraph)
                {
                    return true;
                }
                var apuNode = item as APUNode;
                if (apuNode != null)
                {
                    units++;
                    if (apuNode is WaterSystemUnitNode)
                    {
                        hasWaterSystemUnitNode = true;
                    }
                }
            }

            if (units > 2 & hasWaterSystemUnitNode)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks the document's items and returns true at the first highlighted GoLink or
        /// GoLabeledLink.
        /// </summary>
        public static bool HasHighLightPath(GoView gview)
        {
            GoDocument doc = gview.Document;
            foreach (GoObject item in doc)
            {
                var goLink = item as IGoLink;
                if (goLink == null) continue;
                if (goLink is GoLink)
                {
                    if (!((GoLink)item).Highlight) continue;

                    return true;
                }

                if (goLink is GoLabeledLink)
                {
                    if (((GoLabeledLink)item).Highlight)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Sub nodes are included, so a risk unit one level down in a nested unit document also
        /// counts.
        /// </summary>
        public static bool HasRiskNode(GoView gview)
        {
            List<APUNode> unitnodes = GetAllUnitsIncludeSubNodes(gview);
            foreach (APUNode node in unitnodes)
            {
                if (node is IRiskUnitNode)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Selects the end nodes of every highlighted link; if there are none, the selection is
        /// left as it was and false is returned.
        /// </summary>
        public static bool SelectHighlightNodes(GoView gview)
        {
            var highlightLinks = GetLinks(gview.Document);

            var highlightNodes = GetNodes(highlightLinks);

            if (highlightNodes.Count > 0)
            {
                gview.Selection.Clear();
                highlightNodes.ForEach(n => gview.Selection.Add((GoObject)n));
                return true;
            }

            return false;
        }

        private static List<IGoLink> GetLinks(GoDocument doc)
        {
            List<IGoLink> links = new List<IGoLink>();
            foreach (GoObject item in doc)
            {
                var goLink = item as IGoLink;
                if (goLink == null) continue;

                if (goLink is GoLink)
                {
                    if (((GoLink)item).Highlight)
                    {
                        links.Add(goLink);
                    }
                }
                else if (goLink is GoLabeledLink)
                {
                    if (((GoLabeledLink)item).Highlight)
                    {
                        links.Add(goLink);
                    }
                }
            }
            return links;
        }

        /// <summary>
        /// Adds the FromNode and ToNode of each link once, in first-seen order; a node shared by
        /// two links appears a single time.
        /// </summary>
        private static List<IGoNode> GetNodes(List<IGoLink> hlLinks)
        {
            List<IGoNode> nodeList = new List<IGoNode>();

            foreach (IGoLink link in hlLinks)
            {
                if (link.FromNode != null && !nodeList.Contains(link.FromNode))
                {
                    nodeList.Add(link.FromNode);
                }
                if (link.ToNode != null && !nodeList.Contains(link.ToNode))
                {
                    nodeList.Add(link.ToNode);
                }
            }

            return nodeList;
        }

        /// <summary>
        /// For Id ordering with correct calculation results
        /// </summary>
        /// <param name="gview"></param>
        /// <returns></returns>
        public static List<APUNode> GetAllUnitsNotIncludeSubNodes(GoView gview)
        {
            // Chooses the source the same way as GetAllUnitsIncludeSubNodes, but nested unit
            // documents are not expanded.
            if(CalculationSelection)
            {
                return GetUnitsNotIncludeSubNodes(gview.Selection);
            }
            return GetUnitsNotIncludeSubNodes(gview.Document);
        }

        /// <summary>
        /// Needde voor Risico bepaling en buffer en tank nines opvullen en leeg pompen
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="existingList"></param>
        /// <returns></returns>
        public static List<APUNode> GetUnitsNotIncludeSubNodes(IGoCollection doc, List<APUNode> existingList = null)
        {
            // Recursive calls pass the same list, so units from every TreeSubGraph level end up in
            // one flat list in walk order.
            if (existingList is null)
            {
                existingList = new List<APUNode>();
            }
            foreach (GoObject item in doc)
            {
                var subGraph = item as TreeSubGraph;
                if (subGraph != null)
                {
                    GetUnitsNotIncludeSubNodes(subGraph, existingList);
                    //SubGraph pakken
                    continue;
                }
                APUNode node = item as APUNode;
                if (node != null)
                {
                    existingList.Add(node);
                }
            }

            //Add data for seperatie unit nodes
            VersionUpgrade.RWZIDataUpgrade(existingList);

            return existingList;
        }

        /// <summary>
        /// Clears previous effect list and stoffen associated with nodes
        /// </summary>
        public static void SetNodeListAndClearEffect(GoView gView)
        {
            // The reset loop below runs before sub nodes are appended, so it touches only units
            // found directly in the document or selection.
            List<APUNode> unitnodes = GetAllUnitsNotIncludeSubNodes(gView);

            foreach (var node in unitnodes)
            {
                WaterSystemUnitNode WaterSystemNode = node as WaterSystemUnitNode;
                if (WaterSystemNode != null)
                {
                    WaterSystemNode.EffectContainer = new List<Effect>();
                    WaterSystemNode.QmftContainer = new List<QMFT>();
                }
                node.fUsedStoffen = null;
            }

            // Uses the live Count, so sub nodes appended in this loop are expanded in turn,
            // reaching nested documents at any depth.
            for (int i = 0; i < unitnodes.Count; i++)
            {
                GetSubNode(unitnodes[i], unitnodes);
            }

            nodeList.Clear();
            // Sorting is on the Id string, so with default string comparison "10" comes before
            // "2".
            nodeList.AddRange(unitnodes.OrderBy(m => m.data.Id).ToList());
        }

        /// <summary>
        /// Init prosess de: Procesunits, Opslag bulk, opslag stuksgoed
        /// </summary>
        /// <param name="gView"></param>
        /// <returns></returns>
        public static List<ProteusUnitNode> GetRiskUnitsAndBufferUnits(GoView gView)
        {
            // Returns only the ProteusUnitNode instances among the non-expanded units, in walk
            // order; units inside nested unit documents are not calculated here.
            List<APUNode> nodes = GetAllUnitsNotIncludeSubNodes(gView);

            List<ProteusUnitNode> result = new List<ProteusUnitNode>();
            foreach (APUNode node in nodes)
            {
                if (node is ProteusUnitNode)
                {
                    result.Add(node as ProteusUnitNode);
                }
            }
            return result;
        }

        /// <summary>
        /// Show all effects tabel
        /// </summary>
        public static void LogAllEffects(GoView gView)
        {
            CalculationLog.AddWithoutDateTime("");
            CalculationLog.AddWithoutDateTime("All Effects:");
            IGoCollection doc = null;

            if (CalculationSelection)
            {
                doc = gView.Selection;
            }
            else
            {
                doc = gView.Document;
            }
            // Logs every WaterSystemUnitNode item that has an EffectContainer; unlike the unit
            // walkers above, this query does not descend into TreeSubGraph items.
            foreach (WaterSystemUnitNode node in doc.Where(x => x is WaterSystemUnitNode && ((WaterSystemUnitNode)x).EffectContainer != null).Select(x => x as WaterSystemUnitNode).ToList())
            {
                CalculationLog.LogEntityInfo(node.EffectContainer, node.data.naam.propertyValue);
            }
        }

        /// <summary>
        /// Appends to subNodes the units found in the node's stored document; a node without a
        /// graphDocBuffer adds nothing.
        /// </summary>
        public static void GetSubNode(APUNode node, List<APUNode> subNodes)
        {
            if (node.graphDocBuffer == null)
            {
                return;
            }

            foreach (GoObject item in GoUtils.ToGraphDoc(node))
            {
                APUNode subNode = null;
                // The exact runtime type is compared, so only these five classes match and classes
                // derived from them are skipped.
                Type type = item.GetType();

                if (type == typeof(BulkOpslagTankNode))
                {
                    subNode = item as BulkOpslagTankNode;
                }
                else if (type == typeof(OpslagsectieNode))
                {
                    subNode = item as OpslagsectieNode;
                }
                else if (type == typeof(BatchReactorNode))
                {
                    subNode = item as BatchReactorNode;
                }
                else if (type == typeof(ContinuReactorNode))
                {
                    subNode = item as ContinuReactorNode;
                }
                else if (type == typeof(AfvulUnitNode))
                {
                    subNode = item as AfvulUnitNode;
                }

                if (subNode != null)
                {
                    subNodes.Add(subNode);
                }
            }
        }

        public static string GetNodeNameById(string id)
        {
            // SingleOrDefault throws if two nodes in nodeList share an Id; an unknown id gives an
            // empty string.
            APUNode node = nodeList.SingleOrDefault(m => m.data.Id == id);
            return node == null ? "" : node.data.naam.propertyValue;
        }
        public static string GetNodeOmschrijvingById(string id)
        {
            APUNode node = nodeList.SingleOrDefault(m => m.data.Id == id);
            return node == null ? "" : node.data.omschrijving.propertyValue;
        }

        public static string GetNodeShortNameById(string id)
        {
            APUNode node = nodeList.SingleOrDefault(m => m.data.Id == id);
            return node == null ? "" : node.UniqueId;
        }

        /// <summary>
        /// Returns null when nodeList holds no node with this id, for instance before
        /// SetNodeListAndClearEffect has run.
        /// </summary>
        public static APUNode GetNodeById(string id)
        {
            return nodeList.SingleOrDefault(m => m.data.Id == id);
        }

        /// <summary>
        /// Needde for onzekerheid en iteraties!
        /// </summary>
        /// <param name="doc"></param>
        public static void ResetAllDataId(IGoCollection doc)
        {
            // Units get ids in walk order, and a unit's nested units are numbered before the unit
            // itself; e.g. right after ResetUnitID(1), a first BulkOpslagNode with two nested
            // units gives them 2 and 3 and takes 4 itself.
            foreach (GoObject item in doc)
            {
                TreeSubGraph subGraph = item as TreeSubGraph;
                if (subGraph != null)
                {
                    ResetAllDataId(subGraph);
                    continue;
                }

                APUNode node = item as APUNode;

                if (node != null)
                {
                    if (node is BulkOpslagNode || node is StukgoedOpslagNode || node is ProductieUnitNode)
                    {
                        if (node.graphDocBuffer != null)
                        {
                            // The nested document is rebuilt in a fresh view, renumbered
                            // recursively and serialized back into graphDocBuffer, so the new ids
                            // are kept in the stored bytes.
                            node.subGraphView = GoUtils.CreateView();
                            node.subGraphView.Document = GoUtils.ToGraphDoc(node);
                            ResetAllDataId(node.subGraphView.Document);
                            node.graphDocBuffer = GoUtils.ToBytes(node.subGraphView.Document);
                        }
                    }
                    node.data.Id = NewUnitID().ToString();
                }
            }
        }

        /// <summary>
        /// Returns 0 when the run finishes or there is nothing to calculate, 6 when it is
        /// cancelled, and 7 when a unit throws, with the message placed in e.Result.
        /// </summary>
        public static int RekenMR(GoView gView, CalculationProgressForm progressForm, IBackgroundWorker worker, DoWorkEventArgs e)
        {
            // Passes the id lookups to the log; they read nodeList, which is filled a few steps
            // later.
            CalculationLog.InitialLog(GetNodeShortNameById, GetNodeOmschrijvingById);

            ClearPropertyErrorMessages();

            Worker = worker;

            int i;
            int result = 0;
            // Restarting the counter before ResetAllDataId makes every run number the units from 2
            // upward in the same walk order.
            ResetUnitID(1);

            if (CalculationSelection)
            {
                ResetAllDataId(gView.Selection);
            }
            else
            {
                ResetAllDataId(gView.Document);
            }

            // Must follow the renumbering, because it sorts nodeList by the new ids and clears old
            // effects before any unit calculates.
            SetNodeListAndClearEffect(gView);
            List<ProteusUnitNode> nodes = GetRiskUnitsAndBufferUnits(gView);
            // Kept as a double so the progress division below is not integer division.
            double c = nodes.Count;

            if (c == 0)
            {
                worker.ReportProgress(100);
                return result;
            }

            for (i = 0; i < c; i++)
            {
                if (worker.CancellationPending)
                {
                    // Clears partial effects so a cancelled run leaves none behind.
                    SetNodeListAndClearEffect(gView);
                    e.Cancel = true;
                    return 6;
                }
                try
                {
                    nodes[i].RekenMR();
                }
                catch (Exception ex)
                {
                    e.Result = ex.Message;
                    CalculationLog.Add($"Error:{ex.Message}");
                    CalculationLog.Add(ex.StackTrace);
                    // The log is saved here because this early return skips the save at the end.
                    CalculationLog.Save();

                    return 7;
                }
                // Reports progress in percent after each unit; e.g. with three units it reports
                // 33, 66 and 100.
                worker.ReportProgress((int)(((i + 1) / c) * 100));
            }

            // Checked once more so that a cancel requested during the last unit still discards its
            // results.
            if (worker.CancellationPending)
            {
                SetNodeListAndClearEffect(gView);
                e.Cancel = true;
                return 6;
            }

            LogAllEffects(gView);
            CalculationLog.Save();

            return result;
        }

        public static void ClearPropertyErrorMessages()
        {
            propertyErrorList.Clear();
        }

        public static bool HasPropertyErrorMsg()
        {
            return propertyErrorList.Count > 0;
        }

        /// <summary>
        /// Starts with the resource header line, then adds one line per stored message.
        /// </summary>
        public static string GetPropertyErrorMessage()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine(CalculationMSG.ErrorMessages);
            foreach (var item in propertyErrorList)
            {
                builder.AppendLine(item);
            }
            return builder.ToString();
        }

        public static void AddPropertyError(string message)
        {
            if (!propertyErrorList.Contains(message))
            {
                propertyErrorList.Add(message);
            }
        }

        /// <summary>
        /// string.Format throws a FormatException when the format does not fit the arguments; the
        /// formatted text then goes through the duplicate check.
        /// </summary>
        public static void AddPropertyError(string format, params object[] args)
        {
            AddPropertyError(string.Format(format, args));
        }

        /// <summary>
        /// Maximal availible UnitID
        /// </summary>
        /// <param name="gv"></param>
        /// <returns></returns>
        public static long GetMaxAvailabelUnitID(GoView gv)
        {
            // Nested units one level down are included, so their ids count too.
            List<APUNode> nodes = GetAllUnitsIncludeSubNodes(gv);
            long maxid = 1;

            foreach (APUNode node in nodes)
            {
                // Convert.ToInt64 throws for an Id that is not a whole number; e.g. ids 2, 5 and 3
                // give 6, and an empty view gives 2.
                long candidateID = Convert.ToInt64(node.data.Id);
                if (candidateID > maxid)
                {
                    maxid = candidateID;
                }
            }
            return maxid + 1;
        }

        /// <summary>
        /// Check if a stoffen als used in node if used return true.
        /// </summary>
        /// <param name="stoffenName"></param>
        /// <param name="nodeName">node name where selected stoffen is used.</param>
        /// <returns></returns>
        public static bool IsStoffenUsed(GoView view, string stoffenName, out string nodeName)
        {
            bool isExist = false;
            nodeName = string.Empty;

            List<APUNode> nodes = GetAllUnitsIncludeSubNodes(view);

            foreach (APUNode node in nodes)
            {
                DataRow[] recepten = null;
                if (node.data.ReceptenSubData != null)
                {
                    // Searches each register table and stops at the first one with a matching
                    // col01 row.
                    foreach (var recept in node.data.StofRegisters)
                    {
                        // Single quotes are doubled so the name is read as one string literal in
                        // the DataTable filter.
                        recepten = recept.Value.Select(string.Format("col01='{0}'", stoffenName?.Replace("'", "''")));
                        if (recepten.Length > 0)
                        {
                            break;
                        }
                    }
                }

                // StoffenSubData is searched only when no register matched.
                if (node.data.StoffenSubData != null && (recepten == null || recepten.Length == 0))
                {
                    recepten = node.data.StoffenSubData.Select(string.Format("col01='{0}'", stoffenName?.Replace("'", "''")));
                }

                if (recepten != null && recepten.Length > 0)
                {
                    isExist = true;
                    // Reports the first node that uses the substance; later nodes are not checked.
                    nodeName = node.UniqueId;
                    break;
                }
            }
            return isExist;
        }

        /// <summary>
        /// Looks for a cycle only from units with no left ports, and returns the first one found as
        /// ids joined by "-&gt;", or null when none is found.
        /// </summary>
        public static string GetLoopPath(GoView gv)
        {
            List<APUNode> nodes = GetAllUnitsNotIncludeSubNodes(gv);
            List<APUNode> startNodes = new List<APUNode>();
            foreach (var node in nodes)
            {
                if (node.LeftPortsCount == 0)
                {
                    startNodes.Add(node);
                }
            }
            foreach (APUNode node in startNodes)
            {
                List<string> path = new List<string>();
                string loop = GenereatePath(node, path);
                if (!string.IsNullOrEmpty(loop))
                {
                    return loop;
                }
            }
            return null;
        }

        private static string GenereatePath(APUNode node, List<string> path)
        {
            // A repeated id on the current path closes a cycle.
            if (path.Exists(m => m == node.UniqueId))
            {
                path.Add(node.UniqueId);
                return GetLoopPath(path, node.UniqueId);
            }
            path.Add(node.UniqueId);

            // Each branch gets its own copy, so ids added while exploring one branch are not seen
            // by its siblings.
            List<string> pathForRight = CopyPath(path);
            List<string> pathForRightAngle = CopyPath(path);
            List<string> pathForLeft = CopyPath(path);

            // Branches are tried in the order port 2, 1, then 0, and the first branch that yields
            // a cycle wins.
            APUNode rightNode = node.GetNextAttachedUnit(2);
            APUNode rightAngleNode = node.GetNextAttachedUnit(1);
            APUNode leftNode = node.GetNextAttachedUnit(0);

            if (rightNode != null)
            {
                var loop = GenereatePath(rightNode, pathForRight);
                if (!string.IsNullOrEmpty(loop))
                {
                    return loop;
                }
            }

            if (rightAngleNode != null)
            {
                var loop = GenereatePath(rightAngleNode, pathForRightAngle);
                if (!string.IsNullOrEmpty(loop))
                {
                    return loop;
                }
            }

            if (leftNode != null)
            {
                var loop = GenereatePath(leftNode, pathForLeft);
                if (!string.IsNullOrEmpty(loop))
                {
                    return loop;
                }
            }

            return null;
        }

        private static string GetLoopPath(List<string> path, string UniqueId)
        {
            string result = string.Empty;
            // Builds the text from the first occurrence of the repeated id; e.g. A, B, C, B gives
            // "->B->C->B", and Substring(2) drops the leading arrow to give "B->C->B".
            for (int i = path.IndexOf(UniqueId); i < path.Count; i++)
            {
                result += string.Format("->{0}", path[i]);
            }
            result = result.Substring(2);
            return result;
        }

        private static List<string> CopyPath(List<string> source)
        {
            List<string> result = new List<string>();
            foreach (var item in source)
            {
                result.Add(item);
            }
            return result;
        }
    }
}
