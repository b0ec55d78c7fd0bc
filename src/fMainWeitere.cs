/*
 * Opens a menu of further functions, where each button shows a sub-form modally and returns to
 * this menu when it closes. The menu holds no state of its own; Zurück just closes it.
 */
namespace PocketCalnorix
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>Zusatzfunktionen: the second menu with Stellplatzinfo and Umlagerung für Ladeliste.</summary>
    public class fMainWeitere : Form
    {
        private IContainer components = null;
        private Button btStellplatzinfo;
        private Button btUmlagerungLadeliste;
        private Button btClose;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btStellplatzinfo = new System.Windows.Forms.Button();
            this.btUmlagerungLadeliste = new System.Windows.Forms.Button();
            this.btClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btStellplatzinfo
            // 
            this.btStellplatzinfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btStellplatzinfo.Location = new System.Drawing.Point(3, 28);
            this.btStellplatzinfo.Name = "btStellplatzinfo";
            this.btStellplatzinfo.Size = new System.Drawing.Size(628, 30);
            this.btStellplatzinfo.TabIndex = 1;
            this.btStellplatzinfo.Text = "Stellplatzinfo";
            this.btStellplatzinfo.Click += new System.EventHandler(this.btStellplatzinfo_Click);
            // 
            // btUmlagerungLadeliste
            // 
            this.btUmlagerungLadeliste.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btUmlagerungLadeliste.Location = new System.Drawing.Point(3, 60);
            this.btUmlagerungLadeliste.Name = "btUmlagerungLadeliste";
            this.btUmlagerungLadeliste.Size = new System.Drawing.Size(628, 30);
            this.btUmlagerungLadeliste.TabIndex = 2;
            this.btUmlagerungLadeliste.Text = "Umlagerung für Ladeliste";
            this.btUmlagerungLadeliste.Click += new System.EventHandler(this.btUmlagerungLadeliste_Click);
            // 
            // btClose
            // 
            this.btClose.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btClose.Location = new System.Drawing.Point(3, 227);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(628, 26);
            this.btClose.TabIndex = 3;
            this.btClose.Text = "Zurück";
            this.btClose.Click += new System.EventHandler(this.btClose_Click);
            // 
            // fMainWeitere
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.ControlBox = false;
            this.Controls.Add(this.btUmlagerungLadeliste);
            this.Controls.Add(this.btStellplatzinfo);
            this.Controls.Add(this.btClose);
            this.Name = "fMainWeitere";
            this.Text = "Zusatzfunktionen";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.fMainWeitere_Load);
            this.ResumeLayout(false);
        }

        public fMainWeitere()
        {
            this.InitializeComponent();
        }

        private void fMainWeitere_Load(object sender, EventArgs e)
        {
            uCalnorix.scaleControls(this, this.Controls);
        }

        private void btStellplatzinfo_Click(object sender, EventArgs e)
        {
            using fStellplatzinfo f = new fStellplatzinfo();
            // The using declaration disposes the sub-form when this handler ends, after ShowDialog
            // has returned, so every click gets a fresh instance.
            f.ShowDialog();
        }

        private void btUmlagerungLadeliste_Click(object sender, EventArgs e)
        {
            using fUmlagerungLadeliste f = new fUmlagerungLadeliste();
            f.ShowDialog();
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            // If this menu was opened with ShowDialog, closing it this way gives the caller
            // DialogResult.Cancel.
            this.Close();
        }
    }
}
