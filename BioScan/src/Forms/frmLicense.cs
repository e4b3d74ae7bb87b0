/*
 * Runs licence activation on the UI thread. The Activate click calls ActivateLicense, which makes
 * two HTTP calls in order. Every outcome, whether a refusal, a success or an exception, becomes
 * text in the status label. The ini file is written last, so a refusal or a failure leaves it
 * unchanged.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;
using BioScan.Util;
using Newtonsoft.Json;

namespace BioScan.Forms
{
    /// <summary>
    /// Licence activation window, shown when the licence check refuses. Activate asks the licensing
    /// server whether the branch (when a branch code is given) or else the hospital is known, then
    /// sends this machine's details with the licence number for validation. Only on a yes is the
    /// licence written to Bioscan.ini, where confirm reads it.
    /// </summary>
    public class frmLicense : Form
    {
        /// <summary>
        /// The file lives under CommonApplicationData, so every Windows user of this machine reads
        /// and writes the same file.
        /// </summary>
        private readonly IniFile iniFile = new IniFile(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
                                                       @"\Fensavik\fensavikLicMgt\" + "Bioscan.ini");
        private TextBox txtHospitalCode;
        private TextBox txtBranchCode;
        private TextBox txtLicenseNumber;
        private Button btnActivate;
        private Label lblStatus;

        public frmLicense()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            txtHospitalCode = new TextBox { Name = "txtHospitalCode", Location = new Point(140, 20), Width = 220 };
            txtBranchCode = new TextBox { Name = "txtBranchCode", Location = new Point(140, 55), Width = 220 };
            txtLicenseNumber = new TextBox { Name = "txtLicenseNumber", Location = new Point(140, 90), Width = 220 };
            btnActivate = new Button { Name = "btnActivate", Text = "Activate", Location = new Point(140, 125), Width = 100 };
            btnActivate.Click += btnActivate_Click;
            lblStatus = new Label { Name = "lblStatus", Location = new Point(20, 165), Size = new Size(340, 60) };

            Controls.Add(new Label { Text = "Hospital code", Location = new Point(20, 23), AutoSize = true });
            Controls.Add(new Label { Text = "Branch code", Location = new Point(20, 58), AutoSize = true });
            Controls.Add(new Label { Text = "Licence number", Location = new Point(20, 93), AutoSize = true });
            Controls.AddRange(new Control[] { txtHospitalCode, txtBranchCode, txtLicenseNumber, btnActivate, lblStatus });
            AcceptButton = btnActivate;
            ClientSize = new Size(380, 240);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Name = "frmLicense";
            Text = "BioScan licence activation";
        }

        /// <summary>
        /// Any exception thrown while activating ends here. It is logged and shown, and the form
        /// stays open so the user can try again.
        /// </summary>
        private void btnActivate_Click(object sender, EventArgs e)
        {
            try
            {
                lblStatus.Text = ActivateLicense();
            }
            catch (Exception ex)
            {
                Logger.Log("License Error: " + ex.Message);
                lblStatus.Text = "Activation failed: " + ex.Message;
            }
        }

        private string ActivateLicense()
        {
            string hospitalCode = txtHospitalCode.Text.Trim();
            string branchCode = txtBranchCode.Text.Trim();
            string licenseNumber = txtLicenseNumber.Text.Trim();
            // A licence number and at least one code are required. Hospital "" with branch "B2"
            // passes; both codes empty does not.
            if (licenseNumber == "" || (hospitalCode == "" && branchCode == ""))
                return "Enter a hospital or branch code and the licence number.";

            var dbcon = new Dbcon();
            var http = new Stringifiers();
            // The branch code takes precedence. With hospital "H1" and branch "B2", both calls go
            // to the branch endpoints and the message says "Branch B2". Both codes are still sent
            // in the model.
            bool branch = branchCode != "";
            string place = branch ? "Branch " + branchCode : "Hospital " + hospitalCode;
            string known = http.HttpSendToServer(new Uri(branch ? dbcon.branchConn(branchCode) : dbcon.hospConn(hospitalCode)),
                MainConstants.HttpActions.GET.ToString(), null, "");
            if (!IsYes(known))
                return place + " is not known to the licensing server: " + known;

            // IpAddress is the first IPv4 address DNS returns for the host name. MacAddress comes
            // from the first interface that is up and not loopback, in the order the system lists
            // them. Either is null when nothing qualifies. PhysicalAddress.ToString gives bare hex
            // digits without separators.
            var model = new LicensingModel
            {
                IpAddress = Dns.GetHostEntry(Dns.GetHostName()).AddressList
                    .FirstOrDefault(ip => ip.AddressFamily == AddressFamily.InterNetwork)?.ToString(),
                MacAddress = NetworkInterface.GetAllNetworkInterfaces()
                    .FirstOrDefault(nic => nic.OperationalStatus == OperationalStatus.Up && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    ?.GetPhysicalAddress().ToString(),
                HospitalCode = hospitalCode,
                BranchCode = branchCode,
                LicenseNumber = licenseNumber,
                processorid = HostHardwareInfo.GetProcessorId(),
                serialnumber = HostHardwareInfo.GetBoardSerialNumber(),
                systemname = Environment.MachineName
            };
            string answer = http.HttpSendToServer(new Uri(branch ? dbcon.validatebranchlic() : dbcon.validatehospitallic()),
                MainConstants.HttpActions.POST.ToString(), JsonConvert.SerializeObject(model), "");
            if (!IsYes(answer))
                return "The licensing server refused licence " + licenseNumber + " for " + place + ": " + answer;

            iniFile.Write("MAN", "NL", licenseNumber);
            // LIC holds the result of Encdec.EncdecEncrypt for "True", not the word itself.
            iniFile.Write("MAN", "LIC", Encdec.EncdecEncrypt("True"));
            return "Licence " + licenseNumber + " is activated. Restart the BioScan service to use it.";
        }

        /// <summary>
        /// bool.TryParse ignores case, so "True" or " true " count as yes. "yes", "1", empty text
        /// and null (through ?.) do not.
        /// </summary>
        private static bool IsYes(string answer)
        {
            return bool.TryParse(answer?.Trim(), out bool yes) && yes;
        }
    }
}
