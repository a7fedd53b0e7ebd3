/*
 * Turns enum members into string dictionaries and parses strings back to enum values. A member's
 * DescriptionAttribute text is used for display when present, and its name otherwise. The fetch
 * methods fill a dictionary supplied by the caller with Add, so a key that is already present
 * makes them throw.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;

namespace TorvoVo.DataModel
{
    public static class EnumHelper
    {
        /// <summary>
        /// 从枚举中获取Dictionary;
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static void FetchDictionary(Type enumType, Dictionary<string, string> dic)
        {
            // GetFields also returns the enum's hidden instance field that holds the underlying
            // value. Comparing the field type with the enum type keeps only the members.
            FieldInfo[] arrField = enumType.GetFields();
            object[] arrAttrs = null;
            string key = "";
            foreach (FieldInfo fi in arrField)
            {
                if (enumType.FullName == fi.FieldType.FullName)
                {
                    arrAttrs = fi.GetCustomAttributes(typeof(DescriptionAttribute), true);
                    if (arrAttrs != null && arrAttrs.Length != 0)//该成员有Description
                    {
                        key = (arrAttrs[0] as DescriptionAttribute).Description;//patch only this.description is usefull

                        dic.Add(fi.Name, key);//不能用int,因为此时是Int为其值，而不是枚举中的整型数值
                    }
                    else
                        dic.Add(fi.Name, fi.Name);
                }
            }
        }

        /// <summary>
        /// Keys are the numeric values as strings, so a member with value 2 becomes "2". The
        /// unboxing cast needs an int-based enum, and two members sharing a value would collide on
        /// Add.
        /// </summary>
        public static void FetchDictionaryWithInt(Type enumType, Dictionary<string, string> dic)
        {
            FieldInfo[] arrField = enumType.GetFields();
            string key = "";
            foreach (FieldInfo fi in arrField)
            {
                if (enumType.FullName == fi.FieldType.FullName)
                {
                    object[] arrAttrs = fi.GetCustomAttributes(typeof(DescriptionAttribute), true);

                    if (arrAttrs != null && arrAttrs.Length != 0)//该成员有Description
                    {
                        key = (arrAttrs[0] as DescriptionAttribute).Description;
                        dic.Add(((int)fi.GetValue(fi)).ToString(), key);
                    }
                    else
                        dic.Add(((int)fi.GetValue(fi)).ToString(), fi.Name);
                }
            }
        }

        /// <summary>
        /// 枚举值对应的Description;
        /// </summary>
        /// <param name="enumType">枚举类型</param>
        /// <param name="value">枚举的值</param>
        /// <returns></returns>
        public static string GetEnumDescriptionByValue(Type enumType, string value)
        {
            // Enum.Parse accepts a member name or a numeric string, compared case-sensitively, and
            // throws for an empty or unknown name.
            Enum currentEnum = Enum.Parse(enumType, value) as Enum;

            DescriptionAttribute[] att =
               (DescriptionAttribute[])currentEnum.GetType().GetField(currentEnum.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (att.Length > 0)
            {
                return att[0].Description;
            }
            else
                return currentEnum.ToString();
        }

        /// <summary>
        /// Parses the enum value; returns the defaultValue if parsing fails.
        /// </summary>
        public static T Parse<T>(this string value, T defaultValue)
        {
            return Parse<T>(value, true, defaultValue);
        }

        /// <summary>
        /// Any failure, including a null or unmatched string, returns defaultValue instead of
        /// throwing.
        /// </summary>
        public static T Parse<T>(string value, bool ignoreCase, T defaultValue)
        {
            try
            {
                return (T)Enum.Parse(typeof(T), value, ignoreCase);
            }
            catch
            {
                return defaultValue;
            }
        }
    }
}
