// Stand-in for the maker's instrument framework: the running application, its host link and the
// instrument module. The host suite's main program is not rebuilt: the host link prints each
// message on the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using RaltaLia.AcqInterfaces;

namespace RaltaLia
{
    /// <summary>
    /// An instrument application; each one registers itself under its type.
    /// </summary>
    public class LVApp
    {
        private static Hashtable apps = Hashtable.Synchronized(new Hashtable());

        public LVApp()
        {
            apps[this.GetType()] = this;
        }

        public static LVApp GetApp(Type type)
        {
            return (LVApp)apps[type];
        }

        /// <summary>
        /// Sends a message to the host's main program.
        /// </summary>
        protected void SendToHost(string message)
        {
            Console.WriteLine("Host <- " + message);
        }
    }

    /// <summary>
    /// Something that is set up after it is created.
    /// </summary>
    public interface IInitializable
    {
        int Initialize();
    }

    public class LVInstrumentEventArgs : EventArgs
    {
    }

    /// <summary>
    /// An instrument module: its forms and its link to the acquisition service.
    /// </summary>
    public abstract class LVModule : IDisposable
    {
        protected IFactory mAcqFactory;

        private List<Form> controls = new List<Form>();

        /// <summary>
        /// The module's forms; the first is the module form.
        /// </summary>
        public List<Form> Controls
        {
            get { return this.controls; }
        }

        public Form ModuleForm
        {
            get { return this.controls.Count > 0 ? this.controls[0] : null; }
        }

        public IFactory AcqFactory
        {
            get { return this.mAcqFactory; }
        }

        public virtual void Dispose()
        {
            this.controls.Clear();
        }

        public abstract void StartInstrument(Type instrument);

        protected abstract void InitializeAcq();

        protected abstract void InitRemotingRelationship(Type[] types, string knownInstrumentName, string channelUri);

        protected abstract void OnInstrumentClosing(LVInstrumentEventArgs e);

        protected abstract void OnInstrumentLoaded(LVInstrumentEventArgs e);
    }
}
