// Stand-in for the maker's settings framework: a Setting object shows its [Browsable] properties
// in a property grid under translated names, and every write through its indexer raises the
// setting's change event.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Resources;

namespace RaltaLia.Settings
{
    /// <summary>
    /// Start/stop state; On and Off are the same two values as START and STOP.
    /// </summary>
    public enum StartStopStatus
    {
        STOP = 0,
        START = 1,
        Off = STOP,
        On = START
    }

    public delegate void SettingsHandler(object sender, SettingEventArgs args);

    public class SettingEventArgs : EventArgs
    {
        private SettingModifier setting;

        public SettingEventArgs(SettingModifier setting)
        {
            this.setting = setting;
        }

        public SettingModifier Setting
        {
            get { return this.setting; }
        }
    }

    /// <summary>
    /// Resource class and keys of a setting's category, name and description.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class TranslationAttribute : Attribute
    {
        public TranslationAttribute(string resource, int categoryOrder, string categoryKey, string nameKey, string descriptionKey)
        {
            this.Resource = resource;
            this.CategoryOrder = categoryOrder;
            this.CategoryKey = categoryKey;
            this.NameKey = nameKey;
            this.DescriptionKey = descriptionKey;
        }

        public string Resource { get; private set; }
        public int CategoryOrder { get; private set; }
        public string CategoryKey { get; private set; }
        public string NameKey { get; private set; }
        public string DescriptionKey { get; private set; }
    }

    /// <summary>
    /// A converter whose values the mouse wheel steps through.
    /// </summary>
    public interface IStepConverter
    {
        void MouseWheel(int deltaStep, int x, int y, bool ctrl, SettingModifier setting);
    }

    /// <summary>
    /// Offers the setting's allowed values (all the enumeration's values when none are set), and
    /// steps through them one value a wheel notch, stopping at both ends.
    /// </summary>
    public class EnumerationConverter : EnumConverter, IStepConverter
    {
        public EnumerationConverter(Type type) : base(type)
        {
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            Setting setting = context == null ? null : context.Instance as Setting;
            if (setting == null || context.PropertyDescriptor == null)
                return base.GetStandardValues(context);
            return new StandardValuesCollection(this.GetValues(setting[context.PropertyDescriptor.Name]));
        }

        public void MouseWheel(int deltaStep, int x, int y, bool ctrl, SettingModifier setting)
        {
            object[] values = this.GetValues(setting);
            if (deltaStep == 0 || values.Length == 0)
                return;
            int index = Array.IndexOf(values, setting.Value);
            int next = Math.Max(0, Math.Min(values.Length - 1, index + deltaStep));
            if (next != index)
                setting.Value = values[next];
        }

        private object[] GetValues(SettingModifier setting)
        {
            if (setting.AllowedEnumValues != null)
                return setting.AllowedEnumValues;
            ArrayList values = new ArrayList();
            foreach (object value in Enum.GetValues(this.EnumType))
            {
                if (!values.Contains(value))
                    values.Add(value);
            }
            return values.ToArray();
        }
    }

    /// <summary>
    /// Not used by the stand-in's grid; kept for the callers that create one.
    /// </summary>
    public class PropertyBag
    {
    }

    /// <summary>
    /// One property of a Setting: its value, state and change event.
    /// </summary>
    public class SettingModifier
    {
        private Setting owner;
        private PropertyInfo property;
        private bool readOnly;
        private TypeConverter converter;

        internal string DisplayName;
        internal string Category;
        internal string Description;

        public event SettingsHandler SettingsChanged;

        internal SettingModifier(Setting owner, PropertyInfo property)
        {
            this.owner = owner;
            this.property = property;
            ReadOnlyAttribute attribute = (ReadOnlyAttribute)Attribute.GetCustomAttribute(property, typeof(ReadOnlyAttribute));
            this.readOnly = attribute != null && attribute.IsReadOnly;
            this.DisplayName = property.Name;
        }

        public string Name
        {
            get { return this.property.Name; }
        }

        public string PropertyName
        {
            get { return this.property.Name; }
        }

        internal Type PropertyType
        {
            get { return this.property.PropertyType; }
        }

        /// <summary>
        /// Writing sets the property, then raises SettingsChanged and the owner's refresh.
        /// </summary>
        public object Value
        {
            get { return this.property.GetValue(this.owner, null); }
            set
            {
                this.property.SetValue(this.owner, value, null);
                SettingsHandler handler = this.SettingsChanged;
                if (handler != null)
                    handler(this.owner, new SettingEventArgs(this));
                this.owner.RaiseRefreshNotification();
            }
        }

        public bool ReadOnly
        {
            get { return this.readOnly; }
            set
            {
                this.readOnly = value;
                this.owner.RaiseRefreshNotification();
            }
        }

        public object[] AllowedEnumValues { get; set; }

