/*
 * Probes the local BioScan port once, while the form is built, and shows the result as an image
 * and a sentence.
 */
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using BioScan.Properties;

namespace BioScan.Forms
{
    /// <summary>
    /// Says whether the BioScan channel answers, that is whether a TCP connection to this machine's
    /// channel port opens.
    /// </summary>
    public class frmStatus : Form
    {
        private PictureBox picStatus;
        private Label lblStatus;

        public frmStatus()
        {
            InitializeComponent();
            bool answers;
            try
            {
                // The client is disposed right after Connect. Only whether the connection opens is
                // tested; nothing is sent.
                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, MainConstants.PORT);
                }
                answers = true;
            }
            catch (SocketException)
            {
                // Only a SocketException means no answer. Any other exception escapes the
                // constructor.
                answers = false;
            }
            picStatus.Image = answers ? Resources.connectivity_yes : Resources.connectivity_no;
            lblStatus.Text = "The BioScan channel " + (answers ? "answers" : "does not answer") + " on port " + MainConstants.PORT + ".";
        }

        private void InitializeComponent()
        {
            picStatus = new PictureBox { Name = "picStatus", Location = new Point(20, 20), Size = new Size(48, 48), SizeMode = PictureBoxSizeMode.Zoom };
            lblStatus = new Label { Name = "lblStatus", Location = new Point(80, 35), Size = new Size(260, 40) };
            Controls.AddRange(new Control[] { picStatus, lblStatus });
            ClientSize = new Size(360, 90);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            Name = "frmStatus";
            Text = "BioScan status";
        }
    }
}
