/*
 * Watches how long this PC has gone without keyboard or mouse input and, on a timer, switches
 * uTorrent's Web UI upload and download limits between the "idle" and "busy" values typed into the
 * form. Each tick compares the idle seconds with the idle timeout and checks when another machine
 * last reported busy over UDP multicast. It sends a settings request only when the throttled state
 * must flip. Every settings change fetches a token over HTTP with basic credentials, then sends a
 * setsetting request that shares the same cookie container. When multicast is on, each tick
 * broadcasts this PC's status while a background thread records when any other session last said
 * it was busy. Settings live in the form's controls and are saved through IniFile to
 * AutoUTorrent.conf; a dirty flag drives the Save button and the prompt on close.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Diagnostics;

namespace AutoUTorrent
{
    /// <summary>
    /// Main window whose controls hold every setting; timer ticks, button clicks and the listener
    /// thread all read and write the fields below.
    /// </summary>
    public class Form1 : System.Windows.Forms.Form
	{
        /// <summary>
        /// Every multicast message starts with this prefix; the listener drops any datagram that
        /// does not begin with it, and the sender joins it to the other fields with commas.
        /// </summary>
        protected const string multicastHeader = "Autoutorrent:";
        /// <summary>
        /// Status word a peer sends when busy; any other status, such as "idle", leaves
        /// otherMachinesBusyAt unchanged.
        /// </summary>
        private const string multicastBusySignal = "busy";

        /// <summary>
        /// Random per-run id sent in each multicast so the listener can skip datagrams this
        /// instance sent itself.
        /// </summary>
        protected string sessionId;
        /// <summary>
        /// Written by the listener thread and read on each tick; starting at the file-time epoch
        /// makes the gap to now huge, so other machines count as idle until a busy message arrives.
        /// </summary>
        private DateTime otherMachinesBusyAt = DateTime.FromFileTime(0);
        /// <summary>
        /// Null while not listening; set by startListeningForMulticasts and cleared by
        /// stopListeningForMulticasts.
        /// </summary>
        private MulticastListener multicastListener;

        // idle state - if true, this PC is idle
        private volatile bool isIdle = false;

        // busy state - if true, UTorrent's speed is throttled
        private volatile bool throttled = false;

        // has the UI changed that requires saving the config?
        private bool configChanged = false;

        // cookies stored for session
        CookieContainer cookieJar = new CookieContainer();

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtIdleUploadSpeed;
		private System.Windows.Forms.TextBox txtIdleDownloadSpeed;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lblUserDescription;
		private System.Windows.Forms.TextBox txtUser;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Label lblPasswordDescription;
		private System.Windows.Forms.Label lblWebAddressDescription;
		private System.Windows.Forms.TextBox txtWebUIAddress;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtResponse;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox txtToken;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox txtUrl;
		private System.Windows.Forms.Label lblGuidCookie;
		private System.Windows.Forms.TextBox txtGuidCookie;
		private System.Windows.Forms.Label lblIdleForLabel;
		private System.Windows.Forms.Label lblIdleFor;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Label lblBandwidth;
		private System.Windows.Forms.Label lblBandwidthStatus;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.TextBox txtBusyDownloadSpeed;
		private System.Windows.Forms.TextBox txtBusyUploadSpeed;
		private System.Windows.Forms.Button btnSendBusy;
		private System.Windows.Forms.Button btnSendIdle;
		private System.Windows.Forms.CheckBox cbAutoMode;
		private System.Windows.Forms.TrackBar tbCheckInterval;
		private System.Windows.Forms.Label lblCheckIntervalDescription;
		private System.Windows.Forms.Button btnSaveConfig;
		private System.Windows.Forms.Label lblCheckIntervalValue;
		private System.Windows.Forms.Label lblIdleTimeoutValue;
		private System.Windows.Forms.Label lblIdleTimeoutDescription;
		private System.Windows.Forms.TrackBar tbIdleTimeout;
		private System.Windows.Forms.NotifyIcon notifyIcon1;
		private System.Windows.Forms.CheckBox cbShowNotifications;
		private System.Windows.Forms.TextBox txtActivity;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.CheckBox cbMulticastEnabled;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtMulticastIp;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtMulticastPort;

        /// <summary>
        /// Matches the Win32 LASTINPUTINFO layout; dwTime receives the tick count of the last input
        /// event.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct LastInputInfo
        {
            public uint cbSize;
            public uint dwTime;
        }

        /// <summary>
        /// Win32 call that fills the struct with the time of the last keyboard or mouse input.
        /// </summary>
        [DllImport("User32.dll")]
        static extern bool GetLastInputInfo(ref LastInputInfo plii);
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // The id must exist before the first tick or multicast, because every message carries
            // it and the listener compares against it.
            GenerateSessionId();
		}

        private void GenerateSessionId()
        {
            var random = new Random();
            var sessionUniqueIdentifier = new StringBuilder();
            // Builds 10 characters from codes 45 to 109, since Next(65) yields 0 to 64; the range
            // excludes the comma, code 44, so the id cannot break the listener's comma split.
            for (int i = 0; i < 10; i++)
            {
                var c = (char)(random.Next(65) + 45);
                sessionUniqueIdentifier.Append(c);
            }
            sessionId = sessionUniqueIdentifier.ToString();
        }

        /// <summary>
        /// Makes two HTTP calls, GetToken first and then a setsetting request carrying both rates
        /// as repeated s/v pairs; any failure throws to the caller, which then leaves throttled
        /// unchanged.
        /// </summary>
        private void SendRequestToUTorrent(int uploadSpeed, int downloadSpeed)
        {
            txtActivity.AppendText("Setting upload speed " + uploadSpeed + ", download speed " + downloadSpeed + "\r\n");
            string token = GetToken();
            // The Web UI address is used as a base and must end in a slash, as the default "/gui/"
            // does, for the query to attach to the right path.
            string cmd = txtWebUIAddress.Text + "?token=" + token + "&action=setsetting&s=max_ul_rate&v=" + uploadSpeed + "&s=max_dl_rate&v=" + downloadSpeed;
            MakeWebRequest(cmd);
        }

		/// <summary>
		/// Fetches token.html and takes the text between the first '&gt;' at or after index 9 and
		/// the next '&lt;'; for example, with '&gt;' at 20 and '&lt;' at 61 the token is the 40
		/// characters from 21 to 60.
		/// </summary>
		private string GetToken()
		{
            string cmd = txtWebUIAddress.Text + "token.html";
            string output = MakeWebRequest(cmd);

            int d1 = output.IndexOf(">", 9);
            int d2 = output.IndexOf("<", d1 + 1);
            string token = output.Substring(d1 + 1, d2 - d1 - 1);

            // Shown in the diagnostic panel only; the caller uses the returned value.
            txtToken.Text = token;

            return token;
		}

        /// <summary>
        /// Sends a GET with basic credentials and returns the whole body as text. It also copies
        /// the URL, the body and any GUID cookie into the diagnostic boxes. It runs on the UI
        /// thread and blocks until the response has been read.
        /// </summary>
        private string MakeWebRequest(string url)
        {
            txtUrl.Text = url;
            txtResponse.Text = "";

            StringBuilder sb = new StringBuilder();
            byte[] buf = new byte[8192];

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            // Sharing one container across calls keeps cookies set by an earlier response, such as
            // the token page, and sends them with later requests.
            request.CookieContainer = cookieJar;

            string authInfo = txtUser.Text + ":" + txtPassword.Text;
            // The basic credential is base64 of "user:password" encoded with the system default
            // code page.
            authInfo = Convert.ToBase64String(Encoding.Default.GetBytes(authInfo));

            request.Headers["Authorization"] = "Basic " + authInfo;

            HttpWebResponse response = (HttpWebResponse)request.GetResponse();

            Stream resSt = response.GetResponseStream();

            int count = 0;

            // Reads in 8 KB chunks until Read returns 0; ASCII decodes each byte on its own, so a
            // chunk boundary cannot split a character, though bytes above 127 become '?'.
            do
            {
                count = resSt.Read(buf, 0, buf.Length);
                if (count != 0)
                {
                    sb.Append(Encoding.ASCII.GetString(buf, 0, count));
                }
            }
            while (count > 0);

            string output = sb.ToString();
            txtResponse.Text = output;

            // If GUID cookie has been received, display it inside text box
            CookieCollection cookies = response.Cookies;
            foreach (Cookie aCookie in cookies)
            {
                if (aCookie.Name == "GUID")
                {
                    txtGuidCookie.Text = aCookie.Value;
                }
            }

            response.Close();

            return output;
        }

        // get the time since the last input (in milliseconds)
        public static uint GetIdleTime()
        {
            LastInputInfo lastInPut = new LastInputInfo();
            // The Win32 call requires cbSize to hold the struct's size before it fills dwTime.
            lastInPut.cbSize = (uint)Marshal.SizeOf(lastInPut);
            GetLastInputInfo(ref lastInPut);

            // Both values are millisecond tick counts, and uint subtraction wraps; if TickCount
            // has rolled over to 5,000 and the last input was at 4,294,966,296, the result is
            // still 6,000 ms.
            return ((uint)Environment.TickCount - lastInPut.dwTime);
        }

        private bool areOtherMachinesIdle()
        {
            // True when the last busy report from another session is older than the idle timeout;
            // with a 10 s timeout, a report 12 s ago gives idle, while one 8 s ago keeps this PC
            // throttled.
            return DateTime.Now.Subtract(otherMachinesBusyAt).TotalSeconds > tbIdleTimeout.Value;
        }

		/// <summary>
		/// Runs on the UI thread every timer1.Interval ms while Auto Mode is on: it updates the
		/// idle state, changes uTorrent's limits only on a state change, then broadcasts status.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
            try
            {
                // Keeps the log short by wiping it once it passes 100 lines.
                if (txtActivity.Lines.Length > 100)
                {
                    txtActivity.Clear();
                }
                // Converts milliseconds to whole seconds by truncating, so 10,999 ms counts as 10.
                UInt32 idleTime = GetIdleTime() / 1000;

                // The checks below use strict comparisons on both sides, so an idle time equal to
                // the timeout changes nothing; with a 10 s timeout the PC turns idle at 11 s and
                // busy again below 10 s.
                lblIdleFor.Text = String.Format("{0}",  idleTime);

                // set idleness status
                if (idleTime > tbIdleTimeout.Value && !isIdle)
                {
                    txtActivity.AppendText("This PC is now idle\r\n");
                    isIdle = true;
                }
                else if (idleTime < tbIdleTimeout.Value && isIdle)
                {
                    txtActivity.AppendText("This PC is now busy\r\n");
                    isIdle = false;
                }

                // set uTorrent's bandwidth settings
                if (throttled && isIdle && areOtherMachinesIdle())
                {
                    // Reached only while throttled, so the fast limits are sent once per
                    // transition instead of every tick; a failed send leaves throttled true and
                    // the next tick tries again.
                    txtActivity.AppendText("All PCs are now idle, speeding up uTorrent\r\n");
                    btnSendIdle_Click(null, null);
                }
                else if (!throttled && (!isIdle || !areOtherMachinesIdle()))
                {
                    // Because throttled starts false, the first tick with this PC or any peer busy
                    // sends the busy limits; after that this branch stays quiet until the idle
                    // branch clears the flag.
                    txtActivity.AppendText("At least one PC is busy, throttling uTorrent\r\n");
                    btnSendBusy_Click(null, null);
                }

                // Status is broadcast on every tick, not only on change, so peers keep refreshing
                // otherMachinesBusyAt for as long as this PC stays busy.
                if (cbMulticastEnabled.Checked)
                {
                    sendMulticast();
                }
            }
            catch (System.Exception ex)
            {
                // Marks the failure in the status label; the next tick runs the same steps again.
                lblBandwidthStatus.Text = "Error";
                lblBandwidthStatus.ForeColor = Color.Red;
                txtResponse.Text = ex.ToString();
                txtActivity.AppendText(ex.ToString() + "\r\n");
            }
        }

		/// <summary>
		/// Sends the idle limits and, only if that succeeds, records the unthrottled state; the
		/// timer also calls it with null arguments.
		/// </summary>
		private void btnSendIdle_Click(object sender, System.EventArgs e)
		{
            try
            {
                // Int32.Parse throws on an empty or non-numeric box, which jumps to the catch
                // below before any request is made.
                SendRequestToUTorrent(Int32.Parse(txtIdleUploadSpeed.Text), Int32.Parse(txtIdleDownloadSpeed.Text));
                throttled = false;
                lblBandwidthStatus.Text = "Fast";
                lblBandwidthStatus.ForeColor = Color.Green;

                // Balloons appear only while the form is minimised and notifications are switched
                // on.
                if (cbShowNotifications.Checked && this.WindowState == FormWindowState.Minimized)
                {
                    notifyIcon1.ShowBalloonTip(500, "AutoUTorrent", "PC idle, UTorrent speeded up",
                                            ToolTipIcon.Info);
                }
            }
            catch (System.Exception ex)
            {
                txtResponse.Text = ex.Message;
                txtActivity.AppendText(ex.Message + "\r\n");
                if (cbShowNotifications.Checked && this.WindowState == FormWindowState.Minimized)
                {
                    notifyIcon1.ShowBalloonTip(500, "AutoUTorrent", "Error speeding up UTorrent: " + ex.Message,
                                               ToolTipIcon.Info);
                }
            }
        }

		/// <summary>
		/// Mirrors the idle handler with the busy limits; throttled becomes true only after the
		/// request succeeds, so after a failure the timer is free to retry.
		/// </summary>
		private void btnSendBusy_Click(object sender, System.EventArgs e)
		{
            try 
            {
                SendRequestToUTorrent(Int32.Parse(txtBusyUploadSpeed.Text), Int32.Parse(txtBusyDownloadSpeed.Text));
                throttled = true;
                lblBandwidthStatus.Text = "Throttled";
                lblBandwidthStatus.ForeColor = Color.Orange;
                if (cbShowNotifications.Checked && this.WindowState == FormWindowState.Minimized)
                {
                    notifyIcon1.ShowBalloonTip(500, "AutoUTorrent", "PC not idle, UTorrent speed throttled",
                                            ToolTipIcon.Info);
                }
            } 
            catch (System.Exception ex) 
            {
                txtResponse.Text = ex.Message;
                txtActivity.AppendText(ex.Message + "\r\n");
                if (cbShowNotifications.Checked && this.WindowState == FormWindowState.Minimized)
                {
                    notifyIcon1.ShowBalloonTip(500, "AutoUTorrent", "Error throttling UTorrent: " + ex.Message,
                                            ToolTipIcon.Info);
                }
            }
		}


		private void cbAutoMode_CheckedChanged(object sender, System.EventArgs e)
		{
			// The timer also starts enabled, so ticks run from start-up until this box is cleared.
			timer1.Enabled = cbAutoMode.Checked;
		}

		/// <summary>
		/// Prompts only when the dirty flag is set; answering No closes without saving.
		/// </summary>
		private void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
			// invoke save dialog if config has changed
			if (configChanged)
			{
				if (MessageBox.Show("Save config?", "AutoUTorrent", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
					SaveConfig();
                }
            }
		}

		private string getConfigFileLocation()
		{
			// get directory_name that app is running from
			return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "AutoUTorrent.conf");
		}

		/// <summary>
		/// Fills the controls from the file; setting them fires their change handlers, which is why
		/// the dirty flag is reset at the end.
		/// </summary>
		private void LoadConfig()
		{
           
            try
            {
                // For most keys the third argument matches the control's initial value, but the
                // idle timeout's 10 differs from the track bar's starting 1.
                IniFile iniFile = new IniFile(getConfigFileLocation());

                txtUser.Text = iniFile.IniReadValue("UI", "User", "admin");
				txtPassword.Text = iniFile.IniReadValue("UI", "Password", "password");
				txtWebUIAddress.Text = iniFile.IniReadValue("UI", "URL", "http://localhost:18424/gui/");

				txtIdleUploadSpeed.Text = iniFile.IniReadValue("Idle", "UploadSpeed", "0");
				txtIdleDownloadSpeed.Text = iniFile.IniReadValue("Idle", "DownloadSpeed", "0");
				txtBusyUploadSpeed.Text = iniFile.IniReadValue("Busy", "UploadSpeed", "10");
				txtBusyDownloadSpeed.Text = iniFile.IniReadValue("Busy", "DownloadSpeed", "25");

				// A non-numeric value or one outside the track bar's 1 to 60 range throws and
				// skips every later setting, which keep their initial values. A CheckInterval of 5
				// gives a 5,000 ms timer.
				tbCheckInterval.Value = int.Parse(iniFile.IniReadValue("Timer", "CheckInterval", "1"));
				lblCheckIntervalValue.Text = "" + tbCheckInterval.Value;
				timer1.Interval = tbCheckInterval.Value * 1000;

				tbIdleTimeout.Value = int.Parse(iniFile.IniReadValue("Timer", "IdleTimeout", "10"));
				lblIdleTimeoutValue.Text = "" + tbIdleTimeout.Value;

				cbShowNotifications.Checked = iniFile.IniReadValue("Misc", "ShowNotifications", "true") == "true";

				txtMulticastIp.Text = iniFile.IniReadValue("Multicast", "Ip", "239.0.0.222");
				txtMulticastPort.Text = iniFile.IniReadValue("Multicast", "Port", "2222");
				// Changing Checked from its initial false to true fires
				// cbMulticastEnabled_CheckedChanged, which starts the listener thread.
				cbMulticastEnabled.Checked = iniFile.IniReadValue("Multicast", "Enabled", "true") == "true";

				if (cbMulticastEnabled.Checked)
				{
					txtActivity.AppendText("Multicasting enabled on " + txtMulticastIp.Text + ":" + txtMulticastPort.Text + "\r\n");
				}
				else
				{
					txtActivity.AppendText("Multicasting disabled\r\n");
				}

				// Clears the dirty flag raised by the change handlers fired while loading; if
				// loading threw, this line is skipped and the flag stays set.
				configHasChanged(false);
			}
			catch (System.Exception ex)
			{
				txtActivity.AppendText(ex.ToString() + "\r\n");
			}
		}

		/// <summary>
		/// Writes every setting under the same section and key names that LoadConfig reads;
		/// booleans are stored as "true" or "false" to match its string comparison.
		/// </summary>
		private void SaveConfig()
		{
			IniFile iniFile = new IniFile(getConfigFileLocation());

            iniFile.IniWriteValue("UI", "User", txtUser.Text);
            iniFile.IniWriteValue("UI", "Password", txtPassword.Text);
            iniFile.IniWriteValue("UI", "URL", txtWebUIAddress.Text);
            
            iniFile.IniWriteValue("Idle", "UploadSpeed", txtIdleUploadSpeed.Text);
            iniFile.IniWriteValue("Idle", "DownloadSpeed", txtIdleDownloadSpeed.Text);
            iniFile.IniWriteValue("Busy", "UploadSpeed", txtBusyUploadSpeed.Text);
            iniFile.IniWriteValue("Busy", "DownloadSpeed", txtBusyDownloadSpeed.Text);

			iniFile.IniWriteValue("Timer", "CheckInterval", "" + tbCheckInterval.Value);
			iniFile.IniWriteValue("Timer", "IdleTimeout", "" + tbIdleTimeout.Value);

			iniFile.IniWriteValue("Misc", "ShowNotifications", cbShowNotifications.Checked? "true" : "false");

			iniFile.IniWriteValue("Multicast", "Enabled", cbMulticastEnabled.Checked ? "true" : "false");
			iniFile.IniWriteValue("Multicast", "Ip", txtMulticastIp.Text);
			iniFile.IniWriteValue("Multicast", "Port", txtMulticastPort.Text);

			configHasChanged(false);
        }

		/// <summary>
		/// Keeps the flag and the Save button's enabled state in step; the edit handlers below pass
		/// true, while load and save pass false.
		/// </summary>
		private void configHasChanged(bool hasChanged)
		{
			configChanged = hasChanged;
			btnSaveConfig.Enabled = hasChanged;
		}

		private void txtIdleUploadSpeed_TextChanged(object sender, System.EventArgs e)
		{
			configHasChanged(true);
		}

		private void txtIdleDownloadSpeed_TextChanged(object sender, System.EventArgs e)
		{
			configHasChanged(true);
		}

		private void txtBusyUploadSpeed_TextChanged(object sender, System.EventArgs e)
		{
			configHasChanged(true);
		}

		private void txtBusyDownloadSpeed_TextChanged(object sender, System.EventArgs e)
		{
			configHasChanged(true);
		}

		private void txtUser_TextChanged(object sender, System.EventArgs e)
		{
			configHasChanged(true);
		}

		private void txtPassword_TextChanged(object sender, System.EventArgs e)
		{
			configHasChanged(true);
		}

		private void txtWebUIAddress_TextChanged(object sender, System.EventArgs e)
		{
			configHasChanged(true);
		}

		private void Form1_Load(object sender, System.EventArgs e)
		{
			// Config is loaded before the tooltips are attached, so the multicast listener may
			// already be running when the form first appears.
			LoadConfig();

			SetTooltip(txtWebUIAddress, "Enter the base URL that UTorrent's WebUI is listening on.  Set this in UTorrent's preferences under the Web UI section");
			SetTooltip(lblWebAddressDescription, "Enter the base URL that UTorrent's WebUI is listening on.  Set this in UTorrent's preferences under the Web UI section");

			SetTooltip(txtUser, "The user ID to authenticate against UTorrent with.  Set this in UTorrent's preferences under the Web UI section");
			SetTooltip(lblUserDescription, "The user ID to authenticate against UTorrent with.  Set this in UTorrent's preferences under the Web UI section");

			SetTooltip(txtPassword, "The password to authenticate against UTorrent with.  Set this in UTorrent's preferences under the Web UI section");
			SetTooltip(lblPasswordDescription, "The password to authenticate against UTorrent with.  Set this in UTorrent's preferences under the Web UI section");

			SetTooltip(txtIdleDownloadSpeed, "UTorrent's download speed will be set to this value when your PC is idle");
			SetTooltip(txtIdleUploadSpeed, "UTorrent's upload speed will be set to this value when your PC is idle");
			SetTooltip(txtBusyDownloadSpeed, "UTorrent's download speed will be set to this value when your PC is busy");
			SetTooltip(txtBusyUploadSpeed, "UTorrent's upload speed will be set to this value when your PC is busy");


			SetTooltip(tbCheckInterval, "How often (seconds) AutoUTorrent should check to see if your PC is idle.  Around 5 is a good value");
			SetTooltip(lblCheckIntervalDescription, "How often (seconds) AutoUTorrent should check to see if your PC is idle.  Around 5 is a good value");
			SetTooltip(lblCheckIntervalValue, "How often (seconds) AutoUTorrent should check to see if your PC is idle.  Around 5 is a good value");

			SetTooltip(btnSendBusy, "Send a command to UTorrent to set the bandwidth speeds to the 'Busy' values");
			SetTooltip(btnSendIdle, "Send a command to UTorrent to set the bandwidth speeds to the 'Idle' values");
			SetTooltip(cbAutoMode, "Switches the idle-checking on/off (useful for testing).  Usually you should have this box checked");
			SetTooltip(lblIdleForLabel, "This shows how many seconds your PC has been idle");
			SetTooltip(lblIdleFor, "This shows how many seconds your PC has been idle");

			SetTooltip(tbIdleTimeout, "AutoUTorrent will send the Idle bandwidth settings to UTorrent when your PC has been idle for at least this number of seconds");
			SetTooltip(lblIdleTimeoutDescription, "AutoUTorrent will send the Idle bandwidth settings to UTorrent when your PC has been idle for at least this number of seconds");
			SetTooltip(lblIdleTimeoutValue, "AutoUTorrent will send the Idle bandwidth settings to UTorrent when your PC has been idle for at least this number of seconds");

			SetTooltip(btnSaveConfig, "Saves config to 'AutoUTorrent.conf'");

			SetTooltip(cbMulticastEnabled, "Broadcast our idle status to other AutoUTorrent instances on this network");
			SetTooltip(txtMulticastIp, "The multicast ip address to use.  All AutoUTorrent instances on this network must share the same address");
			SetTooltip(txtMulticastPort, "The multicast port to use.  All AutoUTorrent instances on this network must share the same port");
            SetTooltip(cbShowNotifications, "Show system tray notifications when application is minimised");
		}

		private void SetTooltip(Control c, string text)
		{
			// Creates a separate ToolTip object for each control.
			ToolTip toolTip1 = new ToolTip();
			toolTip1.SetToolTip(c, text);
		}

		/// <summary>
		/// Applies the new interval to the running timer at once; position 5 gives 5,000 ms.
		/// </summary>
		private void checkInterval_Scroll(object sender, System.EventArgs e)
		{
			configHasChanged(true);

			lblCheckIntervalValue.Text = "" + tbCheckInterval.Value;
			timer1.Interval = tbCheckInterval.Value * 1000;
		}

		private void btnSaveConfig_Click(object sender, System.EventArgs e)
		{
			SaveConfig();

		}

		/// <summary>
		/// Only updates the label; each tick reads tbIdleTimeout.Value directly, so the new timeout
		/// applies from the next tick.
		/// </summary>
		private void IdleTimeout_Scroll(object sender, System.EventArgs e)
		{
			configHasChanged(true);
			lblIdleTimeoutValue.Text = "" + tbIdleTimeout.Value;
        }

		/// <summary>
		/// Minimising swaps the window for the tray icon; the Auto Mode warning shows even when
		/// notifications are off.
		/// </summary>
		private void Form1_Resize(object sender, System.EventArgs e)
		{
            if (FormWindowState.Minimized == this.WindowState)
            {
                notifyIcon1.Visible = true;
                if (!cbAutoMode.Checked)
                {
                    notifyIcon1.ShowBalloonTip(500, "AutoUTorrent", "Warning - Auto Mode is disabled.  Are you sure this is intentional!?",
                               ToolTipIcon.Info);
                }
                else
                {
                    if (cbShowNotifications.Checked)
                    {
                        notifyIcon1.ShowBalloonTip(500, "AutoUTorrent", "AutoUTorrent is running in the background",
                                               ToolTipIcon.Info);
                    }
                }
                // Once hidden, the form can only be brought back through the tray icon's click
                // handler.
                this.Hide();
            }
            else if (FormWindowState.Normal == this.WindowState)
            {
                notifyIcon1.Visible = false;
            }
        }

		private void notifyIcon1_Click(object sender, System.EventArgs e)
		{
			Show();
			// Setting Normal raises Resize, whose second branch hides the tray icon again.
			this.WindowState = FormWindowState.Normal;
		}

		private void cbShowNotifications_CheckedChanged(object sender, System.EventArgs e)
		{
			configHasChanged(true);
		}


		/// <summary>
		/// Background receiver: each loop pass opens a fresh socket, joins the group, waits for one
		/// datagram, handles it and closes the socket.
		/// </summary>
		private class MulticastListener 
		{
			private readonly Form1 parent;
			private readonly string multicastIp;
			private readonly int multicastPort;
			/// <summary>
			/// Cleared from the UI thread by stopThread and read by the loop, hence volatile.
			/// </summary>
			private volatile bool shouldRun;

			public MulticastListener(Form1 parent, string multicastIp, int multicastPort) 
			{
				this.parent = parent;
				this.multicastIp = multicastIp;
				this.multicastPort = multicastPort;
				this.shouldRun = true;
			}

			public void startThread() 
			{
				Thread t = new Thread(new ThreadStart(delegate
				{
					parent.txtActivity.InvokeEx(c => parent.txtActivity.AppendText(String.Format("Listening for multicasts on {0}:{1}\r\n", multicastIp, multicastPort)));

					// Receive blocks, so a cleared shouldRun is noticed only after the next
					// datagram or error.
					while (shouldRun)
					{
						using (UdpClient listener = new UdpClient())
						{
							try
							{
								IPEndPoint localEp = new IPEndPoint(IPAddress.Any, multicastPort);
								// Binds to the group port on all local addresses before joining
								// the group with a TTL argument of 255.
								listener.Client.Bind(localEp);
								IPAddress multicastIPAddress = IPAddress.Parse(multicastIp);
								listener.JoinMulticastGroup(multicastIPAddress, 255);

								Byte[] received_data = listener.Receive(ref localEp);
								// The sender also encodes with Encoding.Unicode; if the two sides
								// used different encodings, the header check would fail.
								string strData = Encoding.Unicode.GetString(received_data);
								
								if (strData.StartsWith(multicastHeader))
								{
									// A well-formed message splits into four parts: header,
									// session id, machine name and status. A message with fewer
									// parts throws an index error, which the catch below logs.
									var splitBuffer = strData.Split(new []{','});
									var otherPCsessionId = splitBuffer[1];
									var otherPCname = splitBuffer[2];
									var otherPCstatus = splitBuffer[3];

									// Datagrams carrying this instance's own id are skipped,
									// because the socket can also receive what this process sent.
									if (parent.sessionId != otherPCsessionId)
									{
										parent.txtActivity.InvokeEx(c => parent.txtActivity.AppendText(String.Format("Received multicast from '{0}' session '{1}' status '{2}'\r\n", otherPCname, otherPCsessionId, otherPCstatus)));
										if (otherPCstatus == multicastBusySignal) 
										{
											// Only a busy status updates the shared timestamp;
											// idle messages are just logged.
											parent.otherMachinesBusyAt = DateTime.Now;
										}
									}
								}
								else
								{
									parent.txtActivity.InvokeEx(c => parent.txtActivity.AppendText("Received unrecognised multicast: '" + strData + "'\r\n"));
								}

								listener.DropMulticastGroup(multicastIPAddress);
							}
							catch (Exception ex)
							{
								parent.txtActivity.InvokeEx(c => parent.txtActivity.AppendText("Received exception: '" + ex.Message + "'\r\n"));
								// The pause keeps a failing bind or join from spinning the loop.
								Thread.Sleep(5000);
							}
							finally
							{
								listener.Close();
							}
						}
					}

					parent.txtActivity.InvokeEx(c => parent.txtActivity.AppendText(String.Format("Stopped listening for multicasts on {0}:{1}\r\n", multicastIp, multicastPort)));
				}));
				// As a background thread it does not keep the process alive on exit.
				t.IsBackground = true;
				t.Start();
			}

			public void stopThread() 
			{
				this.shouldRun = false;
			}
		}

		private void startListeningForMulticasts()
		{
			// The port text is parsed here, so an invalid port throws out of the checkbox handler.
			multicastListener = new MulticastListener(this, txtMulticastIp.Text, Int32.Parse(txtMulticastPort.Text));
			multicastListener.startThread();
		}

		private void stopListeningForMulticasts()
		{
			if (multicastListener != null)
			{
				multicastListener.stopThread();
				multicastListener = null;

				// Sending after the flag is cleared can give a listener blocked in Receive a
				// packet, after which it sees shouldRun false and exits.
				sendMulticast();
			}
		}

		private void sendMulticast()
		{
			// Sends one datagram with this PC's status to the configured group and port; failures
			// are logged rather than thrown.
			using (UdpClient sender = new UdpClient())
			{
				try
				{
					IPAddress multicastIPAddress = IPAddress.Parse(txtMulticastIp.Text);
				    sender.JoinMulticastGroup(multicastIPAddress);

					var senderEndPoint = new IPEndPoint(multicastIPAddress, Int32.Parse(txtMulticastPort.Text));
				    
					// Reports only this PC's own isIdle, never what peers reported.
					var idleStatusAsString = isIdle ? "idle" : multicastBusySignal;
					
					txtActivity.InvokeEx(c => txtActivity.AppendText("Multicasting status '" + idleStatusAsString + "'\r\n"));
					
					// The message is the header, id, machine name and status joined by commas,
					// such as "Autoutorrent:,<id>,PC1,busy", encoded as UTF-16 as the listener
					// expects.
					byte[] message = Encoding.Unicode.GetBytes(
							multicastHeader + "," + 
							sessionId + "," + 
							Environment.MachineName + "," + 
							idleStatusAsString
						);
					sender.Send(message, message.Length, senderEndPoint);

					sender.DropMulticastGroup(multicastIPAddress);
				}
				catch (Exception e)
				{
					txtActivity.InvokeEx(c => txtActivity.AppendText(e.ToString() + "\r\n"));
				}
				finally
				{
					sender.Close();
				}
			}
		}

		private void cbMulticastEnabled_CheckedChanged(object sender, System.EventArgs e)
		{
			configHasChanged(true);
			// LoadConfig also reaches this handler; each check creates a new listener and each
			// uncheck stops the current one.
			if (cbMulticastEnabled.Checked)
			{
				startListeningForMulticasts();
			}
			else
			{
				stopListeningForMulticasts();
			}
		}

		private void txtMulticastIp_TextChanged(object sender, System.EventArgs e)
		{
			configHasChanged(true);
		}

		private void txtMulticastPort_TextChanged(object sender, System.EventArgs e)
		{
			configHasChanged(true);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the container that owns the timer and the tray icon.
			if (disposing && components != null)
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.label1 = new System.Windows.Forms.Label();
			this.txtIdleUploadSpeed = new System.Windows.Forms.TextBox();
			this.txtIdleDownloadSpeed = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.lblUserDescription = new System.Windows.Forms.Label();
			this.txtUser = new System.Windows.Forms.TextBox();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.lblPasswordDescription = new System.Windows.Forms.Label();
			this.lblWebAddressDescription = new System.Windows.Forms.Label();
			this.txtWebUIAddress = new System.Windows.Forms.TextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.txtActivity = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.lblGuidCookie = new System.Windows.Forms.Label();
			this.txtGuidCookie = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.txtUrl = new System.Windows.Forms.TextBox();
			this.txtToken = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.txtResponse = new System.Windows.Forms.TextBox();
			this.lblIdleForLabel = new System.Windows.Forms.Label();
			this.lblIdleFor = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.lblBandwidth = new System.Windows.Forms.Label();
			this.lblBandwidthStatus = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.txtBusyDownloadSpeed = new System.Windows.Forms.TextBox();
			this.txtBusyUploadSpeed = new System.Windows.Forms.TextBox();
			this.btnSendBusy = new System.Windows.Forms.Button();
			this.btnSendIdle = new System.Windows.Forms.Button();
			this.cbAutoMode = new System.Windows.Forms.CheckBox();
			this.tbCheckInterval = new System.Windows.Forms.TrackBar();
			this.lblCheckIntervalDescription = new System.Windows.Forms.Label();
			this.btnSaveConfig = new System.Windows.Forms.Button();
			this.lblCheckIntervalValue = new System.Windows.Forms.Label();
			this.lblIdleTimeoutValue = new System.Windows.Forms.Label();
			this.lblIdleTimeoutDescription = new System.Windows.Forms.Label();
			this.tbIdleTimeout = new System.Windows.Forms.TrackBar();
			this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
			this.cbShowNotifications = new System.Windows.Forms.CheckBox();
			this.cbMulticastEnabled = new System.Windows.Forms.CheckBox();
			this.label5 = new System.Windows.Forms.Label();
			this.txtMulticastIp = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.txtMulticastPort = new System.Windows.Forms.TextBox();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbCheckInterval)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbIdleTimeout)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(47, 36);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(73, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Upload speed";
			// 
			// txtIdleUploadSpeed
			// 
			this.txtIdleUploadSpeed.Location = new System.Drawing.Point(156, 33);
			this.txtIdleUploadSpeed.Name = "txtIdleUploadSpeed";
			this.txtIdleUploadSpeed.Size = new System.Drawing.Size(54, 20);
			this.txtIdleUploadSpeed.TabIndex = 2;
			this.txtIdleUploadSpeed.Text = "0";
			this.txtIdleUploadSpeed.TextChanged += new System.EventHandler(this.txtIdleUploadSpeed_TextChanged);
			// 
			// txtIdleDownloadSpeed
			// 
			this.txtIdleDownloadSpeed.Location = new System.Drawing.Point(156, 79);
			this.txtIdleDownloadSpeed.Name = "txtIdleDownloadSpeed";
			this.txtIdleDownloadSpeed.Size = new System.Drawing.Size(54, 20);
			this.txtIdleDownloadSpeed.TabIndex = 4;
			this.txtIdleDownloadSpeed.Text = "0";
			this.txtIdleDownloadSpeed.TextChanged += new System.EventHandler(this.txtIdleDownloadSpeed_TextChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(47, 82);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(87, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Download speed";
			// 
			// lblUserDescription
			// 
			this.lblUserDescription.AutoSize = true;
			this.lblUserDescription.Location = new System.Drawing.Point(352, 39);
			this.lblUserDescription.Name = "lblUserDescription";
			this.lblUserDescription.Size = new System.Drawing.Size(29, 13);
			this.lblUserDescription.TabIndex = 7;
			this.lblUserDescription.Text = "User";
			// 
			// txtUser
			// 
			this.txtUser.Location = new System.Drawing.Point(439, 39);
			this.txtUser.Name = "txtUser";
			this.txtUser.Size = new System.Drawing.Size(100, 20);
			this.txtUser.TabIndex = 8;
			this.txtUser.Text = "admin";
			this.txtUser.TextChanged += new System.EventHandler(this.txtUser_TextChanged);
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new System.Drawing.Point(439, 79);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(100, 20);
			this.txtPassword.TabIndex = 10;
			this.txtPassword.Text = "password";
			this.txtPassword.TextChanged += new System.EventHandler(this.txtPassword_TextChanged);
			// 
			// lblPasswordDescription
			// 
			this.lblPasswordDescription.AutoSize = true;
			this.lblPasswordDescription.Location = new System.Drawing.Point(352, 79);
			this.lblPasswordDescription.Name = "lblPasswordDescription";
			this.lblPasswordDescription.Size = new System.Drawing.Size(53, 13);
			this.lblPasswordDescription.TabIndex = 9;
			this.lblPasswordDescription.Text = "Password";
			// 
			// lblWebAddressDescription
			// 
			this.lblWebAddressDescription.AutoSize = true;
			this.lblWebAddressDescription.Location = new System.Drawing.Point(47, 156);
			this.lblWebAddressDescription.Name = "lblWebAddressDescription";
			this.lblWebAddressDescription.Size = new System.Drawing.Size(89, 13);
			this.lblWebAddressDescription.TabIndex = 11;
			this.lblWebAddressDescription.Text = "UTorrent Web UI";
			// 
			// txtWebUIAddress
			// 
			this.txtWebUIAddress.Location = new System.Drawing.Point(145, 153);
			this.txtWebUIAddress.Name = "txtWebUIAddress";
			this.txtWebUIAddress.Size = new System.Drawing.Size(394, 20);
			this.txtWebUIAddress.TabIndex = 12;
			this.txtWebUIAddress.Text = "http://localhost:18424/gui/";
			this.txtWebUIAddress.TextChanged += new System.EventHandler(this.txtWebUIAddress_TextChanged);
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.txtActivity);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.lblGuidCookie);
			this.panel1.Controls.Add(this.txtGuidCookie);
			this.panel1.Controls.Add(this.label9);
			this.panel1.Controls.Add(this.txtUrl);
			this.panel1.Controls.Add(this.txtToken);
			this.panel1.Controls.Add(this.label8);
			this.panel1.Controls.Add(this.label7);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.txtResponse);
			this.panel1.Location = new System.Drawing.Point(50, 229);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(915, 384);
			this.panel1.TabIndex = 13;
			// 
			// txtActivity
			// 
			this.txtActivity.Location = new System.Drawing.Point(18, 262);
			this.txtActivity.Multiline = true;
			this.txtActivity.Name = "txtActivity";
			this.txtActivity.ReadOnly = true;
			this.txtActivity.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtActivity.Size = new System.Drawing.Size(874, 117);
			this.txtActivity.TabIndex = 17;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(18, 246);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(41, 13);
			this.label4.TabIndex = 16;
			this.label4.Text = "Activity";
			// 
			// lblGuidCookie
			// 
			this.lblGuidCookie.AutoSize = true;
			this.lblGuidCookie.Location = new System.Drawing.Point(15, 84);
			this.lblGuidCookie.Name = "lblGuidCookie";
			this.lblGuidCookie.Size = new System.Drawing.Size(34, 13);
			this.lblGuidCookie.TabIndex = 15;
			this.lblGuidCookie.Text = "GUID";
			// 
			// txtGuidCookie
			// 
			this.txtGuidCookie.Location = new System.Drawing.Point(59, 84);
			this.txtGuidCookie.Name = "txtGuidCookie";
			this.txtGuidCookie.ReadOnly = true;
			this.txtGuidCookie.Size = new System.Drawing.Size(833, 20);
			this.txtGuidCookie.TabIndex = 14;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(15, 58);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(29, 13);
			this.label9.TabIndex = 13;
			this.label9.Text = "URL";
			// 
			// txtUrl
			// 
			this.txtUrl.Location = new System.Drawing.Point(59, 58);
			this.txtUrl.Name = "txtUrl";
			this.txtUrl.ReadOnly = true;
			this.txtUrl.Size = new System.Drawing.Size(833, 20);
			this.txtUrl.TabIndex = 12;
			// 
			// txtToken
			// 
			this.txtToken.Location = new System.Drawing.Point(59, 32);
			this.txtToken.Name = "txtToken";
			this.txtToken.ReadOnly = true;
			this.txtToken.Size = new System.Drawing.Size(833, 20);
			this.txtToken.TabIndex = 11;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(15, 32);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(38, 13);
			this.label8.TabIndex = 10;
			this.label8.Text = "Token";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(6, 10);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(77, 13);
			this.label7.TabIndex = 9;
			this.label7.Text = "Diagnostic info";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(15, 119);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(123, 13);
			this.label3.TabIndex = 8;
			this.label3.Text = "Response from UTorrent";
			// 
			// txtResponse
			// 
			this.txtResponse.Location = new System.Drawing.Point(18, 135);
			this.txtResponse.Multiline = true;
			this.txtResponse.Name = "txtResponse";
			this.txtResponse.ReadOnly = true;
			this.txtResponse.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtResponse.Size = new System.Drawing.Size(874, 98);
			this.txtResponse.TabIndex = 7;
			// 
			// lblIdleForLabel
			// 
			this.lblIdleForLabel.AutoSize = true;
			this.lblIdleForLabel.Location = new System.Drawing.Point(596, 40);
			this.lblIdleForLabel.Name = "lblIdleForLabel";
			this.lblIdleForLabel.Size = new System.Drawing.Size(88, 13);
			this.lblIdleForLabel.TabIndex = 14;
			this.lblIdleForLabel.Text = "Idle for (seconds)";
			// 
			// lblIdleFor
			// 
			this.lblIdleFor.AutoSize = true;
			this.lblIdleFor.Location = new System.Drawing.Point(702, 42);
			this.lblIdleFor.Name = "lblIdleFor";
			this.lblIdleFor.Size = new System.Drawing.Size(13, 13);
			this.lblIdleFor.TabIndex = 15;
			this.lblIdleFor.Text = "0";
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// lblBandwidth
			// 
			this.lblBandwidth.AutoSize = true;
			this.lblBandwidth.Location = new System.Drawing.Point(596, 70);
			this.lblBandwidth.Name = "lblBandwidth";
			this.lblBandwidth.Size = new System.Drawing.Size(57, 13);
			this.lblBandwidth.TabIndex = 16;
			this.lblBandwidth.Text = "Bandwidth";
			// 
			// lblBandwidthStatus
			// 
			this.lblBandwidthStatus.AutoSize = true;
			this.lblBandwidthStatus.Location = new System.Drawing.Point(701, 70);
			this.lblBandwidthStatus.Name = "lblBandwidthStatus";
			this.lblBandwidthStatus.Size = new System.Drawing.Size(71, 13);
			this.lblBandwidthStatus.TabIndex = 17;
			this.lblBandwidthStatus.Text = "{Unchanged}";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(158, 11);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(24, 13);
			this.label11.TabIndex = 18;
			this.label11.Text = "Idle";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(233, 11);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(30, 13);
			this.label12.TabIndex = 19;
			this.label12.Text = "Busy";
			// 
			// txtBusyDownloadSpeed
			// 
			this.txtBusyDownloadSpeed.Location = new System.Drawing.Point(236, 79);
			this.txtBusyDownloadSpeed.Name = "txtBusyDownloadSpeed";
			this.txtBusyDownloadSpeed.Size = new System.Drawing.Size(54, 20);
			this.txtBusyDownloadSpeed.TabIndex = 21;
			this.txtBusyDownloadSpeed.Text = "25";
			this.txtBusyDownloadSpeed.TextChanged += new System.EventHandler(this.txtBusyDownloadSpeed_TextChanged);
			// 
			// txtBusyUploadSpeed
			// 
			this.txtBusyUploadSpeed.Location = new System.Drawing.Point(236, 33);
			this.txtBusyUploadSpeed.Name = "txtBusyUploadSpeed";
			this.txtBusyUploadSpeed.Size = new System.Drawing.Size(54, 20);
			this.txtBusyUploadSpeed.TabIndex = 20;
			this.txtBusyUploadSpeed.Text = "10";
			this.txtBusyUploadSpeed.TextChanged += new System.EventHandler(this.txtBusyUploadSpeed_TextChanged);
			// 
			// btnSendBusy
			// 
			this.btnSendBusy.Location = new System.Drawing.Point(236, 109);
			this.btnSendBusy.Name = "btnSendBusy";
			this.btnSendBusy.Size = new System.Drawing.Size(51, 23);
			this.btnSendBusy.TabIndex = 22;
			this.btnSendBusy.Text = "Send";
			this.btnSendBusy.UseVisualStyleBackColor = true;
			this.btnSendBusy.Click += new System.EventHandler(this.btnSendBusy_Click);
			// 
			// btnSendIdle
			// 
			this.btnSendIdle.Location = new System.Drawing.Point(156, 109);
			this.btnSendIdle.Name = "btnSendIdle";
			this.btnSendIdle.Size = new System.Drawing.Size(51, 23);
			this.btnSendIdle.TabIndex = 23;
			this.btnSendIdle.Text = "Send";
			this.btnSendIdle.UseVisualStyleBackColor = true;
			this.btnSendIdle.Click += new System.EventHandler(this.btnSendIdle_Click);
			// 
			// cbAutoMode
			// 
			this.cbAutoMode.AutoSize = true;
			this.cbAutoMode.Checked = true;
			this.cbAutoMode.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbAutoMode.Location = new System.Drawing.Point(50, 113);
			this.cbAutoMode.Name = "cbAutoMode";
			this.cbAutoMode.Size = new System.Drawing.Size(78, 17);
			this.cbAutoMode.TabIndex = 24;
			this.cbAutoMode.Text = "Auto Mode";
			this.cbAutoMode.UseVisualStyleBackColor = true;
			this.cbAutoMode.CheckedChanged += new System.EventHandler(this.cbAutoMode_CheckedChanged);
			// 
			// tbCheckInterval
			// 
			this.tbCheckInterval.Location = new System.Drawing.Point(594, 122);
			this.tbCheckInterval.Maximum = 60;
			this.tbCheckInterval.Minimum = 1;
			this.tbCheckInterval.Name = "tbCheckInterval";
			this.tbCheckInterval.Size = new System.Drawing.Size(173, 45);
			this.tbCheckInterval.TabIndex = 25;
			this.tbCheckInterval.Value = 1;
			this.tbCheckInterval.Scroll += new System.EventHandler(this.checkInterval_Scroll);
			// 
			// lblCheckIntervalDescription
			// 
			this.lblCheckIntervalDescription.AutoSize = true;
			this.lblCheckIntervalDescription.Location = new System.Drawing.Point(596, 106);
			this.lblCheckIntervalDescription.Name = "lblCheckIntervalDescription";
			this.lblCheckIntervalDescription.Size = new System.Drawing.Size(124, 13);
			this.lblCheckIntervalDescription.TabIndex = 26;
			this.lblCheckIntervalDescription.Text = "Check interval (seconds)";
			// 
			// btnSaveConfig
			// 
			this.btnSaveConfig.Location = new System.Drawing.Point(355, 109);
			this.btnSaveConfig.Name = "btnSaveConfig";
			this.btnSaveConfig.Size = new System.Drawing.Size(75, 23);
			this.btnSaveConfig.TabIndex = 27;
			this.btnSaveConfig.Text = "Save config";
			this.btnSaveConfig.UseVisualStyleBackColor = true;
			this.btnSaveConfig.Click += new System.EventHandler(this.btnSaveConfig_Click);
			// 
			// lblCheckIntervalValue
			// 
			this.lblCheckIntervalValue.AutoSize = true;
			this.lblCheckIntervalValue.Location = new System.Drawing.Point(733, 106);
			this.lblCheckIntervalValue.Name = "lblCheckIntervalValue";
			this.lblCheckIntervalValue.Size = new System.Drawing.Size(13, 13);
			this.lblCheckIntervalValue.TabIndex = 28;
			this.lblCheckIntervalValue.Text = "1";
			// 
			// lblIdleTimeoutValue
			// 
			this.lblIdleTimeoutValue.AutoSize = true;
			this.lblIdleTimeoutValue.Location = new System.Drawing.Point(733, 162);
			this.lblIdleTimeoutValue.Name = "lblIdleTimeoutValue";
			this.lblIdleTimeoutValue.Size = new System.Drawing.Size(13, 13);
			this.lblIdleTimeoutValue.TabIndex = 31;
			this.lblIdleTimeoutValue.Text = "1";
			// 
			// lblIdleTimeoutDescription
			// 
			this.lblIdleTimeoutDescription.AutoSize = true;
			this.lblIdleTimeoutDescription.Location = new System.Drawing.Point(596, 160);
			this.lblIdleTimeoutDescription.Name = "lblIdleTimeoutDescription";
			this.lblIdleTimeoutDescription.Size = new System.Drawing.Size(110, 13);
			this.lblIdleTimeoutDescription.TabIndex = 30;
			this.lblIdleTimeoutDescription.Text = "Idle timeout (seconds)";
			// 
			// tbIdleTimeout
			// 
			this.tbIdleTimeout.Location = new System.Drawing.Point(594, 178);
			this.tbIdleTimeout.Maximum = 60;
			this.tbIdleTimeout.Minimum = 1;
			this.tbIdleTimeout.Name = "tbIdleTimeout";
			this.tbIdleTimeout.Size = new System.Drawing.Size(173, 45);
			this.tbIdleTimeout.TabIndex = 29;
			this.tbIdleTimeout.Value = 1;
			this.tbIdleTimeout.Scroll += new System.EventHandler(this.IdleTimeout_Scroll);
			// 
			// notifyIcon1
			// 
			this.notifyIcon1.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
			this.notifyIcon1.Text = "AutoUTorrent";
			this.notifyIcon1.Visible = true;
			this.notifyIcon1.Click += new System.EventHandler(this.notifyIcon1_Click);
			// 
			// cbShowNotifications
			// 
			this.cbShowNotifications.AutoSize = true;
			this.cbShowNotifications.Location = new System.Drawing.Point(50, 196);
			this.cbShowNotifications.Name = "cbShowNotifications";
			this.cbShowNotifications.Size = new System.Drawing.Size(112, 17);
			this.cbShowNotifications.TabIndex = 32;
			this.cbShowNotifications.Text = "Show notifications";
			this.cbShowNotifications.UseVisualStyleBackColor = true;
			this.cbShowNotifications.CheckedChanged += new System.EventHandler(this.cbShowNotifications_CheckedChanged);
			// 
			// cbMulticastEnabled
			// 
			this.cbMulticastEnabled.AutoSize = true;
			this.cbMulticastEnabled.Location = new System.Drawing.Point(834, 33);
			this.cbMulticastEnabled.Name = "cbMulticastEnabled";
			this.cbMulticastEnabled.Size = new System.Drawing.Size(68, 17);
			this.cbMulticastEnabled.TabIndex = 33;
			this.cbMulticastEnabled.Text = "Multicast";
			this.cbMulticastEnabled.UseVisualStyleBackColor = true;
			this.cbMulticastEnabled.CheckedChanged += new System.EventHandler(this.cbMulticastEnabled_CheckedChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(831, 70);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(17, 13);
			this.label5.TabIndex = 34;
			this.label5.Text = "IP";
			// 
			// txtMulticastIp
			// 
			this.txtMulticastIp.Location = new System.Drawing.Point(865, 67);
			this.txtMulticastIp.Name = "txtMulticastIp";
			this.txtMulticastIp.Size = new System.Drawing.Size(100, 20);
			this.txtMulticastIp.TabIndex = 35;
			this.txtMulticastIp.Text = "239.0.0.222";
			this.txtMulticastIp.TextChanged += new System.EventHandler(this.txtMulticastIp_TextChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(831, 106);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(26, 13);
			this.label6.TabIndex = 36;
			this.label6.Text = "Port";
			// 
			// txtMulticastPort
			// 
			this.txtMulticastPort.Location = new System.Drawing.Point(865, 103);
			this.txtMulticastPort.Name = "txtMulticastPort";
			this.txtMulticastPort.Size = new System.Drawing.Size(100, 20);
			this.txtMulticastPort.TabIndex = 37;
			this.txtMulticastPort.Text = "2222";
			this.txtMulticastPort.TextChanged += new System.EventHandler(this.txtMulticastPort_TextChanged);
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1020, 625);
			this.Controls.Add(this.txtMulticastPort);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.txtMulticastIp);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.cbMulticastEnabled);
			this.Controls.Add(this.cbShowNotifications);
			this.Controls.Add(this.lblIdleTimeoutValue);
			this.Controls.Add(this.lblIdleTimeoutDescription);
			this.Controls.Add(this.tbIdleTimeout);
			this.Controls.Add(this.lblCheckIntervalValue);
			this.Controls.Add(this.btnSaveConfig);
			this.Controls.Add(this.lblCheckIntervalDescription);
			this.Controls.Add(this.tbCheckInterval);
			this.Controls.Add(this.cbAutoMode);
			this.Controls.Add(this.btnSendIdle);
			this.Controls.Add(this.btnSendBusy);
			this.Controls.Add(this.txtBusyDownloadSpeed);
			this.Controls.Add(this.txtBusyUploadSpeed);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.lblBandwidthStatus);
			this.Controls.Add(this.lblBandwidth);
			this.Controls.Add(this.lblIdleFor);
			this.Controls.Add(this.lblIdleForLabel);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.txtWebUIAddress);
			this.Controls.Add(this.lblWebAddressDescription);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.lblPasswordDescription);
			this.Controls.Add(this.txtUser);
			this.Controls.Add(this.lblUserDescription);
			this.Controls.Add(this.txtIdleDownloadSpeed);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtIdleUploadSpeed);
			this.Controls.Add(this.label1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Form1";
			this.Text = "AutoUTorrent 2.1";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.Resize += new System.EventHandler(this.Form1_Resize);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbCheckInterval)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbIdleTimeout)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
