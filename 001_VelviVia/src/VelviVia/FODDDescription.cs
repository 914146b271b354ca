using System;
using System.Runtime.InteropServices;
using MapShots.COM.FODM;

namespace VelviVia
{
    /// <summary>
    /// One entry of the catalogue: a class of this plug-in and its FODMDescription. IsFODD and
    /// IsPublisher say which of the host's interfaces the class implements.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class FODDDescription : IfoFODDDescription2
    {
        private readonly FODMDescriptionAttribute _attribute;

        public FODDDescription(Type type, FODMDescriptionAttribute attribute)
        {
            Type = type;
            _attribute = attribute;
        }

        public Type Type { get; }

        public string Key => _attribute.Key;

        public string Name => _attribute.Name;

        public string Description => _attribute.Description;

        public object IsFODD => typeof(IfoFODD).IsAssignableFrom(Type);

        public object IsPublisher => typeof(IfoPublisher).IsAssignableFrom(Type);
    }
}
