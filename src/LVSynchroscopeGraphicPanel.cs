/*
 * Shows a docked bottom panel for a synchroscope, with five digital meters, two knob group boxes
 * and a start/stop toggle. OnLoad finds the module form and subscribes to its SynchroscopeType and
 * StartStop settings, and every method that reads those settings depends on moduleForm having been
 * set there. UpdateMeters sets up and shows the meters for the current function type. SetMeterData
 * turns raw samples into per-mode values and shows the entry for each meter's current mode.
 * Translation applies resource strings and then runs UpdateMeters again so the meter descriptions
 * are translated too.
 */
using System;
using System.Windows.Forms;
using RaltaLia.Localization;
using WeifenLuo.WinFormsUI.Docking;
using RaltaLia.Windows.Forms;
using RaltaLia.Settings;
using RaltaLia.LVDacEms.LVEmsCommon;
using LVEmsCommon = RaltaLia.LVDacEms.LVEmsCommon;
using System.Reflection;
using System.Resources;

namespace RaltaLia.Instruments.LVSynchroscope
{
    /// <summary>
    /// Graphic panel for the Synchroscope.
    /// </summary>
    public class LVSynchroscopeGraphicPanel : DockContent, ITranslatableContainer
    {
        /// <summary>
        /// Created in InitializeComponent and registered by the constructor, so translation can
        /// find this panel's localized properties.
        /// </summary>
        private LVLanguagePropertyProvider languageProvider;
        private LVKnobBtn firstKnobButton;
        private LVGroupBox firstKnobGrpBox;
        private LVGroupBox secondKnobGrpBox;
        private LVKnobBtn secondKnobButton;
        private LVCheckBox buttonStartStop;
        private System.ComponentModel.IContainer components;

        private LVLabel labelStartStop;
        private LVGroupBox metersGroupBox;
        private LVCheckBox contRefreshButton;
        private LVCheckBox refreshButton;
        /// <summary>
        /// Set only in OnLoad and read by every handler that looks up SynchroscopeType or
        /// StartStop.
        /// </summary>
        private LVSynchroscopeModuleForm moduleForm;
        private Meter meter1;
        private Meter meter2;
        private Meter meter5;
        private Meter meter4;
        private Meter meter3;

        /// <summary>
        /// Four values per meter, indexed by the meter's current mode; SetMeterData writes only
        /// index 0, so indexes 1 to 3 stay at their initial zero.
        /// </summary>
        private float[] meter1Data = new float[4];
        private float[] meter2Data = new float[4];
        private float[] meter3Data = new float[4];
        private float[] meter4Data = new float[4];
        private float[] meter5Data = new float[4];

        public LVSynchroscopeGraphicPanel()
        {
            this.InitializeComponent();
            // InitializeComponent must run first, because it creates languageProvider; the panel
            // itself is the table key.
            LVLanguage.LanguagePropertyProviderHashtable.Add(this, this.languageProvider);                                    
        }

        public ResourceManager GetRessMgr()
        {
            // Takes the translation resources from the assembly that contains this panel.
            return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
        }

        #region Exposed Controls
        public LVGroupBox FirstKnobGrpBox { get { return this.firstKnobGrpBox; } }
        public LVGroupBox SecondKnobGrpBox { get { return this.secondKnobGrpBox; } }
        /// <summary>
        /// Text setters go through LVThreadSafe, so callers on other threads can use them.
        /// </summary>
        public string FirstKnobGrpBoxText { set { LVThreadSafe.SetText(this.firstKnobGrpBox, value); } }
        public string SecondKnobGrpBoxText { set { LVThreadSafe.SetText(this.secondKnobGrpBox, value); } }
        public LVKnobBtn FirstKnobButton { get { return this.firstKnobButton; } }
        public LVKnobBtn SecondKnobButton { get { return this.secondKnobButton; } }

        public LVCheckBox ButtonStartStop { get { return this.buttonStartStop; } }
        public string StartStopLabelText { set { LVThreadSafe.SetText(this.labelStartStop, value); } }

