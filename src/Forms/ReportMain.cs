/*
 * Builds the whole report once, in the constructor, as a list of blocks: a heading block from
 * AddSection, then the tables or image of each chosen section. InitializeForm stacks these blocks
 * on a scrolling white panel. The same list drives printing: PrintDocument_PrintPage draws as much
 * as fits and keeps its place in printBlock and printRow, so each page resumes where the last one
 * stopped. BeginPrint resets that place for the printer and the standard preview. RenderPages
 * resets it itself when it draws A4 bitmaps for a machine without a valid printer. The images are
 * disposed when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TorvoVo.Database;
using TorvoVo.DataModel;
using TorvoVo.nodes;
using TorvoVo.subgraphing;
using TorvoVo.Utils;

namespace TorvoVo.Forms
{
    /// <summary>
    /// The report of the open project with the sections chosen in ReportSectionChoice: the
    /// company data, the diagram, the units with their properties, the substances and the results
    /// of the last calculation. The form shows them one under the other and prints them (with a
    /// print preview) through a PrintDocument.
    /// </summary>
    public class ReportMain : Form
    {
        /// <summary>One part of the report: a title, then an image or a table (or neither).</summary>
        private class Block
        {
            /// <summary>
            /// Null for a block without a heading, such as the company-data table placed right
            /// under its section heading.
            /// </summary>
            public string Title;
            /// <summary>
            /// Marks a section heading, which is drawn at 14 point instead of 10 and with more
            /// space above, both on screen and on paper.
            /// </summary>
            public bool IsSection;
            public Image Image;
            /// <summary>
            /// Null when the block has no table; when a block holds both an image and a table, both
            /// the screen layout and printing draw the image first.
            /// </summary>
            public DataTable Table;
        }

        /// <summary>Width in pixels of the report on screen.</summary>
        private const int ScreenWidth = 760;

        /// <summary>
        /// Filled only by the constructor; its order is the order of the report on screen and on
        /// paper.
        /// </summary>
        private readonly List<Block> blocks = new List<Block>();
        private readonly PrintDocument printDocument = new PrintDocument();

        // Where the next printed page starts: the block, and the table row (-1: the block's title).
        private int printBlock;
        private int printRow;

        public ReportMain(GraphView view, ReportSection sections)
        {
            List<APUNode> units = Calculation.GetUnitsNotIncludeSubNodes(view.Document);
            // The count is fixed first, so only the top-level units' sub units are added.
            int topLevelCount = units.Count;
            for (int i = 0; i < topLevelCount; i++)
            {
                Calculation.GetSubNode(units[i], units);
            }

            // The sections are added in this fixed order, whatever flags are combined.
            if (sections.HasFlag(ReportSection.CompanyData))
            {
                AddSection(ReportSection.CompanyData);
                // Read gives one value per name in ManageCompanyData.PropertyNames, so Captions[i]
                // is the matching caption; a value that was never saved shows as an empty cell.
                string[] values = ManageCompanyData.Read(SqlCeHelper.GetDataSource(DataProvider.FilePath));
                DataTable table = NewTable("Gegeven", "Waarde");
                for (int i = 0; i < values.Length; i++)
                {
                    table.Rows.Add(ManageCompanyData.Captions[i], values[i]);
                }
                // This block has no Title, so the table sits directly under its section heading.
                blocks.Add(new Block { Table = table });
            }
            if (sections.HasFlag(ReportSection.Diagram))
            {
                // The image last saved for the report (by the results form; blank for a new project);
                // without one, the diagram as it is now.
                string imageFile = CommonPath.GetUserAppPath(CommonPath.ReportImageFileName);
                // Reading the bytes into memory first keeps the image from holding the file open
                // while the report is shown.
                Image image = File.Exists(imageFile) ? Image.FromStream(new MemoryStream(File.ReadAllBytes(imageFile))) : view.GetBitmap();
                AddSection(ReportSection.Diagram);
                blocks.Add(new Block { Image = image });
            }
            if (sections.HasFlag(ReportSection.Units))
            {
                AddSection(ReportSection.Units);
                foreach (APUNode unit in units)
                {
                    DataTable table = NewTable("Eigenschap", "Waarde", "Eenheid");
                    // Each property of the unit's data whose value is a visible PropertyDataStruct
                    // becomes one row; for other properties the as-cast gives null and they are
                    // skipped.
                    foreach (PropertyInfo property in unit.data.GetType().GetProperties())
                    {
                        PropertyDataStruct pds = property.GetValue(unit.data, null) as PropertyDataStruct;
                        if (pds != null && pds.propertyVisible)
                        {
                            table.Rows.Add(pds.propertyName, pds.PropertyValueDescription, pds.propertyUnit);
                        }
                    }
                    blocks.Add(new Block { Title = UnitTitle(unit), Table = table });
                }
            }
            if (sections.HasFlag(ReportSection.Substances))
            {
                AddSection(ReportSection.Substances);
                // A substance grid with only its first row, which holds the units, has no
                // substances, so that unit is left out.
                foreach (APUNode unit in units.Where(u => u.data.StoffenSubData != null && u.data.StoffenSubData.Rows.Count > 1))
                {
                    blocks.Add(new Block { Title = UnitTitle(unit), Table = SubstanceTable(unit.data.StoffenSubData) });
                }
            }
            if (sections.HasFlag(ReportSection.Results))
            {
                AddSection(ReportSection.Results);
                // The calculation's name is added to the heading block that AddSection has just
                // put last in the list.
                if (!string.IsNullOrEmpty(Calculation.CalculationName))
                {
                    blocks[blocks.Count - 1].Title += ": " + Calculation.CalculationName;
                }
                DataTable table = NewTable("Watersysteem", "Stof", "Effect", "Grootte", "Frequentie");
                // Only water systems with an effect container add rows; the table is added even
                // when empty, so the section then shows just the column header.
                foreach (WaterSystemUnitNode waterSystem in units.OfType<WaterSystemUnitNode>().Where(w => w.EffectContainer != null))
                {
                    foreach (Effect effect in waterSystem.EffectContainer)
                    {
                        // A missing QMFT or substance leaves the substance cell empty. G4 and G3
                        // keep four and three significant digits, so a size of 0.000123456 shows
                        // as 0.0001235 and a frequency of 1234.5 as 1.23E+03.
                        table.Rows.Add(waterSystem.data.GetNaam(), effect.QMFT?.Stof?.Naam, effect.effectType, effect.effectGrootte.ToString("G4"), effect.frequency.ToString("G3"));
                    }
                }
                blocks.Add(new Block { Table = table });
            }

            InitializeForm();
        }

        private void InitializeForm()
        {
            // TopDown with wrapping off stacks every control in one column, and the panel scrolls
            // vertically instead of starting a new column.
            FlowLayoutPanel page = new FlowLayoutPanel
            {
                Dock = DockStyle.Fill,
                FlowDirection = FlowDirection.TopDown,
                WrapContents = false,
                AutoScroll = true,
                BackColor = Color.White
            };
            foreach (Block block in blocks)
            {
                if (block.Title != null)
                {
                    // Section headings are 14 point with 16 pixels above, other titles 10 point
                    // with 8 above, as when printing.
                    page.Controls.Add(new Label
                    {
                        Text = block.Title,
                        AutoSize = true,
                        Font = new Font(Font.FontFamily, block.IsSection ? 14 : 10, FontStyle.Bold),
                        Margin = new Padding(8, block.IsSection ? 16 : 8, 8, 4)
                    });
                }
                if (block.Image != null)
                {
                    // Images are shrunk to at most 760 by 600 pixels; a 1520 by 900 diagram, for
                    // example, scales by 0.5 to 760 by 450.
                    page.Controls.Add(new PictureBox { Image = block.Image, SizeMode = PictureBoxSizeMode.Zoom, Size = Size.Round(Fit(block.Image, ScreenWidth, 600)) });
                }
                if (block.Table != null)
                {
                    page.Controls.Add(CreateGrid(block.Table));
                }
            }

            ToolStrip toolStrip = new ToolStrip();
            toolStrip.Items.Add(TorvoVo.Resources.MainForm.Tsmi_PrintPreview_Text, null, PrintPreview_Click);
            toolStrip.Items.Add(TorvoVo.Resources.MainForm.Tsmi_Print_Text, null, Print_Click);

            Text = TorvoVo.Resources.MainForm.Tsmi_Rapportage_Text;
            ClientSize = new Size(ScreenWidth + 40, 700);
            // The toolbar is added after the filling panel so that it is docked first, and the
            // panel takes only the space below it.
            Controls.Add(page);
            Controls.Add(toolStrip);

            // Resets the place at each print run, so printing or previewing again starts at the
            // first block rather than where the last run ended.
            printDocument.BeginPrint += (sender, e) =>
            {
                printBlock = 0;
                printRow = -1;
            };
            printDocument.PrintPage += PrintDocument_PrintPage;
            // The blocks own their images, so the images are disposed once the form has closed.
            FormClosed += (sender, e) => blocks.Where(b => b.Image != null).ToList().ForEach(b => b.Image.Dispose());
        }

        private void AddSection(ReportSection section)
        {
            // The heading text is looked up in ReportSectionChoice.Titles by the section's flag.
            blocks.Add(new Block { Title = ReportSectionChoice.Titles[section], IsSection = true });
        }

        private static string UnitTitle(APUNode unit)
        {
            return unit.UniqueId + " " + unit.data.GetNaam();
        }

        /// <summary>A table with one text column per caption.</summary>
        private static DataTable NewTable(params string[] captions)
        {
            DataTable table = new DataTable();
            for (int i = 0; i < captions.Length; i++)
            {
                // Columns are named c0, c1 and so on, because only the captions are ever shown;
                // Add returns the column, so its caption is set in the same step.
                table.Columns.Add("c" + i).Caption = captions[i];
            }
            return table;
        }

        /// <summary>
        /// The substances of a unit's substance grid: its columns but the row number (col00) and
        /// the units (extraInfo), its rows but the first, which only holds the units.
        /// </summary>
        private static DataTable SubstanceTable(DataTable substances)
        {
            List<DataColumn> columns = substances.Columns.Cast<DataColumn>().Where(c => c.ColumnName != "col00" && c.ColumnName != "extraInfo").ToList();
            DataTable table = NewTable(columns.Select(c => c.Caption).ToArray());
            // Starts at 1 to skip the units row; each remaining row copies only the kept columns,
            // in the same order as the captions.
            for (int i = 1; i < substances.Rows.Count; i++)
            {
                table.Rows.Add(columns.Select(c => substances.Rows[i][c]).ToArray());
            }
            return table;
        }

        private static DataGridView CreateGrid(DataTable table)
        {
            DataGridView grid = new DataGridView
            {
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                ScrollBars = ScrollBars.None,
                BackgroundColor = Color.White,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                Width = ScreenWidth
            };
            // Selection colours equal the normal colours, so the read-only grid shows no
            // highlighted cell.
            grid.DefaultCellStyle.SelectionBackColor = grid.DefaultCellStyle.BackColor;
            grid.DefaultCellStyle.SelectionForeColor = grid.DefaultCellStyle.ForeColor;
            foreach (DataColumn column in table.Columns)
            {
                grid.Columns.Add(column.ColumnName, column.Caption);
            }
            foreach (DataRow row in table.Rows)
            {
                // ItemArray follows the table's column order, which is the order the grid columns
                // were added in.
                grid.Rows.Add(row.ItemArray);
            }
            // With scroll bars off, the grid is made as tall as its header and all its rows plus
            // two pixels, so every row shows and the outer panel does the scrolling.
            grid.Height = grid.ColumnHeadersHeight + grid.Rows.Cast<DataGridViewRow>().Sum(r => r.Height) + 2;
            return grid;
        }

        /// <summary>
        /// The size of image shrunk (not enlarged) to fit in width by height, keeping its proportions.
        /// </summary>
        private static SizeF Fit(Image image, float width, float height)
        {
            // The outer Min with 1 keeps small images at full size; a 400 by 300 image in 760 by
            // 600 gets the scale min(1, 1.9, 2) = 1.
            float scale = Math.Min(1, Math.Min(width / image.Width, height / image.Height));
            return new SizeF(image.Width * scale, image.Height * scale);
        }

        private void PrintPreview_Click(object sender, EventArgs e)
        {
            try
            {
                // IsValid is false when the settings name no usable printer, and only then is the
                // bitmap preview below used.
                if (printDocument.PrinterSettings.IsValid)
                {
                    using (PrintPreviewDialog preview = new PrintPreviewDialog { Document = printDocument })
                    {
                        preview.ShowDialog(this);
                    }
                    return;
                }
                // The standard preview lays its pages out for a printer and fails where none is
                // installed (Mono: "No printers are installed"), so the pages are drawn on A4 paper
                // and shown as they are.
                List<Bitmap> pages = RenderPages();
                using (Form preview = new Form { Text = TorvoVo.Resources.MainForm.Tsmi_PrintPreview_Text, Size = new Size(560, 760), StartPosition = FormStartPosition.CenterParent })
                {
                    Panel panel = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = SystemColors.AppWorkspace };
                    // Pages are placed by hand at a running y, 10 pixels apart, inside the
                    // scrolling panel.
                    int y = 10;
                    foreach (Bitmap page in pages)
                    {
                        // Shown at 60 %, so that a page fits the window's width.
                        Size shown = new Size(page.Width * 3 / 5, page.Height * 3 / 5);
                        panel.Controls.Add(new PictureBox { Image = page, SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.FixedSingle, Bounds = new Rectangle(10, y, shown.Width, shown.Height) });
                        y += shown.Height + 10;
                    }
                    preview.Controls.Add(panel);
                    preview.ShowDialog(this);
                }
                // The bitmaps are disposed only after the preview has closed, because its picture
                // boxes show them until then.
                pages.ForEach(page => page.Dispose());
            }
            catch (Exception ex)
            {
                // Any failure while building or showing the preview is reported in an error
                // dialog.
                CommonDialogs.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// The printed pages on A4 paper with margins of an inch, each drawn on a bitmap of 100 dpi
        /// (a pixel is the hundredth of an inch printing measures in).
        /// </summary>
        private List<Bitmap> RenderPages()
        {
            // 827 by 1169 hundredths of an inch is A4 paper; the inch margins leave an area of 627
            // by 969 starting at 100, 100.
            Size paper = new Size(827, 1169);
            Rectangle marginBounds = new Rectangle(100, 100, paper.Width - 200, paper.Height - 200);
            List<Bitmap> pages = new List<Bitmap>();
            // The place is reset here because drawing pages this way raises no BeginPrint event.
            printBlock = 0;
            printRow = -1;
            bool more;
            do
            {
                Bitmap page = new Bitmap(paper.Width, paper.Height);
                page.SetResolution(100, 100);
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    // Page settings can be null, since the handler reads only Graphics,
                    // MarginBounds and HasMorePages.
                    PrintPageEventArgs e = new PrintPageEventArgs(g, marginBounds, new Rectangle(Point.Empty, paper), null);
                    PrintDocument_PrintPage(printDocument, e);
                    more = e.HasMorePages;
                }
                // The do-while adds a page before testing for more, so there is always at least
                // one page, even for a report without blocks.
                pages.Add(page);
            }
            while (more);
            return pages;
        }

        private void Print_Click(object sender, EventArgs e)
        {
            try
            {
                // Printing starts only when the user confirms the dialog; Print raises BeginPrint,
                // which resets the place.
                using (PrintDialog dialog = new PrintDialog { Document = printDocument, UseEXDialog = true })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        printDocument.Print();
                    }
                }
            }
            catch (Exception ex)
            {
                CommonDialogs.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Prints the blocks from where the last page stopped: titles and images whole, tables row
        /// by row with their header on every page.
        /// </summary>
        private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            RectangleF area = e.MarginBounds;
            float y = area.Top;
            using (Font sectionFont = new Font(Font.FontFamily, 14, FontStyle.Bold))
            using (Font titleFont = new Font(Font.FontFamily, 10, FontStyle.Bold))
            using (Font headerFont = new Font(Font.FontFamily, 9, FontStyle.Bold))
            using (Font cellFont = new Font(Font.FontFamily, 9))
            {
                // A table line is the cell font's height plus 4 units of spacing, and headers and
                // rows share this height.
                float line = cellFont.GetHeight(g) + 4;
                // Returning with HasMorePages true leaves printBlock and printRow as they are, so
                // the next call continues from that block and row.
                while (printBlock < blocks.Count)
                {
                    Block block = blocks[printBlock];
                    // A printRow of -1 means the block's title and image are not drawn yet;
                    // setting it to 0 afterwards keeps a table that runs over pages from repeating
                    // its title.
                    if (printRow < 0)
                    {
                        Font font = block.IsSection ? sectionFont : titleFont;
                        float titleHeight = block.Title == null ? 0 : font.GetHeight(g) + 6;
                        // The image shrinks to the area's width and to the height left below the
                        // title, so it always fits on one page.
                        SizeF imageSize = block.Image == null ? SizeF.Empty : Fit(block.Image, area.Width, area.Height - titleHeight);
                        // The title, the image and, for a table, its header plus one row must fit
                        // together, so a title is never left alone at the foot of a page.
                        float needed = titleHeight + imageSize.Height + (block.Table == null ? 0 : 2 * line);
                        // The y > area.Top test lets a block taller than a whole page still print
                        // at the top of an empty page, instead of asking for new pages forever.
                        if (y + needed > area.Bottom && y > area.Top)
                        {
                            e.HasMorePages = true;
                            return;
                        }
                        if (block.Title != null)
                        {
                            g.DrawString(block.Title, font, Brushes.Black, area.Left, y);
                            y += titleHeight;
                        }
                        if (block.Image != null)
                        {
                            g.DrawImage(block.Image, area.Left, y, imageSize.Width, imageSize.Height);
                            y += imageSize.Height + 6;
                        }
                        printRow = 0;
                    }
                    if (block.Table != null)
                    {
                        // When the header and one row don't fit, the table moves on to the next
                        // page, where its header is drawn again.
                        if (y + 2 * line > area.Bottom)
                        {
                            e.HasMorePages = true;
                            return;
                        }
                        // The header is drawn each time the table is reached, so it heads every
                        // page the table continues on.
                        PrintRow(g, block.Table.Columns.Cast<DataColumn>().Select(c => (object)c.Caption).ToArray(), headerFont, area, y, line);
                        y += line;
                        while (printRow < block.Table.Rows.Count)
                        {
                            if (y + line > area.Bottom)
                            {
                                e.HasMorePages = true;
                                return;
                            }
                            PrintRow(g, block.Table.Rows[printRow].ItemArray, cellFont, area, y, line);
                            y += line;
                            printRow++;
                        }
                    }
                    // Half a line separates blocks, and the place then moves to the next block's
                    // title.
                    y += line / 2;
                    printBlock++;
                    printRow = -1;
                }
            }
            // Reached only when every block has been printed.
            e.HasMorePages = false;
        }

        /// <summary>Prints values in columns of equal width, each cut to one line.</summary>
        private static void PrintRow(Graphics g, object[] values, Font font, RectangleF area, float y, float line)
        {
            // Columns share the width equally; an area 627 wide with five columns gives 125.4 for
            // each, and each text box stops 4 units short of the next column.
            float width = area.Width / values.Length;
            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.EllipsisCharacter })
            {
                for (int i = 0; i < values.Length; i++)
                {
                    // NoWrap with ellipsis trimming keeps each cell on one line, so a long value
                    // never runs into the next row.
                    g.DrawString(Convert.ToString(values[i]), font, Brushes.Black, new RectangleF(area.Left + i * width, y, width - 4, line), format);
                }
            }
        }
    }
}
