// Stand-in of the suite's acquisition service and of the DAI device (module 9063). It serves
// IFactory over .NET Remoting at tcp://localhost:<port>/LVDacEmsAcq.rem, prints each command that
// reaches the DAI, and delivers the DAI's raw synchroscope readings. It reports no function
// package: the packages are a purchase, and nothing here turns one on.
using System;
using System.Collections;
using System.Globalization;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using RaltaLia.Acq;
using RaltaLia.AcqInterfaces;
using RaltaLia.LVDacEms.LVEmsCommon;

namespace LVDacEmsAcq
{
    /// <summary>
    /// The DAI: keeps the synchroscope's type, power and input ranges, and its readings.
    /// </summary>
    public class DaiController : MarshalByRefObject, IEmsDaiController
    {
        private bool connected;
        private LVEmsGlobal.InputRangeE[] rangesE = new LVEmsGlobal.InputRangeE[4];
        private LVEmsGlobal.InputRangeI[] rangesI = new LVEmsGlobal.InputRangeI[4];

        /// <summary>
        /// Raw readings by data index: 1 line voltage, 2 generator voltage (counts, 2048 = 800 V),
        /// 3 line frequency, 4 generator frequency (Hz x 100).
        /// </summary>
        public readonly float[] Readings = new float[5];

        /// <summary>
        /// Unconnected, the synchroscope refuses power; the alpha and beta voltage inputs (E 2 and
        /// 3) are on the given range, the others on E2.
        /// </summary>
        public DaiController(bool connected, LVEmsGlobal.InputRangeE alphaBetaRange)
        {
            this.connected = connected;
            for (int i = 0; i < this.rangesE.Length; i++)
            {
                this.rangesE[i] = i >= 2 ? alphaBetaRange : LVEmsGlobal.InputRangeE.E2;
                this.rangesI[i] = LVEmsGlobal.InputRangeI.I2;
            }
        }

        public LVEmsSynchroscope.FunctionType SynchroscopeType { get; private set; }

        public bool Power { get; private set; }

        public void SetReadings(float lineVoltage, float generatorVoltage, float lineFrequency, float generatorFrequency)
        {
            lock (this.Readings)
            {
                this.Readings[1] = lineVoltage;
                this.Readings[2] = generatorVoltage;
                this.Readings[3] = lineFrequency;
                this.Readings[4] = generatorFrequency;
            }
        }

        public void SetSynchroscopeType(LVEmsSynchroscope.FunctionType type)
        {
            this.SynchroscopeType = type;
            Console.WriteLine("DAI: synchroscope type " + type);
        }

        public LVEmsGlobal.ErrorType SetSynchroscopePower(bool on)
        {
            if (on && !this.connected)
            {
                Console.WriteLine("DAI: synchroscope power on refused: not connected");
                return LVEmsGlobal.ErrorType.NOT_CONNECTED;
            }
            this.Power = on;
            Console.WriteLine("DAI: synchroscope power " + (on ? "on" : "off"));
            return LVEmsGlobal.ErrorType.NONE;
        }

        public void RefreshSynchroscope()
        {
            Console.WriteLine("DAI: synchroscope refresh");
        }

        public LVEmsGlobal.InputRangeE GetInputRangeSettingE(int input)
        {
            return this.rangesE[input];
        }

        public LVEmsGlobal.InputRangeI GetInputRangeSettingI(int input)
        {
            return this.rangesI[input];
        }

        public int[] GetPackages()
        {
            return new int[0];
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    /// <summary>
    /// The acquisition service: gives the DAI and creates data providers that read it.
    /// </summary>
    public class AcqFactory : MarshalByRefObject, IFactory
    {
        private DaiController dai;

        public AcqFactory(DaiController dai)
        {
            this.dai = dai;
        }

        public object GetMultiInstanceOf(Type type, int index)
        {
            if (type != typeof(IEmsDaiController))
                throw new ArgumentException("No instance of " + type);
            return this.dai;
        }

        public object CreateMultiInstance(Type type, int index, object[] args)
        {
            if (type != typeof(LVBasicAcqDataProvider))
                throw new ArgumentException("Cannot create " + type);
            return new LVBasicAcqDataProvider(this.dai.Readings);
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Serves the factory on this port of the machine.
        /// </summary>
        public static TcpChannel Serve(AcqFactory factory, int port)
        {
            BinaryServerFormatterSinkProvider formatter = new BinaryServerFormatterSinkProvider();
            formatter.TypeFilterLevel = TypeFilterLevel.Full;
            IDictionary properties = new Hashtable();
            properties["port"] = port;
            properties["name"] = "LVDacEmsAcq" + port;
            TcpChannel channel = new TcpChannel(properties, null, formatter);
            ChannelServices.RegisterChannel(channel, false);
            RemotingServices.Marshal(factory, "LVDacEmsAcq.rem");
            return channel;
        }
    }

    public static class Program
    {
        /// <summary>
        /// LVDacEmsAcq.exe port [line generator lineFreq generatorFreq] [unconnected] [range=E1..E4]
        /// Lines of four readings on the standard input change the readings.
        /// </summary>
        public static int Main(string[] args)
        {
            bool connected = true;
            LVEmsGlobal.InputRangeE range = LVEmsGlobal.InputRangeE.E2;
            float[] readings = new float[4];
            int count = 0;
            int port;

            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("Usage: LVDacEmsAcq.exe <port> [line gen lineFreq genFreq] [unconnected] [range=E1..E4]");
                return 1;
            }
            for (int i = 1; i < args.Length; i++)
            {
                if (args[i] == "unconnected")
                    connected = false;
                else if (args[i].StartsWith("range="))
                    range = (LVEmsGlobal.InputRangeE)Enum.Parse(typeof(LVEmsGlobal.InputRangeE), args[i].Substring(6));
                else if (count < 4)
                    readings[count++] = float.Parse(args[i], CultureInfo.InvariantCulture);
            }

            DaiController dai = new DaiController(connected, range);
            dai.SetReadings(readings[0], readings[1], readings[2], readings[3]);
            AcqFactory.Serve(new AcqFactory(dai), port);
            Console.WriteLine("LVDacEmsAcq: serving tcp://localhost:" + port + "/LVDacEmsAcq.rem"
                + (connected ? "" : ", unconnected") + ", alpha/beta range " + range);

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] values = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (values.Length != 4)
                    continue;
                dai.SetReadings(float.Parse(values[0], CultureInfo.InvariantCulture), float.Parse(values[1], CultureInfo.InvariantCulture),
                    float.Parse(values[2], CultureInfo.InvariantCulture), float.Parse(values[3], CultureInfo.InvariantCulture));
                Console.WriteLine("DAI: readings " + line.Trim());
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
