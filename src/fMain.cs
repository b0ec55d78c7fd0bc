/*
 * Main menu form. On load it sets a certificate policy and loads settings. If no web service
 * address is set, it forces the config dialog. It then logs in, reads the current user into the
 * shared static oBenutzer, and stores the standard and goods-receipt depot IDs in the settings.
 * Any step it cannot recover from ends the process. After startup, each menu button opens one
 * modal sub-form, and the config button reopens settings and refreshes the header line.
 */
namespace PocketCalnorix
{
    using Pocket.ACS.Radix;
    using Pocket.ACS.Radix.BenutzerNS;
    using Pocket.ACS.Radix.LagerNS;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Net;
    using System.Reflection;
    using System.Security.Cryptography.X509Certificates;
    using System.Windows.Forms;

    public class fMain : Form
    {
        private Button btConfig;
        private Button btClose;
        private IContainer components = null!;
        private TextBox laInfo;
        /// <summary>
        /// Static so other forms can read the loaded user. It is reset to null on every load and
        /// set only through the ref parameter of GetBenutzer.
        /// </summary>
        public static Benutzer? oBenutzer;
        private Button btKommissionierung;
        private Button btnUmlagerungRetouren;
        private Button btnUmlagerung;
        private Button btnInventur;
        private Button btWareneingang;
        private Button btnUmbuchungProduktion;
        private Button btnZusatzfunktionen;

        public class TrustAllCertificatePolicy : ICertificatePolicy
        {
            public TrustAllCertificatePolicy()
            {
            }

