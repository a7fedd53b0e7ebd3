/*
 * Holds lowercase string keys for stofstroom limits, one per unit kind. Every key except
 * LimitReceptbatch starts with 'stofstroom', so code that matches on that prefix would miss it.
 * Changing any value changes the key that every comparison against it uses.
 */
using Northwoods.Go;

namespace TorvoVo.Utils
{
    public struct StoffenHelper
    {
        public const string LimitUserDefined = "stofstroomuserdefined";
        public const string LimitAfvul = "stofstroomafvulunit";
        public const string LimitLeiding = "stofstroomleiding";
        public const string LimitOverslagSchipBulk = "stofstroomosschipbulk";
        public const string LimitOverslagSchipStukgoed = "stofstroomosschipstuk";
        public const string LimitOverslagTrain = "stofstroomosstrain";
        public const string LimitStukopslag = "stofstroomstukopslag";
        public const string LimitTankopslag = "stofstroomtankopslag";
        public const string LimitContinureactor = "stofstroomcontinureactor";
        public const string LimitReceptbatch = "receptbatch";
    }
}
