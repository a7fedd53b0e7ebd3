/*
 * Models a piece-goods storage unit's editable properties and a substance record whose toxicity
 * values are derived lazily. StukgoedOpslagData only fills inherited and own PropertyDataStruct
 * entries with labels, defaults and selection lists. TStof holds raw measurements. Its derived
 * values LC50, IC50Bact, PhEC50 and PhIC50Bacteria are cached in fields that hold NaN while stale,
 * are recomputed on first read, and are reset to NaN by every real change made through
 * SetProperty. The pH-based values come from a static handler that must be set with Register
 * before they are recomputed, and they are converted to the standard unit through UnitHelper.
 */
using System;
using TorvoVo.subgraphing;
using TorvoVo.Resources;

namespace TorvoVo.DataModel
{
    [Serializable]
    public class StukgoedOpslagData : ProteusUnitData
    {
        public PropertyDataStruct Typeloods { get; set;}
        public PropertyDataStruct Oppervlak { get; set;}
        public PropertyDataStruct Blusinstallatie { get; set;}
        public PropertyDataStruct Deuren { get; set;}
        public PropertyDataStruct Rookluiken { get; set;}

        /// <summary>
        /// Besides its own entries, this sets naam and omschrijving from the base type, shows the
        /// inherited bergendVolume entry with unit m3, and shows afsluiterDoorstromen.
        /// </summary>
        public StukgoedOpslagData()
        {
            naam = new PropertyDataStruct("Naam", "Stukgoedopslag");

            omschrijving = new PropertyDataStruct("Omschrijving", strings.NoData);

            // Enum-backed choices are stored as strings. Type loods and Blusinstallatie default to
            // "0" and are paired with the enum type passed as the last argument.
            Typeloods = new PropertyDataStruct("Type loods", 0.ToString(),
                null, APUData.TypeloodsSelectionItems, null, typeof(TTypeLoods));

            Oppervlak = new PropertyDataStruct("Oppervlak", strings.NoData, "m2", null, APUData.areaUnit);

            bergendVolume.propertyVisible = true;
            bergendVolume.propertyUnit = "m3";

            Blusinstallatie = new PropertyDataStruct("Blusinstallatie", 0.ToString(),
                null, APUData.BlusinstallatieSelectionItems, null, typeof(TBlusInstallatie));

            // Doors and smoke hatches share one selection list. They default to the member name of
            // TAutomatisme.taNietIngevuld, not to a number.
            Deuren = new PropertyDataStruct("Deuren", TAutomatisme.taNietIngevuld.ToString(), null,
                APUData.DeurenOrRookluikenSelectionItems, null, typeof(TAutomatisme));

            Rookluiken = new PropertyDataStruct("Rookluiken", TAutomatisme.taNietIngevuld.ToString(), null,
                APUData.DeurenOrRookluikenSelectionItems, null, typeof(TAutomatisme));

            afsluiterDoorstromen.propertyVisible = true;
        }
    }

    [Serializable]
    public class TStof : TOIBaseList<TStofstRoomData>
    {
        /// <summary>
        /// Signature of the external calculation that yields the pH-based IC50 and EC50 for a
        /// substance. A false return leaves the cached pH values as they were.
        /// </summary>
        public delegate bool CalculatePhHandler(TStof stof, out double phIc50, out double phEc50);

        /// <summary>
        /// One handler is shared by every instance and is called directly by RefreshPhIc50Ec50, so
        /// Register must run before a pH value is recomputed.
        /// </summary>
        private static CalculatePhHandler CalculatePH;

        /// <summary>
        /// NaN marks the cached LC50 and the effective bacterial IC50 as not yet computed, so the
        /// first read triggers a refresh.
        /// </summary>
        private double _lc50 = double.NaN;
        private double _realIc50Bact = double.NaN;
        public static void Register(CalculatePhHandler calculatePH)
        {
            CalculatePH = calculatePH;
        }