            /// <summary>
            /// Accepts a certificate only when the reported problem code is 0. Any nonzero code
            /// rejects it, whatever the class name suggests.
            /// </summary>
            public bool CheckValidationResult(ServicePoint sp, X509Certificate cert, WebRequest req, int problem)
            {
                return problem == 0;
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Stacks the rows top to bottom: info line at y 5, buttons at 28, 60, 93, 125, 158 and
        /// 191, and Ende at 227. Inventur has no Anchor, so it keeps its 88-pixel width, while
        /// Zusatzfunktionen fills the rest of that row from x 97.
        /// </summary>
        private void InitializeComponent()
        {
            this.btConfig = new System.Windows.Forms.Button();
            this.btClose = new System.Windows.Forms.Button();
            this.laInfo = new System.Windows.Forms.TextBox();
            this.btKommissionierung = new System.Windows.Forms.Button();
            this.btWareneingang = new System.Windows.Forms.Button();
            this.btnUmlagerungRetouren = new System.Windows.Forms.Button();
            this.btnUmlagerung = new System.Windows.Forms.Button();
            this.btnInventur = new System.Windows.Forms.Button();
            this.btnUmbuchungProduktion = new System.Windows.Forms.Button();
            this.btnZusatzfunktionen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btConfig
            // 
            this.btConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btConfig.Location = new System.Drawing.Point(590, 5);
            this.btConfig.Name = "btConfig";
            this.btConfig.Size = new System.Drawing.Size(41, 19);
            this.btConfig.TabIndex = 76;
            this.btConfig.Text = "C";
            this.btConfig.Click += new System.EventHandler(this.btConfig_Click);
            // 
            // btClose
            // 
            this.btClose.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btClose.Location = new System.Drawing.Point(3, 227);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(628, 26);
            this.btClose.TabIndex = 75;
            this.btClose.Text = "Ende";
            this.btClose.Click += new System.EventHandler(this.btClose_Click);
            // 
            // laInfo
            // 
            this.laInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.laInfo.BackColor = System.Drawing.Color.Cornsilk;
            this.laInfo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.laInfo.Location = new System.Drawing.Point(3, 5);
            this.laInfo.Name = "laInfo";
            this.laInfo.ReadOnly = true;
            this.laInfo.Size = new System.Drawing.Size(581, 21);
            this.laInfo.TabIndex = 74;
            this.laInfo.TabStop = false;
            // 
            // btKommissionierung
            // 
            this.btKommissionierung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btKommissionierung.Location = new System.Drawing.Point(3, 60);
            this.btKommissionierung.Name = "btKommissionierung";
            this.btKommissionierung.Size = new System.Drawing.Size(628, 30);
            this.btKommissionierung.TabIndex = 77;
            this.btKommissionierung.Text = "Kommissionierung Ladeliste";
            this.btKommissionierung.Click += new System.EventHandler(this.btKommissionierung_Click);
            // 
            // btWareneingang
            // 
            this.btWareneingang.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btWareneingang.Location = new System.Drawing.Point(3, 28);
            this.btWareneingang.Name = "btWareneingang";
            this.btWareneingang.Size = new System.Drawing.Size(628, 30);
            this.btWareneingang.TabIndex = 78;
            this.btWareneingang.Text = "Umbuchung Wareneingang";
            this.btWareneingang.Click += new System.EventHandler(this.btWareneingang_Click);
            // 
            // btnUmlagerungRetouren
            // 
            this.btnUmlagerungRetouren.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUmlagerungRetouren.Location = new System.Drawing.Point(3, 125);
            this.btnUmlagerungRetouren.Name = "btnUmlagerungRetouren";
            this.btnUmlagerungRetouren.Size = new System.Drawing.Size(628, 30);
            this.btnUmlagerungRetouren.TabIndex = 79;
            this.btnUmlagerungRetouren.Text = "Umlagerung Retouren";
            this.btnUmlagerungRetouren.Click += new System.EventHandler(this.btnUmlagerungRetouren_Click);
            // 
            // btnUmlagerung
            // 
            this.btnUmlagerung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUmlagerung.Location = new System.Drawing.Point(3, 158);
            this.btnUmlagerung.Name = "btnUmlagerung";
            this.btnUmlagerung.Size = new System.Drawing.Size(628, 30);
            this.btnUmlagerung.TabIndex = 80;
            this.btnUmlagerung.Text = "Umlagerung";
            this.btnUmlagerung.Click += new System.EventHandler(this.btnUmlagerung_Click);
            // 
            // btnInventur
            // 
            this.btnInventur.Location = new System.Drawing.Point(3, 191);
            this.btnInventur.Name = "btnInventur";
            this.btnInventur.Size = new System.Drawing.Size(88, 30);
            this.btnInventur.TabIndex = 81;
            this.btnInventur.Text = "Inventur";
            this.btnInventur.Click += new System.EventHandler(this.btnInventur_Click);
            // 
            // btnUmbuchungProduktion
            // 
            this.btnUmbuchungProduktion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUmbuchungProduktion.Location = new System.Drawing.Point(3, 93);
            this.btnUmbuchungProduktion.Name = "btnUmbuchungProduktion";
            this.btnUmbuchungProduktion.Size = new System.Drawing.Size(628, 30);
            this.btnUmbuchungProduktion.TabIndex = 82;
            this.btnUmbuchungProduktion.Text = "Umbuchung Produktion";
            this.btnUmbuchungProduktion.Click += new System.EventHandler(this.btnUmbuchungProduktion_Click);
            // 
            // btnZusatzfunktionen
            // 
            this.btnZusatzfunktionen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZusatzfunktionen.Location = new System.Drawing.Point(97, 191);
            this.btnZusatzfunktionen.Name = "btnZusatzfunktionen";
            this.btnZusatzfunktionen.Size = new System.Drawing.Size(534, 30);
            this.btnZusatzfunktionen.TabIndex = 83;
            this.btnZusatzfunktionen.Text = "Zusatzfunktionen";
            this.btnZusatzfunktionen.Click += new System.EventHandler(this.btnZusatzfunktionen_Click);
            // 
            // fMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.ControlBox = false;
            this.Controls.Add(this.btnZusatzfunktionen);
            this.Controls.Add(this.btnUmbuchungProduktion);
            this.Controls.Add(this.btnInventur);
            this.Controls.Add(this.btnUmlagerung);
            this.Controls.Add(this.btnUmlagerungRetouren);
            this.Controls.Add(this.btWareneingang);
            this.Controls.Add(this.btKommissionierung);
            this.Controls.Add(this.btConfig);
            this.Controls.Add(this.btClose);
            this.Controls.Add(this.laInfo);
            this.Name = "fMain";
            this.Text = "Menü";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.fMain_Load);
            this.Activated += new System.EventHandler(this.fMain_Activated);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Only builds the controls. Settings, login and the user lookup run in fMain_Load.
        /// </summary>
        public fMain()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// The form hides its control box, so this button is the menu's exit. It kills the process
        /// instead of closing the form.
        /// </summary>
        private void btClose_Click(object sender, EventArgs e)
        {
            Process.GetCurrentProcess().Kill();
        }

        private void fMain_Load(object sender, EventArgs e)
        {
            // Set before any web service call below, so the login and proxy requests go through
            // this policy.
            ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();
            oBenutzer = null;
            // Settings are reloaded on every load and replace whatever
            // PocketCalnorixTechnik.Settings held before.
            PocketCalnorixTechnik.Settings = Common.LoadSettings<PocketCalnorixTechnikSettings>("PocketCalnorixTechnik");

            // Without a web service address nothing can be reached, so the config dialog is
            // forced. Cancelling it ends the process.
            if (string.IsNullOrEmpty(PocketCalnorixTechnik.Settings.WebService))
            {
                using fConfig c = new fConfig();
                if (c.ShowDialog() != DialogResult.OK)
                {
                    Process.GetCurrentProcess().Kill();
                    return;
                }
            }

            Common.SetFormSize(this);
            uCalnorix.scaleControls(this, this.Controls);

            // A failed login returns here and leaves the menu open with no user loaded and no
            // depot IDs set.
            if (!fACSLogin.Execute(new fConfig(), Assembly.GetExecutingAssembly().GetName().Version.ToString(), false))
            {
                return;
            }

            // Login can report success and still leave no user ID; that case ends the process.
            if (string.IsNullOrEmpty(PocketCalnorixTechnik.Settings.UserID))
            {
                Process.GetCurrentProcess().Kill();
                return;
            }

            this.laInfo.Text = $"V: {Assembly.GetExecutingAssembly().GetName().Version.ToString()}";

            string sError = "";
            string sError1 = "";
            oBenutzer = null;
            try
            {
                // On failure the error is shown and the config dialog reopens. This loops until
                // the lookup succeeds or the dialog is cancelled, which ends the process.
                var res = BenutzerProxy.Try(q => q.GetBenutzer(PocketCalnorixTechnik.Settings.User, ref oBenutzer));

                while (!res.ResultOK)
                {
                    MessageBox.Show(Common.GetErrorFromServiceResult(res, "DE"));
                    using fConfig c = new fConfig();
                    if (c.ShowDialog() != DialogResult.OK)
                    {
                        Process.GetCurrentProcess().Kill();
                        return;
                    }
                    res = BenutzerProxy.Try(q => q.GetBenutzer(PocketCalnorixTechnik.Settings.User, ref oBenutzer));

                }
                // Reached only when the lookup returned ResultOK; the null-forgiving operator
                // relies on that call having filled oBenutzer.
                this.laInfo.Text = $"{this.laInfo.Text} - {fMain.oBenutzer!.Name}";

                // Cleared first, so a failed lookup leaves an empty value instead of one from the
                // stored settings.
                PocketCalnorixTechnik.Settings.DepotIDStandard = "";
                var drD = LagerProxy.TryGeneric<Depot>(q => q.GetDepotAusKonfig("STANDARD"));
                if ((drD is not null) && drD.Result.ResultOK)
                {
                    PocketCalnorixTechnik.Settings.DepotIDStandard = drD.Depotid;
                }
                else
                {
                    // A missing standard depot is fatal: setting sError1 here triggers the error
                    // dialog and the process kill below.
                    sError1 = "Standarddepot in Webconfig nicht gesetzt";
                }

                // The goods-receipt depot defaults to the standard depot. If the WARENEINGANG
                // lookup fails, the default stays and nothing is reported.
                PocketCalnorixTechnik.Settings.DepotIDWareneingang = PocketCalnorixTechnik.Settings.DepotIDStandard;
                var drW = LagerProxy.TryGeneric<Depot>(q => q.GetDepotAusKonfig("WARENEINGANG"));
                if ((drW is not null) && drW.Result.ResultOK)
                {
                    PocketCalnorixTechnik.Settings.DepotIDWareneingang = drW.Depotid;
                }

            }
            catch (Exception err)
            {
                sError1 = "Interner Fehler...";
                sError = err.Message;
            }

            // Any text in sError1, from the depot lookup or an exception, shows fError with the
            // exception text as detail and then kills the process.
            if (sError1 != "")
            {
                fError f = new fError(sError1, sError, "Fehlermeldung");
                f.ShowDialog();
                Process.GetCurrentProcess().Kill();
            }
        }

        /// <summary>
        /// The header is rebuilt whatever the dialog returns. The user name is added only when a
        /// user was loaded.
        /// </summary>
        private void btConfig_Click(object sender, EventArgs e)
        {
            using fConfig c = new fConfig();
            c.ShowDialog();
            if (fMain.oBenutzer is not null)
            {
                this.laInfo.Text = $"V: {Assembly.GetExecutingAssembly().GetName().Version.ToString()} - {fMain.oBenutzer!.Name}";
            }
            else
            {
                this.laInfo.Text = $"V: {Assembly.GetExecutingAssembly().GetName().Version.ToString()}";
            }
        }

        /// <summary>
        /// Each menu button opens its screen modally, and the using declaration disposes the form
        /// once ShowDialog returns.
        /// </summary>
        private void btKommissionierung_Click(object sender, EventArgs e)
        {
            using fKommissionierung f = new fKommissionierung();
            f.ShowDialog();
        }

        private void btWareneingang_Click(object sender, EventArgs e)
        {
            using fWareneingang f = new fWareneingang();
            f.ShowDialog();
        }

        private void btnUmlagerungRetouren_Click(object sender, EventArgs e)
        {
            using fUmlagerungRetouren fUmlagerungRetouren = new fUmlagerungRetouren();
            fUmlagerungRetouren.ShowDialog();
        }

        private void btnUmlagerung_Click(object sender, EventArgs e)
        {
            using fUmlagerung fUmlagerung = new fUmlagerung();
            fUmlagerung.ShowDialog();
        }

        private void btnInventur_Click(object sender, EventArgs e)
        {
            using fInventur frm = new fInventur();
            frm.ShowDialog();
        }

        private void btnUmbuchungProduktion_Click(object sender, EventArgs e)
        {
            using fUmbuchungProduktion f = new fUmbuchungProduktion();
            f.ShowDialog();
        }

        private void fMain_Activated(object sender, EventArgs e)
        {
        }

        private void btnZusatzfunktionen_Click(object sender, EventArgs e)
        {
            using fMainWeitere frm = new fMainWeitere();
            frm.ShowDialog();
        }
    }
}
