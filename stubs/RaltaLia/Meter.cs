// Stand-in for the maker's meter control and its model: a meter type holds functions, a
// function holds modes, a mode holds its units. The meter paints its description, its value in
// its precision and the unit of its current mode.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
    public enum DeviceType
    {
        BOARD,
        VIRTUAL,
        Digital
    }

    public enum DisplayState
    {
        Normal
    }

    public class MeterEventArgs : EventArgs
    {
    }

    /// <summary>
    /// The units of a mode; the first one added is shown.
    /// </summary>
    public abstract class MeterUnits
    {
        private List<string> units = new List<string>();

        protected void AddUnit(string range, string unit, DeviceType device, bool enabled)
        {
            this.units.Add(unit);
        }

        public string Unit
        {
            get { return this.units.Count > 0 ? this.units[0] : ""; }
        }

        public abstract double Convert(double val, int unitFrom, int unitTo);
    }

    /// <summary>
    /// The modes of a meter function, each with its units.
    /// </summary>
    public abstract class MeterMode
    {
        private List<MeterUnits> modes = new List<MeterUnits>();

        protected abstract void InitMode();

        protected void AddMode(string name, MeterUnits units, bool enabled)
        {
            this.modes.Add(units);
        }

        public int CurrentModeIndex { get; set; }

        public int GetCurrentModeInt()
        {
            return this.CurrentModeIndex;
        }

        public MeterUnits CurrentUnits
        {
            get { return this.modes[this.CurrentModeIndex]; }
        }
    }

    /// <summary>
    /// The functions a meter can measure, each with its modes.
    /// </summary>
    public class LVMeterFunction
    {
        private List<MeterMode> functions = new List<MeterMode>();

        protected void AddFunction(string name, int index, MeterMode mode)
        {
            this.functions.Add(mode);
        }

        public int CurrentFunctionIndex { get; set; }

        public MeterMode CurrentMode
        {
            get { return this.functions[this.CurrentFunctionIndex]; }
        }
    }

    public class LVMeterType
    {
        public LVMeterType(string name, int index, LVMeterFunction function)
        {
            this.Function = function;
        }

        public LVMeterFunction Function { get; private set; }
    }

    /// <summary>
    /// A digital meter.
    /// </summary>
    public class Meter : UserControl
    {
        public enum Range
        {
            Auto
        }

        public delegate void MeterSettingChangedHandler(object sender, MeterEventArgs e);

        public event MeterSettingChangedHandler MeterSettingChanged;

        private string description = "";
        private string precision = "#0.0";
        private double value;

        public bool Active { get; set; }
        public Range AnalogRange { get; set; }
        public bool Clipping { get; set; }
        public double DigitalValMax { get; set; }
        public double DigitalValMin { get; set; }
        public DisplayState DisplayState { get; set; }
        public DeviceType DisplayType { get; set; }
        public bool IsEditable { get; set; }
        public string MeterName { get; set; }
        public LVMeterType MeterType { get; set; }

        public string Description
        {
            get { return this.description; }
            set { this.description = value; this.Invalidate(); }
        }

        public string Precision
        {
            get { return this.precision; }
            set { this.precision = value; this.Invalidate(); }
        }

        public double Value
        {
            get { return this.value; }
            set { this.value = value; this.Invalidate(); }
        }

        /// <summary>
        /// The modes of the meter type's current function.
        /// </summary>
        public MeterMode Modes
        {
            get { return this.MeterType.Function.CurrentMode; }
        }

        /// <summary>
        /// The unit of the current mode.
        /// </summary>
        public string Unit
        {
            get { return this.MeterType == null ? "" : this.Modes.CurrentUnits.Unit; }
        }

        /// <summary>
        /// Takes the current mode into use.
        /// </summary>
        public void UpdateMode()
        {
            this.Invalidate();
            if (this.MeterSettingChanged != null)
                this.MeterSettingChanged(this, new MeterEventArgs());
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            StringFormat center = new StringFormat();
            center.Alignment = StringAlignment.Center;
            using (Font large = new Font(this.Font.FontFamily, 16, FontStyle.Bold))
            {
                e.Graphics.DrawString(this.description, this.Font, Brushes.Black, new RectangleF(0, 4, this.Width, 30), center);
                e.Graphics.DrawString(this.value.ToString(this.precision), large, Brushes.DarkBlue, new RectangleF(0, 38, this.Width, 30), center);
                e.Graphics.DrawString(this.Unit, this.Font, Brushes.Black, new RectangleF(0, 72, this.Width, 20), center);
            }
        }
    }
}
