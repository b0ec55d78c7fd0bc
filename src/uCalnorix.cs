/*
 * Turns scanned barcode text into EAN128Barcode objects, builds protocol texts tagged with the
 * running assembly's version, and rescales WinForms controls. Scaling reads the static
 * PocketCalnorixTechnik.Settings, which PocketCalnorixTechnikSettings fills from the config
 * sections "Layout" and "Server". Settings must be assigned before scaleControls can do anything
 * beyond its anchor check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using Pocket.ACS.Radix;
using Pocket.ACS.Radix.StammdatenNS;

namespace PocketCalnorix
{
    public static class uCalnorix
    {
        public static string GetProtokollZusatztext(string inText)
        {
            return string.Format("PDA:{0} - {1}", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), inText);
            
        }


        public static EAN128Barcode DecodeBarcodeCalnorix(string inValue)
        {
            // These defaults are returned as they are for null or empty input: Art 1, Kodex
            // holding the raw input, and Herstellerdatum set to DateTime.MinValue, meaning no
            // date.
            var barcode = new EAN128Barcode
            {
                Art = 1,
                Kodex = inValue,
                Herstellerdatum = DateTime.MinValue
            };

            if (!string.IsNullOrEmpty(inValue))
            {
                if (inValue.StartsWith("(01)"))
                {
                    // For input starting with "(01)", the default object is dropped completely and
                    // the proxy's DecodeEAN128 result is returned in its place.
                    barcode = Pocket.ACS.Radix.StammdatenProxy.TryGeneric<EAN128Barcode>(q => q.DecodeEAN128(inValue));
                }
                else
                {
                    // Other input is read as dash-separated fields. For example, "AB-12-SN7" gives
                    // Kodex "AB12" and Snnummer "SN7". With a single field, Kodex stays the whole
                    // input.
                    List<string> teile = inValue.Split('-').ToList();
                    if (teile.Count  > 1)
                    {
                        barcode.Kodex = teile[0] + teile[1];
                    }
                    if (teile.Count > 2)
                    {
                        barcode.Snnummer = teile[2];
                    }
                    if (teile.Count > 5)
                    {
                        var datum = teile[5];
                        if (!string.IsNullOrEmpty(datum) && datum.Length == 8)
                        {
                            // The sixth field is read as yyyyMMdd. A non-numeric part makes
                            // Convert throw, and an impossible month or day makes the DateTime
                            // constructor throw. Neither exception is caught here.
                            barcode.Herstellerdatum = new DateTime(Convert.ToInt32(datum.Substring(0, 4)), Convert.ToInt32(datum.Substring(4, 2)), Convert.ToInt32(datum.Substring(6, 2)));
                        }

                    }
                }


            }

            return barcode;
        }

        public static void scaleControls(Form inSender, Control.ControlCollection inControls)
        {
            // Delegates to the single-argument overload, so the form's own Controls collection is
            // what gets scaled.
            scaleControls(inSender);
        }

        /*
        * Diese Routine skaliert alle Controls vom übergebenen Sender
        * 
        * @param inSender  sender Parameter
        */


        public static void scaleControls(Control inSender)
        {
            //  beim Skalieren muss der Bottom anchor entfernt werden, da er zu einem Anheben des Controls auf Weite des Inhalts fuehrt
            //  Anchor-Control kovertieren, da bottom anchor das Control nach oben gehen laesst, wenn die Bildschirmgroesse 
            //  skaliert wird, da es mit der TOP-Position addiert wird
            foreach (object ctl in inSender.Controls)
            {
                // The check covers only this level's direct children, and Panels are skipped. It
                // runs before the Settings null check, so a bottom-anchored child throws even when
                // no scaling happens.
                if (ctl is Control && !(ctl is Panel))
                    if ((((Control)ctl).Anchor & AnchorStyles.Bottom) == AnchorStyles.Bottom)       // bottom anchor
                        throw new Exception("Bottom anchor darf beim Skalieren nicht verwendet werden!");
            }

            if (PocketCalnorixTechnik.Settings == null)
                return;

            // A factor of 1 scales nothing and only sizes the form. A factor of zero or below
            // matches neither branch, so nothing is done.
            if (PocketCalnorixTechnik.Settings.ScaleFaktor == 1)
            {
                if (inSender is Form)
                {
                    ((Form)inSender).WindowState = FormWindowState.Maximized;
                    // The form stays maximized unless Aufloesung is 1 or 2. Those values switch it
                    // to Normal with a fixed size.
                    if (PocketCalnorixTechnik.Settings.Aufloesung == 1)
                    {
                        ((Form)inSender).WindowState = FormWindowState.Normal;
                        inSender.Size = new System.Drawing.Size() { Width = 480, Height = 640 };
                    }
                    else if (PocketCalnorixTechnik.Settings.Aufloesung == 2)
                    {
                        ((Form)inSender).WindowState = FormWindowState.Normal;
                        inSender.Size = new System.Drawing.Size() { Width = 240, Height = 295 };
                    }
                }
            }
            else if (PocketCalnorixTechnik.Settings.ScaleFaktor > 1)
            {
                ArrangedElementCollection cc = inSender.Controls;
                foreach (object o in cc)
                {
                    if (o is Control)
                    {
                        Control ct = o as Control;

                        if (!(ct is DataGrid))
                        {

                            // wrapper for scaling
                            ct.Top = ct.Top * PocketCalnorixTechnik.Settings.ScaleFaktor;
                            // Only the height is scaled here; the width depends on the anchor
                            // tests below. With factor 2, Top 20 and Height 15 become Top 40 and
                            // Height 30.
                            ct.Size = new System.Drawing.Size(ct.Size.Width, (ct.Size.Height * PocketCalnorixTechnik.Settings.ScaleFaktor));

                            // Only left-anchored controls with Left above 10 are moved. With
                            // factor 2, Left 20 and Width 100 without a right anchor become Left
                            // 40 and Width 200. With a right anchor, Width instead becomes 100 -
                            // 20 = 80.
                            if (ct.Left > 10 && (ct.Anchor & AnchorStyles.Left) == AnchorStyles.Left)
                            {
                                if ((ct.Anchor & AnchorStyles.Right) == AnchorStyles.Right)
                                {
                                    ct.Width = ct.Width - ct.Left;
                                }
                                else
                                {
                                    ct.Width = ct.Width * PocketCalnorixTechnik.Settings.ScaleFaktor;
                                }
                                ct.Left = ct.Left * PocketCalnorixTechnik.Settings.ScaleFaktor;
                            }
                            else
                            {
                                // Controls at Left 10 or less keep their Left position. Their
                                // width is scaled unless they are right-anchored.
                                if ((ct.Anchor & AnchorStyles.Right) != AnchorStyles.Right)
                                {
                                    ct.Width = ct.Width * PocketCalnorixTechnik.Settings.ScaleFaktor;
                                }
                            }

                        }
                        else
                        {
                            // A DataGrid keeps its own position and size. Only its column widths
                            // are multiplied.
                            foreach (DataGridTableStyle dgTStyle in (ct as DataGrid).TableStyles)
                            {
                                foreach (DataGridColumnStyle dgCSTyle in dgTStyle.GridColumnStyles)
                                {
                                    dgCSTyle.Width = dgCSTyle.Width * PocketCalnorixTechnik.Settings.ScaleFaktor;
                                }
                            }
                        }

                        try
                        {
                            // panel wird nicht skaliert
                            if (!(ct is Panel))
                            {
                                ct.Font = new System.Drawing.Font(ct.Font.Name, ct.Font.Size * PocketCalnorixTechnik.Settings.ScaleFaktor, ct.Font.Style);
                            }
                        }
                        // ct might be a bitmap and throws exception when setting
                        catch { }

                        // Recursion scales nested children in their parent's coordinates. A child
                        // control is handled once for each container level it sits under.
                        if (ct.Controls != null && ct.Controls.Count > 0)
                        {
                            scaleControls(ct);
                        }
                    }
                }
            }

        }

    }

    public class PocketCalnorixTechnikSettings : CommonSetting
    {
        /// <summary>
        /// These defaults stay in place whenever a config read or parse fails in ReadSettings.
        /// </summary>
        public int ScaleFaktor = 1;
        public bool UmbuchungBeiAuslieferung = true;
        public string DepotIDWareneingang = "";

        protected override void ReadSettings()
        {
            base.ReadSettings();
            try
            {
                // The comparison is case-sensitive. Only the exact value "FALSE" disables the
                // option, and any other value, "false" included, enables it.
                this.UmbuchungBeiAuslieferung = ACS.Config.ReadConfig("Server", "UmbuchungBeiAuslieferung") != "FALSE";
            }
            catch { }

            try
            {
                // If the value does not parse, the catch keeps the previous ScaleFaktor instead of
                // failing.
                this.ScaleFaktor = int.Parse(ACS.Config.ReadConfig("Layout", "ScaleFaktor", "1"));
            }
            catch { }
            try
            {
                // Aufloesung is read from the key "Aufloesungsart". Its values 1 and 2 choose the
                // fixed form sizes in scaleControls.
                this.Aufloesung = int.Parse(ACS.Config.ReadConfig("Layout", "Aufloesungsart", "0"));
            }
            catch { }
        }

        protected override void WriteSettings()
        {
            base.WriteSettings();
            // The flag is written as "TRUE" or "FALSE", which ReadSettings turns back into the
            // same bool.
            ACS.Config.WriteConfig("Layout", "ScaleFaktor", this.ScaleFaktor.ToString());
            if (this.UmbuchungBeiAuslieferung)
                ACS.Config.WriteConfig("Server", "UmbuchungBeiAuslieferung", "TRUE");
            else
                ACS.Config.WriteConfig("Server", "UmbuchungBeiAuslieferung", "FALSE");
        }
    }

    public static class PocketCalnorixTechnik
    {
        /// <summary>
        /// This field is null until it is assigned. scaleControls reads it on every call and
        /// returns early while it is null.
        /// </summary>
        public static PocketCalnorixTechnikSettings Settings;
    }
}
