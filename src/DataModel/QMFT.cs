using System;
using System.Collections.Generic;
using System.Linq;
using TorvoVo.subgraphing;
using TorvoVo.Utils;

namespace TorvoVo.DataModel
{
    /// <summary>
    ///genetal the property data about Flow, Masaflow, Rezidense time ,Effect type and state space type
    /// </summary>
    [Serializable]
    public class QMFT
    {
        /// <summary>
        /// This delegate is static, so one registration serves every instance. It must be
        /// registered before the first AppendPathSuccess call, or Invoke throws
        /// NullReferenceException.
        /// </summary>
        private static Func<string,string> GetNodeShortNameById;

        /// <summary>
        /// The delegate for the ProteusProject GetNodeShortNameById method
        /// </summary>
        public static void Register( Func<string,string> getNodeShortNameById )
        {
            // A later registration replaces the earlier delegate for all instances.
            GetNodeShortNameById = getNodeShortNameById;
        }

        /// <summary>
        /// The name of the unit.
        /// </summary>
        public string componentID { get; set; }
        /// <summary>
        /// The Id of the unit.
        /// </summary>
        public string riskUnitID { get; set; }
        /// <summary>
        /// The installation ID that contains this risk unit.
        /// </summary>
        public string installationID { get; set; }


        /// <summary>
        /// The Id of the scenario.
        /// </summary>
        public string scenarioID { get; set; }

        /// <summary>
        /// The Id of the watersystem.
        /// </summary>
        public string waterSystemID { get; set; }

        /// <summary>
        /// Path for the unit
        /// </summary>
        public int path { get; set; }

        /// <summary>
        /// The combined name of the effect types in a string that represents the path to the end of a part of the calculation
        /// </summary>
        public string _Pad { get; set; }

        /// <summary>
        /// If the MFT is impact by the fire
        /// </summary>
        public bool fire {  get; set; }

        /// <summary>
        /// V- volume
        /// </summary>
        public double V { get; set; }

        /// <summary>
        /// M- mass flow
        /// </summary>
        public double M { get; set; }

        /// <summary>
        /// F-flow
        /// </summary>
        public double F { get; set; }

        /// <summary>
        /// T- Resisdense time
        /// </summary>
        public double T { get; set; }

        /// <summary>
        /// Q--flow convert from V/T
        /// </summary>
        public double Q(double V,double T)
        {
            // The parameters hide the V and T properties. A zero time returns V unchanged instead
            // of dividing: V=10, T=0 gives 10, and V=10, T=2 gives 5.
            if (T == 0.0)
                return V;
            else
                return V / T;
        }

        /// <summary>
        /// ss--the space type
        /// </summary>
        private TStofstRoomData _ss;

        /// <summary>
        /// the space type
        /// </summary>
        public TStofstRoomData ss
        {
            get { return _ss; }
            set
            {
                _ss = value;
                // Stof is refreshed from stof.Clone() only when the assigned space has a stof;
                // otherwise the previous Stof is kept.
                if (_ss.stof != null)
                {
                    Stof = _ss.stof.Clone();
                }
            }
        }

        /// <summary>
        /// brand--Role space type
        /// </summary>
        public bool brand { get; set; }

        /// <summary>
        /// bluswatervolume--Fire-extinguishing water volume
        /// </summary>
        public double Bluswatervolume { get; set; }

        /// <summary>
        /// A-Brand class
        /// </summary>
        public double A { get; set; }

        /// <summary>
        /// Role space type
        /// </summary>
        public TStof Stof { get; set; }

        /// <summary>
        /// effectType--Effect Type
        /// </summary>
        public EffectTypeEnum effectType { get; set; }

        /// <summary>
        /// the path name shows the all pad
        /// </summary>
        public string Pad
        {
            get
            {
                // Never returns null, so callers can concatenate or compare without a check.
                if (string.IsNullOrEmpty(this._Pad))
                {
                    return "";
                }
                return _Pad;
            }
        }

        /// <summary>
        /// the risk unit(sourceRU) which the MFT is for it
        /// </summary>
        public string SRUnitID { get; set; }

