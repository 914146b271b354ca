using System.Linq;
using System.Reflection;

namespace Caldavex.Service
{
    /// <summary>
    /// Copies values between the IFw shapes: a property of T is set from the property of U with the
    /// same name and type; one that throws on get or set (the CaldaVex polygon's unimplemented
    /// members) is left out.
    /// </summary>
    public static class FwData
    {
        public static T CopyValues<T, U>(U data) where T : IFwData, new()
        {
            var dataProperties = typeof(U).GetProperties(BindingFlags.Instance | BindingFlags.Public);
            var newDataProperties = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);
            var newData = new T();
            foreach (var property in newDataProperties)
            {
                var dataProperty = dataProperties.FirstOrDefault(p => p.Name == property.Name && p.PropertyType == property.PropertyType);
                try
                {
                    if (dataProperty != null)
                        property.SetValue(newData, dataProperty.GetValue(data, null), null);
                }
                catch (TargetInvocationException)
                {
                }
            }
            return newData;
        }

        public static T[] CopyValueArray<T, U>(U[] data) where T : IFwData, new() where U : IFwData
        {
            return data == null ? null : data.Select(item => CopyValues<T, U>(item)).ToArray();
        }
    }

    public class FwValidationFault : IFwValidationFault
    {
        public IFwValidationDetail[] Details { get; set; }
        public T CopyValues<T>() where T : IFwData, new()
        {
            return FwData.CopyValues<T, IFwValidationFault>(this);
        }
    }

    public class FwSystemFault : IFwSystemFault
    {
        public string Id { get; set; }
        public string Message { get; set; }
        public T CopyValues<T>() where T : IFwData, new()
        {
            return FwData.CopyValues<T, IFwSystemFault>(this);
        }
    }
}
