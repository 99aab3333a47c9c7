using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Remoting;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Timers;
using System.Reflection;
using RaltaLia;
using RaltaLia.Settings;
using RaltaLia.Localization;
using RaltaLia.Instruments;
using RaltaLia.Instruments.LVSynchroscope.Resources.Translation;
using RaltaLia.Windows.Forms;

//Included for IFactory
using RaltaLia.AcqInterfaces;
using RaltaLia.LVDacEms.LVEmsCommon;


namespace RaltaLia.Instruments.LVSynchroscope
{
	/// <summary>
	/// Summary description for LVSynchroscopeSettings.
	/// </summary>
	public class LVSynchroscopeSettings : Setting
	{
		#region structures

		public enum ACNetwork
		{ 
			Net_60Hz = 0,
			Net_50Hz = 1,
		};


		#endregion

		#region Public member declarations 

		#region constants

		/// <summary>
		/// Function selection order for render in property grid
		/// </summary> 
		public const int FunctionSelectionOrder = 2;
		public const int FunctionSettingsOrder = 1;

		private const float CURRENT_STEP_MAX = 0.2f;	// Maximum step for current knob

		#endregion 

		#endregion

		#region Public Constructor Definition

		/// <summary>
		/// Both settings send their changes through OnSettingsChanged. The range timer is built
		/// here but not started; it first starts when SynchroscopeType changes to Synchroscope,
		/// then ticks every 1000 ms.
		/// </summary>
		public LVSynchroscopeSettings()
		{
			this["SynchroscopeType"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);
			this["StartStop"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);

			// System.Timers.Timer raises Elapsed on a thread-pool thread; OnSettingsChanged makes it
			// hand OnTimerRange to the module form's thread, as the handler uses its controls.
			this.rangeTimer = new System.Timers.Timer();
			this.rangeTimer.Elapsed += new ElapsedEventHandler(this.OnTimerRange);
			this.rangeTimer.Interval = 1000;
		}

		#endregion


		#region Property definition 

		#region Synchroscope type property

		/// <summary>
		/// Gets or sets the Synchroscope Type.
		/// </summary>
		[Translation("RaltaLia.Instruments.LVSynchroscope.Resources.Translation.Strings", FunctionSelectionOrder, "LKEY_124", "LKEY_123", "")]
		[TypeConverter(typeof(EnumerationConverter))]
		[DefaultValue(LVEmsSynchroscope.FunctionType.Synchroscope)]
		[Localizable(true)]
		[ReadOnly(false)]
		[Browsable(true)]
        public LVEmsSynchroscope.FunctionType SynchroscopeType
		{
			get
			{ 
                return this.synchroscopeType;
			}

			set
			{
                this.synchroscopeType = value;
			}
		}

		#endregion

		#region Start/Stop property

		/// <summary>
		/// Gets or sets the start/stop state
		/// </summary>
		[Translation("RaltaLia.Instruments.LVSynchroscope.Resources.Translation.Strings", FunctionSettingsOrder, "LKEY_125", "LKEY_129", "")]
		[TypeConverter(typeof(EnumerationConverter))]
		[DefaultValue(StartStopStatus.STOP)]
		[Localizable(true)]
		[ReadOnly(false)]
		[Browsable(true)]
		public StartStopStatus StartStop
		{
			get 
			{
                return this.startStop;
			}

			set
			{
                this.startStop = value;
			}
		}

		#endregion

		#endregion

		#region Public method definition 

		#region WriteSettings

