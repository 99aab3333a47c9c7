using System;
using System.Windows.Forms;

using RaltaLia;
using RaltaLia.AcqInterfaces;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.LVSynchroscope
{
    /// <summary>
    /// The Synchroscope application: joins the module, its window and the DAI, and sends the
    /// host's messages.
    /// </summary>
    public class LVSynchroscope : LVApp
    {
        private LVSynchroscopeModule module;
        private int module9063Index;

        /// <summary>
        /// Creates the module and its window for the acquisition service on this port and the DAI
        /// of this index.
        /// </summary>
        public LVSynchroscope(int port, int module9063Index)
        {
            LVSynchroscopeSettings settings;

            this.module9063Index = module9063Index;
            this.module = new LVSynchroscopeModule(IntPtr.Zero, null, port);
            this.module.Initialize();

            settings = ((LVSynchroscopeModuleForm)this.MainForm).SettingsSynchroscope;
            this.module.SetModule9063Index(module9063Index);
            settings.SetModule9063Index(module9063Index);
            settings.SetDAIOpened(module9063Index);

            this.MainForm.Shown += new EventHandler(this.OnMainFormShown);
            this.MainForm.FormClosed += new FormClosedEventHandler(this.OnMainFormClosed);
        }

        #region Properties

        public static LVSynchroscope GetApp()
        {
            return (LVSynchroscope)LVApp.GetApp(typeof(LVSynchroscope));
        }

        public LVSynchroscopeModule Module
        {
            get { return this.module; }
        }

        public Form MainForm
        {
            get { return this.module.ModuleForm; }
        }

        public IFactory AcqFactory
        {
            get { return this.module.AcqFactory; }
        }

        #endregion

        #region Host messages

        /// <summary>
        /// Asks the host to change the DAI's input ranges.
        /// </summary>
        public void SendRangeUpdateNeeded(LVEmsGlobal.RangeSelection range)
        {
            this.SendToHost("RangeUpdateNeeded " + range);
        }

        /// <summary>
        /// Tells the host which meters the data table now holds: the shown meters' names and units.
        /// </summary>
        public void SendSettingsForDataTableChanged()
        {
            LVSynchroscopeGraphicPanel panel = ((LVSynchroscopeModuleForm)this.MainForm).SynchroscopeGraphicPanel;
            Meter[] meters = new Meter[] { panel.Meter1, panel.Meter2, panel.Meter3, panel.Meter4, panel.Meter5 };
            string message = "SettingsForDataTableChanged";

            foreach (Meter meter in meters)
            {
                if (meter.Visible)
                    message += " | " + meter.Description + " (" + meter.Unit + ")";
            }
            this.SendToHost(message);
        }

        #endregion

        #region Start

        /// <summary>
        /// Starts the Synchroscope: LVSynchroscope.exe port [module index].
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("Usage: LVSynchroscope.exe <port> [DAI module index]");
                return;
            }

            LVSynchroscope synchroscope = new LVSynchroscope(int.Parse(args[0]), args.Length > 1 ? int.Parse(args[1]) : 0);
            Application.Run(synchroscope.MainForm);
        }

        /// <summary>
        /// Once the window and its panels are loaded: the DAI's packages, then the acquisition.
        /// </summary>
        private void OnMainFormShown(object sender, EventArgs e)
        {
            IEmsDaiController module9063 = (IEmsDaiController)this.AcqFactory.GetMultiInstanceOf(typeof(IEmsDaiController), this.module9063Index);

            ((LVSynchroscopeModuleForm)this.MainForm).SettingsSynchroscope.SetPackages(module9063.GetPackages());
            this.module.StartThreads();
        }

        private void OnMainFormClosed(object sender, FormClosedEventArgs e)
        {
            this.module.Dispose();
        }

        #endregion
    }
}
