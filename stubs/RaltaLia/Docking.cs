// Stand-in for the maker's variant of the docking library: a DockContent is a plain Form that the
// host window embeds; there is no dock panel.
using System;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// Where a dock content may be docked.
    /// </summary>
    [Flags]
    public enum DockAreas
    {
        DockBottom = 1
    }

    /// <summary>
    /// Where a dock content is shown first.
    /// </summary>
    public enum DockState
    {
        DockBottom
    }

    /// <summary>
    /// A window that a host form embeds; OnTranslate sets its texts in the user's language.
    /// </summary>
    public class DockContent : Form
    {
        protected HelpProvider mHelpProvider = new HelpProvider();

        private string tabText = "";

        public string TabText
        {
            get { return this.tabText; }
            set { this.tabText = value; }
        }

        public bool AllowEndUserDocking { get; set; }

        public bool CloseButton { get; set; }

        public DockAreas DockAreas { get; set; }

        public DockState ShowHint { get; set; }

        /// <summary>
        /// Called by the host once the content is loaded and when the language changes.
        /// </summary>
        public virtual void OnTranslate(object paramSender, EventArgs paramEvent)
        {
        }
    }
}
