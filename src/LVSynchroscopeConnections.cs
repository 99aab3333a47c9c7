using System;
using System.Drawing;
using System.Windows.Forms;

using RaltaLia.Instruments.LVSynchroscope.Resources.Translation;

namespace RaltaLia.Instruments.LVSynchroscope
{
    /// <summary>
    /// Shows the connection diagram of the current function.
    /// </summary>
    public class DiagramPanel : Panel
    {
        public DiagramPanel()
        {
            this.BackgroundImageLayout = ImageLayout.Zoom;
            this.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// The synchroscope is the only function; its diagram is the facade.
        /// </summary>
        public void UpdateDiagram()
        {
            this.BackgroundImage = Images.Synchroscope_Facade;
        }
    }

    /// <summary>
    /// The window of the connection diagram; closing it only hides it.
    /// </summary>
    public class ConnectionsForm : Form
    {
        public ConnectionsForm(DiagramPanel diagramPanel)
        {
            this.Text = Strings.FormConnections;
            this.ClientSize = new Size(480, 360);
            this.ShowInTaskbar = false;
            this.Controls.Add(diagramPanel);
            this.FormClosing += new FormClosingEventHandler(this.OnClosing);
        }

        private void OnClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                this.Hide();
                e.Cancel = true;
            }
        }
    }
}
