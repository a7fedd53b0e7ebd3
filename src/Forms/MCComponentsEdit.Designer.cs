namespace TorvoVo.Forms
{
    partial class MCComponentsEdit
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
            this.propertyTable = new System.Windows.Forms.TableLayoutPanel();
            this.lblName = new System.Windows.Forms.Label();
            this._TbName = new System.Windows.Forms.TextBox();
            this.lblBron = new System.Windows.Forms.Label();
            this.tbBron = new System.Windows.Forms.TextBox();
            this._EditStrip.SuspendLayout();
            this.propertyTable.SuspendLayout();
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
            // propertyTable
            // 
            this.propertyTable.AutoScroll = true;
            this.propertyTable.ColumnCount = 3;
            this.propertyTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 220F));
            this.propertyTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.propertyTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.propertyTable.Controls.Add(this.lblName, 0, 0);
            this.propertyTable.Controls.Add(this._TbName, 1, 0);
            this.propertyTable.Controls.Add(this.lblBron, 0, 1);
            this.propertyTable.Controls.Add(this.tbBron, 1, 1);
            this.propertyTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyTable.Location = new System.Drawing.Point(0, 31);
            this.propertyTable.Name = "propertyTable";
            this.propertyTable.Padding = new System.Windows.Forms.Padding(6);
            this.propertyTable.RowCount = 2;
            this.propertyTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.propertyTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.propertyTable.Size = new System.Drawing.Size(620, 489);
            this.propertyTable.TabIndex = 1;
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
            this.propertyTable.SetColumnSpan(this._TbName, 2);
            this._TbName.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TbName.Name = "_TbName";
            this._TbName.TabIndex = 0;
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
            // MCComponentsEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(620, 520);
            this.Controls.Add(this.propertyTable);
            this.Controls.Add(this._EditStrip);
            this.Name = "MCComponentsEdit";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Stof";
            this._EditStrip.ResumeLayout(false);
            this._EditStrip.PerformLayout();
            this.propertyTable.ResumeLayout(false);
            this.propertyTable.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public System.Windows.Forms.ToolStrip _EditStrip;
        private System.Windows.Forms.ToolStripButton btnAccept;
        private System.Windows.Forms.ToolStripButton btnCancel;
        private System.Windows.Forms.TableLayoutPanel propertyTable;
        private System.Windows.Forms.Label lblName;
        public System.Windows.Forms.TextBox _TbName;
        private System.Windows.Forms.Label lblBron;
        private System.Windows.Forms.TextBox tbBron;
    }
}
