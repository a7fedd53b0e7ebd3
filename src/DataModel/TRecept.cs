/*
 * Recipe data: a named list with heat-exchanger use, filling degree and pressure, plus its own
 * substance register. The batch and continuous variants add their own timing fields.
 */
using System;

namespace TorvoVo.DataModel
{
    [Serializable]
    public class TRecept : TOIBaseList<TRecept>
    {
        public bool WarmteWisselaarsGebruikt { get; set; }
        public double VullingsGraad { get; set; }
        public double Druk { get; set; }

        public Tstofregister sr { get; set; }

        public TRecept()
        {
            // Gives each recipe an empty register, so sr is never null right after construction.
            sr = new Tstofregister();
        }
    }

    [Serializable]
    public class TReceptbatch : TRecept
    {
        public double aantalbatches { get; set; }
        public double reactietijd { get; set; }
        public bool RunAwayReactie { get; set; }

        public TReceptbatch()
        { }
    }

    [Serializable]
    public class TReceptcontinu : TRecept
    {
        public double Verblijftijd { get; set; }
        public double TijdFractie { get; set; }

        public TReceptcontinu()
        { }
    }

}
