/*
 * Loads failure frequencies for continuous release, overfilling and instantaneous failure into 3x3
 * tables, with a row per group and columns for minimum, standard and maximum. Reaction times come
 * from GetConstant, which falls back to the given seconds when the constant is absent or
 * unparseable. These field initialisers run before the constructor reads the Frequency table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorvoVo;
using TorvoVo.DataModel;
using TorvoVo.Database;
using TorvoVo.Utils;

namespace TorvoVo.Model.Constants
{
    public class FrequencyConstant : Constant
    {

        public readonly double[,] freqContinueFalen = new double[3, 3];

        public readonly double[,] freqOvervullen = new double[3, 3];

        public readonly double[,] freqInstantaanFalen = new double[3, 3];

        public readonly double tbmin = GetConstant<double>("ReactieTijd.Minimaal", 300);

        public readonly double tbmed = GetConstant<double>("ReactieTijd.Mediaan", 600);

        public readonly double tbgroot = GetConstant<double>("ReactieTijd.Groot", 1200);

        public readonly double tbmax = GetConstant<double>("ReactieTijd.Maximaal", 1800);

        public FrequencyConstant()
        {
            // A new ProteusEntities context is opened here instead of going through
            // DataProvider.ProteusEntities, and every Frequency row is read into memory.
            ProteusEntities entities = new ProteusEntities();

            List<Frequency> frequencyList = entities.Frequency.ToList();
            int index = 0;
            foreach (Frequency frequency in frequencyList)
            {
                // Rows whose Type matches none of the three OTC names are skipped. A group with no
                // matching row keeps zeros, and a repeated group is overwritten by the later row.
                switch (frequency.Type)
                {
                    case "OTC.Continu":
                        // Groups is used as the row index, so it must lie in 0..2 or the array
                        // write throws IndexOutOfRangeException.
                        index = frequency.Groups;
                        freqContinueFalen[index, 0] = frequency.Minimum;
                        freqContinueFalen[index, 1] = frequency.Standard;
                        freqContinueFalen[index, 2] = frequency.Maximum_;
                        break;
                    case "OTC.Overvullen":
                        index = frequency.Groups;
                        freqOvervullen[index, 0] = frequency.Minimum;
                        freqOvervullen[index, 1] = frequency.Standard;
                        freqOvervullen[index, 2] = frequency.Maximum_;
                        break;
                    case "OTC.Instantaan":
                        index = frequency.Groups;
                        freqInstantaanFalen[index, 0] = frequency.Minimum;
                        freqInstantaanFalen[index, 1] = frequency.Standard;
                        freqInstantaanFalen[index, 2] = frequency.Maximum_;
                        break;
                }
            }
        }
    }
}
