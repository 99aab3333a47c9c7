/*
 * Defines a voltage meter function and a frequency meter function. Each registers a single entry
 * "S" at index 0, backed by its matching mode, and selects that entry.
 */
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.LVSynchroscope
{
    public class LVSynchroscopeVoltageFunction: LVMeterFunction
    {
        /// <summary>
        /// Create the voltage function.   
        /// </summary>
        public LVSynchroscopeVoltageFunction()
        {
            AddFunction("S", 0, new MeterModeVoltageAC());

            CurrentFunctionIndex = 0 ;
        }
    }

    public class LVSynchroscopeFrequencyFunction: LVMeterFunction
    {
        public LVSynchroscopeFrequencyFunction()
        {
            AddFunction("S", 0, new MeterModeFrequency());

            CurrentFunctionIndex = 0;
        }
    }
}
