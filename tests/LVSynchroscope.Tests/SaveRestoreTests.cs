using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.Settings;
using Xunit;

namespace RaltaLia.Instruments.LVSynchroscope.Tests
{
    public class SaveRestoreTests
    {
        /// <summary>
        /// Runs on the UI thread because it touches the form. The window gets these values before
        /// GetSettings so the record holds exactly them; it is then set to (5,5) and 600x400, so an
        /// assertion that finds the saved values again proves that SetSettings restored them.
        /// </summary>
        private static LVSynchroscopeSerializable Save(Session session, Point location, Size size)
        {
            LVSynchroscopeSerializable saved = new LVSynchroscopeSerializable();
            Ui.Run(() =>
            {
                session.Form.Location = location;
                session.Form.Size = size;
                session.App.Module.GetSettings(ref saved, session.Settings);
                session.Form.Location = new Point(5, 5);
                session.Form.Size = new Size(600, 400);
            });
            return saved;
        }

        [Fact]
        public void SavedSettingsSurviveSerializationAndBringTheWindowBack()
        {
            using (Session session = new Session())
            {
                LVSynchroscopeSerializable saved = Save(session, new Point(40, 30), new Size(900, 640));
                Assert.Equal((int)LVEmsSynchroscope.FunctionType.Synchroscope, saved.SynchroscopeType);

                MemoryStream stream = new MemoryStream();
                new BinaryFormatter().Serialize(stream, saved);
                // Serialize leaves the stream at its end, so it is rewound before Deserialize
                // reads the record from the start.
                stream.Position = 0;
                LVSynchroscopeSerializable restored = (LVSynchroscopeSerializable)new BinaryFormatter().Deserialize(stream);

                Ui.Run(() =>
                {
                    session.App.Module.SetSettings(restored, session.Settings);
                    Assert.Equal(new Point(40, 30), session.Form.Location);
                    Assert.Equal(new Size(900, 640), session.Form.Size);
                });
                Assert.True(session.AcqPrinted("synchroscope type Synchroscope"));
            }
        }

        [Fact]
        public void RestoredFromAWorkerThreadItIsAppliedOnTheUiThreadAndStopped()
        {
            using (Session session = new Session())
            {
                Ui.Run(() => Ui.Click(session.Panel.ButtonStartStop));
                LVSynchroscopeSerializable saved = Save(session, new Point(60, 50), new Size(1000, 600));
                Assert.Equal((int)StartStopStatus.START, saved.StartStop);

                session.App.Module.SetSettings(saved, session.Settings);
                Assert.True(Ui.Until(() => Ui.Run(() => session.Form.Location) == new Point(60, 50)));
                Assert.Equal(new Size(1000, 600), Ui.Run(() => session.Form.Size));
                Assert.True(Ui.Until(() => session.AcqPrinted("synchroscope power off")));
                Assert.Equal(StartStopStatus.STOP, session.Settings["StartStop"].Value);
            }
        }

        [Fact]
        public void WriteSettingRefreshesWriteAllSendsStartStopAndAnUnknownNameDoesNothing()
        {
            using (Session session = new Session())
            {
                Ui.Run(() =>
                {
                    session.Settings.WriteSetting("Refresh");
                    session.Settings.WriteSetting("Unknown");
                    session.Settings.WriteAllSettings();
                });
                Assert.True(Ui.Until(() => session.AcqPrinted("synchroscope refresh") && session.AcqPrinted("synchroscope power off")));
                Assert.False(session.AcqPrinted("Unknown"));
            }
        }
    }
}
