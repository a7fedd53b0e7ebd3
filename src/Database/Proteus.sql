-- The template database: every project file (*.sdf, an SQLite file) starts as a copy of it.
-- The build runs this script with sqlite3 into Proteus.sdf in the output folder.
--
-- Figures marked NOMINAL are plain placeholder values: the code needs a figure there and no file of
-- the program gives one. Constants the code reads with a default of its own are left out of the
-- Constants table, so that default applies.

-- The diagram of the project (GraphDoc bytes); the template holds none.
CREATE TABLE Network (
    NetworkID int NOT NULL PRIMARY KEY,
    Data image
);

-- Register of the units of the open diagram (SqlCeHelper.*DataCurrentUnits*).
CREATE TABLE CurrentUnits (
    UniqueID nvarchar(100) NOT NULL,
    Naam nvarchar(255),
    BottomLabelNaam nvarchar(255),
    ParentUniqueID nvarchar(100) NOT NULL DEFAULT ''
);

CREATE TABLE ProjectProperty (
    PropertyName nvarchar(100) NOT NULL PRIMARY KEY,
    PropertyValue nvarchar(4000)
);

-- Version: the release that last saved the file (appSetting ReleaseNo); BottomNameType: the
-- UnitBottomLabelType number of the unit labels (1 = ShortName).
INSERT INTO ProjectProperty VALUES ('Version', '5.3.0.0');
INSERT INTO ProjectProperty VALUES ('BottomNameType', '1');

CREATE TABLE Components (
    ComponentID int NOT NULL PRIMARY KEY,
    Name nvarchar(255),
    isMixture tinyint NOT NULL DEFAULT 0,
    Bron nvarchar(50),
    LC50Vis float,
    EC50Daphnia float,
    IC50Algae float,
    IC50Bacterie float,
    BlootstellingsduurLC50Vis float,
    BZV float,
    DampDruk float,
    Dichtheid float,
    MolecuulMassa float,
    Oplosbaarheid float,
    Vlampunt nvarchar(50),
    ZbFlag int,
    ZbNumber float,
    ZbConcentration float,
    ZbChgIC50 float,
    ZbChgEC50 float,
    LC50VisGuiUnit nvarchar(50),
    EC50DaphniaGuiUnit nvarchar(50),
    IC50AlgaeGuiUnit nvarchar(50),
    IC50BacterieGuiUnit nvarchar(50),
    ExposureLC50FishGuiUnit nvarchar(50),
    MolMassaGuiUnit nvarchar(50),
    DichtheidGuiUnit nvarchar(50),
    DampDrukGuiUnit nvarchar(50),
    OplosbaarheidGuiUnit nvarchar(50)
);

-- ComponentID is the mixture, MixComponentID the substance in it, Massafractie its share in percent.
CREATE TABLE MixtureComponents (
    MixtureID int NOT NULL PRIMARY KEY,
    ComponentID int NOT NULL,
    MixComponentID int NOT NULL,
    Massafractie float
);

CREATE TABLE Constants (
    ConstantName nvarchar(100) NOT NULL PRIMARY KEY,
    ConstantValue nvarchar(100),
    ConstantType nvarchar(20)
);

-- Read through Constant.GetConstant(name), whose default is 0. Values are written in the culture of
-- the appSetting P2ImportCulture (en-US).
INSERT INTO Constants VALUES ('Gravity', '9.81', 'double');              -- m/s2, as Constant.gravity
INSERT INTO Constants VALUES ('QPerA', '0.000166666666666667', 'double'); -- 10 l/min per m2, Constant.QPerA's default
INSERT INTO Constants VALUES ('RatioWaterSchuim', '4', 'double');         -- Constant.RatioWaterSchuim's default
INSERT INTO Constants VALUES ('K1Ontsteking', '0.1', 'double');           -- Constant.K1Ontsteking's default
INSERT INTO Constants VALUES ('K2Ontsteking', '0.01', 'double');          -- Constant.K2Ontsteking's default
INSERT INTO Constants VALUES ('BrandBronSterkte', '0.1', 'double');       -- Constant.BrandBronSterkte's default
INSERT INTO Constants VALUES ('TIGroteVolumina', '60', 'double');         -- s, Constant.TIGroteVolumina's default
INSERT INTO Constants VALUES ('WaterStroomKoelenTank', '0.0000333333333333333', 'double'); -- NOMINAL: 2 l/min per m2 of tank shell
INSERT INTO Constants VALUES ('PompDebiet', '2', 'double');               -- NOMINAL: m/s (the example in BulkOpslagTankNode)

