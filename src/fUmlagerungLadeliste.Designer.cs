namespace PocketCalnorix
{
    partial class fUmlagerungLadeliste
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btAbbrechen = new System.Windows.Forms.Button();
            this.btBuchen = new System.Windows.Forms.Button();
            this.edArtikel = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.laInfo = new System.Windows.Forms.TextBox();
            this.edSeriennummer = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.edStellplatzZiel = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.edMenge = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.edStellplatzQuell = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.edVKMasseinheit = new System.Windows.Forms.TextBox();
            this.btnLesenPaketNrListe = new System.Windows.Forms.Button();
            this.edPaket = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.edArtikelToScan = new System.Windows.Forms.TextBox();
            this.edStellplatzToScan = new System.Windows.Forms.TextBox();
            this.btnNext = new System.Windows.Forms.Button();
            this.edArtikelbeschreibung = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btAbbrechen
            // 
            this.btAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btAbbrechen.Location = new System.Drawing.Point(539, 218);
            this.btAbbrechen.Name = "btAbbrechen";
            this.btAbbrechen.Size = new System.Drawing.Size(96, 25);
            this.btAbbrechen.TabIndex = 38;
            this.btAbbrechen.Text = "Ende";
            this.btAbbrechen.Click += new System.EventHandler(this.btAbbrechen_Click);
            // 
            // btBuchen
            // 
            this.btBuchen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btBuchen.Location = new System.Drawing.Point(3, 218);
            this.btBuchen.Name = "btBuchen";
            this.btBuchen.Size = new System.Drawing.Size(530, 25);
            this.btBuchen.TabIndex = 37;
            this.btBuchen.Text = "Umbuchen";
            this.btBuchen.Click += new System.EventHandler(this.btBuchen_Click);
            // 
            // edArtikel
            // 
            this.edArtikel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.edArtikel.Location = new System.Drawing.Point(75, 58);
            this.edArtikel.Name = "edArtikel";
            this.edArtikel.Size = new System.Drawing.Size(560, 23);
            this.edArtikel.TabIndex = 1;
            this.edArtikel.GotFocus += new System.EventHandler(this.edTextbox_GotFocus);
            this.edArtikel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edArtikel_KeyPress);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 16);
            this.label1.Text = "Artikel";
            // 
            // laInfo
            // 
            this.laInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.laInfo.BackColor = System.Drawing.SystemColors.Info;
            this.laInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.laInfo.Location = new System.Drawing.Point(3, 245);
            this.laInfo.Name = "laInfo";
            this.laInfo.ReadOnly = true;
            this.laInfo.Size = new System.Drawing.Size(632, 23);
            this.laInfo.TabIndex = 75;
            this.laInfo.TabStop = false;
            // 
            // edSeriennummer
            // 
            this.edSeriennummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.edSeriennummer.Location = new System.Drawing.Point(75, 109);
            this.edSeriennummer.Name = "edSeriennummer";
            this.edSeriennummer.Size = new System.Drawing.Size(560, 23);
            this.edSeriennummer.TabIndex = 2;
            this.edSeriennummer.GotFocus += new System.EventHandler(this.edTextbox_GotFocus);
            this.edSeriennummer.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edSeriennummer_KeyPress);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 111);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 16);
            this.label2.Text = "Seriennr.";
            // 
            // edStellplatzZiel
            // 
            this.edStellplatzZiel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.edStellplatzZiel.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.edStellplatzZiel.Location = new System.Drawing.Point(75, 165);
            this.edStellplatzZiel.Name = "edStellplatzZiel";
            this.edStellplatzZiel.ReadOnly = true;
            this.edStellplatzZiel.Size = new System.Drawing.Size(560, 23);
            this.edStellplatzZiel.TabIndex = 4;
            this.edStellplatzZiel.GotFocus += new System.EventHandler(this.edTextbox_GotFocus);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 167);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 16);
            this.label3.Text = "Zu Stellpl.";
            // 
            // edMenge
            // 
            this.edMenge.Location = new System.Drawing.Point(75, 192);
            this.edMenge.Name = "edMenge";
            this.edMenge.Size = new System.Drawing.Size(55, 23);
            this.edMenge.TabIndex = 3;
            this.edMenge.GotFocus += new System.EventHandler(this.edTextbox_GotFocus);
            this.edMenge.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edMenge_KeyPress);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(3, 194);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(63, 16);
            this.label4.Text = "Menge";
            // 
            // edStellplatzQuell
            // 
            this.edStellplatzQuell.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.edStellplatzQuell.Location = new System.Drawing.Point(158, 136);
            this.edStellplatzQuell.Name = "edStellplatzQuell";
            this.edStellplatzQuell.Size = new System.Drawing.Size(477, 23);
            this.edStellplatzQuell.TabIndex = 0;
            this.edStellplatzQuell.GotFocus += new System.EventHandler(this.edTextbox_GotFocus);
            this.edStellplatzQuell.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edStellplatzQuell_KeyPress);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(3, 138);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(69, 16);
            this.label5.Text = "Von Stellpl.";
            // 
            // edVKMasseinheit
            // 
            this.edVKMasseinheit.AcceptsReturn = true;
            this.edVKMasseinheit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.edVKMasseinheit.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.edVKMasseinheit.Location = new System.Drawing.Point(136, 192);
            this.edVKMasseinheit.Name = "edVKMasseinheit";
            this.edVKMasseinheit.ReadOnly = true;
            this.edVKMasseinheit.Size = new System.Drawing.Size(499, 23);
            this.edVKMasseinheit.TabIndex = 83;
            this.edVKMasseinheit.TabStop = false;
            // 
            // btnLesenPaketNrListe
            // 
            this.btnLesenPaketNrListe.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLesenPaketNrListe.Location = new System.Drawing.Point(158, 4);
            this.btnLesenPaketNrListe.Name = "btnLesenPaketNrListe";
            this.btnLesenPaketNrListe.Size = new System.Drawing.Size(477, 23);
            this.btnLesenPaketNrListe.TabIndex = 119;
            this.btnLesenPaketNrListe.Text = "Auswahl";
            this.btnLesenPaketNrListe.Click += new System.EventHandler(this.btnLesenPaketNrListe_Click);
            // 
            // edPaket
            // 
            this.edPaket.Location = new System.Drawing.Point(75, 4);
            this.edPaket.Name = "edPaket";
            this.edPaket.ReadOnly = true;
            this.edPaket.Size = new System.Drawing.Size(77, 23);
            this.edPaket.TabIndex = 118;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(3, 7);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(56, 16);
            this.label6.Text = "PaketNr.";
            // 
            // edArtikelToScan
            // 
            this.edArtikelToScan.AcceptsReturn = true;
            this.edArtikelToScan.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.edArtikelToScan.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.edArtikelToScan.Location = new System.Drawing.Point(75, 31);
            this.edArtikelToScan.Name = "edArtikelToScan";
            this.edArtikelToScan.ReadOnly = true;
            this.edArtikelToScan.Size = new System.Drawing.Size(532, 23);
            this.edArtikelToScan.TabIndex = 126;
            this.edArtikelToScan.TabStop = false;
            // 
            // edStellplatzToScan
            // 
            this.edStellplatzToScan.AcceptsReturn = true;
            this.edStellplatzToScan.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.edStellplatzToScan.Location = new System.Drawing.Point(75, 136);
            this.edStellplatzToScan.Name = "edStellplatzToScan";
            this.edStellplatzToScan.ReadOnly = true;
            this.edStellplatzToScan.Size = new System.Drawing.Size(77, 23);
            this.edStellplatzToScan.TabIndex = 133;
            this.edStellplatzToScan.TabStop = false;
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.Location = new System.Drawing.Point(613, 31);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(22, 23);
            this.btnNext.TabIndex = 140;
            this.btnNext.Text = "Ü";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // edArtikelbeschreibung
            // 
            this.edArtikelbeschreibung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.edArtikelbeschreibung.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.edArtikelbeschreibung.Location = new System.Drawing.Point(75, 82);
            this.edArtikelbeschreibung.Name = "edArtikelbeschreibung";
            this.edArtikelbeschreibung.ReadOnly = true;
            this.edArtikelbeschreibung.Size = new System.Drawing.Size(560, 23);
            this.edArtikelbeschreibung.TabIndex = 147;
            // 
            // fUmlagerungLadeliste
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.ControlBox = false;
            this.Controls.Add(this.edArtikelbeschreibung);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.edStellplatzToScan);
            this.Controls.Add(this.edArtikelToScan);
            this.Controls.Add(this.btnLesenPaketNrListe);
            this.Controls.Add(this.edPaket);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.edVKMasseinheit);
            this.Controls.Add(this.edStellplatzQuell);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.edMenge);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.edStellplatzZiel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.edSeriennummer);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.laInfo);
            this.Controls.Add(this.btAbbrechen);
            this.Controls.Add(this.btBuchen);
            this.Controls.Add(this.edArtikel);
            this.Controls.Add(this.label1);
            this.KeyPreview = true;
            this.Name = "fUmlagerungLadeliste";
            this.Text = "Umlagerung für Ladeliste";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.fUmlagerungLadeliste_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btAbbrechen;
        private System.Windows.Forms.Button btBuchen;
        private System.Windows.Forms.TextBox edArtikel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox laInfo;
        private System.Windows.Forms.TextBox edSeriennummer;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox edStellplatzZiel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox edMenge;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox edStellplatzQuell;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox edVKMasseinheit;
        private System.Windows.Forms.Button btnLesenPaketNrListe;
        private System.Windows.Forms.TextBox edPaket;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox edArtikelToScan;
        private System.Windows.Forms.TextBox edStellplatzToScan;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.TextBox edArtikelbeschreibung;
    }
}
