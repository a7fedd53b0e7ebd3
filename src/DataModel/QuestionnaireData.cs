namespace TorvoVo.DataModel
{
    /// <summary>
    /// Data model for QuestionData
    /// </summary>
    public class QuestionnaireData
    {
        /// <summary>
        /// Question string
        /// </summary>
        private string question;
        /// <summary>
        /// ToolTip string
        /// </summary>
        private string tooltip;

        /// <summary>
        /// Property for question
        /// </summary>
        public string Question
        {
          // Plain field access with no validation, so null is stored as given.
          get { return question;}
          set { question = value;}
        }
        /// <summary>
        /// Property for ToolTip
        /// </summary>
        public string Tooltip
        {
            // QuestionnaireDataSet fills this with the question's 1-based number as text.
            get { return tooltip; }
            set { tooltip = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public QuestionnaireData()
        {
        }
    }
}