		/// <summary>
		/// Write a specific setting data to the instrument.
		/// </summary>
		/// <param name="name">The name of the setting to write</param>
		public override void WriteSetting(string name)
		{
			// Sends one named setting to the module instance picked by module9063Index. A name
			// other than the three handled here does nothing.
			LVSynchroscope synchroscope;
			LVSynchroscopeModuleForm moduleForm;

			IFactory factory;
            IEmsDaiController module9063;

			LVEmsGlobal.ErrorType error = LVEmsGlobal.ErrorType.NONE;

			synchroscope = LVSynchroscope.GetApp();
			moduleForm = (LVSynchroscopeModuleForm)synchroscope.Module.ModuleForm;

			factory = synchroscope.Module.AcqFactory;

			module9063 = (IEmsDaiController)factory.GetMultiInstanceOf(typeof(IEmsDaiController), module9063Index);

			switch(name)
			{
                case "SynchroscopeType":
                    module9063.SetSynchroscopeType((LVEmsSynchroscope.FunctionType)this["SynchroscopeType"].Value);
					break;
				case "StartStop":
					// START turns the power on; any other value turns it off. If the module
					// reports an error, StartStop is put back to STOP so the grid does not show a
					// running state.
					error = module9063.SetSynchroscopePower(this["StartStop"].Value.Equals(StartStopStatus.START));
					if(error != LVEmsGlobal.ErrorType.NONE)
					{
						this["StartStop"].Value = StartStopStatus.STOP;
					}
					break;
				case "Refresh":
					module9063.RefreshSynchroscope();
					break;
			}

			// Only the StartStop branch can set error; the other branches leave it at NONE.
			if(error != LVEmsGlobal.ErrorType.NONE)
			{
				moduleForm.RaiseError(error);
			}
		}

		/// <summary>
		/// Write all settings.
		/// </summary>
		public override void WriteAllSettings()
		{
			// Only StartStop is pushed here; SynchroscopeType is not sent again.
			WriteSetting("StartStop");
		}

		#endregion
		
		/// <summary>
		/// Setup values of packages of DAI.
		/// </summary>
		/// <param name="package">The array of packages allowed.</param>
		public void SetPackages(int[] package)
		{
			// Allowed function values are sized from the active packages. With the synchroscope
			// package inactive the list is an empty array and Value is left as it was.
			int numberOfPackages = 0;
			int i;

			Module9063Packages packs = new Module9063Packages(package);

			if (packs.SynchroscopeActive)
			{
				numberOfPackages += Module9063Packages.BasePackSynchroscope.Length;
			}

			this["SynchroscopeType"].AllowedEnumValues = new object[numberOfPackages];


			i = 0;
			if (packs.SynchroscopeActive)
			{
				// The package entries are copied from index 0. Example: a base pack of 3 entries
				// fills slots 0 to 2, and i ends at 3.
				Module9063Packages.BasePackSynchroscope.CopyTo(this["SynchroscopeType"].AllowedEnumValues, i);
				i += Module9063Packages.BasePackSynchroscope.Length;
			}
			if (packs.SynchroscopeActive)
			{
                this["SynchroscopeType"].Value = LVEmsSynchroscope.FunctionType.Synchroscope;
			}
		}

		public LVEmsGlobal.ACNetwork GetACNetwork()
		{
			return this.acNetwork;
		}
		public void SetACNetwork(LVEmsGlobal.ACNetwork networkFreq)
		{
			this.acNetwork = networkFreq;
		}

		#region Module9063Index

		public void SetModule9063Index(int index)
		{
			this.module9063Index = index;
		}

		#endregion

		#region DAIOpened/Closed

		public void SetDAIOpened(int moduleIndex)
		{
			// True only when the opened module is this instrument's module; with the default index
			// of -1 a real module never matches.
			this.daiOpened = (moduleIndex == this.module9063Index);
		}

		public void SetDAIClosed()
		{
			this.daiOpened = false;
		}

		#endregion

		#endregion

		#region Protected method definition 

