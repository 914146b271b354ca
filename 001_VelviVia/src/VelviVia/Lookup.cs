/*
 * Keeps a two-way map for each LookupType between string SUIDs and random 32-bit UIDs, and shows a
 * UID to callers as a key such as "0x00001000". The static constructor fills both maps from
 * Lookup.tbl in the repository folder and deletes the file if it cannot be read; Save writes the
 * maps back. New mappings exist only in memory until Save is called. GetKey hands out keys for
 * SUIDs, generating a UID the first time a SUID is seen. GetObject turns a key back into an object
 * through caller-supplied functions, and records the SUID of any object it had to create under the
 * key's UID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;
using ZalnoLio.FODD;

namespace VelviVia
{
    /// <summary>
    /// Maps string SUIDs to stable 32-bit UIDs per LookupType in both directions, and persists the
    /// mapping in Lookup.tbl in the repository folder.
    /// </summary>
    static class Lookup
    {
        /// <summary>
        /// Generated UIDs are never below 1024. ParseKey's failure value 0 falls inside this
        /// reserved range, so a failed parse can never collide with a generated key.
        /// </summary>
        const uint RESERVED_UIDS = 1024;
        /// <summary>
        /// Bounds the retry loop in GenerateUID; once the bound is exceeded the method throws
        /// instead of looping on.
        /// </summary>
        const int MAX_UID_GENERATION_TRIES = 100;
        static private string LookupTableFile { get { return Path.Combine(Vyg2Repository.RepositoryPath, "Lookup.tbl"); } }

        [Serializable]
        class Entry
        {
            public LookupType Type { get; set; }
            public string SUID { get; set; }
            public uint UID { get; set; }
        }

        /// <summary>
        /// Limits what BinaryFormatter may construct while the table loads. When the stored
        /// assembly's simple name equals the running assembly's, its full name is replaced, so a
        /// table saved under a different assembly version still binds to the types loaded now. Any
        /// other type, including one Type.GetType cannot resolve (null), raises
        /// SerializationException, which the static constructor treats as a corrupt file.
        /// </summary>
        public class EntrySerializationBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                AssemblyName assembly_name = new AssemblyName(assemblyName);
                AssemblyName this_assembly_name = Assembly.GetExecutingAssembly().GetName();

                if (assembly_name.Name == this_assembly_name.Name)
                {
                    // Force use of same version
                    assemblyName = this_assembly_name.FullName;
                }

                Type type = Type.GetType(Assembly.CreateQualifiedName(assemblyName, typeName));

                // Only the lookup table's own types may be read back
                if (type != typeof(Entry[]) && type != typeof(Entry) && type != typeof(LookupType))
                {
                    throw new SerializationException("Unexpected type in lookup table: " + typeName);
                }

                return type;
            }
        }

        /// <summary>
        /// One shared Random instance, so successive UID draws come from a single sequence instead
        /// of reseeding on each call.
        /// </summary>
        static private Random _rand = new Random();

        // Generate unused UID
        static private uint GenerateUID(LookupType type)
        {
            var uidDic = _toSUID.GetOrNew(type);

            int tries = 0;
            uint uid;
            // Each pass turns four random bytes into a candidate UID. A candidate is rejected if
            // it is below RESERVED_UIDS or already used for this type; uniqueness is per type
            // only. The 101st pass throws before testing, so at most 100 candidates are tried.
            do
            {
                byte[] buf = new byte[4];
                _rand.NextBytes(buf);
                uid = BitConverter.ToUInt32(buf, 0);
                if (++tries > MAX_UID_GENERATION_TRIES)
                {
                    DebugLog.Log("Error generating UID");
                    throw new Exception("Error generating UID");
                }
            } while (uid < RESERVED_UIDS || uidDic.ContainsKey(uid));

            return uid;
        }

        #region Lookup Table

        /// <summary>
        /// The two maps mirror each other per type. Add is the only method here that writes them,
        /// and it updates both.
        /// </summary>
        static Dictionary<LookupType, Dictionary<uint, string>> _toSUID = new Dictionary<LookupType,Dictionary<uint,string>>();
        static Dictionary<LookupType, Dictionary<string, uint>> _toUID = new Dictionary<LookupType,Dictionary<string,uint>>();

        static Lookup()
        {
            try
            {
                // A missing file is not an error; both maps simply start empty.
                if (File.Exists(LookupTableFile))
                {
                    Entry[] entries;
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Binder = new EntrySerializationBinder();
                    using (FileStream file = File.Open(LookupTableFile, FileMode.Open))
                    {
                        entries = (Entry[])bf.Deserialize(file);
                    }

                    foreach (var e in entries)
                    {
                        Add(e.Type, e.SUID, e.UID);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure while reading, including a type the binder rejects, deletes the
                // file, and the lookup carries on with whatever the maps hold. UIDs issued after
                // that are newly generated.
                CleanupCorruptLookupFile(e);
            }
        }

        static public void Save()
        {
            try
            {
                // Flattens both map levels into one Entry per (type, UID) pair. Only _toSUID is
                // read, so it alone decides what is written.
                Entry[] entries = (from i in _toSUID
                                  from j in i.Value
                                  select new Entry { Type = i.Key, UID = j.Key, SUID = j.Value }).ToArray();

                BinaryFormatter bf = new BinaryFormatter();

                // The table is written to a new file first, so a failed write leaves the saved
                // table whole, and the error goes to the caller.
                string newFile = LookupTableFile + ".new";
                using (FileStream file = File.Open(newFile, FileMode.Create))
                {
                    bf.Serialize(file, entries);
                }
                // File.Replace needs an existing target, so the first save moves the new file into
                // place instead. No backup copy is kept.
                if (File.Exists(LookupTableFile))
                {
                    File.Replace(newFile, LookupTableFile, null);
                }
                else
                {
                    File.Move(newFile, LookupTableFile);
                }
            }
            catch (Exception e)
            {
                DebugLog.Log("The Lookup.tbl file could not be saved." + Environment.NewLine + e.ToString());
                throw;
            }
        }

        static private void CleanupCorruptLookupFile(Exception e)
        {
            DebugLog.Log("The Lookup.tbl file has been corrupted." + Environment.NewLine + e.ToString());

            try
            {
                DebugLog.Log("Removing Lookup.tbl");
                // If the delete itself fails, that failure is swallowed and the original exception
                // is logged again, so static construction still completes.
                File.Delete(LookupTableFile);
            }
            catch
            {
                DebugLog.Log(e.ToString());
            }
        }

        static public string GetKey(LookupType type, string suid)
        {
            uint uid;
            // A known SUID keeps its existing UID, so repeated calls return the same key. An
            // unknown SUID gets a new UID that stays in memory until Save.
            if (!_toUID.GetOrNew(type).TryGetValue(suid, out uid))
            {
                uid = GenerateUID(type);
                Add(type, suid, uid);
            }

            // X8 pads to eight uppercase hex digits: UID 4096 gives "0x00001000", the same form
            // ParseKey reads back.
            return String.Format("0x{0:X8}", uid);
        }

        static public SetupT GetObject<ObjT, CollT, SetupT>(LookupType type, string key, Func<string, ObjT> lookupFunc, CollT coll, Func<CollT, ObjT, SetupT> addFunc, Func<CollT, SetupT> newFunc, Func<SetupT, string> suidFunc)
        {
            SetupT rv = default(SetupT);
            ObjT obj = default(ObjT);

            // A key that fails to parse becomes 0, which GenerateUID never issues, so the lookup
            // misses and newFunc creates the object.
            uint uid = ParseKey(key);
            string suid;
            if (_toSUID.GetOrNew(type).TryGetValue(uid, out suid))
            {
                obj = lookupFunc.Invoke(suid);
            }

            if (obj != null)
            {
                rv = addFunc.Invoke(coll, obj);
            }
            else
            {
                rv = newFunc.Invoke(coll);
            }

            // Runs when no existing object was found, including a known UID whose lookupFunc
            // returned null. The new object's SUID is bound to the key's UID so the same key finds
            // it next time; for example, unknown key "0x00001000" maps UID 4096 to the new SUID.
            // UID 0 is skipped, so unparsable keys get no mapping.
            if ((obj == null) && (uid != 0))
            {
                Add(type, suidFunc.Invoke(rv), uid);
            }

            return rv;
        }

        static private uint ParseKey(string key)
        {
            uint uid;

            // Only a lowercase "0x" prefix is accepted. "0X1F", a bare "0x", non-hex text and
            // values above 0xFFFFFFFF all yield 0; the hex digits after the prefix may be either
            // case.
            if (key.Length < 3 || key[0] != '0' || key[1] != 'x' || !UInt32.TryParse(key.Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out uid))
            {
                return 0;
            }

            return uid;
        }

        static private void Add(LookupType type, string suid, uint uid)
        {
            try
            {
                // An existing UID or SUID entry is overwritten in its map. Errors are logged, not
                // thrown, so GetKey and GetObject still return normally.
                _toSUID.GetOrNew(type)[uid] = suid;
                _toUID.GetOrNew(type)[suid] = uid;
            }
            catch (Exception e)
            {
                DebugLog.Log(e.ToString());
            }
        }

        public delegate bool LookupDelegate<T>(ref string suid, ref T foundObj);
        public delegate void AddDelegate<CardT, SetupT>(CardT existingObj, out SetupT addedObj);
        public delegate void NewDelegate<SetupT>(out SetupT newObj);


        #endregion
    }
}
