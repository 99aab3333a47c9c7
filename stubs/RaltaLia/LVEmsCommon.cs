// Stand-in for the maker's common definitions of the data acquisition interface (DAI, module
// 9063): its functions, ranges and errors, its controller interface and its function packages.
using System;

namespace RaltaLia.LVDacEms.LVEmsCommon
{
    public class LVEmsSynchroscope
    {
        public enum FunctionType
        {
            Synchroscope = 29
        }
    }

    public class LVEmsGlobal
    {
        public enum ErrorType
        {
            NONE,
            NOT_CONNECTED
        }

        public enum ACNetwork
        {
            Net_60Hz,
            Net_50Hz
        }

        public enum InputRangeE
        {
            E1,
            E2,
            E3,
            E4
        }

        public enum InputRangeI
        {
            I1,
            I2,
            I3,
            I4
        }

        public enum RangeSelection
        {
            RangeEF
        }
    }

    /// <summary>
    /// The DAI as the instruments command it.
    /// </summary>
    public interface IEmsDaiController
    {
        void SetSynchroscopeType(LVEmsSynchroscope.FunctionType type);

        LVEmsGlobal.ErrorType SetSynchroscopePower(bool on);

        void RefreshSynchroscope();

        LVEmsGlobal.InputRangeE GetInputRangeSettingE(int input);

        LVEmsGlobal.InputRangeI GetInputRangeSettingI(int input);

        /// <summary>
        /// The function packages bought for this DAI, by number.
        /// </summary>
        int[] GetPackages();
    }

    /// <summary>
    /// Which functions a DAI's packages allow; a package is known by the number of the function
    /// it brings.
    /// </summary>
    public class Module9063Packages
    {
        public static readonly LVEmsSynchroscope.FunctionType[] BasePackSynchroscope =
            new LVEmsSynchroscope.FunctionType[] { LVEmsSynchroscope.FunctionType.Synchroscope };

        private bool synchroscopeActive;

        public Module9063Packages(int[] packages)
        {
            this.synchroscopeActive = packages != null
                && Array.IndexOf(packages, (int)LVEmsSynchroscope.FunctionType.Synchroscope) >= 0;
        }

        public bool SynchroscopeActive
        {
            get { return this.synchroscopeActive; }
        }
    }
}
