namespace TorvoVo.Utils
{
    public static class ValidationUtil
    {
        /// <summary>
        /// Whether a unit's text field (name, description) may be used as it is: it holds no
        /// control characters such as line breaks or tabs. An empty or missing value is valid
        /// here; whether a field is filled in is checked elsewhere.
        /// </summary>
        public static bool IsValid(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return true;
            }
            foreach (char c in value)
            {
                if (char.IsControl(c))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