        private const double cstof_Goedoplosbaar = 0.1; //goedoplosbaar,<10%
        private const double cstof_BZVRel = 0.1;//relevant,> 0.1 mg/l
        private const double cstof_ToxRel = 0.1;//toxisch relevant,> 0.1 mg/l
        private const int cNoZuurNoBase = 0;
        private const int cZuur = 1;
        private const int cBase = 2;
        //0=no zuur/no base, 1=zuur, 2=base
        public int Id { get; set; }
        public int ComponentID { get; set; }
        public string ComponentName { get; set; } //INKespole
        public string Vlampunt { get; set; }
        public double Dichtheid { get; set; } //in mg/l.
        public double Oplosbaarheid { get; set; } //INKespole
        /// <summary>
        /// 算法结果
        /// </summary>
        public TAlgKenmerk Kenmerk { get; set; } //algResult@table1.

        #region 供核算类和逻辑判断使用的属性

        public double Cstof_Goedoplosbaar { get { return cstof_Goedoplosbaar; } }

        /// <summary>
        /// 物质的可溶性的性质
        /// </summary>
        public TOplosKenmerk oploskenmerk
        {
            get
            {
                // Example: Oplosbaarheid 0.05 is not above 0.1, so density decides: Dichtheid 1200
                // gives okZinker and 800 gives okDrijver. Oplosbaarheid 0.2 gives okOplosser
                // whatever the density.
                if (this.Oplosbaarheid > Cstof_Goedoplosbaar)
                {
                    return TOplosKenmerk.okOplosser;
                }
                else
                {
                    if (this.Dichtheid > 1000)
                    {
                        return TOplosKenmerk.okZinker;
                    }
                    else
                    {
                        return TOplosKenmerk.okDrijver;
                    }
                }
            }
        }
        /// <summary>
        /// 物质是否为毒性相关物质
        /// </summary>
        public bool IsToxrel
        {
            get
            {
                // Reading LC50 may run RefreshLC50. A value of 0 means no data, so only a strictly
                // positive LC50 below 0.1 counts: 0.05 is relevant, while 0 and 0.1 are not.
                return (this.LC50 > 0 && this.LC50 < cstof_ToxRel);
            }
        }
        /// <summary>
        /// 物质是否为BZV相关物质
        /// </summary>
        public bool IsBZVrel
        {
            get { return this.BZV > cstof_BZVRel; }
        }
        /// <summary>
        /// 物质是否为细菌毒性相关的物质
        /// </summary>
        public bool IsBactrel
        {
            get
            {
                // Goes through the IC50Bact getter, so it tests the effective value, which may be
                // the pH-based one.
                return this.IC50Bact > 0;
            }
        }

        #endregion


        #region INKespole
        public double BZV { get; set; } //BZV@table1 ,vluchtigheid stof
        public double Dampdruk { get; set; } // Vapour pressure, voor OAC
        public double Molmassa { get; set; } // Molecular mass, voor OAC
        public double Massa { get; set; }
        /// <summary>
        /// A plain auto-property: setting it does not reset the cached derived values, unlike
        /// LC50Vis below.
        /// </summary>
        public double TLC50Vis { get; set; }                    // ,LC50Vis@table1 

        private double _lc50vis;

        /// <summary>
        /// Setting goes through SetProperty, which invalidates all cached derived values whenever
        /// the value actually changes.
        /// </summary>
        public double LC50Vis
        {
            get { return _lc50vis; }
            set { SetProperty(ref _lc50vis, value); }
        }

        private double _ic50Alg;

        public double IC50Alg
        {
            get { return _ic50Alg; }
            set { SetProperty(ref _ic50Alg, value); }
        }

        private double _ec50Daphnia;

        public double EC50Daphnia
        {
            get { return _ec50Daphnia; }
            set { SetProperty(ref _ec50Daphnia, value ); }
        }


        private int _zbFlag;

        /// <summary>
        /// A positive ZbFlag lets the pH-based values compete with the measured ones in RefreshLC50
        /// and RefreshIC50Bact.
        /// </summary>
        public int ZbFlag
        {
            get { return _zbFlag; }
            set { SetProperty(ref _zbFlag, value);}
        }

