// Stand-in for the ERP client library's forms: a plain sign-in dialog checked against the users
// of the stand-in server's store, the error dialog and the bin info form; see README.
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Pocket.ACS.Radix.LagerNS;

namespace Pocket.ACS.Radix
{
    public class fACSLogin : Form
    {
        private Label label1;
        private Label label2;
        private TextBox edBenutzer;
        private TextBox edPasswort;
        private Button btAnmelden;
        private Button btAbbrechen;
        private Button btConfig;
        private TextBox laInfo;
        private readonly Form oConfigForm;

        /// <summary>Signs in; true when a user of the store gave the right password.</summary>
        public static bool Execute(Form inConfigForm, string inVersion, bool inFlag)
        {
            using (inConfigForm)
            using (fACSLogin f = new fACSLogin(inConfigForm, inVersion))
            {
                return f.ShowDialog() == DialogResult.OK;
            }
        }

        private fACSLogin(Form inConfigForm, string inVersion)
        {
            InitializeComponent();
            oConfigForm = inConfigForm;
            Text = "Anmeldung V: " + inVersion;
            edBenutzer.Text = CommonSetting.Current?.User ?? "";
            laInfo.Text = "Benutzer und Passwort eingeben";
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            label2 = new Label();
            edBenutzer = new TextBox();
            edPasswort = new TextBox();
            btAnmelden = new Button();
            btAbbrechen = new Button();
            btConfig = new Button();
            laInfo = new TextBox();
            SuspendLayout();
            // 
            // label1
            // 
            label1.Location = new Point(3, 11);
            label1.Name = "label1";
            label1.Size = new Size(70, 16);
            label1.Text = "Benutzer";
            // 
            // edBenutzer
            // 
            edBenutzer.Location = new Point(80, 8);
            edBenutzer.Name = "edBenutzer";
            edBenutzer.Size = new Size(200, 23);
            edBenutzer.TabIndex = 0;
            // 
            // label2
            // 
            label2.Location = new Point(3, 40);
            label2.Name = "label2";
            label2.Size = new Size(70, 16);
            label2.Text = "Passwort";
            // 
            // edPasswort
            // 
            edPasswort.Location = new Point(80, 37);
            edPasswort.Name = "edPasswort";
            edPasswort.PasswordChar = '*';
            edPasswort.Size = new Size(200, 23);
            edPasswort.TabIndex = 1;
            edPasswort.KeyPress += new KeyPressEventHandler(edPasswort_KeyPress);
            // 
            // btAnmelden
            // 
            btAnmelden.Location = new Point(3, 68);
            btAnmelden.Name = "btAnmelden";
            btAnmelden.Size = new Size(130, 25);
            btAnmelden.TabIndex = 2;
            btAnmelden.Text = "Anmelden";
            btAnmelden.Click += new EventHandler(btAnmelden_Click);
            // 
            // btAbbrechen
            // 
            btAbbrechen.DialogResult = DialogResult.Cancel;
            btAbbrechen.Location = new Point(139, 68);
            btAbbrechen.Name = "btAbbrechen";
            btAbbrechen.Size = new Size(100, 25);
            btAbbrechen.TabIndex = 3;
            btAbbrechen.Text = "Abbrechen";
            // 
            // btConfig
            // 
            btConfig.Location = new Point(245, 68);
            btConfig.Name = "btConfig";
            btConfig.Size = new Size(35, 25);
            btConfig.TabIndex = 4;
            btConfig.Text = "C";
            btConfig.Click += new EventHandler(btConfig_Click);
            // 
            // laInfo
            // 
            laInfo.BackColor = SystemColors.Info;
            laInfo.Location = new Point(3, 99);
            laInfo.Name = "laInfo";
            laInfo.ReadOnly = true;
            laInfo.Size = new Size(277, 23);
            laInfo.TabStop = false;
            // 
            // fACSLogin
            // 
            AcceptButton = btAnmelden;
            CancelButton = btAbbrechen;
            ClientSize = new Size(285, 127);
            ControlBox = false;
            Controls.Add(label1);
            Controls.Add(edBenutzer);
            Controls.Add(label2);
            Controls.Add(edPasswort);
            Controls.Add(btAnmelden);
            Controls.Add(btAbbrechen);
            Controls.Add(btConfig);
            Controls.Add(laInfo);
            Name = "fACSLogin";
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
            PerformLayout();
        }

