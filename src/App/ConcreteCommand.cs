/*
 * Builds a one-line text about a component's named property, reading its current value through
 * TypeDescriptor and joining it with a fixed label and an optional issue text. The abstract base
 * does all the assembly in Describe, and each subclass only supplies the label through
 * GetTypeName. When the property value cannot be read, Value yields null and Describe falls back
 * to a warning that names the property instead of showing its value.
 */
using System;
using System.ComponentModel;

namespace App
{
    internal abstract class DescriptionBuilder
    {
        /// <summary>
        /// Any of the three fields may be null or empty, and Describe leaves out the matching part
        /// of the text.
        /// </summary>
        private object _component;
        private string _propertyName;
        private string _openIssueXZ;

        protected abstract string GetTypeName();

        internal DescriptionBuilder(object component, string propertyName, string openIssueXZ)
        {
            _component = component;
            _propertyName = propertyName;
            _openIssueXZ = openIssueXZ;
        }

        /// <summary>
        /// Finds the property by exact, case-sensitive name among the descriptors TypeDescriptor
        /// reports for the component, so descriptor-provided properties count too; yields null when
        /// the component, name, collection or descriptor is missing, or when the property itself
        /// holds null.
        /// </summary>
        internal object Value
        {
            get
            {
                if (_component == null || string.IsNullOrEmpty(_propertyName))
                    return null;

                PropertyDescriptorCollection propertys = TypeDescriptor.GetProperties(_component);
                if (propertys == null)
                    return null;

                PropertyDescriptor prop = propertys.Find(_propertyName, false);
                if (prop == null)
                    return null;

                return prop.GetValue(_component);
            }
        }

        /// <summary>
        /// Example: a component of type App.Foo, name "Width" holding 5 and issue text "x" give
        /// "WARNING OPENISSUE: value App.Foo: Width = 5: propertyName: x" from
        /// PrimaryDescriptionBuilder.
        /// </summary>
        internal string Describe()
        {
            string _sResult = string.Empty;

            if (_component != null)
            {
                Type _tPropertyType = _component.GetType();
                if (_tPropertyType != null)
                {
                    _sResult = "WARNING OPENISSUE: value " + _tPropertyType.ToString();
                }

                if (!string.IsNullOrEmpty(_propertyName))
                {
                    _sResult += ": ";

                    object _oItem = Value;

                    if (_oItem != null)
                    {
                        _sResult += string.Format("{0} = {1}", _propertyName, _oItem.ToString());
                    }
                    else
                    {
                        _sResult += "WARNING OPENISSUE: value " + _propertyName;
                    }
                }
            }
            else if (!string.IsNullOrEmpty(_propertyName))
            {
                _sResult = "WARNING OPENISSUE: value " + _propertyName;
            }

            string sBODY = GetTypeName();

            // The label and the issue text get a ": " prefix only when something came before them,
            // so the text never starts with a separator; with no component and no name, the result
            // begins with the label alone.
            if (!string.IsNullOrEmpty(sBODY))
            {
                if (!string.IsNullOrEmpty(_sResult))
                    _sResult += ": ";
                _sResult += sBODY;
            }

            if (!string.IsNullOrEmpty(_openIssueXZ))
            {
                if (!string.IsNullOrEmpty(_sResult))
                    _sResult += ": ";
                _sResult += _openIssueXZ;
            }

            return _sResult;
        }
    }

    internal class PrimaryDescriptionBuilder : DescriptionBuilder
    {
        internal PrimaryDescriptionBuilder(object component, string propertyName, string openIssueXZ)
            :
            base(component, propertyName, openIssueXZ)
        {
        }

        protected override string GetTypeName()
        {
            return "propertyName";
        }
    }

    internal class SecondaryDescriptionBuilder : DescriptionBuilder
    {
        internal SecondaryDescriptionBuilder(object component, string propertyName, string openIssueXZ)
            :
            base(component, propertyName, openIssueXZ)
        {
        }

        protected override string GetTypeName()
        {
            return "commandName";
        }
    }
}