        private double _zbNumber;

        public double ZbNumber
        {
            get { return _zbNumber; }
            set { SetProperty(ref _zbNumber, value);}
        }

        private double _zbConcentration;

        public double ZbConcentration
        {
            get { return _zbConcentration; }
            set { SetProperty(ref _zbConcentration, value) ;}
        }

        private double _zbChgIC50;

        public double ZbChgIC50
        {
            get { return _zbChgIC50; }
            set { SetProperty(ref _zbChgIC50, value);}
        }

        private double _zbChgEC50;

        public double ZbChgEC50
        {
            get { return _zbChgEC50; }
            set { SetProperty(ref _zbChgEC50, value);}
        }

        /// <summary>
        /// These two fields start at 0, not NaN, so the getters below refresh only after
        /// OnPropertyChanged has marked them stale. RefreshLC50 refreshes them directly instead.
        /// </summary>
        private double _phIC50Bacteria;
        public double PhIC50Bacteria
        {
            get
            {
                if (double.IsNaN(_phIC50Bacteria))
                {
                    RefreshPhIc50Ec50();
                }

                return _phIC50Bacteria;
            }
        }
        private double _phEC50;
        public double PhEC50
        {
            get
            {
                if (double.IsNaN(_phEC50))
                {
                    RefreshPhIc50Ec50();
                }

                return _phEC50;
            }
        }

        /// <summary>
        /// Set to true when a pH-based value replaced a measured one. RefreshLC50 and
        /// OnPropertyChanged clear it, but RefreshIC50Bact only sets it, so its value depends on
        /// which derived values have been read since the last change.
        /// </summary>
        public bool IsZuurOrBaseEffect { get; private set; }
        public bool IsZbDefaultChanged { get; set; }

        #endregion


        /// <summary>
        /// The setter stores the raw measurement in _ic50bact, while the getter returns the
        /// effective value. Reading back a value just set can therefore give the lower pH-based
        /// figure.
        /// </summary>
        public double IC50Bact
        {
            get
            {
                if (double.IsNaN(_realIc50Bact))
                {
                    RefreshIC50Bact();
                }
                return _realIc50Bact;
            }
            set { SetProperty(ref _ic50bact, value); }
        }

        public double LC50
        {
            get
            {
                if (double.IsNaN(_lc50))
                {
                    RefreshLC50();
                }
                return _lc50;
            }
        }

        private double _ic50bact;
        /// <summary>
        /// Replaces both pH fields only when the handler reports success. The results are taken as
        /// mg/l and converted to the standard unit; if no unit named "mg/l" exists, they pass
        /// through unchanged.
        /// </summary>
        private void RefreshPhIc50Ec50()
        {
            double phIc50;
            double phEc50;

            if (CalculatePH(this, out phIc50, out phEc50))
            {
                _phIC50Bacteria = UnitHelper.GetToStandardValue(phIc50, "mg/l");
                _phEC50 = UnitHelper.GetToStandardValue(phEc50, "mg/l");
            }
        }

        /// <summary>
        /// Picks the smallest non-zero of the fish, algae and daphnia values, treating 0 as
        /// missing. Example: LC50Vis 5, IC50Alg 2 and EC50Daphnia 0 give min(2, 5) = 2, and the
        /// daphnia value is skipped. With ZbFlag 1 and PhEC50 1.5, the pH value wins: the result is
        /// 1.5 and IsZuurOrBaseEffect is set.
        /// </summary>
        private void RefreshLC50()
        {
            // Called first so that PhEC50 below is current, even when its field is not NaN.
            RefreshPhIc50Ec50();

            var lc50 = _lc50vis;
            IsZuurOrBaseEffect = false;

            if (lc50 == 0)
            {
                lc50 = _ic50Alg;
            }
            else if (_ic50Alg != 0)
            {
                lc50 = Math.Min(_ic50Alg, lc50);
            }

            if (lc50 == 0)
            {
                lc50 = _ec50Daphnia;
            }
            else if (_ec50Daphnia != 0)
            {
                lc50 = Math.Min(_ec50Daphnia, lc50);
            }

            if (_zbFlag > 0)
            {
                // When all measured values are 0, the pH value is taken as is.
                if (lc50 == 0 || PhEC50 < lc50)
                {
                    lc50 = PhEC50;
                    IsZuurOrBaseEffect = true;
                }
            }

            _lc50 = lc50;
        }

