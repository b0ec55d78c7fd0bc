/*
 * Form for storage-location info that only supplies the article description text the base form
 * displays. For a null summary or a missing article it returns an empty string. Otherwise it uses
 * the trimmed main-article code when one is set, else the trimmed article code. It then appends "
 * - " and the first German article text, falling back to the trimmed main-article name, then the
 * trimmed article name.
 */
using System.Linq;
using Pocket.ACS.Radix;

// ReSharper disable once CheckNamespace
namespace PocketCalnorix
{
	public class fStellplatzinfo : fACSStellplatzinfo
	{
		#region Fields

		//Required designer variable.
		private System.ComponentModel.Container components = null;

		#endregion

		#region Constructors & Destructors

		public fStellplatzinfo()
		{
			//Required for Windows Form Designer support
			InitializeComponent();
		}

		#endregion

		#region Rapid Application Development

		private void fStellplatzinfo_Load(object sender, System.EventArgs e)
		{
			uCalnorix.scaleControls(this, this.Controls);
		}

		#endregion

		#region Methods

		protected override string SetArtikelbeschreibung(Pocket.ACS.Radix.LagerNS.Stellplatzsumme inStellplatzsumme)
		{
			if (inStellplatzsumme != null && inStellplatzsumme.Artikel != null)
			{
				var artikel = inStellplatzsumme.Artikel;

				// Example: Artkode_Hauptartikel empty and Artkode "A1 " gives "A1"; with a German
				// text "Schraube" the result is "A1 - Schraube".
				var artikelbeschreibung = string.IsNullOrEmpty(artikel.Artkode_Hauptartikel)
					? artikel.Artkode.Trim()
					: artikel.Artkode_Hauptartikel.Trim();

				// If Artikeltexte is null, none of the fallback names are appended and only the
				// code is returned.
				if (artikel.Artikeltexte != null)
				{
					// Sprid is trimmed before the comparison, so padded language ids still match
					// "DE".
					var artikeltexte = artikel.Artikeltexte.Where(q => q.Sprid.Trim() == "DE").FirstOrDefault();
					if (artikeltexte != null)
					{
						artikelbeschreibung = artikelbeschreibung + " - " + artikeltexte.Artbezeichnungnohtml;
					}
					else if (!string.IsNullOrEmpty(artikel.Artbezeichnung_Hauptartikel))
					{
						artikelbeschreibung = artikelbeschreibung + " - " + artikel.Artbezeichnung_Hauptartikel.Trim();
					}
					else if (!string.IsNullOrEmpty(artikel.Artbezeichnung))
					{
						artikelbeschreibung = artikelbeschreibung + " - " + artikel.Artbezeichnung.Trim();
					}
				}

				return artikelbeschreibung;
			}
			else
			{
				return "";
			}
		}

		#endregion

		#region Rapid Application Management

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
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
			this.SuspendLayout();
			// 
			// fStellplatzinfo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.Name = "fStellplatzinfo";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.fStellplatzinfo_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
	}
}
