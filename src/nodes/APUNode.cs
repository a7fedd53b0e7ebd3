/*
 * Serves as the shared base for unit nodes drawn on a Northwoods Go diagram, each tied to an
 * APUData record in `data`. The constructor styles the ports and fills PortsIndex, which maps
 * three port roles to port numbers; SetPortSN rewrites it, and isAllPortsConnected and
 * GetNextAttachedUnit read it. The context menu sends path, grouping and copy commands to the
 * hosting IGraphView, and sends calculation commands to two static handlers set from outside.
 * Validation methods report each problem through Calculation and keep going, so one pass collects
 * every error. Further helpers mix a substance list, compute a pump flow and compute a released
 * mass over time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Northwoods.Go;
using TorvoVo.BaseModel;
using TorvoVo.DataModel;
using TorvoVo.DataUtils;
using TorvoVo.Database;
using TorvoVo.Utils;
using System.Reflection;
using TorvoVo.subgraphing;
using TorvoVo.Resources;
using Resources = TorvoVo.Resources;

namespace TorvoVo.nodes
{
    [Serializable]
    public abstract class APUNode : GoGeneralNode, IAPUNode
    {
        /// <summary>
        /// Static hooks that the two calculation menu items invoke. While unassigned, clicking
        /// those items does nothing.
        /// </summary>
        public static OuterCalculateHandler CalculateSelectedUnits;
        public static OuterCalculateHandler CalculateHighLightPath;

        public Tstofregister StofRegister;

        /// <summary>
        /// Backs the Data property and is read by validation, labels and error messages. Most
        /// members here dereference it without a null check.
        /// </summary>
        public APUData data;

        public string Identity { get; set; }

        public TRecept Recepten { get; set; }

        protected APUNode()
        {
            // This assigns a static property, so every constructed node resets the image resource
            // manager for all images.
            GoImage.DefaultResourceManager = new System.Resources.ResourceManager("TorvoVo.Resources.images", GetType().Assembly);

            // Initializes with no icon, no labels and zero declared ports.
            Initialize(null, "", "", "", 0, 0);

            Resizable = false;
            Label.Editable = true;
            Icon.Size = Icon_Default_Size;

            // PortsIndex slots 0 to 2 hold the port numbers for the three roles set by SetPortSN.
            // A node with a left port counts that port as number 0, so its outputs start at 1.
            if (IsRiskUnit() || this is WaterSystemUnitNode)
                PortsIndex = new int[] { 0, 1, 2, 0 };
            else
                PortsIndex = new int[] { 1, 2, 3, 0 };

            foreach (var item in Ports)
            {
                // Each port loses its label and pen and gets a fixed black 10×14 shape.
                GoGeneralNodePort p = (GoGeneralNodePort)item;
                p.Label = null;
                p.BrushColor = Color.Black;
                p.Height = 14;
                p.Width = 10;
                p.Pen = null;
            }

            InitTooltipText();
        }

        public override void Initialize(System.Resources.ResourceManager res, string iconname, string top,
            string bottom, int numinports, int numoutports)
        {
            base.Initialize(res, iconname, top, bottom, numinports, numoutports);
        }

        public override GoContextMenu GetContextMenu(GoView view)
        {
            // The overview pane gets no menu.
            if (view is GoOverview)
                return null;
            GoContextMenu cxmenu = new GoContextMenu(view);
            // The enabled state of the two calculation items depends on the current view, so it is
            // recomputed each time the menu opens rather than now.
            cxmenu.Opening += onContextMenuPopup;
            GoUtils.AddMenuItem(cxmenu, Resources.strings.NodeContexMenuPathfromhere, pathFrom_Click);
            GoUtils.AddMenuItem(cxmenu, Resources.strings.NodeContexMenuPathtohere, pathTo_Click);
            GoUtils.AddMenuItem(cxmenu, Resources.strings.NodeContexMenuclear, pathClear_Click);
            // Kept in non-serialized fields so onContextMenuPopup can reach these items when the
            // menu opens.
            menuCalculateSelectedNodes = GoUtils.CreateMenuItem(Resources.strings.CalculateSelectedNodes, CalculateSelectedNodes_Click);
            menuCalculateHighlightPath = GoUtils.CreateMenuItem(Resources.strings.CalculateHighlightPath, CalculateHighlightPath_Click);

            GoUtils.AddMenuItem(cxmenu, menuCalculateSelectedNodes);
            GoUtils.AddMenuItem(cxmenu, menuCalculateHighlightPath);

            IGraphView graphView = view as IGraphView;
            GoUtils.AddMenuItem(cxmenu, Resources.MainForm.Tsmi_Copy_Text, graphView.Copy_Command).Enabled = true;
            var miPaste = GoUtils.AddMenuItem(cxmenu, Resources.MainForm.Tsmi_Paste_Text, null);
            // Paste is always shown disabled.
            miPaste.Enabled = false;

            var miGroup = GoUtils.AddMenuItem(cxmenu, Resources.MainForm.Tsmi_Groepeer_Text, GroupUnits_Click);
            // First differs from Last only when the selection holds more than one object, so
            // grouping needs at least two selected items.
            if (view != null && view.Selection != null && view.Selection.First != view.Selection.Last)
                miGroup.Enabled = true;
            else
                miGroup.Enabled = false;

            var miUnGroup = GoUtils.AddMenuItem(cxmenu, Resources.MainForm.Tsmi_Ongroepeer_Text, UnGroupUnits_Click);
            // Ungroup is enabled when any selected object is a subgraph. Otherwise it keeps
            // whatever state AddMenuItem gave it.
            if (view != null && view.Selection != null && view.Selection.Any(o => o is GoSubGraph))
                miUnGroup.Enabled = true;

            return cxmenu;
        }

        [NonSerialized]
        private ToolStripMenuItem menuCalculateSelectedNodes;
        [NonSerialized]
        private ToolStripMenuItem menuCalculateHighlightPath;

        private void onContextMenuPopup(object sender, EventArgs e)
        {
            // Both items are null until GetContextMenu has run.
            if (menuCalculateSelectedNodes != null && menuCalculateHighlightPath != null)
            {
                // The view is found from the menu item, not from this node, because the menu may
                // be shown in any view.
                GoView view = GoContextMenu.FindView(menuCalculateSelectedNodes);
                if (view != null)
                {
                    menuCalculateSelectedNodes.Enabled = Calculation.CanCalculateSelectedNodes(view);
                    menuCalculateHighlightPath.Enabled = Calculation.HasHighLightPath(view);
                }
            }
        }

        /// <summary>
        /// The path handlers act on the view that owns the menu and do nothing if that view is not
        /// an IGraphView.
        /// </summary>
        private void pathFrom_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            GoView view = GoContextMenu.FindView(item);
            IGraphView gview = view as IGraphView;
            if (gview != null)
            {
                gview.ShowForwardPathFromNode();
            }
        }

        private void pathTo_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            GoView view = GoContextMenu.FindView(item);
            IGraphView gview = view as IGraphView;
            if (gview != null)
            {
                gview.ShowBackwardPathFromNode();
            }
        }

        private void CalculateSelectedNodes_Click(object sender, EventArgs e)
        {
            CalculateSelectedUnits?.Invoke(sender, e);
        }

        private void CalculateHighlightPath_Click(object sender, EventArgs e)
        {
            CalculateHighLightPath?.Invoke(sender, e);
        }

        private void pathClear_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            GoView view = GoContextMenu.FindView(item);
            IGraphView gview = view as IGraphView;
            if (gview != null)
            {
                gview.RemoveAllLinkHighlights();
            }
        }

        private void GroupUnits_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            GoView view = GoContextMenu.FindView(item);
            IGraphView gview = view as IGraphView;
            if (gview != null)
            {
                // Wraps the current selection in a new TreeSubGraph through the view.
                gview.MakeSubGraph(typeof(TreeSubGraph));
                return;
            }
        }

        private void UnGroupUnits_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            GoView view = GoContextMenu.FindView(item);
            IGraphView gview = view as IGraphView;
            if (gview != null)
            {
                gview.UnGroupUnits();
                return;
            }
        }

        /// <summary>
        /// Default icon size, applied in the constructor.
        /// </summary>
        public SizeF Icon_Default_Size = new SizeF(40, 40);
        [NonSerialized]
        public GoView subGraphView;
        public List<TStof> fUsedStoffen;

        public IAPUData Data
        {
            get
            {
                return this.data;
            }
        }

        /// <summary>
        /// Slots 0, 1 and 2 hold port numbers, or Constant.asNullPort when a role has no port. Slot
        /// 3 is set to 0 by the constructor and is never changed by SetPortSN.
        /// </summary>
        public int[] PortsIndex;
        /// <summary>
        /// Serialized form of a nested graph document. Subclasses rebuild their sub-node lists from
        /// it and treat null as empty.
        /// </summary>
        public byte[] graphDocBuffer;

        private string _uniqueId;
        public string UniqueId
        {
            get
            {
                // The id is built once and cached. Setting it to null or empty makes the next read
                // rebuild it from the current PartID.
                if (!string.IsNullOrEmpty(this._uniqueId)) { return this._uniqueId; }
                string prefix = this.GetPrefix();
                // Example: a BatchReactorNode with PartID 7 gets "BR7".
                this._uniqueId = string.Format("{0}{1}", prefix, this.PartID);
                return this._uniqueId;
            }
            set
            {
                this._uniqueId = value;
            }
        }

        private string GetPrefix()
        {
            // Checks run in order and the first match wins. Among the other types, a node without
            // left ports gets "R" and every remaining node gets "D".
            if (this is WaterSystemUnitNode) return "W";
            if (this is BulkOpslagTankNode) return "T";
            if (this is OpslagsectieNode) return "SO";
            if (this is AfvulUnitNode) return "AU";
            if (this is BatchReactorNode) return "BR";
            if (this is ContinuReactorNode) return "CBR";
            if (this.IsRiskUnit()) return "R";
            return "D";
        }

        public void ResetBottomLabel()
        {
            // Label types not listed here leave the current text unchanged.
            switch (AppStatus.NodeBottomLabelType)
            {
                case UnitBottomLabelType.ShortName:
                    this.BottomLabel.Text = this.UniqueId;
                    break;
                case UnitBottomLabelType.Name:
                    this.BottomLabel.Text = this.data.GetNaam();
                    break;
                case UnitBottomLabelType.Description:
                    this.BottomLabel.Text = this.data.GetOmschrijving();
                    break;
            }
        }
        public void SetBottomLabel()
        {
            this.BottomLabel.Visible = AppStatus.IsShowLabel;
            // Clearing the cache forces UniqueId to be rebuilt from PartID. The label then shows
            // that id whatever the configured label type is.
            this.UniqueId = null;
            this.BottomLabel.Text = this.UniqueId;
        }

        public bool isAllPortsConnected()
        {
            bool r = true;
            ProteusUnitData tempdata = data as ProteusUnitData;
            // Checks every port. Only the buffer and through-flow ports can be exempted, and only
            // when their valve setting equals the GeenAfvoer value written as its integer string,
            // the format GetAfsluiterProperty produces.
            for (int i = 0; i < Ports.Count; i++)
            {
                //bufferen
                if (i == PortsIndex[1] && tempdata.afsluiterBufferen != null &&
                    tempdata.afsluiterBufferen.propertyValue == ((int)TAfsluiterSet.GeenAfvoer).ToString())
                    continue;

                //doorstromen
                if (i == PortsIndex[2] && tempdata.afsluiterDoorstromen != null &&
                    tempdata.afsluiterDoorstromen.propertyValue == ((int)TAfsluiterSet.GeenAfvoer).ToString())
                    continue;

                // Each unlinked port adds its own error and the loop continues, so all missing
                // links are reported in one pass.
                if (Ports.ToList()[i].LinksCount == 0)
                {
                    string msg = String.Format(TorvoVo.Resources.strings.PortNoConnectToNext, data.naam.propertyValue);
                    Calculation.AddErrorInfo(msg, this, Calculation.ErrorComponentType.Unit, null);
                    Calculation.AddPropertyError(msg);
                    r = false;
                }

            }
            return r;
        }

        public bool FieldsAreValid()
        {
            // Both fields are evaluated before combining, so a failure in the first does not stop
            // the second from logging its own error.
            bool b1 = IsValid(this.data.naam);
            bool b2 = IsValid(this.data.omschrijving);
            return b1 && b2;
        }

        private bool IsValid(PropertyDataStruct pds)
        {
            if (ValidationUtil.IsValid(pds?.propertyValue))
            {
                return true;
            }
            // The error is logged in two places: as a property error and as unit error info for
            // the calculation.
            string msg = string.Format(TorvoVo.Resources.strings.FieldIsInvalid,
                pds?.propertyName
            );
            AddPropertyErrorMessage(this, pds?.propertyValue, msg);
            Calculation.AddErrorInfo(pds?.propertyValue + ' ' + msg, this, Calculation.ErrorComponentType.Unit, null);
            return false;
        }

        public virtual bool isAllFieldsFilledByUser()
        {
            bool r = true;

            // Reflects over every public property of the data object's runtime type, so properties
            // that subclasses add are checked too.
            PropertyInfo[] fields = this.data.GetType().GetProperties();
            foreach (PropertyInfo field in fields)
            {
                PropertyDataStruct pds = field.GetValue(this.data, null) as PropertyDataStruct;
                if (pds == null)
                {
                    // A plain property counts as unfilled only when its value equals the NoData
                    // marker string.
                    if (strings.NoData.Equals(field.GetValue(this.data, null)))
                    {
                        AddPropertyErrorMessage(this, field.Name, strings.NoData);
                        Calculation.AddErrorInfo(field.Name + ' ' + strings.NoData, this, Calculation.ErrorComponentType.Unit, null);
                        r = false;
                    }
                }
                else
                {

                    if (pds.propertyVisible)
                    {
                        // A visible field holding the NoData marker in either its value or its
                        // description is an error. Continue then skips the name checks for this
                        // field.
                        if (strings.NoData.Equals(pds.propertyValue) || strings.NoData.Equals(pds.PropertyValueDescription))
                        {
                            AddPropertyErrorMessage(this, field.Name, strings.NoData);
                            Calculation.AddErrorInfo(field.Name + ' ' + strings.NoData, this, Calculation.ErrorComponentType.Unit, null);
                            r = false;
                            continue;
                        }
                    }

                    if (pds.propertyVisible)
                    {
                        // For a visible field named naam or identificatie (case-insensitive), the
                        // unit's naam value and its bottom label text are each checked for
                        // duplicates. Each failure is logged separately.
                        if (pds.propertyName.ToLower().Equals("naam") ||
                            pds.propertyName.ToLower().Equals("identificatie"))
                        {
                            string msg;
                            if (!ValidateHelper.ValidateForDuplicatedNameOrIdentifcate(this, data.naam.propertyValue, out msg))
                            {
                                r = false;
                                AddErrorMessage(msg);
                                Calculation.AddErrorInfo(msg, this, Calculation.ErrorComponentType.Unit, null);
                            }
                            if (!ValidateHelper.ValidateForDuplicatedNameOrIdentifcate(this, BottomLabel.Text, out msg))
                            {
                                r = false;
                                AddErrorMessage(msg);
                                Calculation.AddErrorInfo(msg, this, Calculation.ErrorComponentType.Unit, null);
                            }
                        }
                    }

                }
            }
            // The substance checks run even when earlier checks failed, so their errors are
            // collected too.
            if (!ValidateStoffenSubData())
            {
                r = false;
            }
            if (!ValidateReceptenSubData())
            {
                r = false;
            }
            return r;
        }

        protected bool ValidateStoffenSubData()
        {
            return ValidateStoffen(data.StoffenSubData);
        }
        protected bool ValidateReceptenSubData()
        {
            // Validates every table in StofRegisters without stopping at the first failure. The
            // method returns true only when none failed.
            int hasError = 0;
            foreach (KeyValuePair<string, DataTable> kv in data.StofRegisters)
            {
                if (!ValidateStoffen(kv.Value))
                {
                    hasError++;
                }
            }
            return hasError <= 0;
        }

        private bool ValidateStoffen(DataTable stoffen)
        {
            // A missing table counts as valid.
            if (stoffen == null)
            {
                return true;
            }
            int count = stoffen.Rows.Count;
            int errCount = 0;
            // Row 0 is excluded. For example, a table of 3 rows has rows 1 and 2 checked, with the
            // key read from column 1.
            for (int i = 1; i < count; i++)  //skip the first row.
            {
                string key = (string)stoffen.Rows[i][1];
                Components cst = ComponentUtil.GetComponent(key);
                if (null == cst)
                {
                    AddErrorMessage(string.Format(TorvoVo.Resources.strings.Substance_Not_Found, key));
                    Calculation.AddErrorInfo(string.Format(TorvoVo.Resources.strings.Substance_Not_Found,key), this, Calculation.ErrorComponentType.Stof, key);
                    errCount++;
                }
                else if (cst.ZbFlag < 0)
                {

                    AddErrorMessage(string.Format(TorvoVo.Resources.strings.ZbFlag_Invalid,key));
                    Calculation.AddErrorInfo(string.Format(TorvoVo.Resources.strings.ZbFlag_Invalid,key), this, Calculation.ErrorComponentType.Stof, key);
                    errCount++;
                }
            }
            return errCount <= 0;
        }

        private static void AddErrorMessage(string errMsg)
        {
            Calculation.AddPropertyError(errMsg);
        }

        protected static void AddPropertyErrorMessage(APUNode unit, string property, string message)
        {
            // Identifies the unit by type name, UniqueId, naam and omschrijving. Reading UniqueId
            // here may build and cache it.
            Calculation.AddPropertyError("Unit: {0}; {1}; {2}; {3}; Eigenschap: {4}. Fout: {5}",
                unit.GetType().Name,
                unit.UniqueId, unit.data.naam?.propertyValue, unit.data.omschrijving?.propertyValue,
                property, message);
        }

        public void SetPortSN(bool portOverStromen, bool portBufferStromen, bool portDoorStromen)
        {
            int index = 0;
            // Numbering starts at 0 for a node without left ports and at 1 otherwise, because a
            // left port occupies number 0.
            if (!IsRiskUnit())
            {
                index = 1;
            }
            if (portOverStromen)
                PortsIndex[0] = index++;
            else
                PortsIndex[0] = Constant.asNullPort;

            if (portBufferStromen)
                PortsIndex[1] = index++;
            else
                PortsIndex[1] = Constant.asNullPort;

            if (portDoorStromen)
                PortsIndex[2] = index++;
            else
                PortsIndex[2] = Constant.asNullPort;
        }

        public APUNode GetNextAttachedUnit(int portType)
        {
            // portType selects a PortsIndex slot, and that slot gives the port number counted
            // across all ports.
            int port = PortsIndex[portType];
            if (Ports.Count < port - 1)
            {
                return null;
            }
            if (this.IsRiskUnit() == false)
            {
                // GetRightPort counts right ports only, so the left port at number 0 is
                // subtracted. Example: number 2 becomes right port 1.
                port--;
            }

            GoGeneralNodePort gport = this.GetRightPort(port);


            if (gport == null)
                return null;

            if (gport.LinksCount == 0)
            {
                return null;
            }
            // Follows only the port's first link. The result is null when the target is not an
            // APUNode.
            return gport.Links.First.ToNode as APUNode;
        }


        public static bool InheritsFrom(Type subType, Type parentType)
        {
            return subType.IsSubclassOf(parentType);
        }

        protected Components FindComponent(string key, string parentUniqueId = null)
        {
            Components com = ComponentUtil.GetComponent(key);
            if (null == com)
            {
                // The message names the parent unit only when a parent id is given and differs
                // from this unit's own id.
                if (!string.IsNullOrEmpty(parentUniqueId) && parentUniqueId != this.UniqueId)
                {
                    throw new ObjectNotFoundException(string.Format(TorvoVo.Resources.strings.Component_Not_Found1, key, UniqueId, parentUniqueId));
                }
                else
                {
                    throw new ObjectNotFoundException(string.Format(TorvoVo.Resources.strings.Component_Not_Found2, key,UniqueId));
                }
            }
            return com;
        }

        public static void BindValueFromComponentToStof(Components cpt, TStof stof)
        {
            APUData.BindValueFromComponentToStof(cpt, stof);
        }
        public static void BindValueFromStofToComponent(TStof stof, Components cpt)
        {
            APUData.BindValueFromStofToComponent(stof, cpt);
        }

        public TStof CreateVoorbeeldstof(System.Collections.ArrayList stoflist)
        {
            int i = 0;
            TStof SS, VoorbeeldStof = null;
            // A null or empty list yields no result and adds nothing to fUsedStoffen.
            if (stoflist == null || stoflist.Count == 0)
            {
                return null;
            }
            VoorbeeldStof = new TStof();
            VoorbeeldStof.Kenmerk = TAlgKenmerk.akCalc;

            //Totale massa tellen
            for (i = 0; i < stoflist.Count; i++)
            {
                SS = (TStof)stoflist[i];
                // Only positive masses enter the total.
                if (SS.Massa > 0)
                    VoorbeeldStof.Massa = VoorbeeldStof.Massa + SS.Massa;
            }

            double[] percentage = new double[stoflist.Count];
            Components[] cst = new Components[stoflist.Count];
            for (i = 0; i < stoflist.Count; i++)
            {
                SS = (TStof)stoflist[i];
                Components comstof = new Components();
                BindValueFromStofToComponent(SS,comstof);
                cst[i] = comstof;
                // Each entry's fraction is its mass over the positive total. Example: masses 2 and
                // 6 give a total of 8 and fractions 0.25 and 0.75.
                percentage[i] = SS.Massa / VoorbeeldStof.Massa;
            }
            //mixen
            Components VoorbeeldCST = ManageComponentHelper.CalculateMixture(cst, percentage);
            // The mixture is checked before its values are copied back into the new TStof.
            CheckMixingResult(VoorbeeldCST);
            //convert
            BindValueFromComponentToStof(VoorbeeldCST, VoorbeeldStof);

            // Set again after binding, so the returned substance carries akCalc whatever the
            // binding copied.
            VoorbeeldStof.Kenmerk = TAlgKenmerk.akCalc;
            if (fUsedStoffen == null)
            {
                fUsedStoffen = new List<TStof>();
            }
            // Every mixed substance is kept in fUsedStoffen, which is created on first use.
            fUsedStoffen.Add(VoorbeeldStof);
            return VoorbeeldStof;
        }
        public double Pompflow(float diameter)
        {
            CalculationLog.LogMethodName("Pompflow = " + (Constant.Pompdebiet * diameter * diameter * Math.PI / 4));
            // Pompdebiet times the circular area π·d²/4. Example: d = 0.1 gives an area of about
            // 0.007854.
            return Constant.Pompdebiet * diameter * diameter * Math.PI / 4;
        }

        public static void BindStofFromDB(TStof ss,Components cpt)
        {
            APUData.BindStofFromDB(ss, cpt);
        }

        public static double GeleBoekUitgestroomdeMassa(double A, double h, double d, double P, double rho, ref double t)
        {
            CalculationLog.LogMethodName($"GeleBoekUitgestroomdeMassa with A = {A}, h = {h}, d = {d}, P = {P}, rho = {rho}, t = {t}");
            // S0 is the circular opening area for diameter d.
            double S0 = d * d * Math.PI / 4;
            CalculationLog.LogMethodName($"GeleBoekUitgestroomdeMassa: doorstroomcoëfficiënt = {Constant.doorstroomcoeff}");
            // Subtracting Constant.Pa (101325 Pa) turns P into gauge pressure; 2 × gravity is for
            // the liquid head h.
            double mdt0 = Constant.doorstroomcoeff * S0 *
                             rho * Math.Sqrt(2 * (P - Constant.Pa) / rho + 2 * Constant.gravity * h);
            CalculationLog.LogMethodName($"GeleBoekUitgestroomdeMassa: initieel = {mdt0}");
            // An area of 0 is replaced by 1 so the division below stays defined.
            double Aa = (A == 0) ? 1 : A;
            // k is how fast the mass flow falls per unit time, so the flow at time t is mdt0 −
            // k·t.
            double k = Math.Pow(Constant.doorstroomcoeff * S0, 2) * rho * Constant.gravity / Aa;
            CalculationLog.LogMethodName($"GeleBoekUitgestroomdeMassa: variabel = {k}");
            // mdt0 / k is the time at which that flow reaches zero. When k is not positive, the
            // given t is kept.
            double tt = k > 0 ? (mdt0 / k) : t;
            // The caller's t is overwritten through ref with the clipped duration.
            t = Math.Min(tt, t);
            CalculationLog.LogMethodName($"GeleBoekUitgestroomdeMassa: t = {t}");
            // This integrates the falling flow over t and floors the result at 0. Example: mdt0 =
            // 10, k = 2 and t = 8 give a clipped t of 5 and a result of 5·(10 − 5) = 25.
            double result = Math.Max(t * (mdt0 - k * t / 2), 0);
            CalculationLog.LogMethodName($"GeleBoekUitgestroomdeMassa: resultaat = {result}");
            return result;
        }

        public override GoObject CopyObject(GoCopyDictionary env)
        {
            return base.CopyObject(env);
        }

        public string GetAfsluiterProperty(string value)
        {
            // Parses an enum name and returns its integer value as a string. An unparsable value
            // maps to the NietIngevuld member passed as fallback.
            return ((int)EnumHelper.Parse<TAfsluiterSet>(value, TAfsluiterSet.NietIngevuld)).ToString();
        }

        public string GetTypeLoodsProperty(string value)
        {
            return ((int)EnumHelper.Parse<TTypeLoods>(value, TTypeLoods.tlNietIngevuld)).ToString();
        }
        public string GetBlusInstallatieProperty(string value)
        {
            return ((int)EnumHelper.Parse<TBlusInstallatie>(value, TBlusInstallatie.biNietIngevuld)).ToString();
        }

        public virtual void UpdateStofCount() { }
        public virtual void UpdateReceptenCount() { }

        public string GetStofCount()
        {
            if (this.data.StoffenSubData == null) { return null; }
            // Subtracts the first row, matching the row that ValidateStoffen excludes. Example: 4
            // rows give "Aantal: 3".
            return "Aantal: " + (this.data.StoffenSubData.Rows.Count - 1).ToString() + "";
        }

        public void SetStofUnit(DataTable dt, List<string[]> units)
        {
            // An empty list leaves row 0 untouched. Otherwise extraInfo is rebuilt from scratch,
            // one name per entry, each followed by ";".
            if (units.Count > 0)
            {
                dt.Rows[0]["extraInfo"] = "";
                foreach (var item in units)
                {
                    dt.Rows[0]["extraInfo"] = dt.Rows[0]["extraInfo"]?.ToString() + UnitHelper.GetUnitNameByTypeAndIndex(item[0], item[1]) + ";";
                }
            }
        }

        private bool IsRiskUnit()
        {
            // Having any left port is what separates these nodes from the rest. That distinction
            // drives port numbering, the id prefix and GetNextAttachedUnit.
            if (this.LeftPortsCount > 0)
                return false;
            return true;
        }

        public virtual void GetAllStofs(string parent = null) { }

        public virtual void InitTooltipText() { }

        public static void CheckMixingResult(Components compent)
        {
            // Delegates with the same fixed string for both name arguments.
            APUData.CheckMixingResult(compent, "onbekend", "onbekend");
        }

        public string GetBottomLabelText()
        {
            // Unlike ResetBottomLabel, every label type other than the two named ones falls back
            // to the omschrijving value.
            switch (AppStatus.NodeBottomLabelType)
            {
                case UnitBottomLabelType.ShortName:
                    return this.UniqueId;
                case UnitBottomLabelType.Name:
                    return this.data.naam.propertyValue;
                default:
                    return this.data.omschrijving.propertyValue;
            }
        }
    }
}
