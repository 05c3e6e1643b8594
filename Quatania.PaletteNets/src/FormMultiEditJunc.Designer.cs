namespace Quatania.PaletteNets
{
    partial class FormMultiEditJunc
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
            this.panelMain = new System.Windows.Forms.Panel();
            this.cb_tipo = new System.Windows.Forms.ComboBox();
            this.b_cancel = new System.Windows.Forms.Button();
            this.b_ok = new System.Windows.Forms.Button();
            this.gb_spessori = new System.Windows.Forms.GroupBox();
            this.tb_base = new System.Windows.Forms.TextBox();
            this.tb_wall = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.gb_forma = new System.Windows.Forms.GroupBox();
            this.tb_dimy = new System.Windows.Forms.TextBox();
            this.tb_dimx = new System.Windows.Forms.TextBox();
            this.cb_shape = new System.Windows.Forms.ComboBox();
            this.l_dimy = new System.Windows.Forms.Label();
            this.l_dimx = new System.Windows.Forms.Label();
            this.gb_caratteristiche = new System.Windows.Forms.GroupBox();
            this.b_fittingType = new System.Windows.Forms.Button();
            this.tb_desc = new System.Windows.Forms.TextBox();
            this.cb_blocco = new System.Windows.Forms.ComboBox();
            this.cb_material = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.l_fittingType = new System.Windows.Forms.Label();
            this.l_desc = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.gb_spostamenti = new System.Windows.Forms.GroupBox();
            this.tb_stretch = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tb_updown = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panelMain.SuspendLayout();
            this.gb_spessori.SuspendLayout();
            this.gb_forma.SuspendLayout();
            this.gb_caratteristiche.SuspendLayout();
            this.gb_spostamenti.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelMain.Controls.Add(this.cb_tipo);
            this.panelMain.Controls.Add(this.b_cancel);
            this.panelMain.Controls.Add(this.b_ok);
            this.panelMain.Controls.Add(this.gb_spessori);
            this.panelMain.Controls.Add(this.label7);
            this.panelMain.Controls.Add(this.gb_forma);
            this.panelMain.Controls.Add(this.gb_caratteristiche);
            this.panelMain.Controls.Add(this.gb_spostamenti);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(241, 468);
            this.panelMain.TabIndex = 0;
            // 
            // cb_tipo
            // 
            this.cb_tipo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_tipo.FormattingEnabled = true;
            this.cb_tipo.Location = new System.Drawing.Point(118, 15);
            this.cb_tipo.Name = "cb_tipo";
            this.cb_tipo.Size = new System.Drawing.Size(110, 21);
            this.cb_tipo.TabIndex = 6;
            // 
            // b_cancel
            // 
            this.b_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.b_cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.b_cancel.Image = global::Quatania.PaletteNets.Properties.Resources.cancel;
            this.b_cancel.Location = new System.Drawing.Point(127, 424);
            this.b_cancel.Name = "b_cancel";
            this.b_cancel.Size = new System.Drawing.Size(101, 31);
            this.b_cancel.TabIndex = 5;
            this.b_cancel.UseVisualStyleBackColor = true;
            // 
            // b_ok
            // 
            this.b_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.b_ok.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.b_ok.Image = global::Quatania.PaletteNets.Properties.Resources.ok;
            this.b_ok.Location = new System.Drawing.Point(11, 424);
            this.b_ok.Name = "b_ok";
            this.b_ok.Size = new System.Drawing.Size(101, 31);
            this.b_ok.TabIndex = 4;
            this.b_ok.UseVisualStyleBackColor = true;
            // 
            // gb_spessori
            // 
            this.gb_spessori.Controls.Add(this.tb_base);
            this.gb_spessori.Controls.Add(this.tb_wall);
            this.gb_spessori.Controls.Add(this.label6);
            this.gb_spessori.Controls.Add(this.label5);
            this.gb_spessori.Location = new System.Drawing.Point(11, 345);
            this.gb_spessori.Name = "gb_spessori";
            this.gb_spessori.Size = new System.Drawing.Size(217, 71);
            this.gb_spessori.TabIndex = 3;
            this.gb_spessori.TabStop = false;
            this.gb_spessori.Text = "Spessori";
            // 
            // tb_base
            // 
            this.tb_base.Location = new System.Drawing.Point(107, 43);
            this.tb_base.Name = "tb_base";
            this.tb_base.Size = new System.Drawing.Size(102, 20);
            this.tb_base.TabIndex = 1;
            // 
            // tb_wall
            // 
            this.tb_wall.Location = new System.Drawing.Point(107, 18);
            this.tb_wall.Name = "tb_wall";
            this.tb_wall.Size = new System.Drawing.Size(102, 20);
            this.tb_wall.TabIndex = 0;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 46);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(48, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Base [m]";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 21);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(51, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Pareti [m]";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label7.Location = new System.Drawing.Point(15, 18);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(94, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "Tipo da modificare";
            // 
            // gb_forma
            // 
            this.gb_forma.Controls.Add(this.tb_dimy);
            this.gb_forma.Controls.Add(this.tb_dimx);
            this.gb_forma.Controls.Add(this.cb_shape);
            this.gb_forma.Controls.Add(this.l_dimy);
            this.gb_forma.Controls.Add(this.l_dimx);
            this.gb_forma.Location = new System.Drawing.Point(11, 241);
            this.gb_forma.Name = "gb_forma";
            this.gb_forma.Size = new System.Drawing.Size(217, 101);
            this.gb_forma.TabIndex = 2;
            this.gb_forma.TabStop = false;
            this.gb_forma.Text = "Forma";
            // 
            // tb_dimy
            // 
            this.tb_dimy.Location = new System.Drawing.Point(107, 73);
            this.tb_dimy.Name = "tb_dimy";
            this.tb_dimy.Size = new System.Drawing.Size(102, 20);
            this.tb_dimy.TabIndex = 2;
            // 
            // tb_dimx
            // 
            this.tb_dimx.Location = new System.Drawing.Point(107, 49);
            this.tb_dimx.Name = "tb_dimx";
            this.tb_dimx.Size = new System.Drawing.Size(102, 20);
            this.tb_dimx.TabIndex = 1;
            // 
            // cb_shape
            // 
            this.cb_shape.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_shape.FormattingEnabled = true;
            this.cb_shape.Location = new System.Drawing.Point(9, 19);
            this.cb_shape.Name = "cb_shape";
            this.cb_shape.Size = new System.Drawing.Size(200, 21);
            this.cb_shape.TabIndex = 0;
            // 
            // l_dimy
            // 
            this.l_dimy.AutoSize = true;
            this.l_dimy.Location = new System.Drawing.Point(6, 76);
            this.l_dimy.Name = "l_dimy";
            this.l_dimy.Size = new System.Drawing.Size(52, 13);
            this.l_dimy.TabIndex = 0;
            this.l_dimy.Text = "Dim Y [m]";
            // 
            // l_dimx
            // 
            this.l_dimx.AutoSize = true;
            this.l_dimx.Location = new System.Drawing.Point(6, 52);
            this.l_dimx.Name = "l_dimx";
            this.l_dimx.Size = new System.Drawing.Size(52, 13);
            this.l_dimx.TabIndex = 0;
            this.l_dimx.Text = "Dim X [m]";
            // 
            // gb_caratteristiche
            // 
            this.gb_caratteristiche.Controls.Add(this.b_fittingType);
            this.gb_caratteristiche.Controls.Add(this.tb_desc);
            this.gb_caratteristiche.Controls.Add(this.cb_blocco);
            this.gb_caratteristiche.Controls.Add(this.cb_material);
            this.gb_caratteristiche.Controls.Add(this.label4);
            this.gb_caratteristiche.Controls.Add(this.l_fittingType);
            this.gb_caratteristiche.Controls.Add(this.l_desc);
            this.gb_caratteristiche.Controls.Add(this.label3);
            this.gb_caratteristiche.Location = new System.Drawing.Point(11, 123);
            this.gb_caratteristiche.Name = "gb_caratteristiche";
            this.gb_caratteristiche.Size = new System.Drawing.Size(217, 116);
            this.gb_caratteristiche.TabIndex = 1;
            this.gb_caratteristiche.TabStop = false;
            this.gb_caratteristiche.Text = "Caratteristiche";
            // 
            // b_fittingType
            // 
            this.b_fittingType.Location = new System.Drawing.Point(87, 92);
            this.b_fittingType.Name = "b_fittingType";
            this.b_fittingType.Size = new System.Drawing.Size(121, 20);
            this.b_fittingType.TabIndex = 3;
            this.b_fittingType.Text = "...";
            this.b_fittingType.UseVisualStyleBackColor = true;
            // 
            // tb_desc
            // 
            this.tb_desc.Location = new System.Drawing.Point(88, 66);
            this.tb_desc.Name = "tb_desc";
            this.tb_desc.Size = new System.Drawing.Size(121, 20);
            this.tb_desc.TabIndex = 2;
            // 
            // cb_blocco
            // 
            this.cb_blocco.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_blocco.FormattingEnabled = true;
            this.cb_blocco.Location = new System.Drawing.Point(88, 12);
            this.cb_blocco.Name = "cb_blocco";
            this.cb_blocco.Size = new System.Drawing.Size(121, 21);
            this.cb_blocco.TabIndex = 0;
            // 
            // cb_material
            // 
            this.cb_material.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_material.FormattingEnabled = true;
            this.cb_material.Location = new System.Drawing.Point(88, 39);
            this.cb_material.Name = "cb_material";
            this.cb_material.Size = new System.Drawing.Size(121, 21);
            this.cb_material.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 18);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(40, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Blocco";
            // 
            // l_fittingType
            // 
            this.l_fittingType.AutoSize = true;
            this.l_fittingType.Location = new System.Drawing.Point(6, 95);
            this.l_fittingType.Name = "l_fittingType";
            this.l_fittingType.Size = new System.Drawing.Size(73, 13);
            this.l_fittingType.TabIndex = 0;
            this.l_fittingType.Text = "Tipo raccordo";
            // 
            // l_desc
            // 
            this.l_desc.AutoSize = true;
            this.l_desc.Location = new System.Drawing.Point(6, 69);
            this.l_desc.Name = "l_desc";
            this.l_desc.Size = new System.Drawing.Size(62, 13);
            this.l_desc.TabIndex = 0;
            this.l_desc.Text = "Descrizione";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 43);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(50, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Materiale";
            // 
            // gb_spostamenti
            // 
            this.gb_spostamenti.Controls.Add(this.tb_stretch);
            this.gb_spostamenti.Controls.Add(this.label2);
            this.gb_spostamenti.Controls.Add(this.tb_updown);
            this.gb_spostamenti.Controls.Add(this.label1);
            this.gb_spostamenti.Location = new System.Drawing.Point(11, 42);
            this.gb_spostamenti.Name = "gb_spostamenti";
            this.gb_spostamenti.Size = new System.Drawing.Size(217, 75);
            this.gb_spostamenti.TabIndex = 0;
            this.gb_spostamenti.TabStop = false;
            this.gb_spostamenti.Text = "Spostamenti verticali";
            // 
            // tb_stretch
            // 
            this.tb_stretch.Location = new System.Drawing.Point(107, 48);
            this.tb_stretch.Name = "tb_stretch";
            this.tb_stretch.Size = new System.Drawing.Size(102, 20);
            this.tb_stretch.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(87, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Stira i fondi di [m]";
            // 
            // tb_updown
            // 
            this.tb_updown.Location = new System.Drawing.Point(107, 22);
            this.tb_updown.Name = "tb_updown";
            this.tb_updown.Size = new System.Drawing.Size(102, 20);
            this.tb_updown.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Trasla i nodi di [m]";
            // 
            // FormMultiEditJunc
            // 
            this.AcceptButton = this.b_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.b_cancel;
            this.ClientSize = new System.Drawing.Size(241, 468);
            this.Controls.Add(this.panelMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMultiEditJunc";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "FormMultiEditJunc";
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.gb_spessori.ResumeLayout(false);
            this.gb_spessori.PerformLayout();
            this.gb_forma.ResumeLayout(false);
            this.gb_forma.PerformLayout();
            this.gb_caratteristiche.ResumeLayout(false);
            this.gb_caratteristiche.PerformLayout();
            this.gb_spostamenti.ResumeLayout(false);
            this.gb_spostamenti.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.GroupBox gb_spessori;
        private System.Windows.Forms.TextBox tb_base;
        private System.Windows.Forms.TextBox tb_wall;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox gb_forma;
        private System.Windows.Forms.GroupBox gb_caratteristiche;
        private System.Windows.Forms.TextBox tb_desc;
        private System.Windows.Forms.ComboBox cb_material;
        private System.Windows.Forms.Label l_desc;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox gb_spostamenti;
        private System.Windows.Forms.TextBox tb_stretch;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tb_updown;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tb_dimy;
        private System.Windows.Forms.TextBox tb_dimx;
        private System.Windows.Forms.ComboBox cb_shape;
        private System.Windows.Forms.Label l_dimy;
        private System.Windows.Forms.Label l_dimx;
        private System.Windows.Forms.Button b_ok;
        private System.Windows.Forms.Button b_cancel;
        private System.Windows.Forms.ComboBox cb_blocco;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cb_tipo;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label l_fittingType;
        private System.Windows.Forms.Button b_fittingType;
    }
}
