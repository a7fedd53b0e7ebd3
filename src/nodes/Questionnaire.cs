/*
 * Turns questionnaire answers into one frequency summed over three objects. Each GetFrequency call
 * reloads the enabled questions into the static QuestionList. GetScores condenses the answers into
 * scores scaled so the lowest possible total is 0 and the highest is 1. GetFrequency weights those
 * scores with a per-group table and interpolates between each object's low, medium and high
 * frequency.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TorvoVo.Database;
using TorvoVo.DataModel;

namespace TorvoVo.nodes
{
    public class Questionnaire
    {
        /// <summary>
        /// GetFrequency refills this list and GetScores reads it, so it must be loaded before
        /// scores are taken.
        /// </summary>
        public static List<Questions> QuestionList;

        public static void GetAllQuestions()
        {
            // A question is kept only if Enabled has a value and that value is 1, so a null
            // Enabled excludes it.
            QuestionList = DataProvider.Questions.Where(m => m.Enabled.HasValue && m.Enabled.Value == 1).ToList();
        }

        public static double GetFrequency(double[,] ObjectFreqs)
        {
            double TotaalScore;
            double MediaanScore;
            double MinScore;
            double MaxScore;

            double correctedFreq;

            double TotalFreq = 0;

            GetAllQuestions();

            // Pass i uses column i of the group table and row i of ObjectFreqs, whose three
            // columns hold that object's low, medium and high frequency.
            for (int i = 0; i < 3; i++)  //Per object is er een score 2 = lage freq., 4 = medium, 5 = hogerfreq.!!
            {
                double SumTotaalScoreFlow = 0;
                double SumMediaanScoreFlow = 0;
                double SumMaxScoreFlow = 0;

                #region sum Score
                for (int j = 0; j < QuestionList.Count; j++)
                {
                    // GetScores totals over the whole list whatever j is, so each question brings
                    // the same list-wide scores, weighted by its own group's factor.
                    GetScores(j, out TotaalScore, out MediaanScore, out MinScore, out MaxScore);

                    //totale en mediaan score per Tree wordt berekend op basis van minScore, maxScore en totaalScore
                    double FGroupFreq = GetFunctionGroupFreq((int)QuestionList[j].GroupID, i);

                    // A group factor of -1 ends the sum for this object and keeps what was added
                    // so far.
                    if (FGroupFreq == -1)
                    {
                        break;
                    }
                    SumTotaalScoreFlow += TotaalScore * FGroupFreq;
                    SumMediaanScoreFlow += MediaanScore * GetFunctionGroupFreq((int)QuestionList[j].GroupID, i);
                    SumMaxScoreFlow += MaxScore * GetFunctionGroupFreq((int)QuestionList[j].GroupID, i);
                }
                #endregion

                correctedFreq = -1;

                // Below the median the row moves from the low toward the medium frequency: f0 +
                // (T/M)^log10(f1/f0)·(f1−f0). With T/M 0.5, f0 0.01 and f1 0.1 the exponent is 1,
                // giving 0.01 + 0.5·0.09 = 0.055. A zero sum or a zero frequency, or f0 equal to
                // f1, adds just f0.
                if (SumTotaalScoreFlow < SumMediaanScoreFlow)
                {
                    #region sum Score lower than mediaan value

                    if (SumMediaanScoreFlow == 0)
                    {
                        correctedFreq = 0;
                    }

                    if (SumTotaalScoreFlow == 0)
                    {
                        correctedFreq = 0;
                    }

                    if (ObjectFreqs[i, 0] == 0)
                    {
                        correctedFreq = 0;
                    }

                    if (ObjectFreqs[i, 1] == 0)
                    {
                        correctedFreq = 0;
                    }

                    if (correctedFreq != 0)
                    {
                        if (ObjectFreqs[i, 1] == ObjectFreqs[i, 0])
                        {
                            correctedFreq = 0;
                        }
                        else
                        {
                            correctedFreq = (Math.Pow((SumTotaalScoreFlow / SumMediaanScoreFlow), Math.Log(ObjectFreqs[i, 1] / ObjectFreqs[i, 0]) / Math.Log(10))) * (ObjectFreqs[i, 1] - ObjectFreqs[i, 0]);
                        }
                    }
                    TotalFreq += (ObjectFreqs[i, 0] + correctedFreq);
                    #endregion
                }
                else
                {
                    #region sum Score greater than mediaan value


                    if (SumMediaanScoreFlow == 1)
                    {
                        SumMediaanScoreFlow = 1;
                    }

                    if (SumMediaanScoreFlow == 0)
                    {
                        correctedFreq = 0;
                    }

                    if (SumTotaalScoreFlow == 0)
                    {
                        correctedFreq = 0;
                    }

                    if (ObjectFreqs[i, 2] == 0)
                    {
                        correctedFreq = 0;
                    }

                    if (ObjectFreqs[i, 1] == 0)
                    {
                        correctedFreq = 0;
                    }


                    // Above the median the row moves from the medium toward the high frequency: f1
                    // + ((T−M)/(Max−M))^log100(f2/f1)·(f2−f1). For f2 above f1, T equal to M gives
                    // f1 and T equal to Max gives f2. For example, ratio 0.5, f1 0.1 and f2 10
                    // give exponent 1 and 0.1 + 0.5·9.9 = 5.05.
                    if (correctedFreq == -1)
                    {
                        if (ObjectFreqs[i, 1] == ObjectFreqs[i, 2])
                        {
                            correctedFreq = 0;
                        }
                        else
                        {
                            correctedFreq = (Math.Pow(((SumTotaalScoreFlow - SumMediaanScoreFlow) / (SumMaxScoreFlow - SumMediaanScoreFlow)), Math.Log(ObjectFreqs[i, 2] / ObjectFreqs[i, 1]) / Math.Log(100))) * (ObjectFreqs[i, 2] - ObjectFreqs[i, 1]);
                        }
                    }

                    TotalFreq += (ObjectFreqs[i, 1] + correctedFreq);
                    #endregion
                }
            }
            return TotalFreq;
        }

        public static double GetFunctionGroupFreq(int groupId, int Fg)
        {
            // GetFrequency calls this three times per question with the same arguments.
            return TorvoVo.DataModel.Constant.QuestionnaireFrequency[groupId, Fg];
        }

        public static void GetScores(int j, out double TotaalScore, out double MediaanScore, out double MinScore, out double MaxScore)
        {
            List<Questions> tempList = QuestionList;
            int i = 0;
            TotaalScore = 0;
            MinScore = 0;
            MaxScore = 0;
            MediaanScore = 0;

            // Each question adds the score of its chosen answer, or of the default when none is
            // given, and answers outside 1–4 add nothing. The minimum sums Score1. The maximum
            // sums Score4, or Score3 when there is no fourth answer text. The median sums Score2,
            // or the mean of Score2 and Score4.
            for (i = 0; i < tempList.Count; i++)
            {
                Questions q = tempList[i];
                int actualAnswer;
                if (q.ActualAnswer == null)
                {
                    actualAnswer = (int)q.DefaultAnswer;
                }
                else
                {
                    actualAnswer = (int)q.ActualAnswer;
                }

                switch (actualAnswer)
                {
                    case 1:
                        TotaalScore = TotaalScore + (double)q.Score1;
                        break;
                    case 2:
                        TotaalScore = TotaalScore + (double)q.Score2;
                        break;
                    case 3:
                        TotaalScore = TotaalScore + (double)q.Score3;
                        break;
                    case 4:
                        TotaalScore = TotaalScore + (double)q.Score4;
                        break;
                }

                MinScore = MinScore + (double)q.Score1;
                MaxScore = MaxScore + ((string.IsNullOrEmpty(q.Answer4)) ? (double)q.Score3 : (double)q.Score4);
                MediaanScore = MediaanScore + ((string.IsNullOrEmpty(q.Answer4)) ? (double)q.Score2 : ((double)q.Score2 + (double)q.Score4) / 2);
            }
            // When minimum and maximum are equal, both scores are zeroed and MinScore and MaxScore
            // keep their raw sums.
            if (MaxScore - MinScore == 0)
            {
                TotaalScore = 0; //hier werd iets in berekend wat geen nul was
                MediaanScore = 0;
                return;
            }
            // Scales relative to min and max: one question with scores 0, 2 and 5 and answer 2
            // gives total and median 2/5 = 0.4.
            TotaalScore = (TotaalScore - MinScore) / (MaxScore - MinScore);
            MediaanScore = (MediaanScore - MinScore) / (MaxScore - MinScore);
            MaxScore = 1;
            MinScore = 0;
        }
    }
}
