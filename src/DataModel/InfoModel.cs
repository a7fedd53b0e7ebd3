/*
 * Holds per-substance flow records and two unit-data models. TStofstRoomData ties a TStof to
 * storage quantities. It derives mass, volume, mass per package and load per handling from
 * packaging and clustering coded as strings, using Constant values and the substance density. Its
 * subclasses add only a loading field or nothing. UserDefinedData keeps its substance register in
 * a data table edited through an editor built by a registered factory, and Effect stores one
 * effect together with a copied QMFT record.
 */
using System;
using System.ComponentModel;
using System.Linq;
using TorvoVo.Resources;

namespace TorvoVo.DataModel
{
    /// <summary>
    /// 实体数据基类
    /// </summary>
    [Serializable]
    public class TStofstRoomData
    {
        #region 物质属性

        public TStof stof { get; set; }
        public double vullingsGraad { get; set; }
        public double tijdfractie { get; set; }
        public string Emballage { get; set; }
        public string Clustering { get; set; }
        public double Doorzet { get; set; }
        public double Opslag { get; set; }
        public double StukgoedVerlading { get; set; }
        public double Frtransdag { get; set; }
        public double MperO { get; set; }
        public double resprop1 { get; set; }

        #endregion

        #region 方法
        /// <summary>
        /// Stored amount scaled by fill grade. With the constructor's default of 1 it equals
        /// Opslag; Opslag 500 with vullingsGraad 0.8 gives 400.
        /// </summary>
        public double Mass()//maatgeverend voor kans en gevolg
        {
            return Opslag * vullingsGraad;
        }
        /// <summary>
        /// Returns 0 instead of dividing when there is no substance or the density is not positive.
        /// </summary>
        public double Volume()
        {
            if (stof == null) return 0;

            if (stof.Dichtheid > 0)
            {
                return Mass() / stof.Dichtheid;
            }
            else return 0;
        }

        #endregion

        #region 构造函数

        public TStofstRoomData()
        {
            this.vullingsGraad = 1;
            this.tijdfractie = 1;
        }
        /// <summary>
        /// Packaging is compared with enum member names. Bigbags and IBC share MperIBC, and any
        /// other value gives 0.
        /// </summary>
        public double MassaPerVerpakking()
        {
            double mperverp = 0;
            if (Emballage == TEmballage.twZakken.ToString())
            {
                mperverp = Constant.MperZak;
            }
            else if (Emballage == TEmballage.twVaten.ToString())
            {
                mperverp = Constant.MperVat;
            }
            else if (Emballage == TEmballage.twBigbags.ToString() || Emballage == TEmballage.twIBC.ToString())
            {
                mperverp = Constant.MperIBC;
            }
            else if (Emballage == TEmballage.twTanktainers.ToString())
            {
                mperverp = Constant.MperTankTainer;
            }

            return mperverp;
        }

        /// <summary>
        /// The result is reset to 0 first, so an unmatched packaging or clustering leaves 0, and so
        /// does a thrown exception. Solid packaging scales a per-unit Constant by units per pallet
        /// and pallets per container; for example, sacks on pallets give NzakPerPallet * MperZak.
        /// The liquid branches scale stof.Dichtheid instead, so stof must be set for them.
        /// </summary>
        public void UpdateStukgoedverlading(string emb, string clus)
        {
            StukgoedVerlading = 0;

            if (emb == TEmballage.twZakken.ToString())
            {
                if (clus == TClustering.GeenClustering.ToString())
                {
                    StukgoedVerlading = Constant.MperZak;
                }
                else if (clus == TClustering.Pallets.ToString())
                {
                    StukgoedVerlading = Constant.NzakPerPallet * Constant.MperZak;
                }
                else if (clus == TClustering.Boxcontainers.ToString())
                {
                    StukgoedVerlading = Constant.NPalletPerContainer * Constant.NzakPerPallet * Constant.MperZak;
                }
            }
            else if (emb == TEmballage.twBigbags.ToString())
            {
                if (clus == TClustering.Boxcontainers.ToString())
                {
                    StukgoedVerlading = Constant.NIbcPerContainer * Constant.MperBigbags;
                }
                else if (clus == TClustering.GeenClustering.ToString())
                {
                    StukgoedVerlading = Constant.MperBigbags;
                }
                else
                {
                    // Bigbags accept only box containers or no clustering; any other clustering
                    // value ends here.
                    throw new Exception("Clustering van Bigbags en IBC alleen in boxconatiners");
                }
            }
            else if (emb == TEmballage.twContainerVasteStof.ToString())
            {
                if (clus == TClustering.GeenClustering.ToString())
                {
                    StukgoedVerlading = Constant.MperContainerVasteStof;
                }
                else if (clus == TClustering.Pallets.ToString())
                {
                    StukgoedVerlading = Constant.NzakPerPallet * Constant.MperContainerVasteStof;
                }
                else if (clus == TClustering.Boxcontainers.ToString())
                {
                    StukgoedVerlading = Constant.NPalletPerContainer * Constant.NzakPerPallet * Constant.MperContainerVasteStof;
                }
            }
            else if (emb == TEmballage.twVaten.ToString())
            {
                if (clus == TClustering.GeenClustering.ToString())
                {
                    StukgoedVerlading = stof.Dichtheid * 0.22;
                }
                else if (clus == TClustering.Pallets.ToString())
                {
                    StukgoedVerlading = Constant.NzakPerPallet * stof.Dichtheid * 0.22;
                }
                else if (clus == TClustering.Boxcontainers.ToString())
                {
                    StukgoedVerlading = Constant.NPalletPerContainer * Constant.NzakPerPallet * stof.Dichtheid * 0.22;
                }
            }
            else if (emb == TEmballage.twIBC.ToString() || emb == TEmballage.twContainerVloeistof.ToString())
            {
                if (clus == TClustering.Boxcontainers.ToString())
                {
                    StukgoedVerlading = Constant.NIbcPerContainer * stof.Dichtheid * 1;
                }
                else if (clus == TClustering.GeenClustering.ToString())
                {
                    StukgoedVerlading = stof.Dichtheid * 1;
                }
                else
                {
                    // Reached for pallets or any other clustering value. IBC and liquid containers
                    // get separate messages.
                    if (emb == TEmballage.twIBC.ToString())
                    {
                        throw new Exception("Clustering van Bigbags en IBC alleen in boxconatiners");
                    }
                    else if (emb == TEmballage.twContainerVloeistof.ToString())
                    {
                        throw new Exception("Clustering van Container (vloeistof) alleen in boxconatiners");
                    }
                }
            }
            else if (emb == TEmballage.twTanktainers.ToString())
            {
                if (clus == TClustering.GeenClustering.ToString())
                {
                    StukgoedVerlading = stof.Dichtheid * 20;
                }
                else
                {
                    // Tanktainers accept no clustering at all.
                    throw new Exception("Clustering van tanktainers niet mogelijk");
                }
            }
        }
        #endregion
    }

