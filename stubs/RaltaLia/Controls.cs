// Stand-in for the maker's Windows Forms controls: plain subclasses of the standard controls,
// a knob that holds its value, and thread-safe setters that act on the control's UI thread.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
    public class LVGroupBox : GroupBox
    {
    }

    public class LVCheckBox : CheckBox
    {
    }

    public class LVLabel : Label
    {
    }

    /// <summary>
    /// Holds the translated properties of a window's controls.
    /// </summary>
    public class LVLanguagePropertyProvider : Component
    {
        public LVLanguagePropertyProvider(IContainer container)
        {
            container.Add(this);
        }
    }

    /// <summary>
    /// A window whose texts come from a resource manager.
    /// </summary>
    public interface ITranslatableContainer
    {
        ResourceManager GetRessMgr();
    }

    /// <summary>
    /// A property grid whose splitter can be placed.
    /// </summary>
    public class LVPropertyGrid : PropertyGrid
    {
        /// <summary>
        /// Places the splitter between names and values at x pixels.
        /// </summary>
        public void SetSpitterTo(int x)
        {
            SetSplitter(this, x);
        }

        private static void SetSplitter(Control parent, int x)
        {
            foreach (Control control in parent.Controls)
            {
                // Mono's grid view places its splitter by the share of its width.
                PropertyInfo splitter = control.GetType().GetProperty("SplitterPercent", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (splitter != null && control.Width > x)
                    splitter.SetValue(control, (double)x / control.Width, null);
                SetSplitter(control, x);
            }
        }
    }

    public enum DragType
    {
        Circular
    }

    public class KnobButtonEventArgs : EventArgs
    {
    }

    public delegate void KnobButtonChanged(KnobButtonEventArgs e);

    /// <summary>
    /// A knob: holds its range and value; ValueChanged follows each change of the value.
    /// </summary>
    public class LVKnobBtn : Control
    {
        private float value;

        public event KnobButtonChanged ValueChanged;

        public DragType DragType { get; set; }
        public float FineStep { get; set; }
        public bool Invert { get; set; }
        public float MaxAngle { get; set; }
        public string MaxText { get; set; }
        public float MaxValue { get; set; }
        public float MinAngle { get; set; }
        public string MinText { get; set; }
        public float MinValue { get; set; }
        public float Radius { get; set; }
        public bool ShowArrows { get; set; }
        public Font TextFont { get; set; }
        public float ThickMarkDegre { get; set; }
        public bool ThickMarkVisible { get; set; }

        public float Value
        {
            get { return this.value; }
            set
            {
                this.value = value;
                if (this.ValueChanged != null)
                    this.ValueChanged(new KnobButtonEventArgs());
            }
        }
    }

    /// <summary>
    /// Sets control properties on the control's UI thread.
    /// </summary>
    public static class LVThreadSafe
    {
        private delegate void SetPropertyHandler(object target, string property, object value);

        public static void SetText(Control control, string text)
        {
            SetProperty(control, "Text", text);
        }

        public static void Refresh(Control control)
        {
            if (control.InvokeRequired)
                control.Invoke(new MethodInvoker(control.Refresh));
            else
                control.Refresh();
        }

        /// <summary>
        /// Sets a property of the target to the string of a key in a resource class (a class
        /// with a static ResourceManager, as the resource designer writes it).
        /// </summary>
        public static void SetPropertyFromResKey(object target, Type resourceType, string key, string property)
        {
            PropertyInfo manager = resourceType.GetProperty("ResourceManager", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            SetProperty(target, property, ((ResourceManager)manager.GetValue(null, null)).GetString(key));
        }

        private static void SetProperty(object target, string property, object value)
        {
            Control control = target as Control;
            if (control != null && control.InvokeRequired)
            {
                control.Invoke(new SetPropertyHandler(SetProperty), target, property, value);
                return;
            }
            target.GetType().GetProperty(property).SetValue(target, value, null);
        }
    }
}