        public LVGroupBox MetersGroupBox { get { return this.metersGroupBox; } }
        public Meter Meter1 { get { return this.meter1; } }
        public Meter Meter2 { get { return this.meter2; } }
        public Meter Meter3 { get { return this.meter3; } }
        public Meter Meter4 { get { return this.meter4; } }
        public Meter Meter5 { get { return this.meter5; } }
        public CheckBox RefreshButton { get { return this.refreshButton; } }
        public CheckBox ContRefreshButton { get { return this.contRefreshButton; } }
        #endregion

        /// <summary>
        /// The body is empty, so acquisition data reaches the meters only through SetMeterData.
        /// </summary>
        public virtual void UpdateData(RaltaLia.Acq.LVAcqData inputData)
        {
        }

        public void SetMeterData(float[] data)
        {
            // The setting holds a boxed FunctionType, so the cast must match the enum the settings
            // store.
            LVEmsCommon.LVEmsSynchroscope.FunctionType sType = (LVEmsCommon.LVEmsSynchroscope.FunctionType)moduleForm.SettingsSynchroscope["SynchroscopeType"].Value;

            // Only the Synchroscope type converts data; for any other type the arrays keep their
            // previous values, but the meters are still redrawn.
            switch(sType)
            {
                case LVEmsSynchroscope.FunctionType.Synchroscope:
                    /// Voltages
                    meter1Data[0] = data[1] / 2048 * 800;
                    // Reads data[1] through data[4], so data needs at least five elements.
                    // Example: 1024 / 2048 * 800 = 400, so full scale 2048 maps to 800.
                    meter2Data[0] = data[2] / 2048 * 800;
                    // A signed difference, generator minus network. Example: 400 - 390 = 10.
                    meter3Data[0] = meter2Data[0] - meter1Data[0];
                    /// Frequency
                    meter4Data[0] = data[3] / 100;
                    // Example: a raw value of 6000 gives 60; the float division keeps fractions.
                    meter5Data[0] = data[4] / 100;
                    
                    break;
                default:
                    break;
            }

            // Each Display call reads the array slot for its meter's current mode, so a mode index
            // outside 0 to 3 would fall outside the four-entry arrays.
            DisplayMeter1();
            DisplayMeter2();
            DisplayMeter3();
            DisplayMeter4();
            DisplayMeter5();
        }

        /// <summary>
        /// Lays the controls out left to right, skipping hidden knob boxes. The first box is never
        /// moved. With both boxes visible: pos 12 becomes 123, the second box goes at 123, pos
        /// becomes 234, the label goes at 228, the button at 242 and the meters box at 304. With
        /// only the second box visible, the second box sits at 12 and the meters box at 193.
        /// </summary>
        public void UpdateKnobsAndMetersPosition()
        {
            int pos = 12;
            if (this.firstKnobGrpBox.Visible)
                pos += 111;
            if (this.secondKnobGrpBox.Visible)
            {
                this.secondKnobGrpBox.Left = pos;
                pos += 111;
            }
            // The label sits 6 pixels left of the slot and the button 8 pixels right of it, so a
            // 67-wide label sits above a 41-wide button.
            this.labelStartStop.Left = pos - 6;
            this.buttonStartStop.Left = pos + 8;
            pos += 70;
            this.metersGroupBox.Left = pos;
        }

        /// <summary>
        /// The base translation runs first, and the resource keys below then set the texts of this
        /// panel's own controls.
        /// </summary>
        public override void OnTranslate(object paramSender, EventArgs paramEvent)
        {
            Type stringType = typeof(Resources.Translation.Strings);

            base.OnTranslate(paramSender, paramEvent);
            
            LVThreadSafe.SetPropertyFromResKey(this.metersGroupBox, stringType, "Meters", "Text");
            LVThreadSafe.SetPropertyFromResKey(this.labelStartStop, stringType, "StartStop", "Text");
            LVThreadSafe.SetPropertyFromResKey(this.firstKnobGrpBox, stringType, "LKEY_105", "Text");
            LVThreadSafe.SetPropertyFromResKey(this.secondKnobGrpBox, stringType, "LKEY_104", "Text");

            /// Meters
            UpdateMeters();
        }

