/*
 * Defines the editable property models for several plant and water-system unit types, plus a small
 * table of pH constants and the texts for a zuur/base choice. Each unit constructor first lets its
 * base class build the shared properties, then replaces or adjusts some of them, sets defaults,
 * and marks which inherited properties are shown. Several unit types keep a `DataTable` of stoffen
 * or recepten, created through a static factory delegate that must be registered before the first
 * instance is constructed. A `showButton` call attaches a "..." button that opens the matching
 * editor on that table, refreshes the count text and raises `PropertyChangedEvent`.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using TorvoVo.BaseModel;
using TorvoVo.Forms;
using TorvoVo.Resources;
using TorvoVo.subgraphing;

namespace TorvoVo.DataModel
{
	/// <summary>
	/// Holds the pH EC50/IC50 values and the zuur/base flag codes with their display texts, so the
	/// flag can be stored as an int and shown as text.
	/// </summary>
	public class PhConstant : Constant
	{
		/// <summary>
		/// Each value is read once, when the class is first used, from `GetConstant` with its key
		/// and the literal beside it.
		/// </summary>
		public static readonly float ZuurPhEC50 = GetConstant("Zuur.Ph.EC50", 1.19F);
		public static readonly float ZuurPhIC50 = GetConstant("Zuur.Ph.IC50", 3.15F);
		public static readonly float BasePhEC50 = GetConstant("Base.Ph.EC50", 1.11F);
		public static readonly float BasePhIC50 = GetConstant("Base.Ph.IC50", 2.7F);

		public const string ZB_FLAG_NONE_TEXT = "Maak een keuze";
		public const string ZB_FLAG_GVB_TEXT = "Geen van beide";
		public const string ZB_FLAG_ZUUR_TEXT = "Zuur";
		public const string ZB_FLAG_BASE_TEXT = "Base";

		/// <summary>
		/// `-1` is the "make a choice" state; `0` to `2` are real selections, and `GetZbFlagText`
		/// and `GetZbFlagOptions` map exactly these four codes.
		/// </summary>
		public const int ZB_FLAG_NONE = -1;
		public const int ZB_FLAG_GVB = 0;
		public const int ZB_FLAG_ZUUR = 1;
		public const int ZB_FLAG_BASE = 2;

		private const string ZUUR_PH_EC50_NAME = "Zuur.Ph.EC50";
		private const string ZUUR_PH_IC50_NAME = "Zuur.Ph.IC50";

		private const string BASE_PH_EC50_NAME = "Base.Ph.EC50";
		private const string BASE_PH_IC50_NAME = "Base.Ph.IC50";

		/// <summary>
		/// Any code outside `-1` to `2` falls through to the default branch and yields an empty
		/// string, not an exception.
		/// </summary>
		public static string GetZbFlagText(int flag)
		{

			switch (flag)
			{
				case ZB_FLAG_NONE:
					return ZB_FLAG_NONE_TEXT;
				case ZB_FLAG_GVB:
					return ZB_FLAG_GVB_TEXT;
				case ZB_FLAG_ZUUR:
					return ZB_FLAG_ZUUR_TEXT;
				case ZB_FLAG_BASE:
					return ZB_FLAG_BASE_TEXT;
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Builds a new dictionary on each call, so callers may change it freely; the "none" entry
		/// is included, so a selection list built from it offers "Maak een keuze" as its first
		/// option.
		/// </summary>
		public static Dictionary<int, string> GetZbFlagOptions()
		{
			return new Dictionary<int, string>(4)
			{
				{ ZB_FLAG_NONE, ZB_FLAG_NONE_TEXT },
				{ ZB_FLAG_GVB, ZB_FLAG_GVB_TEXT },
				{ ZB_FLAG_ZUUR, ZB_FLAG_ZUUR_TEXT },
				{ ZB_FLAG_BASE, ZB_FLAG_BASE_TEXT }
			};
		}
	}


	[Serializable]
	public class ContinuReactorData : ProdInstUnitData, IReactorData
	{
		/// <summary>
		/// Set through the static `Register` methods below. The constructor invokes both delegates
		/// when it has to build new tables, so both must be registered before the first
		/// `ContinuReactorData` is created, or that call throws a `NullReferenceException`.
		/// </summary>
		private static Func<IReceptenEditor> CreateReceptenEditor;
		private static Func<IStoffenEditor> CreateStoffenEditor;

		public PropertyDataStruct Volume { get; set; }
		public PropertyDataStruct Hoogte { get; set; }
		public PropertyDataStruct Diameter { get; set; }
		public PropertyDataStruct Brandbeveiligingssysteem { get; set; }
		public PropertyDataStruct Recepten { get; set; }

		public static void RegisterStoffenEditor(Func<IStoffenEditor> createStoffenEditor) => CreateStoffenEditor = createStoffenEditor;
		public static void RegisterReceptenEditor(Func<IReceptenEditor> createReceptenEditor) => CreateReceptenEditor = createReceptenEditor;

		public ContinuReactorData() : base()
		{
			naam = new PropertyDataStruct("Identificatie", "Continureactor");
			omschrijving = new PropertyDataStruct("Omschrijving", strings.NoData);
			Volume = new PropertyDataStruct("Volume", "20", "m3", null, APUData.volumeUnit);
			Hoogte = new PropertyDataStruct("Hoogte van de tank", (2.5F).ToString(), "m", null, APUData.lengthUnit);
			Diameter = new PropertyDataStruct("Diameter pijp(warmtewisselaar)", 0.075.ToString(), "m", null, APUData.lengthUnit);
			Brandbeveiligingssysteem = new PropertyDataStruct(
				"BrandbeveiligingsSysteem",
				TBrandBeveiligingsSysteem.bbsNietinGevuld.ToString(),
				null,
				APUData.BrandbeveiligingsSysteemSelectionItems,
				null,
				typeof(TBrandBeveiligingsSysteem));
			Recepten = new PropertyDataStruct("Recepten", strings.NoData);

			// A new recepten table and stof register are built only when the base has not already
			// supplied a table.
			if (ReceptenSubData == null)
			{
				ReceptenSubData = CreateReceptenEditor().CreateDataSource();
				// A stoffen table from the stoffen factory is stored as stof register "1".
				// It is added only together with a new recepten table.
				StofRegisters.Add(new KeyValuePair<string, DataTable>("1", CreateStoffenEditor().CreateDataSource()));
			}
			// The text shows one less than the table's row count; a table with 4 rows shows
			// "Recepten: 3".
			Recepten.propertyValue = "Recepten: " + (ReceptenSubData.Rows.Count - 1);
			// Parallel string arrays naming the unit kind for each recepten and stof column by
			// position; an empty string marks a column without a unit.
			ReceptenUnitsType = new[] { "", "Chance", "Time", "Chance", "Pressure", "" };
			StofUnitsType = new[] { "", "Weight" };
		}

		/// <summary>
		/// Opens a fresh recepten editor on the reactor's own table, so edits land directly in
		/// `ReceptenSubData`. The count text is refreshed only when `ShowEditor` returns true, but
		/// the change event is raised in both cases.
		/// </summary>
		private void bt_Click(object sender, EventArgs e)
		{
			IReceptenEditor editor = CreateReceptenEditor();
			editor.SetDefaultValue(ReceptenSubData);
			editor.BindDataSource(ReceptenSubData);
			editor.SetStofenRegisters(StofRegisters);
			// `double.Parse` uses the current culture and throws on a volume that is not numeric,
			// before the editor is shown.
			editor.Volume = double.Parse(Volume.propertyStandardValue);
			if (editor.ShowEditor())
			{
				Recepten.propertyValue = "Recepten: " + (ReceptenSubData.Rows.Count - 1);
			}
			PropertyChangedEvent?.Invoke("Recepten", this);
		}

		/// <summary>
		/// Call after construction to give the Recepten row a "..." button; the row becomes
		/// read-only, so recepten can only change through the editor.
		/// </summary>
		public void showButton()
		{
			Button b = new Button();
			b.Text = @"...";
			b.Click += bt_Click;
			Recepten.propertyButton = b;
			Recepten.propertyReadOnly = true;
		}
	}

	[Serializable]
	public class BulkOpslagData : ProteusUnitData
	{
		public PropertyDataStruct Oppervlak { get; set; }
		public PropertyDataStruct Blusstof { get; set; }


		public BulkOpslagData() : base()
		{
			naam = new PropertyDataStruct("Naam", "bulkopslag 1");
			omschrijving = new PropertyDataStruct("Omschrijving", strings.NoData);
			// Both volume fields are replaced with new instances that have no data and volume
			// units, instead of reusing the ones from the base class.
			bergendVolume = new PropertyDataStruct(BergendVolumeName, strings.NoData, "m3", null, APUData.volumeUnit);
			bufferendVolume = new PropertyDataStruct(BufferendVolumeName, strings.NoData, "m3", null, APUData.volumeUnit);
			Oppervlak = new PropertyDataStruct("Oppervlak", strings.NoData, "m2", null, APUData.areaUnit);
			Blusstof = new PropertyDataStruct(
				"Blusstof",
				TBlusStof.bsNietIngevuld.ToString(),
				null,
				APUData.BlusstofSelectionItems,
				null,
				typeof(TBlusStof)
			);

			// enable periode fields
			afsluiterDoorstromen.propertyVisible = true;
			afsluiterBufferen.propertyVisible = true;
		}
	}

	[Serializable]
	public class EstuariumData : WaterSystemUnitData
	{
		/// <summary>
		/// The base builds the full set of water-body properties; an estuarium makes the width,
		/// depth, flow and harbour fields visible and replaces dispersion with tide-averaged
		/// variants.
		/// </summary>
		public EstuariumData() : base()
		{
			naam = new PropertyDataStruct("Naam", "estuarium 1");
			breedte.propertyVisible = true;
			diepte.propertyVisible = true;
			dispersieX = new PropertyDataStruct("Getijgemiddelde Dispersie x", strings.NoData);
			dispersieY = new PropertyDataStruct("Getijgemiddelde Dispersie y", strings.NoData);
			stroomsnelheid.propertyVisible = true;
			haven.propertyVisible = true;
			LHaven.propertyVisible = true;
			BHaven.propertyVisible = true;
			dispersieInHaven.propertyVisible = true;
			afstandTotHoofdstroom.propertyVisible = true;
			breedte.propertyValue = "150";
			diepte.propertyValue = "10";
			// The values are set after the replacements above; setting them on the old instances
			// would have no visible effect.
			dispersieX.propertyValue = (0.5F).ToString();
			dispersieY.propertyValue = (0.5F).ToString();
			stroomsnelheid.propertyValue = (0.5F).ToString();
		}
	}

	[Serializable]
	public class KanaalData : RivierData
	{
		/// <summary>
		/// Inherits every property from `RivierData` and only changes the default values for a
		/// canal.
		/// </summary>
		public KanaalData() : base()
		{
			naam = new PropertyDataStruct("Naam", "kanaal 1");
			dispersieX.propertyValue = "20";
			dispersieY.propertyValue = (0.3F).ToString();
			breedte.propertyValue = "100";
			diepte.propertyValue = "3";
			stroomsnelheid.propertyValue = (0.02F).ToString();
		}
	}

	[Serializable]
	public class LeidingData : ProteusUnitData
	{
		/// <summary>
		/// Unlike the other unit types, this factory field is public, so it can also be set or read
		/// directly, not only through `RegisterStoffenEditor`.
		/// </summary>
		public static Func<IStoffenEditor> CreateStoffenEditor;
		public static void RegisterStoffenEditor(Func<IStoffenEditor> createStoffenEditor) => CreateStoffenEditor = createStoffenEditor;

		public PropertyDataStruct Lengte { get; set; }
		public PropertyDataStruct Toezicht { get; set; }
		public PropertyDataStruct Lengte_Insluitsysteem { get; set; }
		public PropertyDataStruct Stoffen { get; set; }

		const string LengteKey = "Lengte";
		const string LengteInsluitsysteemKey = "Lengte insluitsysteem";

		public LeidingData() : base()
		{
			naam = new PropertyDataStruct("Naam", "Leiding");
			omschrijving = new PropertyDataStruct("Omschrijving", strings.NoData);
			Lengte = new PropertyDataStruct(LengteKey, "100", "m", null, APUData.lengthUnit);
			Lengte_Insluitsysteem = new PropertyDataStruct(LengteInsluitsysteemKey, strings.NoData, "m", null, APUData.lengthUnit);
			Toezicht = new PropertyDataStruct(
				"Toezicht",
				TToezicht.tzNietINgevuld.ToString(),
				null,
				APUData.ToezichtSelectionItems,
				null,
				typeof(TToezicht));
			Stoffen = new PropertyDataStruct("Stoffen");
			// The constructor invokes the registered factory only when no stoffen table exists
			// yet, so registration is needed before the first instance is constructed.
			if (StoffenSubData == null)
			{
				StoffenSubData = CreateStoffenEditor().CreateDataSource();
			}

			// The text shows one less than the table's row count; a table with 3 rows shows
			// "Aantal: 2".
			Stoffen.propertyValue = "Aantal: " + (StoffenSubData.Rows.Count - 1);
			afsluiterBufferen.propertyValue = 5.ToString();
			StofUnitsType = new[] { "", "Chance", "Length" };
		}

		/// <summary>
		/// The base range takes priority. Only when the base has no range for a property is the
		/// containment length given the range 0 to the current pipe length; with Lengte "100" that
		/// range is 0 to 100.
		/// </summary>
		protected override bool GetLimitRange(string propertyName, out double minValue, out double maxValue)
		{
			// Length property of the pipeline must be always greater than
			// length property of the line connection device
			if (!base.GetLimitRange(propertyName, out minValue, out maxValue))
			{
				if (LengteInsluitsysteemKey.Equals(propertyName))
				{
					minValue = 0;
					maxValue = 0;

					// If Lengte cannot be parsed, `TryParse` leaves `maxValue` at 0 and the method
					// returns false, so no range is applied.
					if (double.TryParse(Lengte.propertyStandardValue, out maxValue))
					{
						return true;
					}
				}

				return false;
			}

			return true;
		}

		public void showButton()
		{
			Button b = new Button();
			b.Text = @"...";
			b.Click += bt_Click;
			Stoffen.propertyButton = b;
			Stoffen.propertyReadOnly = true;// make propertyreadonly
		}

		/// <summary>
		/// The editor title includes the pipe's name. The count text changes only when `ShowEditor`
		/// returns true, while `PropertyChangedEvent` is raised in both cases.
		/// </summary>
		private void bt_Click(object sender, EventArgs e)
		{
			IStoffenEditor editor = CreateStoffenEditor();
			editor.SetTitle("Stoffen " + naam.propertyValue);
			editor.SetDefaultValue(StoffenSubData);
			editor.BindDataSource(StoffenSubData);
			if (editor.ShowEditor())
			{
				Stoffen.propertyValue = "Aantal: " + (StoffenSubData.Rows.Count - 1);
			}
			PropertyChangedEvent?.Invoke("Stoffen", this);
		}
	}

	[Serializable]
	public class MeerData : StagnantWaterData
	{
		/// <summary>
		/// Replaces several inherited water properties with new instances that carry an extra final
		/// constructor flag, then sets the lake defaults on those new instances.
		/// </summary>
		public MeerData() : base()
		{
			naam = new PropertyDataStruct("Naam", "meer 1");
			oppervlakte = new PropertyDataStruct("Oppervlakte", strings.NoData, "m2", null, APUData.areaUnit, true);
			diepte = new PropertyDataStruct("Diepte", strings.NoData, "m", null, APUData.lengthUnit, true);
			dispersieX = new PropertyDataStruct("Dispersie x", strings.NoData, null, null, null, true);
			haven.propertyVisible = true;
			LHaven.propertyVisible = true;
			BHaven.propertyVisible = true;
			dispersieInHaven = new PropertyDataStruct("Dispersie in haven", strings.NoData, null, null, null, true);
			afstandTotHoofdstroom = new PropertyDataStruct("Afstand tot hoofdstroom", strings.NoData, "m", null, APUData.lengthUnit, true);
			// Width and length are hidden for a lake, which is described by its surface area
			// instead.
			breedte.propertyVisible = false;
			lengte.propertyVisible = false;
			stroomsnelheid.propertyValue = "0";
			diepte.propertyValue = "3";
			dispersieX.propertyValue = (0.1F).ToString();
			oppervlakte.propertyValue = "250000";
		}
	}

	[Serializable]
	internal class OpslagsectieData : RisicoUnitData
	{
		/// <summary>
		/// Must be registered before construction whenever no stoffen table exists yet, because the
		/// constructor invokes it to build one.
		/// </summary>
		private static Func<IStoffenEditor> CreateStoffenEditor;
		public static void RegisterStoffenEditor(Func<IStoffenEditor> createStoffenEditor) => CreateStoffenEditor = createStoffenEditor;

		public PropertyDataStruct Oppervlak { get; set; }
		public PropertyDataStruct Stoffen { get; set; }

		public OpslagsectieData() : base()
		{
			naam = new PropertyDataStruct("Identificatie", "Opslagsectie");
			omschrijving = new PropertyDataStruct("Omschrijving", strings.NoData);
			Oppervlak = new PropertyDataStruct("Oppervlakte sectie", "100", "m2", null, APUData.areaUnit);
			Stoffen = new PropertyDataStruct("Stoffen");
			if (StoffenSubData == null)
			{
				StoffenSubData = CreateStoffenEditor().CreateDataSource();
			}
			Stoffen.propertyValue = "Aantal: " + (StoffenSubData.Rows.Count - 1);
			// One unit kind per stof column by position; the "Weight" entries are the second and
			// third columns.
			StofUnitsType = new[] { "", "Weight", "Weight", "", "" };
		}

		/// <summary>
		/// Changes go straight into `StoffenSubData` through data binding; on a successful close
		/// the count text is refreshed, and the change event is raised regardless.
		/// </summary>
		private void bt_Click(object sender, EventArgs e)
		{
			IStoffenEditor editor = CreateStoffenEditor();
			editor.SetDefaultValue(StoffenSubData);
			editor.BindDataSource(StoffenSubData);
			if (editor.ShowEditor())
			{
				Stoffen.propertyValue = "Aantal: " + (StoffenSubData.Rows.Count - 1);
			}
			PropertyChangedEvent?.Invoke("Stoffen", this);
		}

		public void showButton()
		{
			Button b = new Button();
			b.Text = @"...";
			b.Click += bt_Click;
			Stoffen.propertyButton = b;
			Stoffen.propertyReadOnly = true;// make propertyreadonly
		}
	}

	[Serializable]
	public class OverslagSchipBulkschipData : OverslagData
	{
		public PropertyDataStruct Typeoverslagverbinding { get; set; }
		public PropertyDataStruct Scheepvaartintensiteit { get; set; }

		public OverslagSchipBulkschipData() : base()
		{
			naam = new PropertyDataStruct("Naam", "Overslag bulkschip");
			Typeoverslagverbinding = new PropertyDataStruct(
				"Type overslagverbinding",
				TTypeVerbinding.tvNietingevuld.ToString(),
				null,
				APUData.TypeoverslagverbindingSelectionItems,
				null,
				typeof(TTypeVerbinding));
			Scheepvaartintensiteit = new PropertyDataStruct("Scheepvaartintensiteit", strings.NoData, "1/jaar", null, APUData.frequencyUnit);
			// These inherited properties are only hidden; they stay set, unlike in
			// `OverslagSchipStukgoedData`, where they are set to null.
			Oppervlak.propertyVisible = false;// properties not used in running Proteus
			BlusStof.propertyVisible = false;// properties not used in running Proteus

			StofUnitsType = new[] { "", "", "Weight", "Weight", "Time" };
		}

		public void showButton()
		{
			Button b = new Button();
			b.Text = @"...";
			b.Click += bt_Click;
			Stoffen.propertyButton = b;
			Stoffen.propertyReadOnly = true;// make propertyreadonly
		}

		/// <summary>
		/// Calls the overridden `CreateStoffenEditor` below, so this unit edits its stoffen with
		/// the bulk-ship editor.
		/// </summary>
		private void bt_Click(object sender, EventArgs e)
		{
			IStoffenEditor editor = CreateStoffenEditor();
			editor.SetDefaultValue(StoffenSubData);
			editor.BindDataSource(StoffenSubData);
			if (editor.ShowEditor())
			{
				Stoffen.propertyValue = "Aantal: " + (StoffenSubData.Rows.Count - 1);
			}

			PropertyChangedEvent?.Invoke("Stoffen", this);
		}

		/// <summary>
		/// Chooses the stoffen editor type for bulk ships; it is called on each click of the "..."
		/// button.
		/// </summary>
		protected override IStoffenEditor CreateStoffenEditor() => new StoffenEditorOverslagSchipBulk();
	}

	[Serializable]
	public class OverslagSchipStukgoedData : OverslagData
	{
		/// <summary>
		/// Sets three inherited properties to null instead of hiding them, so any code that reads
		/// them on this type must handle null.
		/// </summary>
		public OverslagSchipStukgoedData() : base()
		{
			naam = new PropertyDataStruct("Naam", "Overslag stukgoedschip");
			Oppervlak = null;// remove not used property	
			BlusStof = null;// remove not used property
			Diameteroverslagverbinding = null;// remove not used property
			StofUnitsType = new[] { "", "Weight", "", "" };
		}

		/// <summary>
		/// Chooses the stoffen editor type for piece-goods ships.
		/// </summary>
		protected override IStoffenEditor CreateStoffenEditor() => new StoffenEditorOverslagSchipStukgoed();
	}

	[Serializable]
	public class OverslagSpoorData : OverslagData
	{
		public PropertyDataStruct Typeoverslagverbinding { get; set; }

		public OverslagSpoorData() : base()
		{
			naam = new PropertyDataStruct("Naam", "Overslag spoor");
			Typeoverslagverbinding = new PropertyDataStruct(
				"Type overslagverbinding",
				TTypeVerbinding.tvNietingevuld.ToString(),
				null,
				APUData.TypeoverslagverbindingSelectionItems,
				null,
				typeof(TTypeVerbinding));
			// Replaces the inherited bergend volume with a new instance that has a fixed label, no
			// data and volume units.
			bergendVolume = new PropertyDataStruct("Bergend Volume", strings.NoData, "m3", null, APUData.volumeUnit);
			afsluiterDoorstromen.propertyVisible = true;
		}

		/// <summary>
		/// Chooses the stoffen editor type for rail transshipment.
		/// </summary>
		protected override IStoffenEditor CreateStoffenEditor() => new StoffenEditorOverslagTrain();
	}

	[Serializable]
	public class OverslagWegData : OverslagData
	{
		public PropertyDataStruct Typeoverslagverbinding { get; set; }

		public OverslagWegData() : base()
		{
			naam = new PropertyDataStruct("Naam", "Overslag weg");
			Typeoverslagverbinding = new PropertyDataStruct(
				"Type overslagverbinding",
				TTypeVerbinding.tvNietingevuld.ToString(),
				null,
				APUData.TypeoverslagverbindingSelectionItems,
				null,
				typeof(TTypeVerbinding));
			bergendVolume = new PropertyDataStruct("Bergend Volume", strings.NoData, "m3", null, APUData.volumeUnit);
			afsluiterDoorstromen.propertyVisible = true;
		}

		/// <summary>
		/// Uses the same editor type as `OverslagSpoorData`.
		/// </summary>
		protected override IStoffenEditor CreateStoffenEditor() => new StoffenEditorOverslagTrain();
	}

	[Serializable]
	public class PompPutData : ProteusUnitData
	{
		public PropertyDataStruct capaciteitPomp { get; set; }
		public PropertyDataStruct pomptype { get; set; }

		/// <summary>
		/// Reuses the inherited bufferend volume property: it is made visible and given new units
		/// and a new label, `ActiverenPompName`, instead of being replaced with a new instance.
		/// </summary>
		public PompPutData() : base()
		{
			naam = new PropertyDataStruct("Naam", "pompPut 1");
			bergendVolume.propertyUnit = "m3";
			bergendVolume.propertyVisible = true;
			bufferendVolume.propertyUnit = "m3";
			bufferendVolume.propertyVisible = true;
			bufferendVolume.propertyName = ActiverenPompName;
			capaciteitPomp = new PropertyDataStruct("Capaciteit pomp", strings.NoData, "l/s", null, APUData.volumeRateUnit);
			pomptype = new PropertyDataStruct(
				"Pomptype",
				TPompType.NietIngevuld.ToString(),
				null,
				APUData.PompTypeSelectionItems,
				null,
				typeof(TPompType));
		}
	}

	[Serializable]
	public class ProductieUnitData : ProteusUnitData
	{
		/// <summary>
		/// Unlike `BulkOpslagData`, the two volumes start with the concrete defaults 400 and 200
		/// m3, and both valve period fields are made visible.
		/// </summary>
		public ProductieUnitData() : base()
		{
			naam = new PropertyDataStruct("Naam", "Productie");
			omschrijving = new PropertyDataStruct("Omschrijving", strings.NoData);
			bergendVolume = new PropertyDataStruct(BergendVolumeName, "400", "m3", null, APUData.volumeUnit);
			bufferendVolume = new PropertyDataStruct(BufferendVolumeName, "200", "m3", null, APUData.volumeUnit);
			afsluiterDoorstromen.propertyVisible = true;
			afsluiterBufferen.propertyVisible = true;
		}
	}
}
