using System;

using RaltaLia.Acq;

namespace RaltaLia.Instruments.LVSynchroscope
{
    /// <summary>
    /// Data of the synchroscope function, filled by the acquisition service.
    /// </summary>
    [Serializable]
    public class LVSynchroscopeData : LVAcqData
    {
        /// <summary>
        /// Index 1 line voltage, 2 generator voltage (raw counts, 2048 = 800 V), 3 line frequency,
        /// 4 generator frequency (Hz x 100).
        /// </summary>
        public float[] GetData()
        {
            return this.data;
        }
    }

    /// <summary>
    /// The saved state of the instrument: its settings as ints and its window's placement.
    /// </summary>
    [Serializable]
    public class LVSynchroscopeSerializable
    {
        public int SynchroscopeType;
        public int StartStop;
        public System.Drawing.Point WindowLocation;
        public System.Drawing.Size WindowSize;
    }
}
