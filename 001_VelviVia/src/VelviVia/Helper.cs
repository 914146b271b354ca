/*
 * Holds the static services and extension methods shared by the plug-in's readers and publisher.
 * It keeps one UOM factory and one host object factory, and creates COM classes by ProgId with a
 * reflection fallback cached per ProgId. It parses host string properties into numbers and
 * positions, and loads sensor values with NULL substitution. It reads typed card properties and
 * attributes out of their VARIANT values and finds card fields and tasks by SUID through linear
 * searches. Setup records come from the card collections' out-parameter methods and are handed
 * back as return values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using CNHVoyager2;
using FODM.GuidanceEx;
using MapShots.COM.FODM;
using MapShots.COM.UOM;

namespace VelviVia
{
    /// <summary>
    /// Shared services and the extension methods the readers and the publisher call on host and
    /// card objects.
    /// </summary>
    internal static class Helper
    {
        /// <summary>
        /// Created by the static initializer. If creating a factory fails, the failure surfaces as
        /// a TypeInitializationException from Helper.
        /// </summary>
        public static readonly ImpsUOMFactory UOM = new mpsUOMFactory();

        /// <summary>
        /// CNHInfo.GetPivot uses it to project longitude/latitude into local X/Y around a reference
        /// point and back.
        /// </summary>
        public static readonly IfoFactory Factory = new foFactory();

        /// <summary>
        /// The Unix epoch, kept with DateTimeKind.Utc so that subtracting it from a UTC DateTime
        /// gives the time elapsed since the epoch.
        /// </summary>
        public static readonly DateTime UTCEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        #region Plug-in

        /// <summary>
        /// Creates a COM class by ProgId. Where COM activation is missing (Mono throws
        /// NotImplementedException) the class whose [ProgId] matches is looked for among the
        /// loaded assemblies and the DLLs beside the host program and beside this plug-in.
        /// </summary>
        public static T CreateProgID<T>(string progId)
        {
            // The resolved Type is cached per ProgId, so the assembly search runs at most once for
            // each ProgId. A failed lookup throws before anything is cached and is tried again on
            // the next call.
            Type type;
            if (!_progIds.TryGetValue(progId, out type))
            {
                type = GetTypeFromProgID(progId);
                _progIds[progId] = type;
            }
            // A new object is made on every call; only the Type is reused. The cast to T throws
            // InvalidCastException when the object does not support T.
            return (T)Activator.CreateInstance(type);
        }

        /// <summary>
        /// Keyed by the exact ProgId text, compared case-sensitively by the default string
        /// comparer.
        /// </summary>
        private static readonly Dictionary<string, Type> _progIds = new Dictionary<string, Type>();

        private static Type GetTypeFromProgID(string progId)
        {
            Type type = null;
            try
            {
                // Type.GetTypeFromProgID returns null when the ProgId is not registered, which
                // also falls through to the search below.
                type = Type.GetTypeFromProgID(progId);
            }
            catch (NotImplementedException)
            {
            }
            // Already-loaded assemblies are searched first. Only when none matches is every *.dll
            // in the entry assembly's folder and in this plug-in's folder loaded and scanned, each
            // folder once because of Distinct. Select and SelectMany are lazy, so files stop
            // loading as soon as one holds a match. GetEntryAssembly can return null, hence the
            // filter.
            type = type ?? FindProgID(progId, AppDomain.CurrentDomain.GetAssemblies())
                ?? FindProgID(progId, new[] { Assembly.GetEntryAssembly(), typeof(Helper).Assembly }
                    .Where(a => a != null).Select(a => Path.GetDirectoryName(a.Location)).Distinct()
                    .SelectMany(dir => Directory.GetFiles(dir, "*.dll")).Select(LoadAssembly));
            // Neither COM registration nor any scanned assembly knows the ProgId.
            if (type == null)
                throw new TypeLoadException("No class is registered with ProgId " + progId);
            return type;
        }

        private static Type FindProgID(string progId, IEnumerable<Assembly> assemblies)
        {
            // Drops the nulls that LoadAssembly returns for files it could not load.
            foreach (Assembly assembly in assemblies.Where(a => a != null))
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    // An assembly whose types only partly load still offers the types that did
                    // load, so one missing dependency does not hide a matching class.
                    types = e.Types.Where(t => t != null).ToArray();
                }
                // Matches the [ProgId] value exactly, declared on the type itself (inherit false).
                // The first matching type in the assembly wins.
                Type type = types.FirstOrDefault(t => GetCustomAttribute<ProgIdAttribute>(t, false)?.Value == progId);
                if (type != null)
                    return type;
            }
            return null;
        }

        private static Assembly LoadAssembly(string file)
        {
            try
            {
                // Files that are not .NET assemblies, such as native DLLs beside the plug-in,
                // throw BadImageFormatException and are skipped by returning null. Other load
                // errors are not caught and propagate out of CreateProgID.
                return Assembly.LoadFrom(file);
            }
            catch (BadImageFormatException)
            {
                return null;
            }
        }

        public static T GetCustomAttribute<T>(Type type, bool inherit) where T : Attribute
        {
            // Returns null when the attribute is absent; more than one attribute of T on the type
            // makes Attribute.GetCustomAttribute throw AmbiguousMatchException.
            return (T)Attribute.GetCustomAttribute(type, typeof(T), inherit);
        }

        public static string GetProgID(Type type)
        {
            // Falls back to the full type name when the class has no [ProgId], which is the
            // default ProgId that COM interop registration gives a class.
            return GetCustomAttribute<ProgIdAttribute>(type, false)?.Value ?? type.FullName;
        }

        public static string GetCurrentVersion()
        {
            return typeof(Helper).Assembly.GetName().Version.ToString();
        }

        public static string GetTempPath()
        {
            // All of the plug-in's temporary files sit under this one folder, so CleanupTempFiles
            // can remove them with a single recursive delete.
            return Path.Combine(Path.GetTempPath(), "VelviVia");
        }

        public static void CleanupTempFiles()
        {
            try
            {
                // Deletes the folder and everything in it. An IOException, such as a file still
                // open, is only logged, and the folder may be left partly deleted.
                if (Directory.Exists(GetTempPath()))
                    Directory.Delete(GetTempPath(), true);
            }
            catch (IOException e)
            {
                DebugLog.Log(e.ToString());
            }
        }

        /// <summary>
        /// A new card SUID: 8 upper-case hexadecimal characters.
        /// </summary>
        public static string CreateSUID()
        {
            // "N" format gives 32 hexadecimal digits with no hyphens. Keeping the first 8 leaves
            // 32 bits of the GUID, about 4.3 billion possible values.
            return Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
        }

        /// <summary>
        /// One part of a machine part key, e.g. 3 gives "/3".
        /// </summary>
        public static string GetKey(int id)
        {
            // Invariant culture keeps the number free of culture formatting; a negative id gives,
            // for example, "/-3".
            return "/" + id.ToString(CultureInfo.InvariantCulture);
        }

        public static V GetOrNew<K, V>(this Dictionary<K, V> dictionary, K key) where V : new()
        {
            V value;
            // On a miss, a new V is stored under the key before it is returned, so changes made to
            // the result persist in the dictionary.
            if (!dictionary.TryGetValue(key, out value))
            {
                value = new V();
                dictionary[key] = value;
            }
            return value;
        }

        public static IEnumerable<T> AsEnumerable<T>(this IEnumerable<T> source)
        {
            // Returns the same object typed as IEnumerable<T>; nothing is copied or materialised.
            return source;
        }

        public static bool IsFinitePositive(this double value)
        {
            // NaN fails the > 0 test, so NaN, zero, negatives and positive infinity all give
            // false. For example, 0.5 gives true and 1/0.0 gives false.
            return value > 0 && !double.IsInfinity(value);
        }

        public static bool IsFinitePositive(this double? value)
        {
            // A null value counts as not finite positive.
            return value.HasValue && value.Value.IsFinitePositive();
        }

        #endregion

        #region Host objects

        /// <summary>
        /// Sets the named property, creating it when missing.
        /// </summary>
        public static void Assign(this IfoProperties properties, string name, string value)
        {
            IfoProperty property = properties[name];
            // A null from the indexer is taken to mean the property is missing, and Create then
            // adds it with an empty second argument and the value.
            if (property == null)
                properties.Create(name, "", value);
            else
                property.Value = value;
        }

        public static double? GetDouble(this IfoProperties properties, string name)
        {
            double value;
            IfoProperty property = properties[name];
            // Parsed with NumberStyles.Float in invariant culture, so "1.5e3" gives 1500 and "1,5"
            // gives null. A missing property and unparsable text both give null.
            return property != null && double.TryParse(property.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : (double?)null;
        }

        public static int? GetInteger(this IfoProperties properties, string name)
        {
            int value;
            IfoProperty property = properties[name];
            // Integer style allows only a sign and surrounding white space, so "3.0" gives null.
            return property != null && int.TryParse(property.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : (int?)null;
        }

        /// <summary>
        /// A position property holds "x,y" (longitude, latitude) in invariant culture.
        /// </summary>
        public static IfgVertex GetPosition(this IfoProperties properties, string name)
        {
            IfoProperty property = properties[name];
            if (property == null || string.IsNullOrEmpty(property.Value))
                return null;
            // "-93.5,41.2" becomes X -93.5, Y 41.2. Parts after the second are parsed but ignored.
            // Text without a comma, or with a part that is not a number, throws here.
            double[] xy = property.Value.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            return new fgVertex(xy[0], xy[1]);
        }

        /// <summary>
        /// The domain's name after the names of its ancestors, e.g. "Smith / North / Field 1".
        /// </summary>
        public static string FullDescription(this IfoDomain domain)
        {
            return string.Join(" / ", domain.GetAncestors(true).Reverse().Select(d => d.Name));
        }

        public static IEnumerable<IfoProduct> AsEnumerableProducts(this IfoProducts products)
        {
            return products;
        }

        /// <summary>
        /// The domain with this key, added under parentKey when the summary lacks it.
        /// </summary>
        public static IfoDomain GetDomain(IfoSummaryLoader3 loader, string key, string name, FODM_DomainTypes type, string parentKey)
        {
            // Grower domains pass an empty parentKey as the top level; farm and field domains pass
            // the key of the domain above them.
            return loader.AddDomain(key, name, type, parentKey);
        }

        /// <summary>
        /// The child component with this geometry, or null.
        /// </summary>
        public static IfoComponent FindSubComponent(IfoComponent parent, double width, double yOffset, double xOffset, double zOffset)
        {
            // Matches only when width and all three offsets are exactly equal as doubles. The
            // first such child is returned, so children with the same geometry cannot be told
            // apart.
            return parent.Components.FirstOrDefault(c => c.Width == width && c.YOffset == yOffset && c.XOffset == xOffset && c.ZOffset == zOffset);
        }

        /// <summary>
        /// Adds a sensor whose readings equal nullValue when there is no reading.
        /// </summary>
        public static IfoSensor AddSensorWithNULL(this IfoSummaryLoader3 loader, IfoComponent component, string partId, string name, string description,
            string sensorType, ImpsUOMValue uom, bool logged, bool visible, IfoSensor master, IfoContainer container, double nullValue = int.MinValue)
        {
            // The default nullValue is int.MinValue widened to double, -2147483648. Reset and
            // LoadValue(double?) load it wherever a reading is absent, so it must not be a value a
            // real reading could take.
            IfoSensor sensor = loader.AddSensor(component, partId, name, description, sensorType, uom, logged, visible, master, container);
            sensor.SetNULLValue(nullValue);
            return sensor;
        }

        /// <summary>
        /// Sets every sensor use to its sensor's NULL value, before a site's readings are loaded.
        /// </summary>
        public static void Reset(IfoCollection<IfoSensorUse> sensorUses)
        {
            // Clearing every use first means a sensor that the next site leaves unset shows NULL
            // instead of the previous site's reading.
            foreach (IfoSensorUse use in sensorUses)
                use.LoadValue(use.Sensor.NULLValue());
        }

        /// <summary>
        /// A missing value loads the sensor's NULL value; a missing sensor use loads nothing.
        /// </summary>
        public static void LoadValue(this IfoSensorUse use, double? value)
        {
            // Two kinds of absence are kept apart: a null use is skipped entirely, while a null
            // value on a present use loads its sensor's NULL value.
            if (use != null)
                use.LoadValue(value ?? use.Sensor.NULLValue());
        }

        public static void LoadValue(this IfoSensorUse use, ICNHV2DatasetSample sample, CNHV2AttributeType type, double scale = 1.0, double offset = 0.0)
        {
            // A missing or invalid attribute gives null, and null times scale plus offset stays
            // null under lifted arithmetic, so absence still loads the NULL value. For example, a
            // valid 2.5 with scale 1000 and offset 0 loads 2500.
            use.LoadValue(sample.GetAttribute<double>(type) * scale + offset);
        }

        public static void LoadValue<T>(this IfoSensorUse use, ICNHV2DatasetSample sample, CNHV2AttributeType type) where T : struct
        {
            T? value = sample.GetAttribute<T>(type);
            // An integer or enum T is widened to double, so an enum member numbered 3 loads 3.0.
            use.LoadValue(value.HasValue ? Convert.ToDouble(value.Value, CultureInfo.InvariantCulture) : (double?)null);
        }

        public static void LoadValue(this IfoCollection<IfoSensorUse> uses, string key, double? value)
        {
            // When the indexer returns null for the key, LoadValue(double?) loads nothing.
            uses[key].LoadValue(value);
        }

        public static void LoadValue(this IfoCollection<IfoSensorUse> uses, string key, ICNHV2DatasetSample sample, CNHV2AttributeType type, double scale = 1.0, double offset = 0.0)
        {
            uses[key].LoadValue(sample.GetAttribute<double>(type) * scale + offset);
        }

        public static void LoadValue(this IfoCollection<IfoSensorUse> uses, string key, ICNHV2SampleSection section, CNHV2AttributeType type, double scale = 1.0, double offset = 0.0)
        {
            // The section and sub-section overloads scale and substitute NULL in the same way;
            // only the attribute source differs.
            uses[key].LoadValue(section.GetAttribute<double>(type) * scale + offset);
        }

        public static void LoadValue(this IfoCollection<IfoSensorUse> uses, string key, ICNHV2SampleSubSection subSection, CNHV2AttributeType type, double scale = 1.0, double offset = 0.0)
        {
            uses[key].LoadValue(subSection.GetAttribute<double>(type) * scale + offset);
        }

        public static void SetBoolPropertyIfTrue(this IfoSensorUse use, string name, bool value)
        {
            // Only true is written, as bool.TrueString ("True"). A false value leaves any existing
            // property unchanged.
            if (value)
                use.Properties.Assign(name, bool.TrueString);
        }

        #endregion

        #region Card objects

        public static CNHV2Field GetField(ICNHV2Farm farm, string suid)
        {
            // A null farm gives null. Otherwise each field is cast to CNHV2Field and compared by
            // ordinal SUID equality; the first match wins and no match gives null.
            return farm?.FieldCollection.Cast<CNHV2Field>().FirstOrDefault(o => o.SUID == suid);
        }

        public static CNHV2Task GetTask(ICNHV2Field field, string suid)
        {
            // Linear search by exact SUID, first match wins; no match gives null.
            return field.TaskCollection.Cast<CNHV2Task>().FirstOrDefault(o => o.SUID == suid);
        }

        public static IEnumerable<ICNHV2Dataset> AsEnumerable(this ICNHV2DatasetColl coll)
        {
            // Cast is lazy and casts each item only as it is reached, so an item of another
            // interface throws InvalidCastException at that point in the walk.
            return coll.Cast<ICNHV2Dataset>();
        }

        public static IEnumerable<ICNHV2DatasetSample> AsEnumerable(this ICNHV2DatasetSampleColl coll)
        {
            return coll.Cast<ICNHV2DatasetSample>();
        }

        public static IEnumerable<ICNHV2SampleSection> AsEnumerable(this ICNHV2SampleSectionColl coll)
        {
            return coll.Cast<ICNHV2SampleSection>();
        }

        public static IEnumerable<ICNHV2SampleSubSection> AsEnumerable(this ICNHV2SampleSubSectionColl coll)
        {
            return coll.Cast<ICNHV2SampleSubSection>();
        }

        public static IEnumerable<ICNHV2ProductComp> AsEnumerable(this ICNHV2ProductCompColl coll)
        {
            return coll.Cast<ICNHV2ProductComp>();
        }

        public static IEnumerable<ICNHV2Guidance> AsEnumerable(this ICNHV2GuidanceColl coll)
        {
            return coll.Cast<ICNHV2Guidance>();
        }

        public static IEnumerable<ICNHV2SetupGuidance> AsEnumerable(this ICNHV2SetupGuidanceColl coll)
        {
            return coll.Cast<ICNHV2SetupGuidance>();
        }

        private static IEnumerable<ICNHV2Dataset> GetDatasets(ICNHV2Task task, CNHV2DatasetType type)
        {
            // Lazy: the task's DatasetCollection is read and filtered again each time the result
            // is enumerated.
            return task.DatasetCollection.AsEnumerable().Where(o => o.Type == type);
        }

        public static IEnumerable<ICNHV2Dataset> GetGrainHarvestDatasets(this ICNHV2Task task) => GetDatasets(task, CNHV2DatasetType.CNHV2DatasetTypeGrainHarvest);

        public static IEnumerable<ICNHV2Dataset> GetForageDatasets(this ICNHV2Task task) => GetDatasets(task, CNHV2DatasetType.CNHV2DatasetTypeForage);

        public static IEnumerable<ICNHV2Dataset> GetCottonDatasets(this ICNHV2Task task) => GetDatasets(task, CNHV2DatasetType.CNHV2DatasetTypeCotton);

        public static IEnumerable<ICNHV2Dataset> GetCaneDatasets(this ICNHV2Task task) => GetDatasets(task, CNHV2DatasetType.CNHV2DatasetTypeCane);

        public static IEnumerable<ICNHV2Dataset> GetApplicationDatasets(this ICNHV2Task task) => GetDatasets(task, CNHV2DatasetType.CNHV2DatasetTypeAppRate);

        public static IEnumerable<ICNHV2Dataset> GetMarkerLogDatasets(this ICNHV2Task task) => GetDatasets(task, CNHV2DatasetType.CNHV2DatasetTypeMarkerLog);

        public static IEnumerable<ICNHV2Dataset> GetVehiclePerformanceDatasets(this ICNHV2Task task) => GetDatasets(task, CNHV2DatasetType.CNHV2DatasetTypeVehiclePerformance);

        public static IEnumerable<ICNHV2Dataset> GetExtendedVehiclePerformanceDatasets(this ICNHV2Task task) => GetDatasets(task, CNHV2DatasetType.CNHV2DatasetTypeExtendedVehiclePerformance);

        public static IEnumerable<ICNHV2Dataset> GetIdleEventLogDatasets(this ICNHV2Task task) => GetDatasets(task, CNHV2DatasetType.CNHV2DatasetTypeIdleEventLog);

        public static IEnumerable<ICNHV2Dataset> GetTransportEventLogDatasets(this ICNHV2Task task) => GetDatasets(task, CNHV2DatasetType.CNHV2DatasetTypeTransportEventLog);

        /// <summary>
        /// Seed monitoring and down force data come with their own dataset properties.
        /// </summary>
        public static bool HasSeedSense(this ICNHV2Dataset dataset)
        {
            // Detection rests only on whether a SingulationPercentage property is present; its
            // value is never read.
            return FindProperty(dataset.PropertyCollection, CNHV2PropertyType.CNHV2PropertyTypeSingulationPercentage) != null;
        }

        public static bool HasDownForce(this ICNHV2Dataset dataset)
        {
            return FindProperty(dataset.PropertyCollection, CNHV2PropertyType.CNHV2PropertyTypeDownForce) != null;
        }

        internal static ICNHV2Property FindProperty(ICNHV2PropertyColl coll, CNHV2PropertyType type)
        {
            // A null collection gives null. Among properties of the same type, the first in
            // collection order is used.
            return coll?.Cast<ICNHV2Property>().FirstOrDefault(o => o.Type == type);
        }

        /// <summary>
        /// A VARIANT as T (a number, or an enum from its number); null when missing.
        /// </summary>
        private static T? ToValue<T>(object value) where T : struct
        {
            // An empty VARIANT arrives as null and a VT_NULL one as DBNull, and both count as
            // missing.
            if (value == null || value is DBNull)
                return null;
            if (typeof(T).IsEnum)
                return (T)Enum.ToObject(typeof(T), Convert.ToInt32(value, CultureInfo.InvariantCulture));
            // Other types convert in invariant culture, so the string "1.5" becomes 1.5; a value
            // that cannot convert throws.
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        public static T? GetProperty<T>(this ICNHV2Dataset dataset, CNHV2PropertyType type) where T : struct
        {
            return ToValue<T>(FindProperty(dataset.PropertyCollection, type)?.Value);
        }

        public static T? GetProperty<T>(this ICNHV2SampleSection section, CNHV2PropertyType type) where T : struct
        {
            return ToValue<T>(FindProperty(section.PropertyCollection, type)?.Value);
        }

        public static T? GetProperty<T>(this ICNHV2SampleSubSection subSection, CNHV2PropertyType type) where T : struct
        {
            return ToValue<T>(FindProperty(subSection.PropertyCollection, type)?.Value);
        }

        public static string GetPropertyString(ICNHV2Dataset dataset, CNHV2PropertyType type)
        {
            // Returns the VARIANT's own ToString(), or null when the property or its value is
            // missing. A double is formatted in the current culture here.
            return FindProperty(dataset.PropertyCollection, type)?.Value?.ToString();
        }

        /// <summary>
        /// The attribute's value, or null when it is missing or not valid.
        /// </summary>
        private static object FindAttribute(ICNHV2AttributeColl coll, CNHV2AttributeType type)
        {
            CNHV2Attribute attribute = null;
            // IsAttributeInColl fills attribute through the ref argument. IsValid is read only
            // after it returns true, so a found but invalid attribute also gives null.
            return coll != null && coll.IsAttributeInColl(type, ref attribute) && attribute.IsValid ? attribute.Value : null;
        }

        public static T? GetAttribute<T>(this ICNHV2DatasetSample sample, CNHV2AttributeType type) where T : struct
        {
            return ToValue<T>(FindAttribute(sample.AttributeCollection, type));
        }

        public static T? GetAttribute<T>(this ICNHV2SampleSection section, CNHV2AttributeType type) where T : struct
        {
            return ToValue<T>(FindAttribute(section.AttributeCollection, type));
        }

        public static T? GetAttribute<T>(this ICNHV2SampleSubSection subSection, CNHV2AttributeType type) where T : struct
        {
            return ToValue<T>(FindAttribute(subSection.AttributeCollection, type));
        }

        public static T GetAttribute<T>(ICNHV2DatasetSample sample, CNHV2AttributeType type, T defaultValue)
        {
            object value = FindAttribute(sample.AttributeCollection, type);
            // A missing or invalid attribute gives defaultValue. Otherwise the value goes through
            // Convert.ChangeType in invariant culture, which also allows reference types such as
            // string.
            return value == null ? defaultValue : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        public static CNHV2SetupGrower Create(ICNHV2SetupGrowerColl coll)
        {
            CNHV2SetupGrower result;
            // The card collections return new records through an out parameter; these wrappers
            // turn that into a return value.
            coll.NewSetupGrower(out result);
            return result;
        }

        public static CNHV2SetupGrower Add(ICNHV2SetupGrowerColl coll, CNHV2Grower grower)
        {
            CNHV2SetupGrower result;
            // Add passes an existing card record and returns the setup record that the collection
            // gives for it.
            coll.AddGrower(grower, out result);
            return result;
        }

        public static CNHV2SetupFarm Create(ICNHV2SetupFarmColl coll)
        {
            CNHV2SetupFarm result;
            coll.NewSetupFarm(out result);
            return result;
        }

        public static CNHV2SetupFarm Add(ICNHV2SetupFarmColl coll, CNHV2Farm farm)
        {
            CNHV2SetupFarm result;
            coll.AddFarm(farm, out result);
            return result;
        }

        public static CNHV2SetupField Create(ICNHV2SetupFieldColl coll)
        {
            CNHV2SetupField result;
            coll.NewSetupField(out result);
            return result;
        }

        public static CNHV2SetupField Add(ICNHV2SetupFieldColl coll, CNHV2Field field)
        {
            CNHV2SetupField result;
            coll.AddField(field, out result);
            return result;
        }

        public static CNHV2SetupOperator Create(ICNHV2SetupOperatorColl coll)
        {
            CNHV2SetupOperator result;
            coll.NewSetupOperator(out result);
            return result;
        }

        public static CNHV2SetupOperator Add(ICNHV2SetupOperatorColl coll, CNHV2Operator oper)
        {
            CNHV2SetupOperator result;
            coll.AddOperator(oper, out result);
            return result;
        }

        public static CNHV2SetupProduct Create(ICNHV2SetupProductColl coll)
        {
            CNHV2SetupProduct result;
            coll.NewSetupProduct(out result);
            return result;
        }

        public static CNHV2SetupProduct Add(ICNHV2SetupProductColl coll, CNHV2Product product)
        {
            CNHV2SetupProduct result;
            coll.AddProduct(product, out result);
            return result;
        }

        /// <summary>
        /// Markers and tags are returned as their ICNHV2 interfaces, since no coclass type is
        /// declared for them.
        /// </summary>
        public static ICNHV2SetupMarker Create(ICNHV2SetupMarkerColl coll)
        {
            ICNHV2SetupMarker result;
            coll.NewSetupMarker(out result);
            return result;
        }

        public static ICNHV2SetupTag Create(ICNHV2SetupTagColl coll)
        {
            ICNHV2SetupTag result;
            coll.NewSetupTag(out result);
            return result;
        }

        public static ICNHV2SetupTag Add(ICNHV2SetupTagColl coll, ICNHV2Tag tag)
        {
            // Same pattern for tags: the existing tag goes in and the setup tag comes back through
            // the out parameter.
            ICNHV2SetupTag result;
            coll.AddTag(tag, out result);
            return result;
        }

        #endregion
    }
}
