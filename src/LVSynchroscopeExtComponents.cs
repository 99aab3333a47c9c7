/*
 * Copies synchroscope state between the live settings plus the main module form and a serializable
 * record, in either direction. The constructor overload picks the direction: the one taking the
 * record by ref fills it from the settings and the form's location and size, and the other
 * restores the form geometry and settings from the record. A restore started off the UI thread
 * queues itself onto the UI thread with BeginInvoke, so it can finish after the constructor
 * returns. Both directions get the main form from the application object and cast it to the module
 * form type.
 */
using RaltaLia.LVDacEms.LVEmsCommon;

using System.Windows.Forms;



namespace RaltaLia.Instruments.LVSynchroscope
{
    public class LVSynchroscopeHelper
    {
    /// <summary>
    /// Same signature as AssignValuesToSettings, so the restore can be queued onto the UI thread
    /// through BeginInvoke.
    /// </summary>
    private delegate void MethodInvoker_AssignValuesToSettings(
                LVSynchroscopeSettings settings, 
                LVSynchroscopeSerializable synchroscopeDeserialize); 

#region Constructor

        public LVSynchroscopeHelper(ref LVSynchroscopeSerializable synchroscopeSerialize,
                                        LVSynchroscopeSettings settings)
        {
            AssignSettingsToValues(settings, ref synchroscopeSerialize);
        }

        public LVSynchroscopeHelper(LVSynchroscopeSerializable synchroscopeDeserialize, 
                                        LVSynchroscopeSettings settings)
        {
            AssignValuesToSettings(settings, synchroscopeDeserialize);
        }

#endregion//Constructors          


#region Public Methods

        public void AssignValuesToSettings(
                            LVSynchroscopeSettings settings, 
                            LVSynchroscopeSerializable synchroscopeDeserialize)
        {
            // Check if this method is invoked on the main UI thread.
            if (((LVSynchroscopeModuleForm)LVSynchroscope.GetApp().MainForm).InvokeRequired)
            {
                LVSynchroscopeModuleForm moduleform;
                moduleform = (LVSynchroscopeModuleForm)LVSynchroscope.GetApp().MainForm;
                // BeginInvoke is asynchronous: this call returns at once, and the queued re-entry
                // runs on the UI thread, where InvokeRequired is false and the else branch does
                // the work.
                moduleform.BeginInvoke(
                    new MethodInvoker_AssignValuesToSettings(AssignValuesToSettings),
                    new object[]{settings, synchroscopeDeserialize});

            }
            else
            {
                LVSynchroscopeModuleForm moduleform;
                moduleform = (LVSynchroscopeModuleForm)LVSynchroscope.GetApp().MainForm;

                moduleform.Location = synchroscopeDeserialize.WindowLocation;
                moduleform.Size = synchroscopeDeserialize.WindowSize;


                // Both settings entries are written under a lock on the settings object, so code
                // locking the same object never sees one written without the other.
                lock (settings)
                {
                    // A restore always writes STOP, whatever StartStop value was saved.
                    settings["StartStop"].Value =
                        RaltaLia.Settings.StartStopStatus.STOP;


                    // AssignSettingsToValues saved this as an int, and it is cast back to the enum
                    // here.
                    settings["SynchroscopeType"].Value =
                        (RaltaLia.LVDacEms.LVEmsCommon.LVEmsSynchroscope.FunctionType)
                        synchroscopeDeserialize.SynchroscopeType;
                }
            }

        }


        /// <summary>
        /// Unlike the restore, this runs on the calling thread with no marshalling and reads
        /// Location and Size straight from the form.
        /// </summary>
        public void AssignSettingsToValues(LVSynchroscopeSettings settings, 
            ref LVSynchroscopeSerializable synchroscopeSerialize)
        {
            LVSynchroscopeModuleForm moduleform;
            moduleform = (LVSynchroscopeModuleForm)LVSynchroscope.GetApp().MainForm;

            synchroscopeSerialize.SynchroscopeType =
                (int)settings["SynchroscopeType"].Value;
            synchroscopeSerialize.StartStop =
                (int)settings["StartStop"].Value;

            synchroscopeSerialize.WindowLocation = moduleform.Location;
            synchroscopeSerialize.WindowSize = moduleform.Size;
        }
#endregion//Public Methods
    }
}
