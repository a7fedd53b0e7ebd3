/*
 * Models a ditch as a RivierNode whose calculations use its fixed length-by-width area.
 * BerekenEffecten stores that area in foppervlak and sets stroomsnelheid to "0" before handing
 * over to the base calculation. The contamination overrides read foppervlak to cap their results
 * at the whole ditch. isAllFieldsFilledByUser replaces the base validation with a reflection pass
 * over the data's properties.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using TorvoVo.DataModel;
using Northwoods.Go;
using System.Resources;
using TorvoVo.Resources;
using System.Drawing;
using TorvoVo.DataUtils;

using System.Reflection;
using TorvoVo.subgraphing;

namespace TorvoVo.nodes
{
    [Serializable]
    public class SlootNode : RivierNode
    {
        /// <summary>
        /// Set only by BerekenEffecten. The overrides that read it see 0 before the first
        /// BerekenEffecten call, and otherwise the length times width stored by the last call.
        /// </summary>
        private double foppervlak;

        public SlootNode()
            : base()
        {
            Clear();
            Initialize(null, "MR_SLOOT", "", TorvoVo.Resources.GeneralForm.Node_Ditch, 1, 0);
            data = new SlootData();
            data.naam.propertyValue = TorvoVo.Resources.GeneralForm.Node_Ditch;
            Icon.Size = Icon_Default_Size;
            PortsUtl.setAllPort(Ports);
        }

        public override void InitTooltipText()
        {
            ToolTipText = TorvoVo.Resources.GeneralForm.Node_TooltipFor + TorvoVo.Resources.GeneralForm.Node_Ditch;
        }

        public override double GetFactor(EffectTypeEnum effectType)
        {
            // Any effect type other than volume contamination gets 300. Example: diepte 2 gives
            // 15000000/(10000*2) = 750, while diepte 2000 gives 0.75, which is raised to 1.
            double lFactor = 300;
            if (effectType == EffectTypeEnum.eiVolumeContaminatie)
            {
                lFactor = 15000000.0 / (10000 * Convert.ToDouble((data as SlootData).diepte.propertyStandardValue));
            }

            return (lFactor > 1) ? lFactor : 1;
        }

        /// <summary>
        /// Does not call the base check. It examines every public property of data that is a
        /// PropertyDataStruct. A visible one left at NoData is an error only when its name is
        /// omschrijving, ignoring case. Each visible naam or identificatie property runs duplicate
        /// checks on both data.naam and the bottom label text.
        /// </summary>
        public override bool isAllFieldsFilledByUser()
        {
            bool ret = true;

            PropertyInfo[] properties = data.GetType().GetProperties();
            foreach (PropertyInfo pi in properties)
            {
                object value = pi.GetValue(data, null);

                PropertyDataStruct property = value as PropertyDataStruct;
                if (property != null)
                {
                    if (property.propertyVisible && string.Equals(TorvoVo.Resources.strings.NoData, property.propertyValue))
                    {
                        if (property.propertyName.ToLower().Equals("omschrijving"))
                        {
                            ret = false;
                            string lError = string.Format("{0}:{1}", data.naam.propertyValue, pi.Name);
                            Calculation.AddPropertyError(lError);

                            Calculation.AddErrorInfo(lError, this, Calculation.ErrorComponentType.Unit);
                        }
                    }

                    if (property.propertyVisible)
                    {
                        if (property.propertyName.ToLower().Equals("naam") || property.propertyName.ToLower().Equals("identificatie"))
                        {
                            string lError;
                            if (!ValidateHelper.ValidateForDuplicatedNameOrIdentifcate(this, data.naam.propertyValue, out lError))
                            {
                                ret = false;
                                Calculation.AddPropertyError(lError);
                                Calculation.AddErrorInfo(lError, this, Calculation.ErrorComponentType.Unit);
                            }

                            if (!ValidateHelper.ValidateForDuplicatedNameOrIdentifcate(this, BottomLabel.Text, out lError))
                            {
                                ret = false;
                                Calculation.AddPropertyError(lError);
                                Calculation.AddErrorInfo(lError, this, Calculation.ErrorComponentType.Unit);
                            }
                        }
                    }
                }
            }

            return ret;
        }

        public override double BerekenOeverContaminatie(QMFT QMFTIn)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, QMFTIn);

            SlootData sd = data as SlootData;
            Double Result;
            // If the spill area exceeds the ditch area, both banks along the full length count;
            // otherwise the base result is capped at that. Example: lengte 100 caps the result at
            // 200.
            if (QMFTIn.A > foppervlak)
                Result = 2 * Convert.ToDouble(sd.lengte.propertyStandardValue);
            else
                Result = Math.Min(2 * Convert.ToDouble(sd.lengte.propertyStandardValue), base.BerekenOeverContaminatie(QMFTIn));
            return Result;
        }

        public override double BerekenToxVolumeContaminatie(QMFT QMFTIn)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, QMFTIn);

            double Result = 0;
            double gemHoogte;

            gemHoogte = Convert.ToDouble((data as SlootData).diepte.propertyStandardValue);

            // The result is all or nothing: the whole ditch volume when M/LC50 exceeds it,
            // otherwise 0. Example: area 500 and diepte 1 give 500, and M 1000 with LC50 1 gives
            // 1000 > 500, so the result is 500.
            double lPIV = foppervlak * gemHoogte;
            if ((QMFTIn.M/QMFTIn.Stof.LC50) > lPIV)
                Result = lPIV;

            return Result;
        }

        public override double Berekeneffectenzuurstof(QMFT QMFTIn, double dx, double dy)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, QMFTIn);

            double Result;
            double gemHoogte;

            gemHoogte = Convert.ToDouble((data as SlootData).diepte.propertyStandardValue);

            // A dx of 0 or -1 is replaced by 1 before it reaches the base calculation.
            if (dx == 0 || dx == Convert.ToDouble(-1)) dx = 1;

            double piv = foppervlak * gemHoogte;
            // Example: a ditch volume of 500 gives a threshold of 500*5.5/1000 = 2.75. If M*BZV is
            // above it the full 500 is returned; otherwise the base result is returned, capped at
            // 500.
            if (QMFTIn.M * QMFTIn.Stof.BZV > (piv * 5.5 / 1000))
            {
                CalculationLog.LogMethodName(string.Format("Sloten: M*TZV > Massa zuurstof tot LC50 O2 : totale volume sloot is verontreinigd.", new object[] { }));
                Result = piv;
            }
            else
            {
                Result = Math.Min(piv, base.Berekeneffectenzuurstof(QMFTIn, dx, dy));
            }
            return Result;
        }

        public override int BerekenEffecten(QMFT QMFTIn)
        {
            CalculationLog.LogMethodName(data.naam.propertyValue, QMFTIn);

            QMFTIn.RecordMFT();
            double fbreedte = 0;
            double flengte;

            fbreedte = Convert.ToDouble((data as SlootData).breedte.propertyStandardValue);
            flengte = Convert.ToDouble((data as SlootData).lengte.propertyStandardValue);
            // foppervlak and stroomsnelheid are set before base.BerekenEffecten, so any of this
            // class's overrides that it calls use this ditch's area and a flow speed of zero.
            foppervlak = flengte * fbreedte;
            (data as SlootData).stroomsnelheid.propertyValue = "0";

            return base.BerekenEffecten(QMFTIn);
        }
    }
}
