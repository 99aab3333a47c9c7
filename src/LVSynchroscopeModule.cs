/*
 * Hosts the synchroscope module: it creates the module form as a child control, gets a remoting
 * proxy to an acquisition factory on a local TCP port, and passes incoming acquisition samples to
 * the form. Initialize must run before SettingsPanel is read, since the panel belongs to the form
 * it creates. StartThreads starts a client thread with InitializeData to build the data provider
 * and UpdateData to receive batches. The index stored by SetModule9063Index is read when
 * InitializeData runs and stays -1 until set. GetSettings and SetSettings hand off to the helper.
 */
using System;
using System.Windows.Forms;
using System.Timers;

using RaltaLia;
using RaltaLia.AcqInterfaces;
using RaltaLia.Acq;

using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.Instruments.LVSynchroscope.Resources.Translation;


namespace RaltaLia.Instruments.LVSynchroscope
{
    public class LVSynchroscopeModule : LVModule, IInitializable
    {
        protected LVSynchroscopeModuleForm moduleForm;
        protected IntPtr mParentWindow;


        private IAcqClient acqClient;
        private LVSynchroscopeData synchroscopeData;

        public LVSynchroscopeModule(
            IntPtr hParent,
            LVSynchroscopeSettings settings,
            int port)
        {
            mParentWindow = hParent;

            mAcqFactory = (IFactory)Activator.GetObject(typeof(IFactory),
                    "tcp://localhost:" + port + "/LVDacEmsAcq.rem");
        }

        public override void Dispose()
        {
            // acqClient is set only by StartThreads, so a module disposed without starting threads
            // skips this.
            if (acqClient != null)
                ((LVAcqClient)acqClient).StopThread();
            base.Dispose();
        }

        /// <summary>
        /// Initializes the modules
        /// </summary>
        public virtual int Initialize()
        {
            moduleForm = new LVSynchroscopeModuleForm(mParentWindow);
            Controls.Add(moduleForm);
            return 0;
        }

        /// <summary>
        /// Stays -1 until SetModule9063Index runs, and is passed as the instance index both when
        /// creating the data provider and when starting data reception.
        /// </summary>
        private int module9063Index = -1;
        /// <summary>
        /// Called when settings has changed
        /// </summary>
        public virtual void OnSettingsChanged(object sender, EventArgs args)
        {
        }

        public void GetSettings(ref LVSynchroscopeSerializable synchroscopeSerialize,
                                        LVSynchroscopeSettings settings)
        {
            // The helper's constructor does the whole copy into the ref record, and the instance
            // is then dropped.
            new LVSynchroscopeHelper(ref synchroscopeSerialize, settings);
        }

        public void SetSettings(LVSynchroscopeSerializable synchroscopeDeserialize,
                                        LVSynchroscopeSettings settings)
        {
            // The restore may be queued onto the UI thread and complete after this returns.
            new LVSynchroscopeHelper(synchroscopeDeserialize, settings);
        }
        
        public LVSynchroscopeSettingsPanel SettingsPanel
        {
            get
            {
                return moduleForm.SynchroscopeSettingsPanel;
            }
        }

        public override void StartInstrument(Type instrument)
        {
        }

        public void StartThreads()
        {
            // The client keeps both callbacks, and ResumeThread lets its thread start calling
            // them.
            acqClient = new LVAcqClient(new InitializeAcq(InitializeData),
                                        new UpdateData(UpdateData));
            ((LVAcqClient)acqClient).ResumeThread();
        }

        public void SetModule9063Index(int index)
        {
            module9063Index = index;
        }
        protected override void InitializeAcq()
        {
        }

        /// <summary>
        /// Initialize acquisition data
        /// </summary>
        protected IAcqDataProvider InitializeData()
        {
            LVSynchroscope module = (LVSynchroscope)LVApp.GetApp(typeof(LVSynchroscope));
            LVBasicAcqDataProvider data = null;
            IFactory factory = module.AcqFactory;
            // Asks the factory for the provider instance for module9063Index, then sets it up to
            // receive LVSynchroscopeData for that same index.
            data = (LVBasicAcqDataProvider)factory.CreateMultiInstance(typeof(LVBasicAcqDataProvider), module9063Index, null);
            data.InitDataReception(typeof(LVSynchroscopeData), module9063Index, 1);
            return data;
        }
        /// <summary>
        /// Updates data
        /// </summary>
        protected void UpdateData(LVAcqData[] aData)
        {
            // Null or empty batches are ignored, and otherwise only the first element is used and
            // kept in synchroscopeData.
            if (null == aData || aData.Length == 0)
                return;
            synchroscopeData = (LVSynchroscopeData)aData[0];
            float[] data;
            data = synchroscopeData.GetData();
            // Any exception from the form update is caught and traced, so it does not leave the
            // acquisition callback.
            try
            {
                ((LVSynchroscopeModuleForm)ModuleForm).UpdateData(data);
            }
            catch
            {
                System.Diagnostics.Trace.Write("Erreur dans le refresh des données");
            }
        }


        protected override void InitRemotingRelationship(Type[] types, string knownInstrumentName, string channelUri)
        {
        }

        protected override void OnInstrumentClosing(LVInstrumentEventArgs e)
        {
        }

        protected override void OnInstrumentLoaded(LVInstrumentEventArgs e)
        {
        }
    }
}
