namespace MIVOBEX.SevkiyatIslemi.SevkiyatHazirlama
{
    partial class frmHazirlanacakSevkiyatlar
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
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.btnEkraniYenile = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "BAŞLA";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "KAPAT";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid1.Location = new System.Drawing.Point(0, 0);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new System.Drawing.Size(240, 233);
            this.dataGrid1.TabIndex = 0;
            this.dataGrid1.DoubleClick += new System.EventHandler(this.dataGrid1_DoubleClick);
            // 
            // btnEkraniYenile
            // 
            this.btnEkraniYenile.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnEkraniYenile.Location = new System.Drawing.Point(0, 233);
            this.btnEkraniYenile.Name = "btnEkraniYenile";
            this.btnEkraniYenile.Size = new System.Drawing.Size(240, 35);
            this.btnEkraniYenile.TabIndex = 1;
            this.btnEkraniYenile.Text = "EKRANI YENİLE";
            this.btnEkraniYenile.Click += new System.EventHandler(this.btnEkraniYenile_Click);
            // 
            // frmHazirlanacakSevkiyatlar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.dataGrid1);
            this.Controls.Add(this.btnEkraniYenile);
            this.Menu = this.mainMenu1;
            this.Name = "frmHazirlanacakSevkiyatlar";
            this.Text = "HAZIRLANACAK SEVKİYATLAR";
            this.Load += new System.EventHandler(this.frmHazirlanacakSevkiyatlar_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.DataGrid dataGrid1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.Button btnEkraniYenile;

    }
}