        /// <summary>
        /// The main form is cast to LVSynchroscopeModuleForm, so the panel has to be hosted by that
        /// form.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            /// Retrieve instance on our module form.
            this.moduleForm = (LVSynchroscopeModuleForm)(LVSynchroscope.GetApp().MainForm);

            /// Add our event handlers.
            this.moduleForm.SettingsSynchroscope["SynchroscopeType"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);
            // Both settings share OnSettingsChanged, which tells them apart by the setting name.
            this.moduleForm.SettingsSynchroscope["StartStop"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);

            // The first meter setup happens here, once moduleForm is available.
            UpdateMeters();
        }

        private void OnFirstKnobButtonMovement(KnobButtonEventArgs e)
        {
            LVEmsCommon.LVEmsSynchroscope.FunctionType sType = (LVEmsCommon.LVEmsSynchroscope.FunctionType)moduleForm.SettingsSynchroscope["SynchroscopeType"].Value;

            // Only a default branch exists, so a movement of either knob changes nothing for any
            // function type.
            switch (sType)
            {
                default:
                    break;
            }
        }

        private void OnSecondKnobButtonMovement(KnobButtonEventArgs e)
        {
            LVEmsCommon.LVEmsSynchroscope.FunctionType sType = (LVEmsCommon.LVEmsSynchroscope.FunctionType)moduleForm.SettingsSynchroscope["SynchroscopeType"].Value;

            switch (sType)
            {
                default:
                    break;
            }
        }

        private void OnButtonStartStop(object sender, System.EventArgs e)
        {
            // Only the setting is toggled here; the StartStop change event then sets the checkbox
            // from the new value in OnSettingsChanged, so the setting decides what the button
            // shows.
            if ((StartStopStatus)moduleForm.SettingsSynchroscope["StartStop"].Value == StartStopStatus.On)
                moduleForm.SettingsSynchroscope["StartStop"].Value = StartStopStatus.Off;
            else
                moduleForm.SettingsSynchroscope["StartStop"].Value = StartStopStatus.On;
        }

        private void OnButtonShowConnections(object sender,System.EventArgs e)
        {
            LVSynchroscopeModule module = LVSynchroscope.GetApp().Module;
            // Reaches the module form through the module rather than through the moduleForm field.
            LVSynchroscopeModuleForm form = (LVSynchroscopeModuleForm)module.ModuleForm;

            form.ConnectionsForm.Show();
        }

        /// <summary>
        /// Event called when a setting has changed.
        /// </summary>
        /// <param name="obj">The settings object relative to the event.</param>
        /// <param name="args">The event arguments.</param>
        private void OnSettingsChanged(object obj, SettingEventArgs args)
        {
            LVSynchroscope module = (LVSynchroscope)LVApp.GetApp(typeof(LVSynchroscope));

            switch (args.Setting.Name)
            {
                // A type change sets up the meters again and asks the module to resend settings
                // for the data table.
                case "SynchroscopeType":
                    UpdateMeters();
                    module.SendSettingsForDataTableChanged();
                    break;
                case "StartStop":
                    // Keeps the checkbox in step with the setting even when the change comes from
                    // somewhere other than the button.
                    this.buttonStartStop.Checked = (StartStopStatus)moduleForm.SettingsSynchroscope["StartStop"].Value == StartStopStatus.On;
                    break;
                default:
                    break;
            }
        }

        private void OnRefreshClick(object sender, System.EventArgs e)
        {
            // The button Tag holds the toolbar command name, View.Refresh or
            // View.ContinuousRefresh, that is passed on to the module form.
            this.moduleForm.OnMeterToolbarButton((string)((CheckBox)sender).Tag);
            // A one-shot refresh is unchecked straight away, while the continuous button keeps its
            // checked state as a toggle.
            this.refreshButton.Checked = false;
        }

