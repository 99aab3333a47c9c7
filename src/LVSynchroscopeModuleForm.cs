/*
 * The window builds its settings, graphic panel, settings panel, diagram panel and connections
 * window first, then lays them out in InitializeComponent. The acquisition thread calls
 * UpdateData, and two refresh flags decide whether a batch goes on to the graphic panel's
 * SetMeterData. The toolbar commands set those flags. OnLoad shows the embedded panels, fills the
 * grid from the settings, matches the refresh button to its flag and translates both panels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.Instruments.LVSynchroscope.Resources.Translation;

namespace RaltaLia.Instruments.LVSynchroscope
{
    /// <summary>
    /// The main window of the Synchroscope: the settings grid above the graphic panel, and the
    /// connections window.
    /// </summary>
    public class LVSynchroscopeModuleForm : Form
    {
        /// <summary>
        /// Has the signature of SetMeterData, so BeginInvoke can pass it the data array as its one
        /// argument.
        /// </summary>
        private delegate void MeterDataHandler(float[] data);

        private LVSynchroscopeSettings settingsSynchroscope;
        private LVSynchroscopeGraphicPanel synchroscopeGraphicPanel;
        private LVSynchroscopeSettingsPanel synchroscopeSettingsPanel;
        private DiagramPanel diagramPanel;
        private ConnectionsForm connectionsForm;
        private MenuStrip menu;
        private ToolStripMenuItem showConnectionsItem;

        /// <summary>
        /// Continuous refresh starts on; a single refresh waits for the next data.
        /// </summary>
        private volatile bool continuousRefresh = true;
        /// <summary>
        /// The UI thread sets this flag and the acquisition thread clears it, so volatile makes
        /// each thread see the other's write.
        /// </summary>
        private volatile bool refreshOnce = false;

        /// <summary>
        /// IntPtr.Zero gives a top-level window.
        /// </summary>
        public LVSynchroscopeModuleForm(IntPtr parent)
        {
            this.settingsSynchroscope = new LVSynchroscopeSettings();
            this.synchroscopeGraphicPanel = new LVSynchroscopeGraphicPanel();
            this.synchroscopeSettingsPanel = new LVSynchroscopeSettingsPanel(this.GetType().Assembly,
                "RaltaLia.Instruments.LVSynchroscope.Resources.Translation.Strings", "TitleSynchroscope");
            this.diagramPanel = new DiagramPanel();
            // The diagram panel must exist before the connections window is built, since that
            // window adds it to its controls.
            this.connectionsForm = new ConnectionsForm(this.diagramPanel);

            // Comes after the panels are created, because it docks them and adds them to the
            // window.
            this.InitializeComponent();
        }

        #region Properties

        public LVSynchroscopeSettings SettingsSynchroscope
        {
            get { return this.settingsSynchroscope; }
        }

        public LVSynchroscopeGraphicPanel SynchroscopeGraphicPanel
        {
            get { return this.synchroscopeGraphicPanel; }
        }

        public LVSynchroscopeSettingsPanel SynchroscopeSettingsPanel
        {
            get { return this.synchroscopeSettingsPanel; }
        }

        public DiagramPanel DiagramPanel
        {
            get { return this.diagramPanel; }
        }

        public ConnectionsForm ConnectionsForm
        {
            get { return this.connectionsForm; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Tells the user of an error of the DAI.
        /// </summary>
        public void RaiseError(LVEmsGlobal.ErrorType error)
        {
            string message;

            switch (error)
            {
                case LVEmsGlobal.ErrorType.NOT_CONNECTED:
                    // Not being connected shows two resource strings split by a blank line; any
                    // other error shows its enum name.
                    message = Strings.LKEY_128 + "\n\n" + Strings.LKEY_117;
                    break;
                default:
                    message = error.ToString();
                    break;
            }
            MessageBox.Show(this, message, Strings.LKEY_101, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// "View.Refresh" refreshes the meters once with the next data; "View.ContinuousRefresh"
        /// switches continuous refresh on or off.
        /// </summary>
        public void OnMeterToolbarButton(string command)
        {
            switch (command)
            {
                case "View.Refresh":
                    this.refreshOnce = true;
                    break;
                case "View.ContinuousRefresh":
                    this.continuousRefresh = !this.continuousRefresh;
                    // Keeps the button's checked state equal to the flag after each toggle.
                    this.synchroscopeGraphicPanel.ContRefreshButton.Checked = this.continuousRefresh;
                    break;
            }
        }

        /// <summary>
        /// Called on the acquisition thread: the meters get the data on the UI thread when a
        /// refresh is due.
        /// </summary>
        public void UpdateData(float[] data)
        {
            if (!this.continuousRefresh && !this.refreshOnce)
                return;
            // Cleared before queuing, so one Refresh passes one batch. With continuous refresh off
            // and refreshOnce true, the first call passes and clears it, and the next call
            // returns.
            this.refreshOnce = false;
            // BeginInvoke posts the call to the form's UI thread without waiting, so the
            // acquisition thread goes on while the meters draw.
            this.BeginInvoke(new MeterDataHandler(this.synchroscopeGraphicPanel.SetMeterData), new object[] { data });
        }

        #endregion

        #region Private Methods

        private void OnLoad(object sender, EventArgs e)
        {
            this.synchroscopeSettingsPanel.Show();
            this.synchroscopeGraphicPanel.Show();
            this.synchroscopeSettingsPanel.InitGrid(this.settingsSynchroscope);
            // The flag starts true, so the button starts checked.
            this.synchroscopeGraphicPanel.ContRefreshButton.Checked = this.continuousRefresh;

            // Translation comes last, once both panels are shown and the grid is filled.
            this.synchroscopeGraphicPanel.OnTranslate(this, EventArgs.Empty);
            this.synchroscopeSettingsPanel.OnTranslate(this, EventArgs.Empty);
        }

        private void OnShowConnections(object sender, EventArgs e)
        {
            this.connectionsForm.Show();
            // A user close only hides this window, so the same instance is shown again and brought
            // to the front.
            this.connectionsForm.Activate();
        }

        /// <summary>
        /// The two panels are forms; TopLevel is set false so they can be added to this window's
        /// controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.menu = new MenuStrip();
            this.showConnectionsItem = new ToolStripMenuItem();
            this.menu.SuspendLayout();
            this.SuspendLayout();
            //
            // showConnectionsItem
            //
            this.showConnectionsItem.Name = "showConnectionsItem";
            this.showConnectionsItem.Text = Strings.ShowConnections;
            this.showConnectionsItem.Click += new EventHandler(this.OnShowConnections);
            //
            // menu
            //
            this.menu.Items.Add(this.showConnectionsItem);
            this.menu.Name = "menu";
            //
            // panels: docked in reverse order of adding, so the grid fills what the menu and the
            // graphic panel leave
            //
            this.synchroscopeSettingsPanel.Dock = DockStyle.Fill;
            this.synchroscopeGraphicPanel.Dock = DockStyle.Bottom;
            this.synchroscopeSettingsPanel.TopLevel = false;
            this.synchroscopeGraphicPanel.TopLevel = false;
            this.synchroscopeSettingsPanel.FormBorderStyle = FormBorderStyle.None;
            //
            // LVSynchroscopeModuleForm
            //
            this.ClientSize = new Size(1069, 520);
            this.Controls.Add(this.synchroscopeSettingsPanel);
            this.Controls.Add(this.synchroscopeGraphicPanel);
            this.Controls.Add(this.menu);
            this.MainMenuStrip = this.menu;
            this.Name = "LVSynchroscopeModuleForm";
            this.Text = Strings.TitleSynchroscope;
            this.Load += new EventHandler(this.OnLoad);
            this.menu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
