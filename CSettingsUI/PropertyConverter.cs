/*
 * Builds an editing UI from an object's public properties through an IPropertyConverterGui. Layout
 * groups properties that carry a CategoryAttribute by category name, localized from the type's
 * resources when possible. It asks the GUI for one container per category and one editor per
 * property, labels and binds each editor and adds it to the container. Each binding's ValueChanged
 * is relayed as this converter's ValueChanged.
 */
using System;
using System.Text;
using System.Reflection;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;

namespace CSettingsUI
{
    public class PropertyConverter
    {
        /// <summary>
        /// A public delegate field rather than an event; it is raised with this converter as sender
        /// and empty arguments.
        /// </summary>
        public EventHandler ValueChanged;
        public PropertyConverter(object[] sourceClass, IPropertyConverterGui targetGui)
        {
            System.Diagnostics.Debug.WriteLine("PropertyConverter");
            // Each object gets its own category table, so CreateGroup is called again for a
            // category name that several objects share.
            foreach (object o in sourceClass)
            {
                Layout(targetGui, o);
            }
        }
        public PropertyConverter(Object sourceClass, IPropertyConverterGui targetGui)
        {
            System.Diagnostics.Debug.WriteLine("PropertyConverter");
            Layout(targetGui, sourceClass);
        }
        private void Layout(IPropertyConverterGui optionConveterGui, Object sourceObject)
        {
            System.Diagnostics.Debug.WriteLine("Layout");
            Hashtable Categories = new Hashtable();
            // Resources are looked up under the object's type name; when they are missing,
            // GetString throws, and the catches below fall back to the raw names.
            ResourceManager rm = new System.Resources.ResourceManager(sourceObject.GetType());
            string name;
            Type type = sourceObject.GetType();
            PropertyInfo[] propInfos = type.GetProperties();
            foreach (PropertyInfo propInfo in propInfos)
            {
                CategoryAttribute cat = null;
                Attribute[] customAttributes = (Attribute[])propInfo.GetCustomAttributes(typeof(CategoryAttribute), true);
                // Properties without a CategoryAttribute get no editor.
                if (customAttributes.GetLength(0) == 0)
                {
                    continue;
                }
                else
                {
                    cat = (CategoryAttribute)customAttributes[0];
                }
                name = null;
                try
                {
                    name = rm.GetString(cat.Category);
                }
                catch 
                {}
                // The localized text is the grouping key, so two categories that localize to the
                // same text are merged.
                name = name != null ? name : cat.Category;
                    if (!Categories.ContainsKey(name))
                    {//create a new category
                        Categories.Add(name, new ArrayList());
                    }
                    ((ArrayList)Categories[name]).Add(propInfo);
            }
            // Hashtable order is unspecified, so groups are created in no particular order.
            foreach (DictionaryEntry cat in Categories)
            {
                Control group =null;
                group = optionConveterGui.CreateGroup(cat.Key.ToString());
                if (group == null)
                {
                    continue;
                }
                // Every group returned gets a FlowManager, which stacks its editors and paints
                // their labels.
                new FlowManager(group);
                foreach (PropertyInfo propInfo in (ArrayList)cat.Value)
                {
                    IPropertyConverterControl ctl = optionConveterGui.CreateControl(propInfo);
                    if (ctl == null)//could not create the controll
                    {
                        continue;
                    }

                    //get the Label
                    name = null;
                    try
                    {
                        name = rm.GetString(propInfo.Name);
                    }
                    catch (Exception e)
                    {
                        System.Diagnostics.Debug.WriteLine(e.Message);
                    }
                    
                    //set the Label
                    try
                    {
                        
                        // The label is written to the editor's Name, found by reflection, because
                        // FlowManager paints Name as the label; Text is used only when the type
                        // has no Name property.
                        PropertyInfo pi = ctl.GetType().GetProperty("Name");
                        if (pi == null)
                        {
                            pi = ctl.GetType().GetProperty("Text");
                        }
                        if ((pi != null) && (pi.CanWrite))
                        {
                            pi.SetValue(ctl, (name != null ? name : propInfo.Name), null);
                        }
                    }
                    catch (Exception e)
                    {
                        System.Diagnostics.Debug.WriteLine(e.Message);
                    }
                    // CustomDataBinding receives the source object, property, editor and GUI; only
                    // its ValueChanged is used here.
                    CustomDataBinding cdb = new CustomDataBinding(sourceObject, propInfo, ctl, optionConveterGui);
                    cdb.ValueChanged += OnValueChanged;
                    try
                    {
                        group.Controls.Add(ctl as Control);
                    }
                    catch (Exception e)
                    {
                        System.Diagnostics.Debug.WriteLine(e.Message);
                    }
                    
                }
            }
            rm.ReleaseAllResources();
        }
        private void OnValueChanged(object sender, EventArgs e)
        {
            System.Diagnostics.Debug.WriteLine("OnValueChanged");
            if (ValueChanged != null)
            {
                ValueChanged(this, EventArgs.Empty);
            }
        }
    }
    /// <summary>
    /// Text box editor that shows strings as they are and other values by ToString; the getter
    /// returns the text as a string.
    /// </summary>
    public class TextBoxOption : TextBox, IPropertyConverterControl
    {
        
        public TextBoxOption()
        {
        }
        public object Value
        {
            get
            {
                return Text;
            }
            set
            {
                if (value is string) {
                    Text = (string)value;
                } else
                    Text = value.ToString();
            }
        }
    }
    /// <summary>
    /// Text box for class-typed values: a non-string value is kept in val and shown by ToString,
    /// and a click opens a SettingForm on it. Value still returns the text, not val.
    /// </summary>
    public class TextBoxClassOption : TextBox, IPropertyConverterControl
    {
        private object val;
        public TextBoxClassOption()
        {           
        }
        protected override void OnClick(EventArgs e)
        {
            if (val != null)
            {
                SettingForm sf = new SettingForm();
                sf.SelectedObject = val;
                sf.ShowDialog(this);
                val = sf.SelectedObject;
                Text = val.ToString();
            }
        }
        public object Value
        {
            get
            {
                return Text;
            }
            set
            {
                // A string only changes the text and leaves val as before.
                if (value is string)
                {
                    Text = (string)value;
                }
                else
                {
                    val = value;
                    Text = value.ToString();
                }
            }
        }
    }
}