        private void OnContRefreshClick(object sender, System.EventArgs e)
        {
            this.moduleForm.OnMeterToolbarButton((string)((CheckBox)sender).Tag);
        }

        /// <summary>
        /// A meter setting change, such as a mode change, shows the stored value for the new mode
        /// without waiting for new data.
        /// </summary>
        private void OnMeter1SettingsChanged(object sender, MeterEventArgs e)
        {
            DisplayMeter1();
        }
        private void OnMeter2SettingsChanged(object sender, MeterEventArgs e)
        {
            DisplayMeter2();
        }
        private void OnMeter3SettingsChanged(object sender, MeterEventArgs e)
        {
            DisplayMeter3();
        }
        private void OnMeter4SettingsChanged(object sender, MeterEventArgs e)
        {
            DisplayMeter4();
        }
        private void OnMeter5SettingsChanged(object sender, MeterEventArgs e)
        {
            DisplayMeter5();
        }

        private void DisplayMeter1()
        {
            // Shows the stored array entry for the mode the meter currently has selected.
            this.meter1.Value = meter1Data[this.meter1.Modes.GetCurrentModeInt()];
        }

        private void DisplayMeter2()
        {
            this.meter2.Value = meter2Data[this.meter2.Modes.GetCurrentModeInt()];
        }

        private void DisplayMeter3()
        {
            this.meter3.Value = meter3Data[this.meter3.Modes.GetCurrentModeInt()];
        }
        
        private void DisplayMeter4()
        {
            this.meter4.Value = meter4Data[this.meter4.Modes.GetCurrentModeInt()];
        }
        
        private void DisplayMeter5()
        {
            this.meter5.Value = meter5Data[this.meter5.Modes.GetCurrentModeInt()];
        }

        private void UpdateMeters()
        {
            // Retrieve the strings type
            Type stringType = typeof(Resources.Translation.Strings);
            // Everything is hidden first, so a function type with no case below leaves the meters
            // box and all meters hidden.
            this.metersGroupBox.Visible = false;
            this.meter1.Visible = false;
            this.meter2.Visible = false;
            this.meter3.Visible = false;
            this.meter4.Visible = false;
            this.meter5.Visible = false;

            LVEmsCommon.LVEmsSynchroscope.FunctionType sType = (LVEmsCommon.LVEmsSynchroscope.FunctionType)moduleForm.SettingsSynchroscope["SynchroscopeType"].Value;

            switch (sType)
            {
                // Voltage functions go on meters 1 to 3 and frequency functions on meters 4 and 5,
                // matching the order SetMeterData fills the arrays.
                case LVEmsSynchroscope.FunctionType.Synchroscope:
                    //--------
                    // Meter 1
                    this.metersGroupBox.Width = 621;
                    this.metersGroupBox.Height = 170;
                    this.metersGroupBox.Visible = true;
                    this.meter1.MeterType = new LVMeterType("DCBusVoltage", 0, new LVSynchroscopeVoltageFunction());
                    this.meter1.Precision = "#0.0";
                    LVThreadSafe.SetPropertyFromResKey(this.meter1, stringType, "NetworkVoltage", "Description");                    
                    // The mode is reset to 0 because SetMeterData fills only index 0; UpdateMode
                    // then applies the new meter type and mode.
                    this.meter1.Modes.CurrentModeIndex = 0;
                    this.meter1.UpdateMode();
                    this.meter1.Visible = true;
                    //--------
                    // Meter 2
                    this.meter2.MeterType = new LVMeterType("DCBusVoltage", 0, new LVSynchroscopeVoltageFunction());
                    this.meter2.Precision = "#0.0";
                    LVThreadSafe.SetPropertyFromResKey(this.meter2, stringType, "GeneratorVoltage", "Description");
                    this.meter2.Modes.CurrentModeIndex = 0;
                    this.meter2.UpdateMode();
                    this.meter2.Visible = true;                    
                    //--------
                    // Meter 3
                    this.meter3.MeterType = new LVMeterType("DCBusVoltage", 0, new LVSynchroscopeVoltageFunction());
                    this.meter3.Precision = "#0.0";
                    LVThreadSafe.SetPropertyFromResKey(this.meter3, stringType, "DiffVoltage", "Description");
                    this.meter3.Modes.CurrentModeIndex = 0;
                    this.meter3.UpdateMode();
                    this.meter3.Visible = true;
                    //--------
                    // Meter 4
                    this.meter4.MeterType = new LVMeterType("DCBusVoltage", 0, new LVSynchroscopeFrequencyFunction());
                    this.meter4.Precision = "#0.0";
                    LVThreadSafe.SetPropertyFromResKey(this.meter4, stringType, "NetworkFrequency", "Description");
                    this.meter4.Modes.CurrentModeIndex = 0;
                    this.meter4.UpdateMode();
                    this.meter4.Visible = true;
                    //--------
                    // Meter 5
                    this.meter5.MeterType = new LVMeterType("DCBusVoltage", 0, new LVSynchroscopeFrequencyFunction());
                    this.meter5.Precision = "#0.0";
                    LVThreadSafe.SetPropertyFromResKey(this.meter5, stringType, "GeneratorFrequency", "Description");
                    this.meter5.Modes.CurrentModeIndex = 0;
                    this.meter5.UpdateMode();
                    this.meter5.Visible = true;
                    break;                    
                default:
                    break;
            }
        }