        public string Remark { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public QMFT()
        {
            fire = false;
            V = 0.0;
            M = 0.0;
            F = 0.0;
            T = 0.0;
            // ss is assigned before its stof is set, and Stof is assigned last. Whatever the ss
            // setter copied is therefore replaced by a fresh TStof.
            ss = new TStofstRoomData();
            ss.stof = new TStof();
            Stof = new TStof();
            // path -1 means no path has started yet; AppendPathSuccess seeds it on the first call.
            this.path = -1;
            this.scenarioID = "-1";
        }

        #region 记录路径及MFT,F-流量;M-质量流量;T-驻块时间
            /// <summary>
            /// Holds one entry per distinct unit name, in the order first visited. Each entry's
            /// name also carries the tags appended while it was the last entry.
            /// </summary>
            public List<MFT> ListUnitsPathAndMFT = new List<MFT>();

            [Serializable]
            public class MFT
            {
                public string UnitPadName
                {
                    get;
                    set;
                }
                public double M
                {
                    get;
                    set;
                }
                public double F
                {
                    get;
                    set;
                }
                public double T
                {
                    get;
                    set;
                }

                public MFT()
                { }

            }

        /// <summary>
        /// Adding subpad(See <see cref="EffectTypeEnum" /> subpad) to the Path
        /// </summary>
        public bool AppendPathSuccess(int subpad, string id)
        {
            bool right = true;
            //Indicated Failure point.
            if (-1 == path)
            {
                // The first call starts the digit sequence at 3 and begins _Pad with the source
                // risk unit's short name.
                path = 3;//The Failure point.FP
                _Pad = GetNodeShortNameById.Invoke( riskUnitID);
                AddPadIntoList(_Pad);
            }

            // A subpad outside 0..2 leaves path, _Pad and the list untouched and returns true.
            if (subpad >= 0 && subpad <= 2)
            {
                if (subpad == 2)
                {
                    _Pad+="[D]";
                    // Each tag goes onto both _Pad and the last list entry, so the two stay in
                    // step.
                    UpdatePadInList("[D]");
                }
                else if (subpad == 1)
                {
                    _Pad += "[B]";
                    UpdatePadInList("[B]");
                }
                else if (subpad == 0)
                {
                    _Pad += "[O]";
                    UpdatePadInList("[O]");
                }
                else
                {
                    _Pad += "[-]";
                    UpdatePadInList("[-]");
                }
                // The check runs after the tag is added and before "->next". It therefore tests
                // whether this unit-with-tag segment already occurred, e.g. "A[O]->B[D]->A[O]"
                // gives false.
                right = CheckNotExists(_Pad);
                _Pad += "->";
                // Subpads are base-4 digits behind a leading 3. Subpad 1 then 2 gives 3*4+1=13,
                // then 13*4+2=54. From the 15th step 3*4^n exceeds int.MaxValue and the value
                // wraps in an unchecked context.
                path = path * 4 + subpad;
                    
                // The next unit is always appended, even when the check failed. AddPadIntoList
                // skips a name that is already listed, so a revisited unit gets no new entry.
                string strNextName=GetNodeShortNameById.Invoke(id);

                _Pad += strNextName;
                AddPadIntoList(strNextName);
                    
            }
            return right;
        }

        /// <summary>
        /// Check the Path for wether the subpad has been there in
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private bool CheckNotExists(string path)
        {
            // Only the segment after the last arrow is tested, and a path without an arrow always
            // passes.
            int index = path.LastIndexOf("->");
            if (index < 0)
            {
                return true;
            }
            string temp = path.Substring(index + 2);
            // Prefixing "->" lets the first segment match too. Requiring a trailing "->" keeps the
            // final segment from matching itself.
            if (string.Format("->{0}", path).Contains(string.Format("->{0}->", temp)))//Contains the subpad.
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Some Risk unit would record the information which format is F/M/T, when is as source or next risk unit.
        /// </summary>
        public void RecordMFT()
        {
            // At least two entries are needed. The values go to the second-to-last entry, i.e. the
            // unit before the most recently appended one.
            if (ListUnitsPathAndMFT.Count <= 1)
            {
                return;
            }

            ListUnitsPathAndMFT[ListUnitsPathAndMFT.Count - 2].F = this.F;
            ListUnitsPathAndMFT[ListUnitsPathAndMFT.Count - 2].M = this.M;
            ListUnitsPathAndMFT[ListUnitsPathAndMFT.Count - 2].T = this.T;
        }

        /// <summary>
        /// Some Risk unit would record the information which format is F/M/T, when is as source or next risk unit.
        /// </summary>
        public void RecordLastMFT()
        {
            // Uses the same guard as RecordMFT, so with a single entry nothing is written even
            // though a last entry exists.
            if (ListUnitsPathAndMFT.Count <= 1)
            {
                return;
            }

            ListUnitsPathAndMFT[ListUnitsPathAndMFT.Count - 1].F = this.F;
            ListUnitsPathAndMFT[ListUnitsPathAndMFT.Count - 1].M = this.M;
            ListUnitsPathAndMFT[ListUnitsPathAndMFT.Count - 1].T = this.T;
        }

        /// <summary>
        /// deep copy
        /// </summary>
        public QMFT Copy()
        {
            return DataUtil.DeepCopy(this);
        }

        /// <summary>
        /// Add the Unit's Pad into list which record the Path and MFT.
        /// </summary>
        /// <param name="pad"></param>
        private void AddPadIntoList(string pad)
        {
            bool isRecord = false;
            if (ListUnitsPathAndMFT.Count > 0)
            {
                // The scan compares full names including tags, so "B[D]" and a plain "B" count as
                // different units.
                for (int i = 0; i < ListUnitsPathAndMFT.Count; i++)
                {
                    if (ListUnitsPathAndMFT[i].UnitPadName == pad)
                    {
                        isRecord = true;
                    }
                }
            }
            if (!isRecord)
            {
                MFT mft = new MFT();
                mft.UnitPadName = pad;
                ListUnitsPathAndMFT.Add(mft);
            }
        }

        /// <summary>
        /// update a Unit's Pad in list which record the Path and MFT.
        /// </summary>
        /// <param name="pad"></param>
        private void UpdatePadInList(string pad)
        {
            // Nothing happens when the list is empty or the tag is empty.
            if (ListUnitsPathAndMFT.Count == 0 || string.IsNullOrEmpty(pad))
            {
                return;
            }
            ListUnitsPathAndMFT[ListUnitsPathAndMFT.Count - 1].UnitPadName += pad;
        }
        #endregion

       
    }
}