    [Serializable]
    public class TStofstroomoverslag : TStofstRoomData
    {
        public string Laden { get; set; }
        public TStofstroomoverslag() { }
    }
    [Serializable]
    public class TStofstroomosschipbulk : TStofstroomoverslag
    {
        public TStofstroomosschipbulk() { }
    }
    [Serializable]
    public class TstofstroomAfvulunit : TStofstRoomData
    {
        public TstofstroomAfvulunit() { }
    }
    
    [Serializable]
    public class UserDefinedData : ProteusUnitData
    {
        /// <summary>
        /// A factory shared by all instances. It must be registered before the first constructor
        /// runs, because the constructor calls it while StoffenSubData is null.
        /// </summary>
        public static Func<TorvoVo.BaseModel.IStoffenEditor> CreateStoffenEditor;

        public static void RegisterStoffenEditor(Func<TorvoVo.BaseModel.IStoffenEditor> createStoffenEditor)
        {
            CreateStoffenEditor = createStoffenEditor;
        }

        public subgraphing.PropertyDataStruct Frequentie { get; set; }

        public UserDefinedData()
        {
            naam = new subgraphing.PropertyDataStruct("Naam", "User defined");
            omschrijving = new subgraphing.PropertyDataStruct("Omschrijving", strings.NoData);
            Frequentie = new subgraphing.PropertyDataStruct("Frequentie", strings.NoData, "1/jaar", null, APUData.frequencyUnit);
            Stoffen = new subgraphing.PropertyDataStruct("Stofregister");
            if (StoffenSubData == null)
                StoffenSubData = CreateStoffenEditor().CreateDataSource();
            // Shows one less than the table's row count.
            Stoffen.propertyValue = "Aantal: " + (StoffenSubData.Rows.Count - 1).ToString();
            bergendVolume.propertyValue = "0";

            afsluiterBufferen.propertyVisible = false;
            afsluiterBufferen.propertyValue = "5";

            afsluiterDoorstromen.propertyVisible = false;

            StofUnitsType = new string[] { "", "Weight", "Time" };
        }


        #region IStofregister
        public subgraphing.PropertyDataStruct Stoffen { get; set; }
        /// <summary>
        /// Attaches a "..." button that opens the substance editor and marks the register entry
        /// read-only.
        /// </summary>
        public void showButton()
        {
            System.Windows.Forms.Button maagButton = new System.Windows.Forms.Button();
            maagButton.Text = "...";
            maagButton.Click += new System.EventHandler(bt_Click);
            Stoffen.propertyButton = maagButton;
            Stoffen.propertyReadOnly = true;
        }

        /// <summary>
        /// Each click creates a new editor bound to the same StoffenSubData table. The count label
        /// is refreshed only when ShowEditor returns true, but PropertyChangedEvent fires either
        /// way.
        /// </summary>
        void bt_Click(object sender, EventArgs e)
        {
            var stoffenEditor = CreateStoffenEditor();
            stoffenEditor.SetTitle("Stoffen " + naam.propertyValue);
            stoffenEditor.SetDefaultValue(StoffenSubData);
            stoffenEditor.BindDataSource(StoffenSubData);
            if (stoffenEditor.ShowEditor())
            {
                Stoffen.propertyValue = "Aantal: " + (StoffenSubData.Rows.Count - 1).ToString();
            }

            if (this.PropertyChangedEvent != null)
                PropertyChangedEvent("Stoffen", this);//相当于有了CellEditend事件
        }
        #endregion
    }

    [Serializable]
    public class Effect
    {
        public string id { get; set; }
        public EffectTypeEnum effectType { get; set; }
        public double effectGrootte { get; set; }
        public double frequency { get; set; }
        public string waterSystem { get; set; }
        public QMFT QMFT { get; set; } //from QMFT table
        public double WaterSystemFactor { get; set; }

        /// <summary>
        /// Takes the frequency from the record's F and keeps the result of aQmft.Copy() instead of
        /// the passed object.
        /// </summary>
        public void ImportQmft(QMFT aQmft)
        {
            frequency = aQmft.F;
            QMFT = aQmft.Copy();
        }
    }
}
