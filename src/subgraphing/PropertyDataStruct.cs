using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TorvoVo.subgraphing
{
    /// <summary>
    /// One editable property of a unit's data: its name, its value as text, the unit the value is
    /// entered in and, for a selection, the enum whose members it may hold. The unit data is saved
    /// with the diagram by binary serialization, so this class is serializable; the button and
    /// the registered converters are not part of the saved state.
    /// </summary>
    [Serializable]
    public class PropertyDataStruct
    {
        /// <summary>
        /// Converts a value in the given unit to the standard unit (UnitHelper.GetToStandardValue).
        /// </summary>
        private static Func<double, string, double> toStandardValue;

        /// <summary>
        /// Gives the description of an enum member named or numbered by the text
        /// (EnumHelper.GetEnumDescriptionByValue).
        /// </summary>
        private static Func<Type, string, string> enumDescription;

        [NonSerialized]
        private Button button;

        public PropertyDataStruct(string label)
            : this(label, null, null, null, null)
        {
        }

        public PropertyDataStruct(string label, string description)
            : this(label, description, null, null, null)
        {
        }

        /// <param name="label">The property name shown in the browser.</param>
        /// <param name="description">The initial value.</param>
        /// <param name="type">The unit of the value, or null.</param>
        /// <param name="typeNamesSource">The selection items (value to description), or null.</param>
        /// <param name="typeValuesSource">The units the user may choose from, or null.</param>
        public PropertyDataStruct(string label, string description, string type,
            Dictionary<string, string> typeNamesSource, Dictionary<string, string> typeValuesSource)
        {
            propertyName = label;
            propertyValue = description;
            propertyUnit = type;
            this.typeNamesSource = typeNamesSource;
            this.typeValuesSource = typeValuesSource;
            propertyVisible = true;
        }

        /// <param name="enumType">The enum whose member descriptions the selection shows.</param>
        public PropertyDataStruct(string label, string description, string type,
            Dictionary<string, string> typeNamesSource, Dictionary<string, string> typeValuesSource, Type enumType)
            : this(label, description, type, typeNamesSource, typeValuesSource)
        {
            this.enumType = enumType;
        }

        /// <param name="visible">Whether the browser shows the property.</param>
        public PropertyDataStruct(string label, string description, string type,
            Dictionary<string, string> typeNamesSource, Dictionary<string, string> typeValuesSource, bool visible)
            : this(label, description, type, typeNamesSource, typeValuesSource)
        {
            propertyVisible = visible;
        }

        public string propertyName { get; set; }

        /// <summary>
        /// The value as entered, in the unit of propertyUnit; for a selection the key of the chosen
        /// item.
        /// </summary>
        public string propertyValue { get; set; }

        public string propertyUnit { get; set; }

        public bool propertyVisible { get; set; }

        public bool propertyReadOnly { get; set; }

        /// <summary>
        /// A button shown beside the value (e.g. the one that opens the substance editor). It is
        /// set again each time the unit is selected and is not saved.
        /// </summary>
        public Button propertyButton
        {
            get { return button; }
            set { button = value; }
        }

        /// <summary>Selection items: value to description.</summary>
        internal Dictionary<string, string> typeNamesSource { get; private set; }

        /// <summary>The units the value may be entered in.</summary>
        internal Dictionary<string, string> typeValuesSource { get; private set; }

        internal Type enumType { get; private set; }

        /// <summary>
        /// The value converted to the standard unit, as the calculation reads it. A value that is
        /// not a number (NoData, a selection) or has no unit is returned as it is.
        /// </summary>
        public string propertyStandardValue
        {
            get
            {
                double value;
                if (toStandardValue == null || string.IsNullOrEmpty(propertyUnit)
                    || !double.TryParse(propertyValue, out value))
                {
                    return propertyValue;
                }

                return toStandardValue(value, propertyUnit).ToString();
            }
        }

        /// <summary>
        /// The text shown for the value: the enum description of a selection item, otherwise the
        /// value itself.
        /// </summary>
        public string PropertyValueDescription
        {
            get
            {
                if (enumType == null || enumDescription == null || typeNamesSource == null
                    || propertyValue == null || !typeNamesSource.ContainsKey(propertyValue))
                {
                    return propertyValue;
                }

                return enumDescription(enumType, propertyValue);
            }
        }

        /// <summary>The standard value as a number.</summary>
        public double ToDouble()
        {
            return Convert.ToDouble(propertyStandardValue);
        }

        /// <summary>The standard value as an integer (e.g. a selection stored as the enum's number).</summary>
        public int ToInt()
        {
            return Convert.ToInt32(propertyStandardValue);
        }

        public static void Register(Func<double, string, double> getToStandardValue)
        {
            toStandardValue = getToStandardValue;
        }

        public static void Register(Func<Type, string, string> getEnumDescriptionByValue)
        {
            enumDescription = getEnumDescriptionByValue;
        }
    }
}
