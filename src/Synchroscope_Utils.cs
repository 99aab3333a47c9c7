using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.LVSynchroscope
{
}
