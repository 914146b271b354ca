// Stand-in for the farm-records host's type library (FODM): its plain in-memory classes for
// properties, keyed collections, extents and totals, the local projection and the progress callback.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using MapShots.COM.FODM;
using MapShots.COM.UOM;

namespace FODM
{
    public class foProperty : IfoProperty
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public string Value { get; set; }
        public ICollection<string> Values { get; } = new List<string>();
    }

    [ProgId("FODM.foProperties")]
    public class foProperties : IfoProperties
    {
        readonly List<IfoProperty> _items = new List<IfoProperty>();

        public int Count => _items.Count;

        public IfoProperty this[object vKey] => vKey is int i
            ? _items[i - 1]
            : _items.FirstOrDefault(p => string.Equals(p.Name, (string)vKey, StringComparison.OrdinalIgnoreCase));

        /// <summary>Adds the property, or gives the one of that name with its value replaced.</summary>
        public IfoProperty Create(string name, string caption, string value)
        {
            var property = (foProperty)this[name];
            if (property == null)
                _items.Add(property = new foProperty { Name = name, Caption = caption });
            property.Value = value;
            return property;
        }

        public IEnumerator<IfoProperty> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Items in the order added, found by key (case-sensitive); a second item with a known key replaces the first.</summary>
    public class foCollection<T> : IfoCollection<T> where T : class
    {
        readonly List<T> _items = new List<T>();
        readonly Func<T, string> _key;

        public foCollection(Func<T, string> key)
        {
            _key = key;
        }

        public int Count => _items.Count;

        public T this[string key] => key == null ? null : _items.FirstOrDefault(o => _key(o) == key);

        public T Add(T item)
        {
            int index = _items.FindIndex(o => _key(o) == _key(item));
            if (index >= 0)
                _items[index] = item;
            else
                _items.Add(item);
            return item;
        }

        public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Progress callback; set Cancel to make Progress answer false, as when the user cancels.</summary>
    public class foCallBack : IfoCallBack
    {
        public bool Cancel { get; set; }
        public FODM_ProgressTypes ProgressType { get; private set; }
        public double Min { get; private set; }
        public double Max { get; private set; }
        public double Position { get; private set; }
        public bool Running { get; private set; }

        public void StartProgress(FODM_ProgressTypes eType, double dMin, double dMax)
        {
            ProgressType = eType;
            Min = dMin;
            Max = dMax;
            Position = dMin;
            Running = true;
        }

        public bool Progress(double dValue)
        {
            Position = dValue;
            return !Cancel;
        }

        public void EndProgress()
        {
            Running = false;
        }
    }

    /// <summary>Bounding box in degrees and time span in seconds since 1970-01-01 UTC.</summary>
    public class foExtent : IfoExtent
    {
        static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public double MinLat { get; private set; } = double.NaN;
        public double MinLon { get; private set; } = double.NaN;
        public double MaxLat { get; private set; } = double.NaN;
        public double MaxLon { get; private set; } = double.NaN;
        public double MinUTC { get; private set; } = double.NaN;
        public double MaxUTC { get; private set; } = double.NaN;
        public bool TimeAsUTC { get; set; }

        public void AddPoint(double lon, double lat)
        {
            MinLon = double.IsNaN(MinLon) ? lon : Math.Min(MinLon, lon);
            MaxLon = double.IsNaN(MaxLon) ? lon : Math.Max(MaxLon, lon);
            MinLat = double.IsNaN(MinLat) ? lat : Math.Min(MinLat, lat);
            MaxLat = double.IsNaN(MaxLat) ? lat : Math.Max(MaxLat, lat);
        }

        public void AddTime(DateTime time)
        {
            AddUTC((time.ToUniversalTime() - Epoch).TotalSeconds);
        }

        public void AddUTC(double secondsSinceEpoch)
        {
            MinUTC = double.IsNaN(MinUTC) ? secondsSinceEpoch : Math.Min(MinUTC, secondsSinceEpoch);
            MaxUTC = double.IsNaN(MaxUTC) ? secondsSinceEpoch : Math.Max(MaxUTC, secondsSinceEpoch);
        }

        public ImpsUOMValue Width()
        {
            double x = 0, y = 0;
            new foFactory().ProjectLLtoXY(MinLon, (MinLat + MaxLat) / 2, MaxLon, (MinLat + MaxLat) / 2, ref x, ref y);
            return new mpsUOMValue(MPS_UOM_Units.muLen_Meters, x);
        }

        public ImpsUOMValue Height()
        {
            double x = 0, y = 0;
            new foFactory().ProjectLLtoXY(MinLon, MinLat, MinLon, MaxLat, ref x, ref y);
            return new mpsUOMValue(MPS_UOM_Units.muLen_Meters, y);
        }

        public override string ToString()
        {
            Func<double, string> time = s => double.IsNaN(s) ? "-" : Epoch.AddSeconds(s).ToString("u");
            return string.Format(System.Globalization.CultureInfo.InvariantCulture,
                "lon {0:F6}..{1:F6} lat {2:F6}..{3:F6} time {4}..{5}", MinLon, MaxLon, MinLat, MaxLat, time(MinUTC), time(MaxUTC));
        }
    }

    public class foTotals : IfoTotals
    {
        public ImpsUOMValue Reported { get; } = new mpsUOMValue(MPS_UOM_Units.U_NONE, 0);
    }
}

namespace MapShots.COM.FODM
{
    /// <summary>Equirectangular projection in metres around the origin (lon0, lat0).</summary>
    public class foFactory : IfoFactory
    {
        const double EarthRadius = 6378137.0;
        const double Rad = Math.PI / 180.0;

        public void ProjectLLtoXY(double lon0, double lat0, double lon, double lat, ref double x, ref double y)
        {
            x = (lon - lon0) * Rad * EarthRadius * Math.Cos(lat0 * Rad);
            y = (lat - lat0) * Rad * EarthRadius;
        }

        public void UnProjectXYtoLL(double lon0, double lat0, double x, double y, ref double lon, ref double lat)
        {
            lon = lon0 + x / (EarthRadius * Math.Cos(lat0 * Rad)) / Rad;
            lat = lat0 + y / EarthRadius / Rad;
        }
    }
}
