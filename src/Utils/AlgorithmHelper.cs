using System;

namespace TorvoVo.Utils
{
    public static class AlgorithmHelper
    {
        /// <summary>
        /// value as a double (a number text in the current culture); null, DBNull and an empty
        /// text count as 0.
        /// </summary>
        public static double CDouble(object value)
        {
            if (value == null || value is DBNull || (value is string text && text.Trim().Length == 0))
            {
                return 0d;
            }
            return Convert.ToDouble(value);
        }
    }
}
