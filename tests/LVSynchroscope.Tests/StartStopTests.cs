using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using RaltaLia.Settings;
using Xunit;

namespace RaltaLia.Instruments.LVSynchroscope.Tests
{
    public class StartStopTests
    {
        [Fact]
        public void TheButtonAndTheGridPowerTheDaiAndTheButtonFollows()
        {
            using (Session session = new Session())
            {
                Ui.Run(() => Ui.Click(session.Panel.ButtonStartStop));
                Assert.True(Ui.Until(() => session.AcqPrinted("synchroscope power on")));
                Assert.Equal(StartStopStatus.START, session.Settings["StartStop"].Value);
                Assert.True(Ui.Run(() => session.Panel.ButtonStartStop.Checked));

                Ui.Run(() => Ui.Click(session.Panel.ButtonStartStop));
                Assert.True(Ui.Until(() => session.AcqPrinted("synchroscope power off")));
                Assert.False(Ui.Run(() => session.Panel.ButtonStartStop.Checked));

                // An edit in the grid goes through the setting, as the button does.
                Ui.Run(() => TypeDescriptor.GetProperties(session.Settings)["StartStop"].SetValue(session.Settings, StartStopStatus.START));
                // The first click already printed one power-on line, so this edit counts only if
                // at least two are present.
                Assert.True(Ui.Until(() => session.AcqPrinted("synchroscope power on", 2)));
                Assert.True(Ui.Run(() => session.Panel.ButtonStartStop.Checked));
            }
        }

        [Fact]
        public void AnUnconnectedDaiRefusesStartWithAnErrorAndStaysStopped()
        {
            using (Session session = new Session("unconnected"))
            {
                // Posted rather than run, since the click opens a modal box that would keep Invoke
                // from returning; the box is then polled for and answered from this thread.
                Ui.Post(() => Ui.Click(session.Panel.ButtonStartStop));
                Form box = null;
                Assert.True(Ui.Until(() => (box = Ui.MessageBoxForm()) != null));
                Assert.Contains("Synchroscope module not connected", Ui.MessageBoxText(box));
                Ui.Answer(box, "OK");

                Assert.True(Ui.Until(() => Ui.MessageBoxForm() == null));
                Assert.Equal(StartStopStatus.STOP, session.Settings["StartStop"].Value);
                Assert.False(Ui.Run(() => session.Panel.ButtonStartStop.Checked));
            }
        }

        [Fact]
        public void TheWheelStepsOneValueANotchWithinBoundsAndNotWhenReadOnly()
        {
            using (Session session = new Session())
            {
                LVSynchroscopeSettingsPanel panel = session.Form.SynchroscopeSettingsPanel;
                PropertyGrid grid = (PropertyGrid)typeof(LVSynchroscopeSettingsPanel).GetField("propertyGrid", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(panel);
                // The parameter types pick the (object, MouseEventArgs) handler, which is called
                // directly with the grid as sender.
                MethodInfo wheel = typeof(LVSynchroscopeSettingsPanel).GetMethod("OnMouseWheel", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(object), typeof(MouseEventArgs) }, null);
                SettingModifier startStop = session.Settings["StartStop"];

                Ui.Run(() =>
                {
                    GridItem root = grid.SelectedGridItem;
                    // Climbs to the root item so that the search covers the whole grid, whatever
                    // item happened to be selected.
                    while (root.Parent != null)
                        root = root.Parent;
                    grid.SelectedGridItem = Find(root, "StartStop");

                    // A delta of 120 is one notch up and turns STOP into START. A second notch
                    // leaves START, the bound. Then -240, two notches down, ends at STOP without
                    // going past it.
                    wheel.Invoke(panel, new object[] { grid, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120) });
                    Assert.Equal(StartStopStatus.START, startStop.Value);
                    wheel.Invoke(panel, new object[] { grid, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120) });
                    Assert.Equal(StartStopStatus.START, startStop.Value);
                    wheel.Invoke(panel, new object[] { grid, new MouseEventArgs(MouseButtons.None, 0, 0, 0, -240) });
                    Assert.Equal(StartStopStatus.STOP, startStop.Value);

                    // Once the modifier is read-only the descriptor reports it too, and the wheel
                    // must leave the value unchanged.
                    startStop.ReadOnly = true;
                    Assert.True(TypeDescriptor.GetProperties(session.Settings)["StartStop"].IsReadOnly);
                    wheel.Invoke(panel, new object[] { grid, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120) });
                    Assert.Equal(StartStopStatus.STOP, startStop.Value);
                });
                Assert.True(session.AcqPrinted("synchroscope power on"));
                Assert.True(session.AcqPrinted("synchroscope power off"));
            }
        }

        /// <summary>
        /// Depth-first search for the first item whose descriptor has this name. Items without a
        /// descriptor are only searched through, and null means that no item matched.
        /// </summary>
        private static GridItem Find(GridItem item, string name)
        {
            if (item.PropertyDescriptor != null && item.PropertyDescriptor.Name == name)
                return item;
            foreach (GridItem child in item.GridItems)
            {
                GridItem found = Find(child, name);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