        private void RefreshIC50Bact()
        {
            // The pH-based value is used only when it is strictly lower than the raw one. With
            // ZbFlag 0, the raw value is returned.
            if (_zbFlag > 0 && PhIC50Bacteria < _ic50bact)
            {
                IsZuurOrBaseEffect = true;
                _realIc50Bact = PhIC50Bacteria;
            }
            else
            {
                _realIc50Bact = _ic50bact;
            }
        }

        /// <summary>
        /// Compares with Equals, so assigning an equal value leaves the caches intact. Because
        /// double.Equals treats NaN as equal to NaN, setting NaN again is also a no-op.
        /// </summary>
        private bool SetProperty<T>(ref T field, T value)
        {
            if (!field.Equals(value))
            {
                field = value;
                OnPropertyChanged();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Marks every derived value stale. They are recomputed on their next read, not here.
        /// </summary>
        private void OnPropertyChanged()
        {
            IsZuurOrBaseEffect = false;
            _lc50 = double.NaN;
            _realIc50Bact = double.NaN;
            _phIC50Bacteria = double.NaN;
            _phEC50 = double.NaN;
        }

        public TStof Clone()
        {
            var newItem = new TStof();
            newItem.CopyFrom(this);

            return newItem;
        }

        /// <summary>
        /// 复制数据
        /// </summary>
        /// <param name="inStof"></param>
        public void CopyFrom(TStof inStof)
        {
            // Works in two passes. The first copies every readable, publicly writable property
            // except the indexer and remembers Count. The second copies items 0 to Count-1 through
            // the indexer. Properties with non-public setters, such as IsZuurOrBaseEffect, are
            // skipped, and each setter that goes through SetProperty resets this object's caches.
            var pris = typeof(TStof).GetProperties();
            int itemCount = 0;
            string strCurArray = "Item";

            object o = null;

            //first ignore "Item"
            foreach (var pri in pris)
            {
                if (pri.Name == strCurArray) continue;
                if (pri.GetGetMethod() == null) continue;

                // IC50Bact is read from the raw field, because its getter returns the effective
                // value; copying that would store a pH-adjusted figure as the measurement.
                o = pri.Name == "IC50Bact" ? (object)inStof._ic50bact : pri.GetValue(inStof, null);

                if (pri.Name == "Count")
                {
                    itemCount = int.Parse(o.ToString());
                }
                if (pri.GetSetMethod() == null) continue;

                pri.SetValue(this, o, null);
            }

            foreach (var pri in pris)
            {
                if (pri.Name != strCurArray) continue;

                for (int i = 0; i < itemCount; i++)
                {
                    if (pri.GetGetMethod() == null) continue;

                    o = pri.GetValue(inStof, new object[] { i });

                    if (pri.GetSetMethod() == null) continue;

                    pri.SetValue(this, o, new object[] { i });
                }
            }
        }

        /// <summary>
        /// Reading IC50Bact, PhEC50 and PhIC50Bacteria here can trigger refreshes that call the
        /// registered handler.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Stof: {0};dichtheid={1};Vlampunt={2};Oplosbaarheid={3};LC50Vis={4};", 
                ComponentName, Dichtheid, Vlampunt, Oplosbaarheid, LC50Vis) +
                string.Format("EC50Daphnia={0};IC50Alg={1};IC50Bact={2};TZV={3};PhEC50={4};PhIC50Bacteria={5}",
                EC50Daphnia, IC50Alg, IC50Bact, BZV, PhEC50, PhIC50Bacteria);
        }
    }
}