		/// <summary> 
		/// Listener for settings changes. Send newly setted settings to the 
		/// instrument
		/// </summary>
		/// <param name="sender">Object who send notification</param>
		/// <param name="args">Parameter for this notification</param>
		protected void OnSettingsChanged(object sender, SettingEventArgs args)
		{
			LVSynchroscope synchroscope;
			LVSynchroscopeModuleForm moduleForm;

			synchroscope = LVSynchroscope.GetApp();
			moduleForm = (LVSynchroscopeModuleForm)synchroscope.Module.ModuleForm;

			// The new value reaches the module before the interface reacts to it.
			this.WriteSetting(args.Setting.PropertyName);
			switch(args.Setting.PropertyName)
			{
				case "StartStop":
					break;
				case "SynchroscopeType":
					// The timer is stopped so no range check runs during the switch. fctChanged
					// makes the next tick offer the range change.
					this.rangeTimer.Stop();
					this.fctChanged = true;
					this.fctChanges++;

					moduleForm.DiagramPanel.UpdateDiagram();

					// Only for Synchroscope is StartStop forced to STOP and the timer started
					// again; for any other type the timer stays stopped.
					if((LVEmsSynchroscope.FunctionType)this["SynchroscopeType"].Value == LVEmsSynchroscope.FunctionType.Synchroscope)
					{
						this["StartStop"].Value = StartStopStatus.STOP;
						this.rangeTimer.SynchronizingObject = moduleForm;
						this.rangeTimer.Start();
					}
					this.UpdateInterface();
					return;
			}
		}

		/// <summary>
		/// Update parameters after the changing of the function
		/// </summary>
		private void UpdateInterface()
		{
			LVSynchroscope synchroscope;
			LVSynchroscopeModuleForm moduleForm;

			synchroscope = LVSynchroscope.GetApp();
			moduleForm = (LVSynchroscopeModuleForm)synchroscope.Module.ModuleForm;

			UpdateFirstKnobSetting();
			UpdateSecondKnobSetting();

            moduleForm.SynchroscopeGraphicPanel.UpdateKnobsAndMetersPosition();
		}

		/// <summary>
		/// Set the first knob with the right setting
		/// </summary>
		private void UpdateFirstKnobSetting()
		{
			LVSynchroscope synchroscope;
			LVSynchroscopeModuleForm moduleForm;

			synchroscope = LVSynchroscope.GetApp();
			moduleForm = (LVSynchroscopeModuleForm)synchroscope.Module.ModuleForm;

			// First knob is hidden and set to the range 0 to 100 in steps of 1.
			moduleForm.SynchroscopeGraphicPanel.FirstKnobGrpBox.Hide();
			moduleForm.SynchroscopeGraphicPanel.FirstKnobButton.MinValue = 0;
			moduleForm.SynchroscopeGraphicPanel.FirstKnobButton.MinText = "0";
			moduleForm.SynchroscopeGraphicPanel.FirstKnobButton.MaxValue = 100;
			moduleForm.SynchroscopeGraphicPanel.FirstKnobButton.MaxText = "100";
			moduleForm.SynchroscopeGraphicPanel.FirstKnobButton.FineStep = 1;
		}

		/// <summary>
		/// Set the second knob with the right setting
		/// </summary>
		private void UpdateSecondKnobSetting()
		{
			LVSynchroscope synchroscope;
			LVSynchroscopeModuleForm moduleForm;

			synchroscope = LVSynchroscope.GetApp();
			moduleForm = (LVSynchroscopeModuleForm)synchroscope.Module.ModuleForm;

			// Second knob is hidden and set to the range 0 to 120; its fine step is left
			// unchanged.
			moduleForm.SynchroscopeGraphicPanel.SecondKnobGrpBox.Hide();
			moduleForm.SynchroscopeGraphicPanel.SecondKnobButton.MinValue = 0;
			moduleForm.SynchroscopeGraphicPanel.SecondKnobButton.MinText = "0";
			moduleForm.SynchroscopeGraphicPanel.SecondKnobButton.MaxValue = 120;
			moduleForm.SynchroscopeGraphicPanel.SecondKnobButton.MaxText = "120";
		}

		#endregion