        private void btAnmelden_Click(object sender, EventArgs e)
        {
            try
            {
                BenutzerNS.Benutzer oBenutzer = Store.Aktuell.liBenutzer.FirstOrDefault(q => string.Equals(q.Code, edBenutzer.Text.Trim(), StringComparison.OrdinalIgnoreCase) && q.Passwort == edPasswort.Text);
                if (oBenutzer == null)
                {
                    laInfo.Text = "Benutzer oder Passwort falsch";
                    edPasswort.Text = "";
                    edPasswort.Focus();
                    return;
                }
                CommonSetting.Current.User = oBenutzer.Code;
                CommonSetting.Current.UserID = oBenutzer.Benutzerid;
                CommonSetting.Current.oUserContext = new BenutzerNS.UserContext { UserCode = oBenutzer.Code };
                DialogResult = DialogResult.OK;
            }
            catch (Exception err)
            {
                // The data file named by the service address could not be read.
                laInfo.Text = err.Message;
            }
        }

        private void edPasswort_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                btAnmelden_Click(sender, e);
        }

        private void btConfig_Click(object sender, EventArgs e)
        {
            oConfigForm.ShowDialog();
        }
    }

    public class fError : Form
    {
        private TextBox laMeldung;
        private TextBox edDetail;
        private Button btOK;

        public fError(string inMeldung, string inDetail, string inTitel)
        {
            InitializeComponent();
            Text = inTitel;
            laMeldung.Text = inMeldung;
            edDetail.Text = inDetail;
        }

        private void InitializeComponent()
        {
            laMeldung = new TextBox();
            edDetail = new TextBox();
            btOK = new Button();
            SuspendLayout();
            // 
            // laMeldung
            // 
            laMeldung.BackColor = SystemColors.Info;
            laMeldung.ForeColor = Color.FromArgb(192, 0, 0);
            laMeldung.Location = new Point(3, 5);
            laMeldung.Name = "laMeldung";
            laMeldung.ReadOnly = true;
            laMeldung.Size = new Size(380, 23);
            laMeldung.TabStop = false;
            // 
            // edDetail
            // 
            edDetail.Location = new Point(3, 33);
            edDetail.Multiline = true;
            edDetail.Name = "edDetail";
            edDetail.ReadOnly = true;
            edDetail.Size = new Size(380, 80);
            edDetail.TabStop = false;
            // 
            // btOK
            // 
            btOK.DialogResult = DialogResult.OK;
            btOK.Location = new Point(3, 119);
            btOK.Name = "btOK";
            btOK.Size = new Size(380, 25);
            btOK.TabIndex = 0;
            btOK.Text = "OK";
            // 
            // fError
            // 
            AcceptButton = btOK;
            ClientSize = new Size(388, 149);
            ControlBox = false;
            Controls.Add(laMeldung);
            Controls.Add(edDetail);
            Controls.Add(btOK);
            Name = "fError";
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
            PerformLayout();
        }
    }

    /// <summary>Bin info: scan a bin of the standard depot, the grid lists its stock.</summary>
    public class fACSStellplatzinfo : Form
    {
        private Label label1;
        private TextBox edStellplatz;
        private TextBox laInfo;
        private DataGrid Grid;
        private DataTable taBestand;
        private Button btEnde;

        public fACSStellplatzinfo()
        {
            InitializeComponent();
            ActiveControl = edStellplatz;
            laInfo.Text = "Stellplatz scannen";
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            edStellplatz = new TextBox();
            laInfo = new TextBox();
            Grid = new DataGrid();
            taBestand = new DataTable();
            btEnde = new Button();
            SuspendLayout();
            // 
            // label1
            // 
            label1.Location = new Point(3, 11);
            label1.Name = "label1";
            label1.Size = new Size(63, 16);
            label1.Text = "Stellplatz";
            // 
            // edStellplatz
            // 
            edStellplatz.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            edStellplatz.Location = new Point(75, 8);
            edStellplatz.Name = "edStellplatz";
            edStellplatz.Size = new Size(558, 23);
            edStellplatz.TabIndex = 0;
            edStellplatz.KeyPress += new KeyPressEventHandler(edStellplatz_KeyPress);
            // 
            // laInfo
            // 
            laInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            laInfo.BackColor = SystemColors.Info;
            laInfo.ForeColor = Color.FromArgb(192, 0, 0);
            laInfo.Location = new Point(3, 37);
            laInfo.Name = "laInfo";
            laInfo.ReadOnly = true;
            laInfo.Size = new Size(630, 23);
            laInfo.TabStop = false;
            // 
            // taBestand
            // 
            taBestand.Columns.Add("Artikel");
            taBestand.Columns.Add("Seriennr.");
            taBestand.Columns.Add("Menge");
            taBestand.Columns.Add("Eingang");
            taBestand.TableName = "Bestand";
            // 
            // Grid
            // 
            Grid.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            Grid.Location = new Point(3, 66);
            Grid.Name = "Grid";
            Grid.PreferredColumnWidth = 150;
            Grid.ReadOnly = true;
            Grid.RowHeadersVisible = false;
            Grid.Size = new Size(630, 320);
            Grid.TabStop = false;
            Grid.DataSource = taBestand;
            // 
            // btEnde
            // 
            btEnde.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            btEnde.Location = new Point(3, 392);
            btEnde.Name = "btEnde";
            btEnde.Size = new Size(630, 25);
            btEnde.TabIndex = 1;
            btEnde.Text = "Ende";
            btEnde.Click += new EventHandler(btEnde_Click);
            // 
            // fACSStellplatzinfo
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(638, 455);
            ControlBox = false;
            Controls.Add(label1);
            Controls.Add(edStellplatz);
            Controls.Add(laInfo);
            Controls.Add(Grid);
            Controls.Add(btEnde);
            Name = "fACSStellplatzinfo";
            Text = "Stellplatzinfo";
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>The article's text in a grid row.</summary>
        protected virtual string SetArtikelbeschreibung(Stellplatzsumme inStellplatzsumme)
        {
            return inStellplatzsumme?.Artikel?.Artkode ?? "";
        }

        private void edStellplatz_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\r')
                return;
            taBestand.Rows.Clear();
            Stellplatz oStellplatz = null;
            LagerNS.ServiceResult oResult = LagerProxy.Try(q => q.GetStellplatz(edStellplatz.Text, CommonSetting.Current.DepotIDStandard, ref oStellplatz));
            Stellplatzsumme[] liStellplatzsumme = null;
            if (oResult.ResultOK)
                oResult = LagerProxy.Try(q => q.GetStellplatzsummeList(new StellplatzlisteFilter { Stplid = oStellplatz.Stplid }, ref liStellplatzsumme));
            if (!oResult.ResultOK)
            {
                laInfo.Text = Common.GetErrorFromServiceResult(oResult, "DE");
                edStellplatz.Text = "";
                return;
            }
            edStellplatz.Text = oStellplatz.Stplkode;
            foreach (Stellplatzsumme oSumme in liStellplatzsumme)
                taBestand.Rows.Add(SetArtikelbeschreibung(oSumme), oSumme.Seriennummer?.Snseriennummer ?? "", oSumme.Menge.ToString("0.###"), oSumme.Eingangsdatum.ToShortDateString());
            // Binding anew makes the grid show the rows just added.
            Grid.DataSource = null;
            Grid.DataSource = taBestand;
            laInfo.Text = liStellplatzsumme.Length == 0 ? "Stellplatz ist leer" : "Bestandszeilen: " + liStellplatzsumme.Length;
            edStellplatz.Focus();
            edStellplatz.SelectAll();
        }

        private void btEnde_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
