/*
 * Each units class registers two entries with the same symbol, V or Hz. The first, for the board
 * device type, has an empty first argument. The second, for the virtual device type, has "100.0".
 */
using System;

using RaltaLia.Windows.Forms;



namespace RaltaLia.Instruments.LVSynchroscope
{
    public class MeterUnitsVoltage : MeterUnits
    {
        public MeterUnitsVoltage()
        {   
            AddUnit("", "V", DeviceType.BOARD, true);
            AddUnit("100.0", "V", DeviceType.VIRTUAL, true);
        }

        override public Double Convert(double val, int unitFrom, int unitTo)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }

    public class MeterUnitsFrequency : MeterUnits
    {
        public MeterUnitsFrequency()
        {
            AddUnit("", "Hz", DeviceType.BOARD, true);
            AddUnit("100.0", "Hz", DeviceType.VIRTUAL, true);
        }

        override public Double Convert(double val, int unitFrom, int unitTo)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