		/// <summary>
		/// Timer tick event handler
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void OnTimerRange(Object source, ElapsedEventArgs e)
		{
			// A tick queued before a function change stopped the timer is dropped.
			if (!rangeTimer.Enabled)
				return;
			LVSynchroscope synchroscope = (LVSynchroscope)LVApp.GetApp(typeof(LVSynchroscope));
			LVModule module = LVSynchroscope.GetApp().Module;
			LVSynchroscopeModuleForm moduleForm = (LVSynchroscopeModuleForm)module.ModuleForm;
            LVEmsSynchroscope.FunctionType synchroscopeType = (LVEmsSynchroscope.FunctionType)this["SynchroscopeType"].Value;

			IFactory factory = module.AcqFactory;
			IEmsDaiController module9063 = (IEmsDaiController)factory.GetMultiInstanceOf(typeof(IEmsDaiController), module9063Index);

			// Stopped for the length of the handler so ticks cannot overlap; started again at the
			// end, unless the function changed during the question below.
			rangeTimer.Stop();
			int changes = fctChanges;

			// The handler's thread gets the user's UI language so that Strings lookups in the
			// message box are translated.
			Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.CreateSpecificCulture(LVLanguage.GetLanguage());

			LVEmsGlobal.InputRangeE loadRangeE = module9063.GetInputRangeSettingE(0);
			LVEmsGlobal.InputRangeE sourceRangeE = module9063.GetInputRangeSettingE(1);
			LVEmsGlobal.InputRangeE alphaE = module9063.GetInputRangeSettingE(2);
			LVEmsGlobal.InputRangeE betaE = module9063.GetInputRangeSettingE(3);

			LVEmsGlobal.InputRangeI sourceRangeI = module9063.GetInputRangeSettingI(1);
			LVEmsGlobal.InputRangeI alphaI = module9063.GetInputRangeSettingI(2);
			LVEmsGlobal.InputRangeI  betaI = module9063.GetInputRangeSettingI(3);

            if (synchroscopeType == LVEmsSynchroscope.FunctionType.Synchroscope)
            {
				// Check if alpha or beta is not set to E2
                if (betaE != LVEmsGlobal.InputRangeE.E2 || alphaE != LVEmsGlobal.InputRangeE.E2)
				{
					// If alpha or beta is not on E2, StartStop is forced to STOP and locked until
					// both ranges are E2.
					if ((StartStopStatus)this["StartStop"].Value != StartStopStatus.STOP)
					{
						this["StartStop"].Value = StartStopStatus.STOP;
					}
					this["StartStop"].ReadOnly = true;
                    moduleForm.SynchroscopeGraphicPanel.ButtonStartStop.Enabled = false;

					if (fctChanged)
					{
						fctChanged = false;
						// With the DAI opened the user is asked before the ranges change;
						// otherwise the range update is sent without asking.
						if (daiOpened == true)
						{
							// Notify of range update to MUST change range
							String message = Strings.WarningRangeE4HE3H + "\n\n" + Strings.RangeChangingOption;
                            DialogResult result =
							MessageBox.Show(moduleForm, message, Strings.LKEY_102, MessageBoxButtons.YesNo);
                            if (result == DialogResult.Yes)
                                synchroscope.SendRangeUpdateNeeded(LVEmsGlobal.RangeSelection.RangeEF);
						}
						else
						{
							synchroscope.SendRangeUpdateNeeded(LVEmsGlobal.RangeSelection.RangeEF);
						}
					}
				}
				else
				{
					this["StartStop"].ReadOnly = false;
                    moduleForm.SynchroscopeGraphicPanel.ButtonStartStop.Enabled = true;
				}
			}
			else
			{
				this["StartStop"].ReadOnly = false;
                moduleForm.SynchroscopeGraphicPanel.ButtonStartStop.Enabled = true;
			}

			// A function change made during the question has set the timer and fctChanged itself.
			if (changes == fctChanges)
			{
				rangeTimer.Start();
				// Cleared on every tick, so the range change is offered at most once per function
				// change, even when the ranges were already correct.
				fctChanged = false;
			}
		}

		#region Protected member declarations 

		private StartStopStatus startStop;
		
		private System.Timers.Timer rangeTimer;
        private LVEmsSynchroscope.FunctionType synchroscopeType = LVEmsSynchroscope.FunctionType.Synchroscope;

		private Boolean fctChanged = false;
		private int fctChanges = 0;
		private LVEmsGlobal.ACNetwork acNetwork;


		private Boolean daiOpened = false;
		#endregion 

		/// <summary>
		/// Stays -1 until SetModule9063Index is called. It is passed as the instance index to
		/// GetMultiInstanceOf.
		/// </summary>
		private int module9063Index = -1;
	}
}
