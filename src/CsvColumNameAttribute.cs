/*
 * Field-only attribute carrying a settable Name string, unset by default.
 */
using System;
using UnityEngine;

namespace CR
{
    [AttributeUsage(AttributeTargets.Field)]
    public class CsvColumNameAttribute: Attribute
    {
        public string Name { get; set; }
    }
}
