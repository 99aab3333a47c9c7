/*
 * Checks that DAI readings fed to a session reach the five meters scaled, and that with continuous
 * refresh off, new readings appear only after a press of Refresh, and only once. It also checks
 * that an empty or null batch passed to the module's private UpdateData leaves the meters as they
 * were. Values reads all five meter values on the window's thread and joins them, each with one
 * decimal, so a whole state can be compared as one string.
 */
using System.Reflection;
using System.Threading;
using RaltaLia.Acq;
using Xunit;

namespace RaltaLia.Instruments.LVSynchroscope.Tests
{
    public class MeterTests
    {
        private static string Values(Session session)
        {
            return Ui.Run(() => string.Join(" ", new string[]
            {
                session.Panel.Meter1.Value.ToString("#0.0"), session.Panel.Meter2.Value.ToString("#0.0"),
                session.Panel.Meter3.Value.ToString("#0.0"), session.Panel.Meter4.Value.ToString("#0.0"),
                session.Panel.Meter5.Value.ToString("#0.0")
            }));
        }

        [Fact]
        public void TheDaiReadingsReachTheMetersScaled()
        {
            // The expected text fits 200 V per 512 counts and 100 counts per hertz: 540 gives
            // 210.9 V, the difference 210.9 - 200 gives 10.9 V, and 6000 and 5990 give 60.0 and
            // 59.9 Hz.
            using (Session session = new Session("512", "540", "6000", "5990"))
            {
                Assert.True(Ui.Until(() => Values(session) == "200.0 210.9 10.9 60.0 59.9"), Values(session));
            }
        }

        [Fact]
        public void WithContinuousRefreshOffOnlyRefreshShowsNewReadingsAndOnce()
        {
            using (Session session = new Session("512", "540", "6000", "5990"))
            {
                Assert.True(Ui.Until(() => Values(session).StartsWith("200.0")));
                Assert.True(Ui.Run(() => session.Panel.ContRefreshButton.Checked));
                Ui.Run(() => Ui.Click(session.Panel.ContRefreshButton));
                Assert.False(Ui.Run(() => session.Panel.ContRefreshButton.Checked));

                session.Readings("1024 1000 5000 5010");
                // The wait gives the new batch time to arrive; the meters must still show the old
                // line voltage.
                Thread.Sleep(800);
                Assert.StartsWith("200.0", Values(session));

                Ui.Run(() => Ui.Click(session.Panel.RefreshButton));
                Assert.False(Ui.Run(() => session.Panel.RefreshButton.Checked));
                // Refresh does not stay pressed. The same scaling gives 400.0 V for 1024 and 390.6
                // V for 1000, so the difference 390.625 - 400 shows as -9.4.
                Assert.True(Ui.Until(() => Values(session) == "400.0 390.6 -9.4 50.0 50.1"), Values(session));

                session.Readings("256 256 6000 6000");
                Thread.Sleep(800);
                Assert.StartsWith("400.0", Values(session));
            }
        }

        [Fact]
        public void AnEmptyBatchLeavesTheMetersAsTheyWere()
        {
            using (Session session = new Session("512", "540", "6000", "5990"))
            {
                Assert.True(Ui.Until(() => Values(session).StartsWith("200.0")));
                LVSynchroscopeModule module = session.App.Module;
                ((LVAcqClient)typeof(LVSynchroscopeModule).GetField("acqClient", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(module)).StopThread();
                MethodInfo update = typeof(LVSynchroscopeModule).GetMethod("UpdateData", BindingFlags.Instance | BindingFlags.NonPublic);

                update.Invoke(module, new object[] { new LVAcqData[0] });
                update.Invoke(module, new object[] { null });
                Thread.Sleep(300);
                Assert.Equal("200.0 210.9 10.9 60.0 59.9", Values(session));

                LVSynchroscopeData data = new LVSynchroscopeData();
                // Under the same scaling, the last four values give 400.0 V twice, a zero
                // difference and 50.0 Hz twice.
                data.SetData(new float[] { 0, 1024, 1024, 5000, 5000 });
                update.Invoke(module, new object[] { new LVAcqData[] { data } });
                Assert.True(Ui.Until(() => Values(session) == "400.0 400.0 0.0 50.0 50.0"), Values(session));
            }
        }
    }
}
