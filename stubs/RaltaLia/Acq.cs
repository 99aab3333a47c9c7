// Stand-in for the maker's acquisition framework: the interfaces of the acquisition service, the
// data it delivers, and the client thread that hands each batch of data to the instrument.
using System;
using System.Threading;
using RaltaLia.Acq;

namespace RaltaLia.AcqInterfaces
{
    /// <summary>
    /// The acquisition service: gives the devices and creates the data providers, by module.
    /// </summary>
    public interface IFactory
    {
        object GetMultiInstanceOf(Type type, int index);

        object CreateMultiInstance(Type type, int index, object[] args);
    }

    public interface IAcqClient
    {
    }

    /// <summary>
    /// Delivers a batch of data each time it is asked.
    /// </summary>
    public interface IAcqDataProvider
    {
        LVAcqData[] GetData();
    }
}

namespace RaltaLia.Acq
{
    using RaltaLia.AcqInterfaces;

    public delegate IAcqDataProvider InitializeAcq();

    public delegate void UpdateData(LVAcqData[] data);

    /// <summary>
    /// Data of one acquisition, as raw values by index.
    /// </summary>
    [Serializable]
    public class LVAcqData
    {
        protected float[] data = new float[0];

        public void SetData(float[] values)
        {
            this.data = values;
        }
    }

    /// <summary>
    /// Lives in the acquisition service: fills data of the requested type from the device's
    /// readings, which the device may change at any time.
    /// </summary>
    public class LVBasicAcqDataProvider : MarshalByRefObject, IAcqDataProvider
    {
        private float[] readings;
        private Type dataType;
        private int count;

        public LVBasicAcqDataProvider(float[] readings)
        {
            this.readings = readings;
        }

        public void InitDataReception(Type dataType, int module, int count)
        {
            this.dataType = dataType;
            this.count = count;
        }

        public LVAcqData[] GetData()
        {
            if (this.dataType == null)
                return new LVAcqData[0];
            LVAcqData[] batch = new LVAcqData[this.count];
            for (int i = 0; i < batch.Length; i++)
            {
                batch[i] = (LVAcqData)Activator.CreateInstance(this.dataType);
                lock (this.readings)
                {
                    batch[i].SetData((float[])this.readings.Clone());
                }
            }
            return batch;
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    /// <summary>
    /// A thread that gets its data provider once, then hands each batch of data to the
    /// instrument until it is stopped.
    /// </summary>
    public class LVAcqClient : IAcqClient
    {
        private const int Period = 200;

        private InitializeAcq initialize;
        private UpdateData update;
        private Thread thread;
        private volatile bool running;

        public LVAcqClient(InitializeAcq initialize, UpdateData update)
        {
            this.initialize = initialize;
            this.update = update;
        }

        public void ResumeThread()
        {
            if (this.thread != null)
                return;
            this.running = true;
            this.thread = new Thread(new ThreadStart(this.Run));
            this.thread.IsBackground = true;
            this.thread.Start();
        }

        public void StopThread()
        {
            this.running = false;
            if (this.thread != null && this.thread != Thread.CurrentThread)
                this.thread.Join(2000);
        }

        private void Run()
        {
            try
            {
                IAcqDataProvider provider = this.initialize();
                while (this.running)
                {
                    this.update(provider.GetData());
                    Thread.Sleep(Period);
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Acquisition stopped: " + e.Message);
            }
        }
    }
}
