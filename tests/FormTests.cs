/*
 * Tests Form1 end to end: each test opens it as Program does, edits its controls and clicks its
 * buttons, then reads labels, the activity log and the lines printed by a Python script that
 * receives the Web UI requests. SendMulticast plays another PC on the multicast group. The form's
 * background work reports back through Invoke, so every wait goes through WaitFor, which pumps the
 * message loop on the test thread. Each test starts with no config file, and Dispose stops the
 * listener, disposes the form, kills the script and deletes the file again.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AutoUTorrent.Tests
{
    // drives Form1 as Program starts it, through its controls, as a user would
    public class FormTests : IDisposable
    {
        // the program keeps its config beside the exe that runs it, here the test host
        private static readonly string configFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "AutoUTorrent.conf");
        /// <summary>
        /// Null until Start runs, which lets Dispose skip Close when no window was opened.
        /// </summary>
        private Form1 form;
        /// <summary>
        /// Set only by StartWebUI; Dispose kills the process when it is set.
        /// </summary>
        private Process webUI;
        /// <summary>
        /// Concurrent because OutputDataReceived adds lines on another thread while the test thread
        /// reads them.
        /// </summary>
        private readonly ConcurrentQueue<string> webUIOutput = new ConcurrentQueue<string>();

        /// <summary>
        /// xUnit builds a new instance for each test, so this delete gives every test a start with
        /// no saved config.
        /// </summary>
        public FormTests()
        {
            File.Delete(configFile);
        }

        private void Start()
        {
            // Show plus DoEvents lets the form handle its pending startup messages before the test
            // touches its controls.
            form = new Form1();
            form.Show();
            Application.DoEvents();
        }

        private Control Find(string name)
        {
            // Searches nested containers too and takes the first match, so a wrong name throws
            // instead of returning null.
            return form.Controls.Find(name, true)[0];
        }

        private void Click(string name)
        {
            ((Button)Find(name)).PerformClick();
        }

        private bool WaitFor(Func<bool> condition)
        {
            // Polls every 50 ms for up to 15 seconds. DoEvents lets Invoke calls from the form's
            // background threads, which wait on this UI thread, complete. The final check decides
            // the result, so a condition that is met at the deadline still passes.
            for (var until = DateTime.Now.AddSeconds(15); !condition() && DateTime.Now < until; Thread.Sleep(50))
            {
                Application.DoEvents();
            }
            return condition();
        }

        // starts the uTorrent Web UI stand-in on a free port and points the Web UI address at it
        private void StartWebUI()
        {
            // Port 0 makes the OS pick a free loopback port, and the listener is stopped at once
            // so the script can bind that port.
            var freePort = new TcpListener(IPAddress.Loopback, 0);
            freePort.Start();
            int port = ((IPEndPoint)freePort.LocalEndpoint).Port;
            freePort.Stop();
            // Four levels up from the test output folder reach the folder that holds stubs.
            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", "utorrent_webui.py");
            webUI = Process.Start(new ProcessStartInfo("python3", script + " " + port) { UseShellExecute = false, RedirectStandardOutput = true });
            webUI.OutputDataReceived += (sender, e) => { if (e.Data != null) webUIOutput.Enqueue(e.Data); };
            webUI.BeginOutputReadLine();
            // The first printed line is taken as the script being ready; the send-error test
            // counts on it being the only line when no setting arrives.
            Assert.True(WaitFor(() => webUIOutput.Count > 0));
            Find("txtWebUIAddress").Text = "http://127.0.0.1:" + port + "/gui/";
        }

        // sends a status as another PC's sendMulticast does
        private static void SendMulticast(string sessionId, string status)
        {
            // Comma-separated fields are prefix, session id, PC name and status, encoded as UTF-16
            // by Encoding.Unicode.
            byte[] message = Encoding.Unicode.GetBytes("Autoutorrent:," + sessionId + ",OtherPC," + status);
            using (var sender = new UdpClient())
            {
                sender.Send(message, message.Length, new IPEndPoint(IPAddress.Parse("239.0.0.222"), 2222));
            }
        }

        private bool WebUIHolds(string upload, string download)
        {
            // Matches every line printed so far, so a value printed by an earlier send also
            // satisfies it.
            return WaitFor(() => webUIOutput.Contains("max_ul_rate " + upload) && webUIOutput.Contains("max_dl_rate " + download));
        }

        private void Close()
        {
            // the listener thread stops on the next multicast that it receives
            ((CheckBox)Find("cbMulticastEnabled")).Checked = false;
            // The message is sent again on each 50 ms poll until the log shows the listener
            // stopped, and only then is the form disposed.
            Assert.True(WaitFor(() => { SendMulticast("Closing", "idle"); return Find("txtActivity").Text.Contains("Stopped listening"); }));
            form.Dispose();
        }

        public void Dispose()
        {
            if (form != null)
            {
                // Closes any form still open after a test; the save-config test also closes its
                // first form itself before it reopens.
                Close();
            }
            if (webUI != null)
            {
                webUI.Kill();
            }
            File.Delete(configFile);
        }

        [Fact]
        public void OpensWithDefaultsWhenThereIsNoConfig()
        {
            Start();

            // These are the values the form shows with no config, and Save stays disabled until a
            // field changes.
            Assert.Equal("AutoUTorrent 2.1", form.Text);
            Assert.Equal("http://localhost:18424/gui/", Find("txtWebUIAddress").Text);
            Assert.Equal("admin", Find("txtUser").Text);
            Assert.Equal("10", Find("lblIdleTimeoutValue").Text);
            Assert.Equal("239.0.0.222", Find("txtMulticastIp").Text);
            Assert.True(((CheckBox)Find("cbMulticastEnabled")).Checked);
            Assert.False(Find("btnSaveConfig").Enabled);
        }

        [Fact]
        public void SaveConfigWritesTheConfigBesideTheExeAndTheNextStartLoadsIt()
        {
            Start();
            Find("txtBusyUploadSpeed").Text = "42";
            Find("txtUser").Text = "bob";
            // Any edit enables Save, and saving disables it again.
            Assert.True(Find("btnSaveConfig").Enabled);

            Click("btnSaveConfig");

            Assert.True(File.Exists(configFile));
            Assert.False(Find("btnSaveConfig").Enabled);
            // Close and Start build a new Form1 that loads the file; the busy download speed was
            // never edited and keeps its default of 25.
            Close();
            Start();
            Assert.Equal("42", Find("txtBusyUploadSpeed").Text);
            Assert.Equal("bob", Find("txtUser").Text);
            Assert.Equal("25", Find("txtBusyDownloadSpeed").Text);
        }

        [Fact]
        public void MinimizingHidesTheWindowToTheTray()
        {
            Start();

            form.WindowState = FormWindowState.Minimized;

            // Polled because the hide may only happen after pending messages are pumped.
            Assert.True(WaitFor(() => !form.Visible));
        }

        [Fact]
        public void SendButtonsSetTheBusyAndIdleSpeeds()
        {
            // Auto mode is switched off next so that only the two button clicks send speeds.
            Start();
            ((CheckBox)Find("cbAutoMode")).Checked = false;
            StartWebUI();

            Click("btnSendBusy");

            // 10 and 25 are the default busy upload and download speeds, and the send also fills
            // the token, URL and GUID cookie boxes.
            Assert.True(WebUIHolds("10", "25"));
            Assert.Equal("Throttled", Find("lblBandwidthStatus").Text);
            Assert.NotEqual("", Find("txtToken").Text);
            Assert.Contains("action=setsetting", Find("txtUrl").Text);
            Assert.NotEqual("", Find("txtGuidCookie").Text);

            Find("txtIdleUploadSpeed").Text = "50";
            Find("txtIdleDownloadSpeed").Text = "100";
            Click("btnSendIdle");

            // WebUIHolds also matches earlier lines, but 50 and 100 can only appear after this
            // send.
            Assert.True(WebUIHolds("50", "100"));
            Assert.Equal("Fast", Find("lblBandwidthStatus").Text);
        }

        [Fact]
        public void SendErrorsShowInTheResponseAndLeaveTheBandwidth()
        {
            Start();
            ((CheckBox)Find("cbAutoMode")).Checked = false;
            StartWebUI();

            // A non-numeric speed fails before any request is made and puts a format error in the
            // response box.
            Find("txtBusyUploadSpeed").Text = "abc";
            Click("btnSendBusy");

            Assert.Contains("format", Find("txtResponse").Text);
            Assert.Equal("{Unchanged}", Find("lblBandwidthStatus").Text);

            // A wrong password makes the request come back with HTTP 401.
            Find("txtPassword").Text = "wrong";
            Click("btnSendIdle");

            Assert.Contains("401", Find("txtResponse").Text);
            Assert.Equal("{Unchanged}", Find("lblBandwidthStatus").Text);
            // Only the script's readiness line is present, so neither failed send set a rate.
            Assert.Single(webUIOutput);
        }

        [Fact]
        public void AutoModeSpeedsUpWhenThisPCIsIdle()
        {
            Start();
            StartWebUI();
            ((TrackBar)Find("tbIdleTimeout")).Value = 1;
            Find("txtIdleUploadSpeed").Text = "50";
            Find("txtIdleDownloadSpeed").Text = "100";
            Click("btnSendBusy");

            Assert.True(WaitFor(() => Find("lblBandwidthStatus").Text == "Fast"));
            Assert.True(WebUIHolds("50", "100"));
            // The idle time shown must have reached at least the timeout of 1.
            Assert.True(int.Parse(Find("lblIdleFor").Text) >= 1);
        }

        [Fact]
        public void AnotherSessionsBusyMulticastThrottlesAnIdlePC()
        {
            Start();
            StartWebUI();
            ((TrackBar)Find("tbIdleTimeout")).Value = 1;
            // Waits until auto mode has marked this PC idle, so that the busy message is what
            // throttles it.
            Assert.True(WaitFor(() => Find("txtActivity").Text.Contains("This PC is now idle")));

            // A session id other than this form's counts as another PC, and the busy message is
            // sent again on each poll until the status reads Throttled.
            Assert.True(WaitFor(() => { SendMulticast("OtherSession", "busy"); return Find("lblBandwidthStatus").Text == "Throttled"; }));
            Assert.True(WebUIHolds("10", "25"));
            // The log quotes the PC name, session id and status fields of the message.
            Assert.Contains("Received multicast from 'OtherPC' session 'OtherSession' status 'busy'", Find("txtActivity").Text);
        }
    }
}