        /// <summary>
        /// Creates the child controls, nests the meters and refresh buttons in the meters box and
        /// the knobs in their group boxes, and wires every event handler; the placeholder
        /// descriptions are replaced in UpdateMeters.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LVSynchroscopeGraphicPanel));
            this.languageProvider = new LVLanguagePropertyProvider(this.components);
            this.metersGroupBox = new LVGroupBox();
            this.meter2 = new Meter();
            this.meter1 = new Meter();
            this.contRefreshButton = new LVCheckBox();
            this.refreshButton = new LVCheckBox();
            this.firstKnobButton = new LVKnobBtn();
            this.firstKnobGrpBox = new LVGroupBox();
            this.secondKnobGrpBox = new LVGroupBox();
            this.secondKnobButton = new LVKnobBtn();
            this.buttonStartStop = new LVCheckBox();
            this.labelStartStop = new LVLabel();
            this.meter3 = new Meter();
            this.meter4 = new Meter();
            this.meter5 = new Meter();
            this.metersGroupBox.SuspendLayout();
            this.firstKnobGrpBox.SuspendLayout();
            this.secondKnobGrpBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // metersGroupBox
            // 
            this.metersGroupBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.metersGroupBox.Controls.Add(this.meter5);
            this.metersGroupBox.Controls.Add(this.meter4);
            this.metersGroupBox.Controls.Add(this.meter3);
            this.metersGroupBox.Controls.Add(this.meter2);
            this.metersGroupBox.Controls.Add(this.meter1);
            this.metersGroupBox.Controls.Add(this.contRefreshButton);
            this.metersGroupBox.Controls.Add(this.refreshButton);
            this.metersGroupBox.Location = new System.Drawing.Point(323, 6);
            this.metersGroupBox.Name = "metersGroupBox";
            this.metersGroupBox.Size = new System.Drawing.Size(698, 170);
            this.metersGroupBox.TabIndex = 11;
            this.metersGroupBox.TabStop = false;
            this.metersGroupBox.UseCompatibleTextRendering = true;
            // 
            // meter2
            // 
            this.meter2.Active = true;
            this.meter2.AllowDrop = true;
            this.meter2.AnalogRange = Meter.Range.Auto;
            this.meter2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.meter2.Clipping = false;
            this.meter2.Description = "PQS1 (E1,I1)";
            this.meter2.DigitalValMax = 9999D;
            this.meter2.DigitalValMin = -9999D;
            this.meter2.DisplayState = DisplayState.Normal;
            this.meter2.DisplayType = DeviceType.Digital;
            this.meter2.IsEditable = true;
            this.meter2.Location = new System.Drawing.Point(129, 50);
            this.meter2.MeterName = "S2";
            this.meter2.MeterType = null;
            this.meter2.Name = "meter2";
            this.meter2.Precision = "#0.0";
            this.meter2.Size = new System.Drawing.Size(117, 109);
            this.meter2.TabIndex = 3;
            this.meter2.Value = 0D;
            this.meter2.MeterSettingChanged += new Meter.MeterSettingChangedHandler(this.OnMeter2SettingsChanged);
            // 
            // meter1
            // 
            this.meter1.Active = true;
            this.meter1.AllowDrop = true;
            this.meter1.AnalogRange = Meter.Range.Auto;
            this.meter1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.meter1.Clipping = false;
            this.meter1.Description = "PQS1 (E1,I1)";
            this.meter1.DigitalValMax = 9999D;
            this.meter1.DigitalValMin = -9999D;
            this.meter1.DisplayState = DisplayState.Normal;
            this.meter1.DisplayType = DeviceType.Digital;
            this.meter1.IsEditable = true;
            this.meter1.Location = new System.Drawing.Point(6, 50);
            this.meter1.MeterName = "S1";
            this.meter1.MeterType = null;
            this.meter1.Name = "meter1";
            this.meter1.Precision = "#0.0";
            this.meter1.Size = new System.Drawing.Size(117, 109);
            this.meter1.TabIndex = 2;
            this.meter1.Value = 0D;
            this.meter1.MeterSettingChanged += new Meter.MeterSettingChangedHandler(this.OnMeter1SettingsChanged);
            // 
            // contRefreshButton
            // 
            this.contRefreshButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.contRefreshButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.contRefreshButton.Image = (System.Drawing.Image)resources.GetObject("contRefreshButton.Image");
            this.contRefreshButton.Location = new System.Drawing.Point(30, 20);
            this.contRefreshButton.Margin = new System.Windows.Forms.Padding(0);
            this.contRefreshButton.Name = "contRefreshButton";
            this.contRefreshButton.Size = new System.Drawing.Size(24, 23);
            this.contRefreshButton.TabIndex = 1;
            this.contRefreshButton.Tag = "View.ContinuousRefresh";
            this.contRefreshButton.UseVisualStyleBackColor = true;
            this.contRefreshButton.Click += new System.EventHandler(this.OnContRefreshClick);
            // 
            // refreshButton
            // 
            this.refreshButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.refreshButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.refreshButton.Image = (System.Drawing.Image)resources.GetObject("refreshButton.Image");
            this.refreshButton.Location = new System.Drawing.Point(6, 20);
            this.refreshButton.Margin = new System.Windows.Forms.Padding(0);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(24, 23);
            this.refreshButton.TabIndex = 0;
            this.refreshButton.Tag = "View.Refresh";
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new System.EventHandler(this.OnRefreshClick);
            // 
            // firstKnobButton
            // 
            this.firstKnobButton.DragType = DragType.Circular;
            this.firstKnobButton.FineStep = 1F;
            this.firstKnobButton.Invert = false;
            this.firstKnobButton.Location = new System.Drawing.Point(6, 28);
            this.firstKnobButton.MaxAngle = 330F;
            this.firstKnobButton.MaxText = "100";
            this.firstKnobButton.MaxValue = 100F;
            this.firstKnobButton.MinAngle = 30F;
            this.firstKnobButton.MinText = "0";
            this.firstKnobButton.MinValue = 0F;
            this.firstKnobButton.Name = "firstKnobButton";
            this.firstKnobButton.Radius = 50F;
            this.firstKnobButton.ShowArrows = true;
            this.firstKnobButton.Size = new System.Drawing.Size(95, 136);
            this.firstKnobButton.TabIndex = 3;
            this.firstKnobButton.TextFont = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.firstKnobButton.ThickMarkDegre = 30F;
            this.firstKnobButton.ThickMarkVisible = true;
            this.firstKnobButton.Value = 50F;
            this.firstKnobButton.ValueChanged += new KnobButtonChanged(this.OnFirstKnobButtonMovement);
            // 
            // firstKnobGrpBox
            // 
            this.firstKnobGrpBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.firstKnobGrpBox.Controls.Add(this.firstKnobButton);
            this.firstKnobGrpBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.firstKnobGrpBox.Location = new System.Drawing.Point(12, 6);
            this.firstKnobGrpBox.Name = "firstKnobGrpBox";
            this.firstKnobGrpBox.Size = new System.Drawing.Size(105, 170);
            this.firstKnobGrpBox.TabIndex = 5;
            this.firstKnobGrpBox.TabStop = false;
            this.firstKnobGrpBox.Text = "Duty Cycle";
            // 
            // secondKnobGrpBox
            // 
            this.secondKnobGrpBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.secondKnobGrpBox.Controls.Add(this.secondKnobButton);
            this.secondKnobGrpBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.secondKnobGrpBox.Location = new System.Drawing.Point(123, 6);
            this.secondKnobGrpBox.Name = "secondKnobGrpBox";
            this.secondKnobGrpBox.Size = new System.Drawing.Size(105, 170);
            this.secondKnobGrpBox.TabIndex = 6;
            this.secondKnobGrpBox.TabStop = false;
            this.secondKnobGrpBox.Text = "Switching Frequency";
            // 
            // secondKnobButton
            // 
            this.secondKnobButton.DragType = DragType.Circular;
            this.secondKnobButton.FineStep = 100F;
            this.secondKnobButton.ForeColor = System.Drawing.Color.White;
            this.secondKnobButton.Invert = false;
            this.secondKnobButton.Location = new System.Drawing.Point(6, 28);
            this.secondKnobButton.MaxAngle = 330F;
            this.secondKnobButton.MaxText = "20000";
            this.secondKnobButton.MaxValue = 20000F;
            this.secondKnobButton.MinAngle = 30F;
            this.secondKnobButton.MinText = "100";
            this.secondKnobButton.MinValue = 100F;
            this.secondKnobButton.Name = "secondKnobButton";
            this.secondKnobButton.Radius = 50F;
            this.secondKnobButton.ShowArrows = true;
            this.mHelpProvider.SetShowHelp(this.secondKnobButton, false);
            this.secondKnobButton.Size = new System.Drawing.Size(95, 136);
            this.secondKnobButton.TabIndex = 3;
            this.secondKnobButton.TextFont = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.secondKnobButton.ThickMarkDegre = 30F;
            this.secondKnobButton.ThickMarkVisible = true;
            this.secondKnobButton.Value = 10000F;
            this.secondKnobButton.ValueChanged += new KnobButtonChanged(this.OnSecondKnobButtonMovement);
            // 
            // buttonStartStop
            // 
            this.buttonStartStop.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.buttonStartStop.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonStartStop.Location = new System.Drawing.Point(255, 62);
            this.buttonStartStop.Name = "buttonStartStop";
            this.buttonStartStop.Size = new System.Drawing.Size(41, 41);
            this.buttonStartStop.TabIndex = 8;
            this.buttonStartStop.UseVisualStyleBackColor = true;
            this.buttonStartStop.Click += new System.EventHandler(this.OnButtonStartStop);
            // 
            // labelStartStop
            // 
            this.labelStartStop.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.labelStartStop.Location = new System.Drawing.Point(243, 31);
            this.labelStartStop.Name = "labelStartStop";
            this.labelStartStop.Size = new System.Drawing.Size(67, 26);
            this.labelStartStop.TabIndex = 10;
            this.labelStartStop.Text = "Start/Stop";
            this.labelStartStop.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // meter3
            // 
            this.meter3.Active = true;
            this.meter3.AllowDrop = true;
            this.meter3.AnalogRange = Meter.Range.Auto;
            this.meter3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.meter3.Clipping = false;
            this.meter3.Description = "PQS1 (E1,I1)";
            this.meter3.DigitalValMax = 9999D;
            this.meter3.DigitalValMin = -9999D;
            this.meter3.DisplayState = DisplayState.Normal;
            this.meter3.DisplayType = DeviceType.Digital;
            this.meter3.IsEditable = true;
            this.meter3.Location = new System.Drawing.Point(252, 50);
            this.meter3.MeterName = "S3";
            this.meter3.MeterType = null;
            this.meter3.Name = "meter3";
            this.meter3.Precision = "#0.0";
            this.meter3.Size = new System.Drawing.Size(117, 109);
            this.meter3.TabIndex = 4;
            this.meter3.Value = 0D;
            this.meter3.MeterSettingChanged += new Meter.MeterSettingChangedHandler(this.OnMeter3SettingsChanged);
            // 
            // meter4
            // 
            this.meter4.Active = true;
            this.meter4.AllowDrop = true;
            this.meter4.AnalogRange = Meter.Range.Auto;
            this.meter4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.meter4.Clipping = false;
            this.meter4.Description = "PQS1 (E1,I1)";
            this.meter4.DigitalValMax = 9999D;
            this.meter4.DigitalValMin = -9999D;
            this.meter4.DisplayState = DisplayState.Normal;
            this.meter4.DisplayType = DeviceType.Digital;
            this.meter4.IsEditable = true;
            this.meter4.Location = new System.Drawing.Point(375, 50);
            this.meter4.MeterName = "S4";
            this.meter4.MeterType = null;
            this.meter4.Name = "meter4";
            this.meter4.Precision = "#0.0";
            this.meter4.Size = new System.Drawing.Size(117, 109);
            this.meter4.TabIndex = 5;
            this.meter4.Value = 0D;
            this.meter4.MeterSettingChanged += new Meter.MeterSettingChangedHandler(this.OnMeter4SettingsChanged);
            // 
            // meter5
            // 
            this.meter5.Active = true;
            this.meter5.AllowDrop = true;
            this.meter5.AnalogRange = Meter.Range.Auto;
            this.meter5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.meter5.Clipping = false;
            this.meter5.Description = "PQS1 (E1,I1)";
            this.meter5.DigitalValMax = 9999D;
            this.meter5.DigitalValMin = -9999D;
            this.meter5.DisplayState = DisplayState.Normal;
            this.meter5.DisplayType = DeviceType.Digital;
            this.meter5.IsEditable = true;
            this.meter5.Location = new System.Drawing.Point(498, 50);
            this.meter5.MeterName = "S5";
            this.meter5.MeterType = null;
            this.meter5.Name = "meter5";
            this.meter5.Precision = "#0.0";
            this.meter5.Size = new System.Drawing.Size(117, 109);
            this.meter5.TabIndex = 6;
            this.meter5.Value = 0D;
            this.meter5.MeterSettingChanged += new Meter.MeterSettingChangedHandler(this.OnMeter5SettingsChanged);
            // 
            // LVSynchroscopeGraphicPanel
            // 
            this.AllowEndUserDocking = false;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(1069, 186);
            this.CloseButton = false;
            this.ControlBox = false;
            this.Controls.Add(this.metersGroupBox);
            this.Controls.Add(this.labelStartStop);
            this.Controls.Add(this.buttonStartStop);
            this.Controls.Add(this.secondKnobGrpBox);
            this.Controls.Add(this.firstKnobGrpBox);
            this.DockAreas = DockAreas.DockBottom;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LVSynchroscopeGraphicPanel";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowHint = DockState.DockBottom;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.OnLoad);
            this.metersGroupBox.ResumeLayout(false);
            this.firstKnobGrpBox.ResumeLayout(false);
            this.secondKnobGrpBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }//end class
}//end namespace
