/*
 * Each mode registers one unnamed mode with its units object (voltage or frequency) and the flag
 * true, and each constructor calls InitMode itself.
 */
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.LVSynchroscope
{
    public class MeterModeVoltageAC : MeterMode
    {

        public MeterModeVoltageAC()
        {
            InitMode();
        }

        protected override void InitMode()
        {
            AddMode("", new MeterUnitsVoltage(), true);   
        }
    }

    public class MeterModeFrequency: MeterMode
    {
        public MeterModeFrequency()
        {
            InitMode();
        }

        protected override void InitMode()
        {
            AddMode("", new MeterUnitsFrequency(), true);
        }
    }
}
