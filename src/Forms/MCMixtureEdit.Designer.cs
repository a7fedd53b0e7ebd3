namespace TorvoVo.Forms
{
    partial class MCMixtureEdit
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._EditStrip = new System.Windows.Forms.ToolStrip();
            this.btnAccept = new System.Windows.Forms.ToolStripButton();
            this.btnCancel = new System.Windows.Forms.ToolStripButton();
            this.layoutTable = new System.Windows.Forms.TableLayoutPanel();
            this.lblName = new System.Windows.Forms.Label();
            this._TbName = new System.Windows.Forms.TextBox();
            this.lblBron = new System.Windows.Forms.Label();
            this.tbBron = new System.Windows.Forms.TextBox();
            this.partsStrip = new System.Windows.Forms.ToolStrip();
            this.btnAddPart = new System.Windows.Forms.ToolStripButton();
            this.btnDeletePart = new System.Windows.Forms.ToolStripButton();
            this.dgvParts = new System.Windows.Forms.DataGridView();
            this.colStof = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colFractie = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblResult = new System.Windows.Forms.Label();
            this.dgvResult = new System.Windows.Forms.DataGridView();
            this.colProperty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._EditStrip.SuspendLayout();
            this.layoutTable.SuspendLayout();
            this.partsStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvParts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvResult)).BeginInit();
            this.SuspendLayout();
            // 
            // _EditStrip
            // 
            this._EditStrip.Enabled = false;
            this._EditStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this._EditStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAccept,
            this.btnCancel});
            this._EditStrip.Location = new System.Drawing.Point(0, 0);
            this._EditStrip.Name = "_EditStrip";
            this._EditStrip.Size = new System.Drawing.Size(620, 31);
            this._EditStrip.TabIndex = 0;
            // 
            // btnAccept
            // 
            this.btnAccept.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAccept.Image = global::TorvoVo.Properties.Resources.accepteer;
            this.btnAccept.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(28, 28);
            this.btnAccept.Text = "Wijzigingen accepteren";
            this.btnAccept.Click += new System.EventHandler(this.BtnAccept_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnCancel.Image = global::TorvoVo.Properties.Resources.cancel;
            this.btnCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(28, 28);
            this.btnCancel.Text = "Wijzigingen annuleren";
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // layoutTable
            // 
            this.layoutTable.ColumnCount = 2;
            this.layoutTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.layoutTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutTable.Controls.Add(this.lblName, 0, 0);
            this.layoutTable.Controls.Add(this._TbName, 1, 0);
            this.layoutTable.Controls.Add(this.lblBron, 0, 1);
            this.layoutTable.Controls.Add(this.tbBron, 1, 1);
            this.layoutTable.Controls.Add(this.partsStrip, 0, 2);
            this.layoutTable.Controls.Add(this.dgvParts, 0, 3);
            this.layoutTable.Controls.Add(this.lblResult, 0, 4);
            this.layoutTable.Controls.Add(this.dgvResult, 0, 5);
            this.layoutTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutTable.Location = new System.Drawing.Point(0, 31);
            this.layoutTable.Name = "layoutTable";
            this.layoutTable.Padding = new System.Windows.Forms.Padding(6);
            this.layoutTable.RowCount = 6;
            this.layoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.layoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.layoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.layoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.layoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.layoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.layoutTable.Size = new System.Drawing.Size(620, 489);
            this.layoutTable.TabIndex = 1;
            // 
            // lblName
            // 
            this.lblName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblName.AutoSize = true;
            this.lblName.Name = "lblName";
            this.lblName.Text = "Naam";
            // 
            // _TbName
            // 
            this._TbName.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TbName.Name = "_TbName";
            this._TbName.TabIndex = 0;
            this._TbName.TextChanged += new System.EventHandler(this.Value_Changed);
            // 
            // lblBron
            // 
            this.lblBron.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblBron.AutoSize = true;
            this.lblBron.Name = "lblBron";
            this.lblBron.Text = "Bron";
            // 
            // tbBron
            // 
            this.tbBron.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbBron.Name = "tbBron";
            this.tbBron.ReadOnly = true;
            this.tbBron.TabStop = false;
            // 
            // partsStrip
            // 
            this.layoutTable.SetColumnSpan(this.partsStrip, 2);
            this.partsStrip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.partsStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.partsStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.partsStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddPart,
            this.btnDeletePart});
            this.partsStrip.Name = "partsStrip";
            // 
            // btnAddPart
            // 
            this.btnAddPart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddPart.Image = global::TorvoVo.Properties.Resources.AddRecordStof;
            this.btnAddPart.ImageTransparentColor = System.Drawing.Color.White;
            this.btnAddPart.Name = "btnAddPart";
            this.btnAddPart.Size = new System.Drawing.Size(28, 28);
            this.btnAddPart.Text = "Voeg een stof aan het mengsel toe";
            this.btnAddPart.Click += new System.EventHandler(this.BtnAddPart_Click);
            // 
            // btnDeletePart
            // 
            this.btnDeletePart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDeletePart.Image = global::TorvoVo.Properties.Resources.DelRecordStof;
            this.btnDeletePart.ImageTransparentColor = System.Drawing.Color.White;
            this.btnDeletePart.Name = "btnDeletePart";
            this.btnDeletePart.Size = new System.Drawing.Size(28, 28);
            this.btnDeletePart.Text = "Verwijder de geselecteerde stof uit het mengsel";
            this.btnDeletePart.Click += new System.EventHandler(this.BtnDeletePart_Click);
            // 
            // dgvParts
            // 
            this.dgvParts.AllowUserToAddRows = false;
            this.dgvParts.AllowUserToDeleteRows = false;
            this.dgvParts.AllowUserToResizeRows = false;
            this.dgvParts.AutoGenerateColumns = false;
            this.dgvParts.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvParts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colStof,
            this.colFractie});
            this.layoutTable.SetColumnSpan(this.dgvParts, 2);
            this.dgvParts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvParts.MultiSelect = false;
            this.dgvParts.Name = "dgvParts";
            this.dgvParts.RowHeadersVisible = false;
            this.dgvParts.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvParts.TabIndex = 1;
            this.dgvParts.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.DgvParts_DataError);
            // 
            // colStof
            // 
            this.colStof.DataPropertyName = "Name";
            this.colStof.FillWeight = 70F;
            this.colStof.HeaderText = "Stof";
            this.colStof.Name = "colStof";
            // 
            // colFractie
            // 
            this.colFractie.DataPropertyName = "Fractie";
            this.colFractie.FillWeight = 30F;
            this.colFractie.HeaderText = "Massafractie (%)";
            this.colFractie.Name = "colFractie";
            this.colFractie.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // lblResult
            // 
            this.lblResult.AutoSize = true;
            this.layoutTable.SetColumnSpan(this.lblResult, 2);
            this.lblResult.Name = "lblResult";
            this.lblResult.Padding = new System.Windows.Forms.Padding(0, 8, 0, 2);
            this.lblResult.Text = "Berekende eigenschappen";
            // 
            // dgvResult
            // 
            this.dgvResult.AllowUserToAddRows = false;
            this.dgvResult.AllowUserToDeleteRows = false;
            this.dgvResult.AllowUserToResizeRows = false;
            this.dgvResult.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvResult.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colProperty,
            this.colValue,
            this.colUnit});
            this.layoutTable.SetColumnSpan(this.dgvResult, 2);
            this.dgvResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvResult.Name = "dgvResult";
            this.dgvResult.ReadOnly = true;
            this.dgvResult.RowHeadersVisible = false;
            this.dgvResult.TabStop = false;
            // 
            // colProperty
            // 
            this.colProperty.FillWeight = 50F;
            this.colProperty.HeaderText = "Eigenschap";
            this.colProperty.Name = "colProperty";
            this.colProperty.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colValue
            // 
            this.colValue.FillWeight = 30F;
            this.colValue.HeaderText = "Waarde";
            this.colValue.Name = "colValue";
            this.colValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colUnit
            // 
            this.colUnit.FillWeight = 20F;
            this.colUnit.HeaderText = "Eenheid";
            this.colUnit.Name = "colUnit";
            this.colUnit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // MCMixtureEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(620, 520);
            this.Controls.Add(this.layoutTable);
            this.Controls.Add(this._EditStrip);
            this.Name = "MCMixtureEdit";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Mengsel";
            this._EditStrip.ResumeLayout(false);
            this._EditStrip.PerformLayout();
            this.layoutTable.ResumeLayout(false);
            this.layoutTable.PerformLayout();
            this.partsStrip.ResumeLayout(false);
            this.partsStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvParts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvResult)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public System.Windows.Forms.ToolStrip _EditStrip;
        private System.Windows.Forms.ToolStripButton btnAccept;
        private System.Windows.Forms.ToolStripButton btnCancel;
        private System.Windows.Forms.TableLayoutPanel layoutTable;
        private System.Windows.Forms.Label lblName;
        public System.Windows.Forms.TextBox _TbName;
        private System.Windows.Forms.Label lblBron;
        private System.Windows.Forms.TextBox tbBron;
        private System.Windows.Forms.ToolStrip partsStrip;
        private System.Windows.Forms.ToolStripButton btnAddPart;
        private System.Windows.Forms.ToolStripButton btnDeletePart;
        private System.Windows.Forms.DataGridView dgvParts;
        private System.Windows.Forms.DataGridViewComboBoxColumn colStof;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFractie;
        private System.Windows.Forms.Label lblResult;
        private System.Windows.Forms.DataGridView dgvResult;
        private System.Windows.Forms.DataGridViewTextBoxColumn colProperty;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn colUnit;
    }
}
