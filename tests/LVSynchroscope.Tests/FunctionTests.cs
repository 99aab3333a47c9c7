/*
 * Drives the synchroscope window through a test session and the Ui helpers, touching controls and
 * settings inside Ui.Run. Granting the synchroscope package must reach the DAI, the diagram, the
 * panel layout and the host's meter columns. An input range other than E2 must lock Start/Stop and
 * ask only once, or send the range update without asking when another DAI is open. The connections
 * window must come back after being closed.
 */
using System.Threading;
using System.Windows.Forms;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.Settings;
using Xunit;

namespace RaltaLia.Instruments.LVSynchroscope.Tests
{
    public class FunctionTests
    {
        /// <summary>
        /// The package list in the form GetPackages reports it, holding only the synchroscope
        /// function's number.
        /// </summary>
        private static readonly int[] SynchroscopePackage = { (int)LVEmsSynchroscope.FunctionType.Synchroscope };

        [Fact]
        public void WithThePackageATypeChangeReachesTheDaiDiagramLayoutMetersAndHost()
        {
            using (Session session = new Session())
            {
                // Start/Stop is clicked before the package arrives and is locked by hand in the
                // same call, so the later STOP value and the later unlock must come from the
                // package handling and the range check.
                Ui.Run(() =>
                {
                    Ui.Click(session.Panel.ButtonStartStop);
                    session.Settings.SetPackages(SynchroscopePackage);
                    session.Settings["StartStop"].ReadOnly = true;
                });
                Assert.Equal(new object[] { LVEmsSynchroscope.FunctionType.Synchroscope }, session.Settings["SynchroscopeType"].AllowedEnumValues);
                Assert.Equal(LVEmsSynchroscope.FunctionType.Synchroscope, session.Settings["SynchroscopeType"].Value);
                Assert.True(session.AcqPrinted("synchroscope type Synchroscope"));
                // The type command is checked at once, but the power-off command is polled for
                // because it may be printed later.
                Assert.True(Ui.Until(() => session.AcqPrinted("synchroscope power off")));
                Assert.Equal(StartStopStatus.STOP, session.Settings["StartStop"].Value);
                Ui.Run(() =>
                {
                    Assert.NotNull(session.Form.DiagramPanel.BackgroundImage);
                    Assert.False(session.Panel.FirstKnobGrpBox.Visible || session.Panel.SecondKnobGrpBox.Visible);
                    Assert.Equal(20, session.Panel.ButtonStartStop.Left);
                    Assert.Equal(82, session.Panel.MetersGroupBox.Left);
                });
                // The five columns come in the same order as Meter1 to Meter5 in the meter tests:
                // line and generator voltage, their difference, then line and generator frequency.
                Assert.Contains("SettingsForDataTableChanged | Line voltage (E_1f) (V) | Generator voltage (E_1f_1) (V) | Voltage difference (V)"
                    + " | Line frequency (f) (Hz) | Generator frequency (f_1) (Hz)", session.HostPrinted());

                // Both ranges on E2: the range check makes Start/Stop usable again.
                Assert.True(Ui.Until(() => !session.Settings["StartStop"].ReadOnly));
                Assert.True(Ui.Run(() => session.Panel.ButtonStartStop.Enabled));
            }
        }

        [Fact]
        public void OffE2TheRangeCheckLocksStartStopAndAsksOnceWithTheDaiOpened()
        {
            using (Session session = new Session("range=E3"))
            {
                Ui.Run(() => session.Settings.SetPackages(SynchroscopePackage));
                Form box = null;
                Assert.True(Ui.Until(() => (box = Ui.MessageBoxForm()) != null));
                Assert.StartsWith("Current amplifier input range E4 or E3", Ui.MessageBoxText(box));
                // InvokeRequired, read on the window's thread, is false only when the box was
                // created on that thread.
                Assert.False(Ui.Run(() => box.InvokeRequired), "the question is not on the window's thread");
                Assert.True(session.Settings["StartStop"].ReadOnly);
                Assert.False(Ui.Run(() => session.Panel.ButtonStartStop.Enabled));
                Ui.Answer(box, "Yes");

                Assert.True(Ui.Until(() => session.HostPrinted().Contains("RangeUpdateNeeded RangeEF")));
                // The wait gives the range check time to ask or send again; neither a second box
                // nor a second RangeUpdateNeeded may appear, and Start/Stop must stay locked.
                Thread.Sleep(2500);
                Assert.Null(Ui.MessageBoxForm());
                // IndexOf equals LastIndexOf only when the text occurs exactly once, since its
                // presence was asserted just above.
                Assert.Equal(session.HostPrinted().IndexOf("RangeUpdateNeeded"), session.HostPrinted().LastIndexOf("RangeUpdateNeeded"));
                Assert.True(session.Settings["StartStop"].ReadOnly);
            }
        }

        [Fact]
        public void OffE2TheRangeUpdateIsSentWithoutAskingWhenAnotherDaiIsOpened()
        {
            using (Session session = new Session("range=E3"))
            {
                Ui.Run(() =>
                {
                    // The other DAI is marked as opened before the package arrives, so the range
                    // update must go out with no message box.
                    session.Settings.SetDAIOpened(1);
                    session.Settings.SetPackages(SynchroscopePackage);
                });
                Assert.True(Ui.Until(() => session.HostPrinted().Contains("RangeUpdateNeeded RangeEF")));
                Assert.Null(Ui.MessageBoxForm());
            }
        }

        [Fact]
        public void ShowConnectionsOpensTheWindowWhichClosingHides()
        {
            using (Session session = new Session())
            {
                Ui.Run(() =>
                {
                    // Item 0 of the main menu opens the connections window; Close must only hide
                    // it, not dispose it, so the second click shows the same window again.
                    session.Form.MainMenuStrip.Items[0].PerformClick();
                    Assert.True(session.Form.ConnectionsForm.Visible);
                    Assert.Equal("C&onnections", session.Form.ConnectionsForm.Text);
                    session.Form.ConnectionsForm.Close();
                    Assert.False(session.Form.ConnectionsForm.Visible);
                    Assert.False(session.Form.ConnectionsForm.IsDisposed);
                    session.Form.MainMenuStrip.Items[0].PerformClick();
                    Assert.True(session.Form.ConnectionsForm.Visible);
                    session.Form.ConnectionsForm.Hide();
                });
            }
        }
    }
}