CREATE TABLE MatrixConstants (
    MatrixConstantID INTEGER PRIMARY KEY,
    Name nvarchar(100) NOT NULL,
    SN int NOT NULL,
    Value1 float, Value2 float, Value3 float, Value4 float, Value5 float,
    Value6 float, Value7 float, Value8 float, Value9 float, Value10 float
);

-- NOMINAL: chance that a pump works, by TPompType (Value1 = type 0 … Value8 = type 7); rows SN 1 and 2.
INSERT INTO MatrixConstants (Name, SN, Value1, Value2, Value3, Value4, Value5, Value6, Value7, Value8)
VALUES ('PompAan', 1, 0, 0, 0.9, 0.9, 0.95, 0.99, 0, 0),
       ('PompAan', 2, 0, 0, 0.9, 0.9, 0.95, 0.99, 0, 0);

-- NOMINAL: outflow time [s] and released fraction per packaging (Value1 … Value10 = index 1 … 10 of
-- Constant.GetIndexByName), for storage sections (TOSC) and ship transshipment (TSSC).
INSERT INTO MatrixConstants (Name, SN, Value1, Value2, Value3, Value4, Value5, Value6, Value7, Value8, Value9, Value10)
VALUES ('TOSC.Uitstroomtijd', 0, 600, 600, 600, 600, 600, 600, 600, 600, 600, 600),
       ('TOSC.FractieVerlading', 0, 0.1, 0.1, 0.1, 0.1, 0.1, 0.1, 0.1, 0.1, 0.1, 0.1),
       ('TSSC.Uitstroomtijd', 0, 600, 600, 600, 600, 600, 600, 600, 600, 600, 600),
       ('TSSC.FractieVerlading', 0, 0.1, 0.1, 0.1, 0.1, 0.1, 0.1, 0.1, 0.1, 0.1, 0.1);

-- NOMINAL: parcel storage fires. BrandOppervlak: the seven fire areas [m2]; InitieleBrandFrequentie:
-- fire frequency per hall type 1 … 5; then per extinguishing installation (SN 0 … 10) and fire area:
-- fraction of the mass released, extinguishing water [m3], extinguishing time [s] and the chance the
-- fire grows to that area.
INSERT INTO MatrixConstants (Name, SN, Value1, Value2, Value3, Value4, Value5, Value6, Value7)
VALUES ('SGOC.BrandOppervlak', 0, 10, 30, 100, 300, 1000, 3000, 10000);
INSERT INTO MatrixConstants (Name, SN, Value1, Value2, Value3, Value4, Value5)
VALUES ('SGOC.InitieleBrandFrequentie', 0, 0.0001, 0.0001, 0.0001, 0.0001, 0.0001);
WITH installations(SN) AS (VALUES (0), (1), (2), (3), (4), (5), (6), (7), (8), (9), (10))
INSERT INTO MatrixConstants (Name, SN, Value1, Value2, Value3, Value4, Value5, Value6, Value7)
          SELECT 'SGOC.FractieM', SN, 0.1, 0.1, 0.1, 0.1, 0.1, 0.1, 0.1 FROM installations
UNION ALL SELECT 'SGOC.VBlusWater', SN, 100, 100, 100, 100, 100, 100, 100 FROM installations
UNION ALL SELECT 'SGOC.TBlus', SN, 3600, 3600, 3600, 3600, 3600, 3600, 3600 FROM installations
UNION ALL SELECT 'SGOC.POntwikkeling', SN, 1, 0.5, 0.2, 0.1, 0.05, 0.02, 0.01 FROM installations;

CREATE TABLE Frequency (
    FrequencyID INTEGER PRIMARY KEY,
    Type nvarchar(100) NOT NULL,
    Groups int NOT NULL,
    Minimum float NOT NULL,
    Standard float NOT NULL,
    Maximum_ float NOT NULL
);

