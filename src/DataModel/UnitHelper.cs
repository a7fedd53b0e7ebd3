/*
 * Looks up measurement units and converts values through their standard factors. Units come from
 * DataProvider.MeasurementUnits when that is set, and otherwise from a snapshot of the database
 * unit table taken when the class is first used. Converting to standard multiplies by ToSIUnit,
 * and converting back multiplies by FromSIUnit. An unknown unit name leaves the value unchanged,
 * so a conversion between unknown names returns its input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TorvoVo.Database;

namespace TorvoVo.DataModel
{
    public static class UnitHelper
    {
        /// <summary>
        /// Loaded once during static initialisation. If that query throws, the type fails to
        /// initialise and every call into it fails.
        /// </summary>
        private static MeasurementUnit[] _initUnits = DataProvider.ProteusEntities.MeasurementUnit.ToArray();

        /// <summary>
        /// Evaluated again on each access, so a later assignment to DataProvider.MeasurementUnits
        /// takes effect at once.
        /// </summary>
        private static IEnumerable<MeasurementUnit> _AllUnits
        {
            get
            {
                return DataProvider.MeasurementUnits ?? _initUnits;
            }
        }

        /// <summary>
        /// 根据单位类型获取对应的单位列表；
        /// </summary>
        /// <param name="type">单位类型；</param>
        /// <returns>单位列表；</returns>
        public static List<MeasurementUnit> GetUnitByType(string type)
        {
            var meData = new ProteusEntities();
            List<MeasurementUnit> list = new List<MeasurementUnit>();
            // A linear scan with an exact, case-sensitive match on UnitType. The result is sorted
            // by unit name and is empty for an unknown type.
            foreach (var item in _AllUnits)
            {
                if (item.UnitType == type)
                {
                    list.Add(item);
                }
            }
            return list.OrderBy(item => item.Unit).ToList();
        }

        /// <summary>
        /// 按Unt类型获取相应的单位字典；
        /// </summary>
        /// <param name="type">Unt类型</param>
        /// <returns>单位字典；</returns>
        public static Dictionary<string, string> GetUnitDictionaryByType(string type)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            var list = GetUnitByType(type);
            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    // The name serves as both key and value, so two units of one type with the
                    // same name would make Add throw.
                    dic.Add(list[i].Unit.ToString(), list[i].Unit.ToString());
                }
            }
            return dic;
        }

        /// <summary>
        /// 获取 体积 单位；
        /// </summary>
        /// <returns>体积 单位字典；</returns>
        public static Dictionary<string, string> GetVolumeUnit()
        {
            return GetUnitDictionaryByType("Volume");
        }
        /// <summary>
        /// 获取 体积 单位；
        /// </summary>
        /// <returns>体积 单位字典；</returns>
        public static Dictionary<string, string> GetBeluchtingsVolumeUnit()
        {
            return GetUnitDictionaryByType("Beluchtingsvolume");
        }
        /// <summary>
        /// 获取 体积 速度 单位；
        /// </summary>
        /// <returns> 体积 速度 单位字典；</returns>
        public static Dictionary<string, string> GetVolumeRateUnit()
        {
            return GetUnitDictionaryByType("FlowOrLoad");
        }

        /// <summary>
        /// 获取 速度 单位；
        /// </summary>
        /// <returns>速度 单位字典；</returns>
        public static Dictionary<string, string> GetFlowRateUnit()
        {
            return GetUnitDictionaryByType("Speed");
        }
        /// <summary>
        /// 获取 质量流量 单位；
        /// </summary>
        /// <returns>质量流量 单位字典；</returns>
        public static Dictionary<string, string> GetMassFlowUnit()
        {
            return GetUnitDictionaryByType("MassFlow");
        }

        /// <summary>
        /// 获取 密度 单位；
        /// </summary>
        /// <returns>密度 单位字典；</returns>
        public static Dictionary<string, string> GetDensityUnit()
        {
            return GetUnitDictionaryByType("Concentration");
        }

        /// <summary>
        /// 获取 概率 单位；
        /// </summary>
        /// <returns>概率 单位字典；</returns>
        public static Dictionary<string, string> GetChanceUnit()
        {
            return GetUnitDictionaryByType("Chance");
        }

        /// <summary>
        /// 获取 长度单位；
        /// </summary>
        /// <returns>长度 单位字典；</returns>
        public static Dictionary<string, string> GetLengthUnit()
        {
            return GetUnitDictionaryByType("Length");
        }
        /// <summary>
        /// 获取 面积单位；
        /// </summary>
        /// <returns>面积 单位字典；</returns>
        public static Dictionary<string, string> GetAreaUnit()
        {
            return GetUnitDictionaryByType("SurfaceArea");
        }
        /// <summary>
        /// 获取 频率 单位；
        /// </summary>
        /// <returns>频率 单位字典；</returns>
        public static Dictionary<string, string> GetFrequencyUnit()
        {
            return GetUnitDictionaryByType("Frequency");
        }

        /// <summary>
        /// 获取 时间 单位；
        /// </summary>
        /// <returns>时间 单位字典；</returns>
        public static Dictionary<string, string> GetTimeUnit()
        {
            return GetUnitDictionaryByType("Time");
        }
        /// <summary>
        /// 获取 压强 单位；
        /// </summary>
        /// <returns>压强 单位字典；</returns>
        public static Dictionary<string, string> GetPressureUnit()
        {
            return GetUnitDictionaryByType("Pressure");
        }
        /// <summary>
        /// 获取 质量 单位；
        /// </summary>
        /// <returns>质量 单位字典；</returns>
        public static Dictionary<string, string> GetMassUnit()
        {
            return GetUnitDictionaryByType("Weight");
        }

        /// <summary>
        /// Returns the first unit of the given type whose Index, as text, equals index, or "" when
        /// none matches.
        /// </summary>
        public static string GetUnitNameByTypeAndIndex(string type, string index)
        {
            string unitname = "";
            foreach (var item in _AllUnits)
            {
                if (item.UnitType == type)
                {
                    if (item.Index.ToString() == index)
                    {
                        unitname = item.Unit;
                        break;
                    }
                }
            }

            return unitname;
        }

        /// <summary>
        /// The decimal overloads round-trip through double, so they carry double precision, not
        /// decimal precision.
        /// </summary>
        public static decimal ConvertUnit(decimal value, string fromUnit, string toUnit)
        {
            return (decimal)ConvertUnit((double)value, fromUnit, toUnit);
        }

        /// <summary>
        /// Example: 2 in a unit with ToSIUnit 1000, converted to a unit with FromSIUnit 1, gives 2
        /// * 1000 * 1 = 2000.
        /// </summary>
        public static double ConvertUnit(double value, string fromUnit, string toUnit)
        {
            return GetFromStandardValue(GetToStandardValue(value, fromUnit), toUnit);
        }

        public static decimal GetToStandardValue(decimal value, string unitName)
        {
            return (decimal)GetToStandardValue((double)value, unitName);
        }

        public static double GetToStandardValue(double value, string unitName)
        {
            MeasurementUnit unit = GetUnitByName(unitName);
            if (unit == null)
            {
                return value;
            }

            return value * unit.ToSIUnit;
        }

        public static decimal GetFromStandardValue(decimal value, string unitName)
        {
            return (decimal)GetFromStandardValue((double)value, unitName);
        }

        public static double GetFromStandardValue(double value, string unitName)
        {
            MeasurementUnit unit = GetUnitByName(unitName);
            if (unit == null)
            {
                return value;
            }

            return value * unit.FromSIUnit;
        }

        /// <summary>
        /// Resolves the unit name from type and index through GetUnitNameByTypeAndIndex, then
        /// converts from standard.
        /// </summary>
        public static double GetFromStandardValue(double value, string unitType, string index)
        {
            string unitName = GetUnitNameByTypeAndIndex(unitType, index);
            return GetFromStandardValue(value, unitName);
        }


        /// <summary>
        /// Returns the first unit with exactly this name across all types, or null when absent,
        /// which the conversion methods treat as no conversion.
        /// </summary>
        public static MeasurementUnit GetUnitByName(string name)
        {
            foreach (var item in _AllUnits)
            {
                if (item.Unit == name)
                {
                    return item;
                }
            }

            return null;
        }

    }
}
