namespace Quatania.PaletteNets
{
    partial class FormImposta3D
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
            this.ck_RamiAsse = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tb_CutOnFitting = new System.Windows.Forms.TextBox();
            this.b_ok = new System.Windows.Forms.Button();
            this.b_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ck_RamiAsse
            // 
            this.ck_RamiAsse.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ck_RamiAsse.Location = new System.Drawing.Point(8, 5);
            this.ck_RamiAsse.Name = "ck_RamiAsse";
            this.ck_RamiAsse.Size = new System.Drawing.Size(309, 24);
            this.ck_RamiAsse.TabIndex = 0;
            this.ck_RamiAsse.Text = "Estendi i rami fino in asse ai nodi";
            this.ck_RamiAsse.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(232, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Arretra rami in corrispondenza dei raccordi di [m]";
            // 
            // tb_CutOnFitting
            // 
            this.tb_CutOnFitting.Location = new System.Drawing.Point(264, 36);
            this.tb_CutOnFitting.Name = "tb_CutOnFitting";
            this.tb_CutOnFitting.Size = new System.Drawing.Size(53, 20);
            this.tb_CutOnFitting.TabIndex = 2;
            this.tb_CutOnFitting.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // b_ok
            // 
            this.b_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.b_ok.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.b_ok.Location = new System.Drawing.Point(83, 76);
            this.b_ok.Name = "b_ok";
            this.b_ok.Size = new System.Drawing.Size(75, 23);
            this.b_ok.TabIndex = 3;
            this.b_ok.Text = "OK";
            this.b_ok.UseVisualStyleBackColor = true;
            // 
            // b_cancel
            // 
            this.b_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.b_cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.b_cancel.Location = new System.Drawing.Point(164, 76);
            this.b_cancel.Name = "b_cancel";
            this.b_cancel.Size = new System.Drawing.Size(75, 23);
            this.b_cancel.TabIndex = 3;
            this.b_cancel.Text = "Annulla";
            this.b_cancel.UseVisualStyleBackColor = true;
            // 
            // FormImposta3D
            // 
            this.AcceptButton = this.b_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(323, 110);
            this.Controls.Add(this.tb_CutOnFitting);
            this.Controls.Add(this.b_cancel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ck_RamiAsse);
            this.Controls.Add(this.b_ok);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormImposta3D";
            this.ShowIcon = false;
            this.Text = "Impostazioni 3D";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox tb_CutOnFitting;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox ck_RamiAsse;
        private System.Windows.Forms.Button b_cancel;
        private System.Windows.Forms.Button b_ok;
    }
}
