/*
 * Builds, at construction, a list of every type in the executing assembly that carries
 * FODMDescriptionAttribute, and exposes that list to COM callers as a descriptions collection.
 * Lookups go through Find, which accepts either a string key or an integer index. InstantiateFODD
 * and InstantiatePublisher create an instance of the found type only when its description marks it
 * as that kind. COM registration writes this class's ProgID into a driver subkey under HKLM, and
 * unregistration deletes that subkey.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Reflection;
using MapShots.COM.FODM;
using FODM.Features;
using FODM;
using Microsoft.Win32;

namespace VelviVia
{
    [Guid("978F2CED-A898-48B6-A39B-2E2B73ACC70E")]
    [ComVisible(true)]
    [ProgId("VelviVia.Descriptions")]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class FODDDescriptions : IfoFODDDescriptions2, IfoFODDDescriptions
    {
        /// <summary>
        /// Filled once in the constructor. Its order follows GetTypes, and integer keys index into
        /// that order.
        /// </summary>
        List<FODDDescription> m_DescriptionList;

        public FODDDescriptions()
        {
            m_DescriptionList = new List<FODDDescription>();
            foreach (Type item in Assembly.GetExecutingAssembly().GetTypes())
            {
                // Types without the attribute are skipped, so only attributed types can be looked
                // up or instantiated here.
                FODMDescriptionAttribute attribute = Helper.GetCustomAttribute<FODMDescriptionAttribute>(item, false);
                if (attribute != null)
                {
                    m_DescriptionList.Add(new FODDDescription(item, attribute));
                }
            }
        }

        [ComRegisterFunction]
        static void Register(Type type)
        {
            // CreateSubKey opens the key if it already exists, so registering again overwrites the
            // ProgID value.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\FODM\\Drivers\\VelviVia"))
            {
                key.SetValue("ProgID", Helper.GetProgID(typeof(FODDDescriptions)));
            }
        }

        [ComUnregisterFunction]
        static void Unregister(Type type)
        {
            // DeleteSubKey throws if the subkey is missing, so unregistering twice fails.
            Registry.LocalMachine.DeleteSubKey("SOFTWARE\\FODM\\Drivers\\VelviVia");
        }

        FODDDescription Find(object vKey)
        {
            // String keys must match Key exactly, and return null if no entry matches. Integer
            // keys index the list directly, so 0 gives the first attributed type and an
            // out-of-range index throws. Any other key type returns null.
            if (vKey is string)
                return m_DescriptionList.Find(desc => { return desc.Key == (string)vKey; });
            else if (vKey is int)
                return m_DescriptionList[(int)vKey];
            else
                return null;
        }

        public bool About()
        {
            return false;
        }

        public bool CanAbout
        {
            get { return false; }
        }

        public bool CanConfigure
        {
            get { return false; }
        }

        public bool Configure(string sKey)
        {
            return false;
        }

        public int Count
        {
            get { return m_DescriptionList.Count; }
        }

        public string Description
        {
            get { return "CNH Voyager 2"; }
        }

        public IEnumerator GetEnumerator()
        {
            return m_DescriptionList.GetEnumerator();
        }

        public bool Initialize()
        {
            return true;
        }

        public IfoFODD InstantiateFODD(object vKey)
        {
            FODDDescription description = Find(vKey);

            // Returns null instead of throwing when the key misses or the type is not a FODD, so
            // callers must check the result.
            if (description == null || (bool)description.IsFODD == false)
                return null;

            // Activator needs a parameterless constructor on the described type.
            return (IfoFODD)Activator.CreateInstance(description.Type);
        }

        public IfoPublisher InstantiatePublisher(object vKey)
        {
            FODDDescription description = Find(vKey);
            if (description == null || (bool)description.IsPublisher == false)
                return null;
            return (IfoPublisher)Activator.CreateInstance(description.Type);
        }

        public object IsInitialized
        {
            get { return true; }
        }
        public string Language { get; set; }

        public string Name
        {
            get { return "CNH Voyager 2 (Sample Vendor)"; }
        }

        public string ProgID
        {
            get { return Helper.GetProgID(GetType()); }
        }

        public string Version
        {
            get { return Helper.GetCurrentVersion(); }
        }

        /// <summary>
        /// Both indexers use Find, so keys behave the same through either interface.
        /// </summary>
        public IfoFODDDescription2 this[object vKey]
        {
            get { return Find(vKey); }
        }

        IfoFODDDescription IfoFODDDescriptions.this[object vKey]
        {
            get { return Find(vKey); }
        }
    }
}
