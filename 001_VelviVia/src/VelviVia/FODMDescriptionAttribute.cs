using System;
using MapShots.COM.FODM;

namespace VelviVia
{
    /// <summary>
    /// Marks a class that FODDDescriptions lists in its catalogue, with its key, name,
    /// description and the kinds of data it handles.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class FODMDescriptionAttribute : Attribute
    {
        public FODMDescriptionAttribute(string key, string name, string description, FODM_DataFilters dataFilters)
        {
            Key = key;
            Name = name;
            Description = description;
            DataFilters = dataFilters;
        }

        public string Key { get; }

        public string Name { get; }

        public string Description { get; }

        public FODM_DataFilters DataFilters { get; }
    }
}
