/*
 * A dialog that shows one ticked checkbox for each entry in Titles and sizes itself to fit them.
 * The Result property combines the boxes that are still ticked into one ReportSection flag value.
 * Adding a section means adding both an enum member and a Titles entry, because the boxes are
 * built only from Titles.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TorvoVo.Forms
{
    /// <summary>The sections a report can hold.</summary>
    [Flags]
    public enum ReportSection
    {
        /// <summary>
        /// None is the starting value of Result's combination, so a dialog with no box ticked
        /// returns None.
        /// </summary>
        None = 0,
        /// <summary>
        /// Each member is a distinct power of two, so sections can be OR-ed together and tested one
        /// by one; for example, CompanyData | Units is 5.
        /// </summary>
        CompanyData = 1,
        Diagram = 2,
        Units = 4,
        Substances = 8,
        Results = 16
    }

    /// <summary>
    /// Lets the user tick the sections of the report; Result holds the ticked ones.
    /// </summary>
    public class ReportSectionChoice : Form
    {
        /// <summary>The title of each section, in the order of the report.</summary>
        internal static readonly Dictionary<ReportSection, string> Titles = new Dictionary<ReportSection, string>
        {
            { ReportSection.CompanyData, "Bedrijfsgegevens" },
            { ReportSection.Diagram, "Diagram" },
            { ReportSection.Units, "Units en hun eigenschappen" },
            { ReportSection.Substances, "Stoffen" },
            { ReportSection.Results, "Resultaten van de laatste berekening" }
        };

        /// <summary>
        /// Maps each flag to its checkbox, so Result reads Checked directly from the box.
        /// </summary>
        private readonly Dictionary<ReportSection, CheckBox> sectionBoxes = new Dictionary<ReportSection, CheckBox>();

        public ReportSectionChoice()
        {
            Text = TorvoVo.Resources.MainForm.Tsmi_Rapportage_Text;
            // The height is 60 pixels plus 26 per section; with five titles that gives 60 + 130 =
            // 190.
            ClientSize = new Size(300, 60 + 26 * Titles.Count);
            // The first box sits 14 pixels from the top, and each following box sits 26 lower,
            // matching the 26 per row in ClientSize.
            int top = 14;
            foreach (KeyValuePair<ReportSection, string> title in Titles)
            {
                // Every box starts ticked, so a dialog accepted untouched yields all five
                // sections.
                CheckBox box = new CheckBox { Name = title.Key.ToString(), Text = title.Value, Checked = true, Location = new Point(20, top), AutoSize = true };
                sectionBoxes.Add(title.Key, box);
                Controls.Add(box);
                top += 26;
            }
            DialogButtons.Add(this, true);
        }

        /// <summary>The sections ticked.</summary>
        public ReportSection Result
        {
            get
            {
                // Starts from None and ORs in the key of each ticked box; Diagram and Results
                // ticked give 2 | 16 = 18.
                return sectionBoxes.Where(s => s.Value.Checked).Aggregate(ReportSection.None, (result, s) => result | s.Key);
            }
        }
    }
}
