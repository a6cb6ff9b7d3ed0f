/*
 * Field-only marker attribute with no members; only its presence matters.
 */
namespace CR
{
    using System;
    [AttributeUsage(AttributeTargets.Field)]
    public class CsvIgnoreAttribute: Attribute
    {
    }
}