        /// <summary>
        /// The converter type named by the property's TypeConverterAttribute.
        /// </summary>
        public Type TypeConverter
        {
            get
            {
                TypeConverterAttribute attribute = (TypeConverterAttribute)Attribute.GetCustomAttribute(this.property, typeof(TypeConverterAttribute));
                return attribute == null ? typeof(TypeConverter) : Type.GetType(attribute.ConverterTypeName, true);
            }
        }

        public TypeConverter Converter
        {
            get
            {
                if (this.converter == null)
                {
                    Type type = this.TypeConverter;
                    this.converter = type.GetConstructor(new Type[] { typeof(Type) }) != null
                        ? (TypeConverter)Activator.CreateInstance(type, this.property.PropertyType)
                        : (TypeConverter)Activator.CreateInstance(type);
                }
                return this.converter;
            }
        }
    }

    /// <summary>
    /// A set of settings of an instrument, shown in a property grid and written to the device.
    /// </summary>
    public abstract class Setting : ICustomTypeDescriptor
    {
        private Dictionary<string, SettingModifier> modifiers = new Dictionary<string, SettingModifier>();

        public event EventHandler RefreshNotification;

        public SettingModifier this[string name]
        {
            get
            {
                lock (this.modifiers)
                {
                    SettingModifier modifier;
                    if (!this.modifiers.TryGetValue(name, out modifier))
                    {
                        PropertyInfo property = this.GetType().GetProperty(name);
                        if (property == null)
                            throw new ArgumentException("No setting named " + name, "name");
                        modifier = new SettingModifier(this, property);
                        this.modifiers.Add(name, modifier);
                    }
                    return modifier;
                }
            }
        }

        public abstract void WriteSetting(string name);

        public abstract void WriteAllSettings();

        public static string GetText(Assembly assembly, string res, string key)
        {
            if (string.IsNullOrEmpty(key))
                return "";
            return new ResourceManager(res, assembly).GetString(key);
        }

        /// <summary>
        /// Looks up the category, name and description of each setting in the user's language.
        /// </summary>
        public void Translate()
        {
            foreach (PropertyInfo property in this.BrowsableProperties())
            {
                TranslationAttribute translation = (TranslationAttribute)Attribute.GetCustomAttribute(property, typeof(TranslationAttribute));
                if (translation == null)
                    continue;
                SettingModifier modifier = this[property.Name];
                Assembly assembly = property.DeclaringType.Assembly;
                modifier.Category = GetText(assembly, translation.Resource, translation.CategoryKey);
                modifier.DisplayName = GetText(assembly, translation.Resource, translation.NameKey);
                modifier.Description = GetText(assembly, translation.Resource, translation.DescriptionKey);
            }
            this.RaiseRefreshNotification();
        }

        internal void RaiseRefreshNotification()
        {
            EventHandler handler = this.RefreshNotification;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private List<PropertyInfo> BrowsableProperties()
        {
            List<PropertyInfo> properties = new List<PropertyInfo>();
            foreach (PropertyInfo property in this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                BrowsableAttribute browsable = (BrowsableAttribute)Attribute.GetCustomAttribute(property, typeof(BrowsableAttribute));
                if (browsable != null && browsable.Browsable && property.GetIndexParameters().Length == 0)
                    properties.Add(property);
            }
            return properties;
        }

        #region ICustomTypeDescriptor

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection descriptors = new PropertyDescriptorCollection(null);
            foreach (PropertyInfo property in this.BrowsableProperties())
                descriptors.Add(new SettingPropertyDescriptor(this[property.Name]));
            return descriptors;
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return this.GetProperties(null);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
        public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }
        public string GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
        public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
        public EventDescriptor GetDefaultEvent() { return null; }
        public PropertyDescriptor GetDefaultProperty() { return null; }
        public object GetEditor(Type editorBaseType) { return null; }
        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return EventDescriptorCollection.Empty; }
        public EventDescriptorCollection GetEvents() { return EventDescriptorCollection.Empty; }

        #endregion

        /// <summary>
        /// Shows one setting in the grid; an edit goes through the setting's indexer.
        /// </summary>
        private class SettingPropertyDescriptor : PropertyDescriptor
        {
            private SettingModifier modifier;

            public SettingPropertyDescriptor(SettingModifier modifier) : base(modifier.Name, null)
            {
                this.modifier = modifier;
            }

            public override string DisplayName { get { return this.modifier.DisplayName; } }
            public override string Category { get { return this.modifier.Category; } }
            public override string Description { get { return this.modifier.Description; } }
            public override bool IsReadOnly { get { return this.modifier.ReadOnly; } }
            public override TypeConverter Converter { get { return this.modifier.Converter; } }
            public override Type ComponentType { get { return typeof(Setting); } }
            public override Type PropertyType { get { return this.modifier.PropertyType; } }
            public override bool CanResetValue(object component) { return false; }
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) { return false; }
            public override object GetValue(object component) { return this.modifier.Value; }
            public override void SetValue(object component, object value) { this.modifier.Value = value; }
        }
    }
}
