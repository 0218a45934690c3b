/*
 * Attribute that can be placed once on a property. It carries a name, a property type, an edit
 * flag, and optional description and deprecation text, each stored in a private field and exposed
 * through a get/set property.
 */
using System;

namespace JALMEDEX
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class EditorPropertyAttribute : Attribute
    {
        public EditorPropertyAttribute(string name, EnumPropertyType type)
        {
            m_propertyName = name;

            m_propertyType = type;

            // A new instance is editable and has no description or deprecation note. Because these
            // properties have public setters, named arguments in the attribute usage can override
            // them.
            m_edit = true;
            m_description = null;
            m_deprecated = null;
        }

        public string PropertyName
        {
            get
            {
                return m_propertyName;
            }
            set 
            {
                m_propertyName = value;
            }
        }

        public EnumPropertyType PropertyType
        {
            get 
            {
                return m_propertyType;
            }
            set
            {
                m_propertyType = value;
            }
        }

        public bool Edit
        {
            get 
            {
                return m_edit; 
            }
            set 
            {
                m_edit = value;
            }
        }

        public string Description
        {
            get 
            {
                return m_description;
            }
            set 
            {
                m_description = value;
            }
        }

        //弃用了?
        public string Deprecated
        {
            // This is null unless a named argument sets it. Nothing in this class reads or
            // interprets the text.
            get 
            {
                return m_deprecated;
            }
            set 
            {
                m_deprecated = value;
            }
        }

        private string m_propertyName;
        private EnumPropertyType m_propertyType;
        private bool m_edit;
        private string m_description;
        private string m_deprecated;
    }
}
