/*
 * A docking window that edits a Setting object through one property grid. InitGrid subscribes the
 * grid to the setting's refresh notifications, translates the setting and selects it, so every
 * later notification redraws the grid. Mouse-wheel turns over the window or the grid step the
 * selected property through its step converter, then redraw the grid. Closing only hides the
 * window, and OnTranslate rebuilds the tab caption from the translated title and the serial
 * number.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

using RaltaLia;
using RaltaLia.Settings;
using RaltaLia.Instruments.LVSynchroscope.Resources.Translation;

using RaltaLia.Windows.Forms;

//Include for IFactory class and IModule interface
using RaltaLia.AcqInterfaces;
using RaltaLia.LVDacEms.LVEmsCommon;

// Help
using RaltaLia.Localization;

namespace RaltaLia.Instruments.LVSynchroscope
{
	/// <summary>
	/// The Panel for Synchroscope settings
	/// </summary>
	public class LVSynchroscopeSettingsPanel : WeifenLuo.WinFormsUI.Docking.DockContent
	{
		#region Public Constructor Definition

		/// <summary>
		/// Chains to the parameterless constructor first, so the grid and wheel handlers exist; the
		/// title is set only when both resource name and key are non-empty.
		/// </summary>
		public LVSynchroscopeSettingsPanel (Assembly assmbly, String ressources, String key) : this()
		{
			this.strRes = ressources;
			this.strKey = key;
			this.assembly = assmbly;

			if(this.strRes != "" && this.strKey != "")
				this.Text = Setting.GetText(assmbly, this.strRes, this.strKey);
		}       

        #endregion



		#region Public Method Definition

		/// <summary>
		/// Replace the standard propertyGrid
		/// </summary>
		/// <param name="setting">the module's setting</param>
		public void InitGrid(Setting setting)
		{
			// Each call adds another handler, so calling InitGrid twice with one setting redraws
			// the grid twice per notification.
			setting.RefreshNotification += new System.EventHandler(this.OnRefreshNotification);
			setting.Translate();
            this.propertyGrid.SelectedObject = setting;	
			this.RefreshGrid();
		}

		public void SetSerialNumber(string value)
		{
			this.serialNumber = value;
		}
		#endregion
		
		#region Protected Fields Definition

		protected String strRes = "";
		protected String strKey = "";
		protected Assembly assembly = null;

		#endregion

		#region Protected Method Definition

		/// <summary>
		/// ManageTranslate method override
		/// </summary>
		/// <param name="paramSender">Object that raised the event</param>
		/// <param name="paramEvent">Event</param>
		public override void OnTranslate(object paramSender, EventArgs paramEvent)
		{
			base.OnTranslate(paramSender, paramEvent);
			// Caption is title, " - ", serial number; before SetSerialNumber it ends in " - " with
			// nothing after.
			base.TabText = Strings.LKEY_126 + " - " + serialNumber;
			this.Translate();
		}

		/// <summary>
		/// Translate label of each sensor instrument
		/// </summary>
		public void Translate()
		{
			if(strRes != "" && strKey != "")
				this.Text = Setting.GetText(this.assembly, strRes, strKey);
			
			if(this.propertyGrid.SelectedObject is Setting)
			{
				((Setting)this.propertyGrid.SelectedObject).Translate();
			}
		}

		public void RefreshGrid()
		{
            LVThreadSafe.Refresh(this.propertyGrid);
		}

		#endregion
		
		#region Public Property Definition

		public LVSynchroscopeSettings Settings
		{
			get
			{
				// A null MainForm makes this property return null rather than a settings object.
				LVSynchroscopeModuleForm moduleForm = (LVSynchroscopeModuleForm)LVSynchroscope.GetApp().MainForm;

				if (moduleForm != null) return moduleForm.SettingsSynchroscope;
				else return null;
			}
		}

		#endregion
		
		#region Private Field Definition

		private PropertyBag selectedBag = new PropertyBag();
		private string serialNumber = "";
		#endregion
		
		#region Private Method Definition

		private void OnClosing(object sender, FormClosingEventArgs e)
		{
			this.Hide();
			// Cancelling keeps the window and its grid alive so the same instance can be shown
			// again.
			e.Cancel = true;
		}

		private void OnMouseWheel(object sender, MouseEventArgs e)
		{
			int deltaStep = 0;
			int x = 0;
			int y = 0;
			bool ctrlUp = false;


			// Wheel events can still arrive while the window is being torn down.
			if (this.IsDisposed)
				return;

			// Safety for initialization
			if (this.propertyGrid.SelectedObject == null) return;
			// END

			if (this.propertyGrid.SelectedGridItem.PropertyDescriptor != null)
			{
				if (typeof(RaltaLia.Settings.Setting).IsInstanceOfType(this.propertyGrid.SelectedObject))
				{
					SettingModifier setMod = ((Setting)this.propertyGrid.SelectedObject)[propertyGrid.SelectedGridItem.PropertyDescriptor.Name];

					// Only properties whose converter implements IStepConverter react to the
					// wheel; others ignore it.
					if (setMod.TypeConverter.GetInterface("IStepConverter") != null)
					{
						// One wheel notch is 120, so a notch up gives 1 and down gives -1; a
						// partial delta of 60 truncates to 0.
						deltaStep = (int)(e.Delta / 120.00F);
						x = e.X;
						y = e.Y;

						if (!setMod.ReadOnly)
						{
							// True only when Ctrl is the sole modifier; Ctrl+Shift gives false.
							ctrlUp = (ModifierKeys == Keys.Control) ? true : false;

							((IStepConverter)setMod.Converter).MouseWheel(deltaStep, x, y, ctrlUp, setMod);
							this.RefreshGrid();
						}
					}
				}
			}
		}

		/// <summary>
		/// Refresh the property grid
		/// </summary>
		private void OnRefreshNotification(object sender, EventArgs e)
		{
			this.RefreshGrid();
		}

		/// <summary>
		/// Set the dimension and position after open the window
		/// </summary>
		private void OnShown(object sender, EventArgs e)
		{
            // Runs on first display, after layout, so the label column takes its fixed width.
            propertyGrid.SetSpitterTo(190);
		}
		#endregion

		#region Windows Designed stuff
		
		public LVSynchroscopeSettingsPanel()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Both the window and the grid feed the same handler, whichever has focus.
			this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.OnMouseWheel);
			this.propertyGrid.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.OnMouseWheel);
		}
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
            this.propertyGrid = new LVPropertyGrid();
            this.SuspendLayout();
			this.propertyGrid.Anchor =  AnchorStyles.Top | 
				AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.propertyGrid.Location = new Point(1, 1);
			this.propertyGrid.Name = "propertyGrid";
			this.propertyGrid.PropertySort = PropertySort.Categorized;
			this.propertyGrid.Size = new Size(317, 297);
			this.propertyGrid.TabIndex = 0;
			this.propertyGrid.ToolbarVisible = false;			
			this.propertyGrid.HelpVisible = false;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(319, 299);
			this.Controls.Add(propertyGrid);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LVSynchroscopeSettingsPanel";
			mHelpProvider.SetShowHelp(this,true);
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnClosing);
			this.Shown += new System.EventHandler(this.OnShown);
			this.ResumeLayout(false);

		}
		private RaltaLia.Windows.Forms.LVPropertyGrid propertyGrid;
		private System.ComponentModel.IContainer components;

		#endregion
	}
}
