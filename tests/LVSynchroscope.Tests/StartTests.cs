using System.ComponentModel;
using System.Windows.Forms;
using RaltaLia.Windows.Forms;
using Xunit;

namespace RaltaLia.Instruments.LVSynchroscope.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsMetersGridMenuAndTitles()
        {
            using (Session session = new Session("512", "540", "6000", "5990"))
            {
                Ui.Run(() =>
                {
                    Meter[] meters = { session.Panel.Meter1, session.Panel.Meter2, session.Panel.Meter3, session.Panel.Meter4, session.Panel.Meter5 };
                    string[] names = { "Line voltage (E_1f)", "Generator voltage (E_1f_1)", "Voltage difference", "Line frequency (f)", "Generator frequency (f_1)" };
                    string[] units = { "V", "V", "V", "Hz", "Hz" };
                    // The three arrays run in step with meters, so index i pairs each meter with
                    // its expected description and unit.
                    for (int i = 0; i < meters.Length; i++)
                    {
                        Assert.True(meters[i].Visible);
                        Assert.Equal(names[i], meters[i].Description);
                        Assert.Equal(units[i], meters[i].Unit);
                    }
                    Assert.Equal("Meters", session.Panel.MetersGroupBox.Text);
                    Assert.True(session.Panel.ButtonStartStop.Visible);
                    Assert.True(session.Panel.RefreshButton.Visible && session.Panel.ContRefreshButton.Visible);

                    // The grid shows the settings under their translated names and categories.
                    PropertyDescriptorCollection grid = TypeDescriptor.GetProperties(session.Settings);
                    Assert.Equal("Synchroscope Type", grid["SynchroscopeType"].DisplayName);
                    Assert.Equal("Synchroscope type setting", grid["SynchroscopeType"].Category);
                    Assert.Equal("Start or stop function", grid["StartStop"].DisplayName);
                    Assert.Equal("Start/Stop", grid["StartStop"].Category);

                    Assert.Equal("Show &connections", session.Form.MainMenuStrip.Items[0].Text);

                    // The start handed the DAI's packages (none) to the settings: nothing is
                    // allowed and the type is left as it was.
                    Assert.Empty(session.Settings["SynchroscopeType"].AllowedEnumValues);
                    Assert.False(session.AcqPrinted("synchroscope type"));

                    // OnTranslate is called with a null sender and null arguments to rebuild the
                    // tab title, which then carries the serial number just set.
                    session.Form.SynchroscopeSettingsPanel.SetSerialNumber("123");
                    session.Form.SynchroscopeSettingsPanel.OnTranslate(null, null);
                    Assert.Equal("Synchroscope - 123", session.Form.SynchroscopeSettingsPanel.TabText);
                });
            }
        }

        [Fact]
        public void AModuleClosedBeforeItsThreadsStartedIsDisposed()
        {
            // Passes if Dispose returns without an exception; the module is given a zero handle
            // and a null argument.
            new LVSynchroscopeModule(System.IntPtr.Zero, null, 1).Dispose();
        }
    }
}
