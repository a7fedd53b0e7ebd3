using System;
using System.Collections.Generic;
using System.Linq;
using TorvoVo;
using TorvoVo.DataModel;
using TorvoVo.Database;

namespace TorvoVo.Model.Constants
{
    /// <summary>
    /// Same layout as FrequencyConstant, with rows indexed by Groups (0 to 2) and columns minimum,
    /// standard, maximum. Constant names are matched ignoring case but otherwise exactly, so the "
    /// [m]" suffix on the mgg key must appear in the database name.
    /// </summary>
    public class ITCConstant : Constant
    {

        /// <summary>
        /// The frequency of a continue fail event.
        /// </summary>
        public readonly double[,] freqContinueFalen = new double[3, 3];

        /// <summary>
        /// The frequency of a instantanious fail event.
        /// </summary>
        public readonly double[,] freqInstantaanFalen = new double[3, 3];

        /// <summary>
        /// The parameter of the continue fail Lognormal based on the combined data of PHAST and 
        /// British Gas: PHAST is a european gassafe computer program. This is the alpha value in the lognormal distibution.
        /// </summary>
        public readonly float sngCFactor1 = GetConstant<float>("Leiding.ContinueFalen.Factor1", 0.026f);

        /// <summary>
        /// tThe parameter of the continue fail Lognormal based on the combined data of PHAST and 
        /// British Gas: PHAST is a european gassafe computer program. This is the beta value in the lognormal distibution.
        /// </summary>
        public readonly float sngCFactor2 = GetConstant<float>("Leiding.ContinueFalen.Factor2", 5.32f);

        /// <summary>
        /// The ratio between the containment and the diameter of a pipeline.
        /// </summary>
        public readonly float rdlb = GetConstant<float>("Leiding.ContinueFalen.RatioDiameterLekBreuk", 0.1f);

        /// <summary>
        /// The maximum diameter of the mouth of the opening.
        /// </summary>
        public readonly float mgg = GetConstant<float>("Leiding.ContinueFalen.MaximumGatDiameter [m]", 50 / 1000f);
        
        /// <summary>
        /// The parameter of the instantanious fail Lognormal based on the combined data of PHAST and 
        /// British Gas: PHAST is a european gassafe computer program. This is the alpha value in the lognormal distibution.
        /// </summary>
        public readonly float sngIFactor1 = GetConstant<float>("Leiding.InstantaanFalen.Factor1", 0.0064f);

        /// <summary>
        /// The parameter of the instantanious fail Lognormal based on the combined data of PHAST and 
        /// British Gas: PHAST is a european gassafe computer program. This is the beta value in the lognormal distibution.
        /// </summary>
        public readonly float sngIFactor2 = GetConstant<float>("Leiding.InstantaanFalen.Factor2", 5.56f);

        /// <summary>
        /// The reaction time should be between 2 to 15 minutes.  Here it is converted in seconds.
        /// </summary>
        public readonly float trmin = GetConstant<float>("Leiding.ReactieTijd.Minimaal", 2 * 60);

        /// <summary>
        /// Defaults are in seconds: 10 * 60 = 600 here, then 15 * 60 = 900 and 30 * 60 = 1800.
        /// trmin defaults to 2 * 60 = 120.
        /// </summary>
        public readonly float trmed = GetConstant<float>("Leiding.ReactieTijd.Mediaan", 10 * 60);

        public readonly float trgroot = GetConstant<float>("Leiding.ReactieTijd.Groot", 15 * 60);

        public readonly float trmax = GetConstant<float>("Leiding.ReactieTijd.Maximaal", 30 * 60);

        /// <summary>
        /// Reads the whole Frequency table through a new context each time an instance is created.
        /// A Groups value outside 0 to 2 throws, and since ITC is built during Constant's type
        /// initialisation, that makes Constant unusable.
        /// </summary>
        public ITCConstant()
        {
            ProteusEntities entities = new ProteusEntities();

            List<Frequency> frequencyList = entities.Frequency.ToList();
            int index = 0;
            foreach (Frequency frequency in frequencyList)
            {
                switch (frequency.Type)
                {
                    // The type must match "ITC.ContinueFalen" or "ITC.InstantaanFalen" exactly,
                    // including case. Other rows leave the tables at zero.
                    case "ITC.ContinueFalen":
                        index = frequency.Groups;
                        freqContinueFalen[index, 0] = frequency.Minimum;
                        freqContinueFalen[index, 1] = frequency.Standard;
                        freqContinueFalen[index, 2] = frequency.Maximum_;
                        break;
                    case "ITC.InstantaanFalen":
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
