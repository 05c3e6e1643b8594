namespace Quatania.PaletteNets
{
    partial class FormLinkSections
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tv_sec = new System.Windows.Forms.TreeView();
            this.b_cancel = new System.Windows.Forms.Button();
            this.b_ok = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.tv_sec);
            this.splitContainer1.Panel2.Controls.Add(this.b_cancel);
            this.splitContainer1.Panel2.Controls.Add(this.b_ok);
            this.splitContainer1.Size = new System.Drawing.Size(284, 211);
            this.splitContainer1.SplitterDistance = 182;
            this.splitContainer1.TabIndex = 0;
            // 
            // tv_sec
            // 
            this.tv_sec.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tv_sec.HideSelection = false;
            this.tv_sec.Location = new System.Drawing.Point(0, 0);
            this.tv_sec.Name = "tv_sec";
            this.tv_sec.Size = new System.Drawing.Size(284, 182);
            this.tv_sec.TabIndex = 0;
            // 
            // b_cancel
            // 
            this.b_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.b_cancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.b_cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.b_cancel.Image = global::Quatania.PaletteNets.Properties.Resources.cancel16;
            this.b_cancel.Location = new System.Drawing.Point(142, 0);
            this.b_cancel.Name = "b_cancel";
            this.b_cancel.Size = new System.Drawing.Size(142, 25);
            this.b_cancel.TabIndex = 1;
            this.b_cancel.UseVisualStyleBackColor = true;
            // 
            // b_ok
            // 
            this.b_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.b_ok.Dock = System.Windows.Forms.DockStyle.Left;
            this.b_ok.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.b_ok.Image = global::Quatania.PaletteNets.Properties.Resources.ok16;
            this.b_ok.Location = new System.Drawing.Point(0, 0);
            this.b_ok.Name = "b_ok";
            this.b_ok.Size = new System.Drawing.Size(142, 25);
            this.b_ok.TabIndex = 0;
            this.b_ok.UseVisualStyleBackColor = true;
            // 
            // FormLinkSections
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 211);
            this.Controls.Add(this.splitContainer1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLinkSections";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "FormLinkSections";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Button b_cancel;
        private System.Windows.Forms.Button b_ok;
        private System.Windows.Forms.TreeView tv_sec;
    }
}
