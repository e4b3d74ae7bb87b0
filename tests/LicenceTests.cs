/*
 * Runs the licence checks and the licence window against a licensing server that refuses every
 * machine, and checks that each route reports the refusal and stores nothing.
 */
using System;
using System.Windows.Forms;
using BioScan.Forms;
using BioScan.Util;
using Newtonsoft.Json;
using Xunit;

namespace BioScan.Tests
{
    /// <summary>The licence check and window against the licensing stand-in, which always refuses.</summary>
    public class LicenceTests
    {
        [Fact]
        public void LicenceCheckRefuses()
        {
            Assert.False(new LicenseChecker(Dbcon.uri).CheckMachineLicense().Success);
            // devicematch answers with text that Convert.ToBoolean must parse, so it has to be
            // True or False in any letter case, or the call throws.
            Assert.False(Convert.ToBoolean(Dbcon.devicematch(JsonConvert.SerializeObject(new deviceMatchModel { licensenumber = "LIC-1" }))));
            Assert.True(confirm.Licenseexpired("LIC-1"));
            Assert.Equal(0, confirm.expirycountdown());
        }

        [Fact]
        public void LicenceWindowShowsTheRefusal()
        {
            // The ini is opened before the click so the LIC key of section MAN can be read back
            // afterwards. An empty answer shows that the refused activation wrote no licence.
            var ini = new IniFile(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Fensavik\fensavikLicMgt\Bioscan.ini");
            using (var form = new frmLicense())
            {
                form.Show();
                form.Controls["txtHospitalCode"].Text = "H001";
                form.Controls["txtLicenseNumber"].Text = "LIC-1";
                ((Button)form.Controls["btnActivate"]).PerformClick();
                Assert.Contains("Hospital H001 is not known to the licensing server", form.Controls["lblStatus"].Text);
            }
            Assert.Equal("", ini.Read("MAN", "LIC"));
        }
    }
}
