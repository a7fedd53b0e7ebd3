namespace TorvoVo.Database
{
    // One class per table of the project file; a property per column the program reads. Nullable
    // properties are the columns that may hold NULL.

    /// <summary>
    /// A substance or a mixture (isMixture 1). The *GuiUnit columns name the unit each value is
    /// stored in.
    /// </summary>
    public class Components
    {
        public int ComponentID { get; set; }
        public string Name { get; set; }
        public byte isMixture { get; set; }
        public double? LC50Vis { get; set; }
        public double? EC50Daphnia { get; set; }
        public double? IC50Algae { get; set; }
        public double? IC50Bacterie { get; set; }
        public double? BlootstellingsduurLC50Vis { get; set; }
        public double? BZV { get; set; }
        public double? DampDruk { get; set; }
        public double? Dichtheid { get; set; }
        public double? MolecuulMassa { get; set; }
        public double? Oplosbaarheid { get; set; }
        public string Vlampunt { get; set; }
        public int ZbFlag { get; set; }
        public double? ZbNumber { get; set; }
        public double? ZbConcentration { get; set; }
        public double? ZbChgIC50 { get; set; }
        public double? ZbChgEC50 { get; set; }
        public string LC50VisGuiUnit { get; set; }
        public string EC50DaphniaGuiUnit { get; set; }
        public string IC50AlgaeGuiUnit { get; set; }
        public string IC50BacterieGuiUnit { get; set; }
        public string ExposureLC50FishGuiUnit { get; set; }
        public string MolMassaGuiUnit { get; set; }
        public string DichtheidGuiUnit { get; set; }
        public string DampDrukGuiUnit { get; set; }
        public string OplosbaarheidGuiUnit { get; set; }
    }

    /// <summary>
    /// One part of a mixture: ComponentID is the mixture, MixComponentID the substance in it,
    /// Massafractie its share in percent.
    /// </summary>
    public class MixtureComponents
    {
        public int ComponentID { get; set; }
        public int MixComponentID { get; set; }
        public double? Massafractie { get; set; }
    }

    /// <summary>
    /// A named constant stored as text; ConstantType ("float", "double", "int", "string") says how
    /// to read it.
    /// </summary>
    public class Constants
    {
        public string ConstantName { get; set; }
        public string ConstantValue { get; set; }
        public string ConstantType { get; set; }
    }

    /// <summary>
    /// Row SN of the named matrix.
    /// </summary>
    public class MatrixConstants
    {
        public string Name { get; set; }
        public int SN { get; set; }
        public double? Value1 { get; set; }
        public double? Value2 { get; set; }
        public double? Value3 { get; set; }
        public double? Value4 { get; set; }
        public double? Value5 { get; set; }
        public double? Value6 { get; set; }
        public double? Value7 { get; set; }
        public double? Value8 { get; set; }
        public double? Value9 { get; set; }
        public double? Value10 { get; set; }
    }

    /// <summary>
    /// Minimum, standard and maximum frequency of one event type (Type) for one group.
    /// </summary>
    public class Frequency
    {
        public string Type { get; set; }
        public int Groups { get; set; }
        public double Minimum { get; set; }
        public double Standard { get; set; }
        public double Maximum_ { get; set; }
    }

    /// <summary>
    /// Failure chances of a drain valve, one value per valve setting, for row SN.
    /// </summary>
    public class OpenAfsluiter
    {
        public int SN { get; set; }
        public double? Value1 { get; set; }
        public double? Value2 { get; set; }
        public double? Value3 { get; set; }
        public double? Value4 { get; set; }
        public double? Value5 { get; set; }
        public double? Value6 { get; set; }
    }

    /// <summary>
    /// Weights of a question group for the three frequency rows of the questionnaire.
    /// </summary>
    public class Questiongroups
    {
        public int GroupID { get; set; }
        public double? Frequency1 { get; set; }
        public double? Frequency2 { get; set; }
        public double? Frequency3 { get; set; }
    }

    /// <summary>
    /// A question of the questionnaire with the score of each answer; Enabled 1 means it counts.
    /// </summary>
    public class Questions
    {
        public int QuestionID { get; set; }
        public int? GroupID { get; set; }
        public int? DefaultAnswer { get; set; }
        public int? ActualAnswer { get; set; }
        public int? Enabled { get; set; }
        public string Answer4 { get; set; }
        public double? Score1 { get; set; }
        public double? Score2 { get; set; }
        public double? Score3 { get; set; }
        public double? Score4 { get; set; }
    }

    /// <summary>
    /// A unit of a unit type; a value times ToSIUnit is the value in the standard unit, and
    /// FromSIUnit converts back.
    /// </summary>
    public class MeasurementUnit
    {
        public string UnitType { get; set; }
        public string Unit { get; set; }
        public int Index { get; set; }
        public double ToSIUnit { get; set; }
        public double FromSIUnit { get; set; }
    }

    /// <summary>
    /// Allowed range (in the standard unit) of one property of one unit type.
    /// </summary>
    public class LimitRange
    {
        public string UnitName { get; set; }
        public string PropertyName { get; set; }
        public double Minvalue { get; set; }
        public double Maxvalue { get; set; }
    }
}
