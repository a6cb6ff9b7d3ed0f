/*
 * Attributes that carry settings for custom inspector drawing. Most derive from PropertyAttribute
 * and only store their constructor arguments in public fields. OnDuplicateEventAttribute is a
 * plain System.Attribute and may only be applied to methods. Dropdown, ConditionalField, Indent,
 * BoolDropdown, Alias and CreateChild may only be applied to fields.
 */
using UnityEngine;

namespace CR
{
    public class NotNullAttribute : PropertyAttribute
    {
        public NotNullAttribute()
        {
            
        }
    }


    public class MaterialTextureNameAttribute : PropertyAttribute
    {
        public MaterialTextureNameAttribute()
        {

        }
    }

    public class IDGenerateAttribute : PropertyAttribute
    {
        public IDGenerateAttribute()
        {

        }
    }

    [System.AttributeUsageAttribute(System.AttributeTargets.Method)]
    public class OnDuplicateEventAttribute : System.Attribute
    {
        public OnDuplicateEventAttribute() : base()
        {
        }
    }

    [System.AttributeUsageAttribute(System.AttributeTargets.Field)]
    public class DropdownAttribute : UnityEngine.PropertyAttribute
    {
        public string[] options;

        /// <summary>
        /// The options are kept in the order given, for example the six media types used on
        /// MaterialItem.
        /// </summary>
        public DropdownAttribute(params string[] options)
        {
            this.options = options;
        }
    }

    [System.AttributeUsageAttribute(System.AttributeTargets.Field)]
    public class ConditionalFieldAttribute : UnityEngine.PropertyAttribute
    {
        public string fieldName;
        public bool isTrue;

        /// <summary>
        /// fieldName names another field, and isTrue defaults to true.
        /// </summary>
        public ConditionalFieldAttribute(string fieldName, bool isTrue = true)
        {
            this.fieldName = fieldName;
            this.isTrue = isTrue;
        }
    }

    [System.AttributeUsageAttribute(System.AttributeTargets.Field)]
    public class IndentAttribute : UnityEngine.PropertyAttribute
    {
        public int level;

        /// <summary>
        /// level defaults to 1.
        /// </summary>
        public IndentAttribute(int level = 1)
        {
            this.level = level;
        }
    }

    [System.AttributeUsageAttribute(System.AttributeTargets.Field)]
    public class BoolDropdownAttribute : UnityEngine.PropertyAttribute
    {
        public string trueLabel;
        public string falseLabel;

        /// <summary>
        /// The labels default to "Override" for true and "Default" for false.
        /// </summary>
        public BoolDropdownAttribute(string trueLabel = "Override", string falseLabel = "Default")
        {
            this.trueLabel = trueLabel;
            this.falseLabel = falseLabel;
        }
    }

    [System.AttributeUsageAttribute(System.AttributeTargets.Field)]
    public class AliasAttribute : UnityEngine.PropertyAttribute
    {
        public string alias;

        public AliasAttribute(string alias)
        {
            this.alias = alias;
        }
    }

    [System.AttributeUsageAttribute(System.AttributeTargets.Field)]
    public class CreateChildAttribute : UnityEngine.PropertyAttribute
    {
        public string buttonName;
        public string childName;
        public string resourceName;
        /// <summary>
        /// buttonName defaults to "Create". The resource argument defaults to an empty string and
        /// is stored in resourceName.
        /// </summary>
        public CreateChildAttribute(string childName, string buttonName = "Create", string resource = "")
        {
            this.childName = childName;
            this.buttonName = buttonName;
            this.resourceName = resource;
        }
    }

    public class ReadOnlyAttribute : PropertyAttribute
    {
        public ReadOnlyAttribute()
        {
        }
    }
}