-- NOMINAL: minimum, standard and maximum frequency [1/jaar] of each event type the constant classes
-- read, for groups 0, 1 and 2.
WITH types(Type) AS (VALUES
    ('OTC.Continu'), ('OTC.Overvullen'), ('OTC.Instantaan'),
    ('ITC.ContinueFalen'), ('ITC.InstantaanFalen'),
    ('TTC.Falen'), ('TTC.BreukLaadArm'), ('TTC.BreukLaadSlang'), ('TTC.LekLaadArm'), ('TTC.LekLaadSlang'), ('TTC.Overvullen'),
    ('TVC.Falen'), ('TVC.BreukLaadArm'), ('TVC.BreukLaadSlang'), ('TVC.LekLaadArm'), ('TVC.LekLaadSlang'), ('TVC.Overvullen'),
    ('TPEC.InternLek'), ('TPEC.InternBreuk'), ('TPEC.MantelLek'), ('TPEC.LekLaadArm'),
    ('BPVC.ContinuFalen'), ('BPVC.InstantaanFalen'),
    ('CPVC.ContinuFalen'), ('CPVC.InstantaanFalen'),
    ('TAC.InstantaanFalen'), ('TAC.Overvullen'), ('TAC.IncorrectAansluiten'),
    ('TSBC.BreukArm'), ('TSBC.BreukSlang'), ('TSBC.LekArm'), ('TSBC.LekSlang'), ('TSBC.Overvullen'),
    ('TOSC.ZakFalen'), ('TOSC.DrumsFalen'), ('TOSC.BigbagFalen'), ('TOSC.IbcFalen'), ('TOSC.TanktainerLek'),
    ('TOSC.TanktainerFalen'), ('TOSC.PalletFalenVast'), ('TOSC.PalletFalenLiq'), ('TOSC.BoxcontainerFalenVast'), ('TOSC.BoxcontainerFalenLiq'),
    ('TSSC.ZakFalen'), ('TSSC.DrumsFalen'), ('TSSC.BigbagFalen'), ('TSSC.IbcFalen'), ('TSSC.TanktainerLek'),
    ('TSSC.TanktainerFalen'), ('TSSC.PalletFalenVast'), ('TSSC.PalletFalenLiq'), ('TSSC.BoxcontainerFalenVast'), ('TSSC.BoxcontainerFalenLiq')),
groups(Groups) AS (VALUES (0), (1), (2))
INSERT INTO Frequency (Type, Groups, Minimum, Standard, Maximum_)
SELECT Type, Groups, 0.000001, 0.00001, 0.0001 FROM types, groups;

-- NOMINAL: chance that a drain stays open, per valve setting (Value1 … Value6 = TAfsluiterSet 0 … 5),
-- for rows SN 0, 1 (buffering) and 2 (flowing through).
CREATE TABLE OpenAfsluiter (
    SN int NOT NULL PRIMARY KEY,
    Value1 float, Value2 float, Value3 float, Value4 float, Value5 float, Value6 float
);

INSERT INTO OpenAfsluiter VALUES (0, 0, 0, 0.01, 0.9, 0.001, 1);
INSERT INTO OpenAfsluiter VALUES (1, 0, 0, 0.01, 0.9, 0.001, 1);
INSERT INTO OpenAfsluiter VALUES (2, 0, 0, 0.01, 0.9, 0.001, 1);

CREATE TABLE Questions (
    QuestionID int NOT NULL PRIMARY KEY,
    GroupID int,
    Question nvarchar(1000),
    Answer1 nvarchar(500),
    Answer2 nvarchar(500),
    Answer3 nvarchar(500),
    Answer4 nvarchar(500),
    Score1 float,
    Score2 float,
    Score3 float,
    Score4 float,
    DefaultAnswer int,
    ActualAnswer int,
    Enabled int
);

-- Weight of each question group (0 … 5) in the three frequency rows of the questionnaire; group 0
-- does not count. NOMINAL: weight 1 for groups 1 … 5.
CREATE TABLE Questiongroups (
    GroupID int NOT NULL PRIMARY KEY,
    Frequency1 float,
    Frequency2 float,
    Frequency3 float
);

INSERT INTO Questiongroups VALUES (0, 0, 0, 0);
INSERT INTO Questiongroups VALUES (1, 1, 1, 1);
INSERT INTO Questiongroups VALUES (2, 1, 1, 1);
INSERT INTO Questiongroups VALUES (3, 1, 1, 1);
INSERT INTO Questiongroups VALUES (4, 1, 1, 1);
INSERT INTO Questiongroups VALUES (5, 1, 1, 1);

-- Allowed range of a property (PropertyName) of a unit type (UnitName, the data class name without
-- "Data"), in the standard unit; no limits are set.
CREATE TABLE LimitRange (
    LimitRangeID INTEGER PRIMARY KEY,
    UnitName nvarchar(100) NOT NULL,
    PropertyName nvarchar(100) NOT NULL,
    Minvalue float NOT NULL,
    Maxvalue float NOT NULL
);

