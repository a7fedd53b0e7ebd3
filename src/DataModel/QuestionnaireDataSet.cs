/*
 * Holds a fixed list of 23 questionnaire entries that the constructor creates with empty question
 * and tooltip text. Only the first three entries are filled in, and the first two share the same
 * question text.
 */
using System.Collections.Generic;

namespace TorvoVo.DataModel
{
    /// <summary>
    /// Data model for QuestionnaireDataSet
    /// </summary>
    public class QuestionnaireDataSet
    {
        /// <summary>
        /// QuestionList
        /// </summary>
        private List<QuestionnaireData> questionList;
        /// <summary>
        /// Property for QuestionList
        /// </summary>
        public List<QuestionnaireData> QuestionList
        {
          get { return questionList;}
          // The setter swaps the whole list, so the count of 23 holds only for the list built by
          // the constructor.
          set { questionList = value;}
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public QuestionnaireDataSet()
        {
            questionList = new List<QuestionnaireData>();
            // Creating all 23 entries up front makes indices 0 to 22 valid at once; entries 3 to
            // 22 keep empty strings rather than null.
            for (int i = 0; i < 23; i++)
            {
                QuestionnaireData newQuestiondata = new QuestionnaireData();
                newQuestiondata.Question = "";
                newQuestiondata.Tooltip = "";
                questionList.Add(newQuestiondata);
            }
            // first Question
            QuestionList[0].Question = "In hoeverre is er sprake van een adequate zonering tussen de verschillende installaties / activiteiten binnnen de inrichting";
            QuestionList[0].Tooltip = @"1";
            
            QuestionList[1].Question = "In hoeverre is er sprake van een adequate zonering tussen de verschillende installaties / activiteiten binnnen de inrichting";
            QuestionList[1].Tooltip = @"2";

            // Entry 2 keeps an empty question but still gets a tooltip.
            QuestionList[2].Question = "";
            QuestionList[2].Tooltip = @"3";
        }
    }
}