-- The units of each unit type (DataModel/UnitConstant.cs, names as in DataModel/*Enum.cs), Index
-- numbered from 0 in that order. A value times ToSIUnit is the value in the standard unit (SI;
-- frequencies per year, the unit the frequency tables are in; molar masses in g/mol, the unit the
-- calculation takes); FromSIUnit is the inverse.
CREATE TABLE MeasurementUnit (
    MeasurementUnitID INTEGER PRIMARY KEY,
    UnitType nvarchar(50) NOT NULL,
    Unit nvarchar(50) NOT NULL,
    [Index] int NOT NULL,
    ToSIUnit float NOT NULL,
    FromSIUnit float NOT NULL
);

INSERT INTO MeasurementUnit (UnitType, Unit, [Index], ToSIUnit, FromSIUnit)
SELECT column1, column2, column3, column4, 1.0 / column4 FROM (VALUES
    ('Length', 'mm', 0, 0.001), ('Length', 'cm', 1, 0.01), ('Length', 'inch', 2, 0.0254), ('Length', 'm', 3, 1),
    ('Length', 'hm', 4, 100), ('Length', 'km', 5, 1000), ('Length', 'mile', 6, 1609.344), ('Length', 'naut. mile', 7, 1852),
    ('SurfaceArea', 'cm2', 0, 0.0001), ('SurfaceArea', 'm2', 1, 1), ('SurfaceArea', 'are', 2, 100), ('SurfaceArea', 'ha', 3, 10000),
    ('Volume', 'ml', 0, 0.000001), ('Volume', 'l', 1, 0.001), ('Volume', 'm3', 2, 1),
    ('Beluchtingsvolume', 'm3', 0, 1),
    ('Weight', 'mg', 0, 0.000001), ('Weight', 'g', 1, 0.001), ('Weight', 'kg', 2, 1), ('Weight', 'ton', 3, 1000),
    ('Concentration', 'mg/l', 0, 0.001), ('Concentration', 'g/l', 1, 1), ('Concentration', 'kg/m3', 2, 1),
    ('Pressure', 'N/m2', 0, 1), ('Pressure', 'kPa', 1, 1000), ('Pressure', 'Pa', 2, 1), ('Pressure', 'atm', 3, 101325),
    ('Time', 'seconde', 0, 1), ('Time', 'minuut', 1, 60), ('Time', 'uur', 2, 3600), ('Time', 'dag', 3, 86400),
    ('Time', 'jaar', 4, 31536000),
    ('Chance', '--', 0, 1), ('Chance', 'o/o', 1, 0.01), ('Chance', 'o/oo', 2, 0.001),
    ('Speed', 'm/s', 0, 1), ('Speed', 'km/uur', 1, 0.277777777777778),
    ('FlowOrLoad', 'm3/s', 0, 1), ('FlowOrLoad', 'l/s', 1, 0.001), ('FlowOrLoad', 'ml/s', 2, 0.000001),
    ('FlowOrLoad', 'm3/u', 3, 0.000277777777777778), ('FlowOrLoad', 'l/u', 4, 0.000000277777777777778),
    ('FlowOrLoad', 'ml/u', 5, 0.000000000277777777777778), ('FlowOrLoad', 'm3/d', 6, 0.0000115740740740741),
    ('FlowOrLoad', 'l/d', 7, 0.0000000115740740740741), ('FlowOrLoad', 'ml/d', 8, 0.0000000000115740740740741),
    ('MassFlow', 'kg/s', 0, 1), ('MassFlow', 'g/s', 1, 0.001), ('MassFlow', 'mg/s', 2, 0.000001),
    ('MassFlow', 'kg/u', 3, 0.000277777777777778), ('MassFlow', 'g/u', 4, 0.000000277777777777778),
    ('MassFlow', 'mg/u', 5, 0.000000000277777777777778), ('MassFlow', 'kg/d', 6, 0.0000115740740740741),
    ('MassFlow', 'g/d', 7, 0.0000000115740740740741), ('MassFlow', 'mg/d', 8, 0.0000000000115740740740741),
    ('MassFlow', 'ton/jaar', 9, 0.0000317097919837646),
    ('MassFlow', 'v.e.', 10, 0.00000157407407407407), -- NOMINAL: 1 v.e. = 136 g per day
    ('Frequency', '1/s', 0, 31536000), ('Frequency', '1/min', 1, 525600), ('Frequency', '1/uur', 2, 8760),
    ('Frequency', '1/dag', 3, 365), ('Frequency', '1/week', 4, 52.1428571428571), ('Frequency', '1/maand', 5, 12),
    ('Frequency', '1/jaar', 6, 1),
    ('MolMass', 'g/mol', 0, 1));
