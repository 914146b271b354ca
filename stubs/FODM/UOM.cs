// Stand-in for the farm-records host's units-of-measure type library (MapShots.COM.UOM): the unit
// codes, unit and value interfaces the plug-in calls, and a factory with real conversion factors.
// A unit is a numerator over a denominator; composite codes keep the denominator in the high 16 bits.
using System;
using System.Collections.Generic;

namespace MapShots.COM.UOM
{
    public enum MPS_UOM_Units
    {
        UnitsUnknown = 0,
        U_NONE = 1, MPS_UOM_none = 1,
        U_FEET = 2, muLen_Ft = 2,
        muLen_Meters = 3, MPS_UOM_m = 3,
        U_ACRES = 4,
        U_HECTARES = 5, MPS_UOM_ha = 5,
        U_SECONDS = 6, MPS_UOM_s = 6,
        U_MIN = 7,
        U_HOUR = 8,
        U_LBM = 9,
        Kg = 10,
        MPS_UOM_mg = 11,
        U_GALLON = 12,
        MPS_UOM_l = 13,
        U_BUSHEL = 15, Bu = 15, MPS_UOM_bu = 15,
        U_THOUSAND = 16,
        Bunit = 17,
        U_PERCENT = 18, MPS_UOM_p = 18,
        U_REV = 19,
        U_VOLTS = 20,
        U_CELSIUS = 21,
        U_BAR = 22,
        U_HORSEPOWER = 23,
        U_POUND_FORCE = 24,
        // Whatever the other argument of GetUOM already says.
        SYSDEF = 0xFFFF,
        // 14 is the US dry gallon.
        muApplRt_USGalPerAc = U_GALLON | (U_ACRES << 16),
        muApplRt_USDryGalPerAc = 14 | (U_ACRES << 16),
    }

    public interface ImpsUOM
    {
        MPS_UOM_Units Numerator { get; }
        MPS_UOM_Units Denominator { get; }
        MPS_UOM_Units Unit { get; }
    }

    public interface ImpsUOMValue
    {
        double Value { get; set; }
        MPS_UOM_Units Numerator { get; }
        MPS_UOM_Units Unit { get; set; }
        void LoadValue(double value, MPS_UOM_Units numerator, MPS_UOM_Units denominator = MPS_UOM_Units.SYSDEF);
        double Convert(MPS_UOM_Units unit);
        ImpsUOM CloneAsUOM();
    }

    public interface ImpsUOMFactory
    {
        ImpsUOM GetUOM(MPS_UOM_Units unit, MPS_UOM_Units denominator = MPS_UOM_Units.SYSDEF);
        ImpsUOMValue GetUOMValue(MPS_UOM_Units numerator, MPS_UOM_Units denominator);
        ImpsUOMValue GetUOMValue3(MPS_UOM_Units unit, double value);
        ImpsUOM GetCommodityUOM(MPS_UOM_Units baseUnit, MPS_UOM_Units marketUnit, double lbsPerBu, double targetMC, bool dry, bool shrink);
        double Convert(double value, ImpsUOM from, ImpsUOM to);
        bool CanConvertUnits(ImpsUOM from, ImpsUOM to);
    }

    /// <summary>Unit codes, their dimension and size in SI base units.</summary>
    public static class mpsUnits
    {
        static readonly Dictionary<int, KeyValuePair<string, double>> _units = new Dictionary<int, KeyValuePair<string, double>>
        {
            { 1, Unit("", 1) },
            { 2, Unit("length", 0.3048) }, { 3, Unit("length", 1) },
            { 4, Unit("area", 4046.8564224) }, { 5, Unit("area", 10000) },
            { 6, Unit("time", 1) }, { 7, Unit("time", 60) }, { 8, Unit("time", 3600) },
            { 9, Unit("mass", 0.45359237) }, { 10, Unit("mass", 1) }, { 11, Unit("mass", 1000) },
            { 12, Unit("volume", 0.003785411784) }, { 13, Unit("volume", 0.001) },
            { 14, Unit("volume", 0.00440488377086) }, { 15, Unit("volume", 0.03523907016688) },
            { 16, Unit("count", 1000) }, { 17, Unit("bale", 1) }, { 18, Unit("percent", 1) },
            { 19, Unit("rev", 1) }, { 20, Unit("volt", 1) }, { 21, Unit("celsius", 1) },
            { 22, Unit("pressure", 100000) }, { 23, Unit("power", 745.69987158227) },
            { 24, Unit("force", 4.4482216152605) },
        };

        static KeyValuePair<string, double> Unit(string dimension, double factor)
        {
            return new KeyValuePair<string, double>(dimension, factor);
        }

        public static MPS_UOM_Units Numerator(MPS_UOM_Units unit)
        {
            return (MPS_UOM_Units)((int)unit & 0xFFFF);
        }

        public static MPS_UOM_Units Denominator(MPS_UOM_Units unit)
        {
            int den = (int)unit >> 16;
            return den == 0 ? MPS_UOM_Units.U_NONE : (MPS_UOM_Units)den;
        }

        /// <summary>The numerator of the first over the second, or the second's denominator when it is a rate; SYSDEF keeps the first.</summary>
        public static MPS_UOM_Units Compose(MPS_UOM_Units numerator, MPS_UOM_Units denominator)
        {
            if (denominator == MPS_UOM_Units.SYSDEF)
                return numerator;
            MPS_UOM_Units den = ((int)denominator >> 16) != 0 ? Denominator(denominator) : denominator;
            if (den == MPS_UOM_Units.U_NONE || den == MPS_UOM_Units.UnitsUnknown)
                return Numerator(numerator);
            return (MPS_UOM_Units)((int)Numerator(numerator) | ((int)den << 16));
        }

        public static string Dimension(MPS_UOM_Units unit)
        {
            return _units[(int)Numerator(unit)].Key + "/" + _units[(int)Denominator(unit)].Key;
        }

        public static double Factor(MPS_UOM_Units unit)
        {
            return _units[(int)Numerator(unit)].Value / _units[(int)Denominator(unit)].Value;
        }

        public static bool CanConvert(MPS_UOM_Units from, MPS_UOM_Units to)
        {
            return _units.ContainsKey((int)Numerator(from)) && _units.ContainsKey((int)Denominator(from))
                && _units.ContainsKey((int)Numerator(to)) && _units.ContainsKey((int)Denominator(to))
                && Dimension(from) == Dimension(to);
        }

        public static double Convert(double value, MPS_UOM_Units from, MPS_UOM_Units to)
        {
            if (from == to)
                return value;
            if (!CanConvert(from, to))
                throw new InvalidOperationException(string.Format("Cannot convert {0} to {1}", from, to));
            return value * Factor(from) / Factor(to);
        }
    }

    public class mpsUOM : ImpsUOM
    {
        public mpsUOM(MPS_UOM_Units unit)
        {
            Unit = unit;
        }

        public MPS_UOM_Units Numerator => mpsUnits.Numerator(Unit);
        public MPS_UOM_Units Denominator => mpsUnits.Denominator(Unit);
        public MPS_UOM_Units Unit { get; }
        public override string ToString() => mpsUnits.Numerator(Unit) + (Denominator == MPS_UOM_Units.U_NONE ? "" : "/" + Denominator);
    }

    public class mpsUOMValue : ImpsUOMValue
    {
        public mpsUOMValue(MPS_UOM_Units unit, double value)
        {
            Unit = unit;
            Value = value;
        }

        public double Value { get; set; }
        public MPS_UOM_Units Numerator => mpsUnits.Numerator(Unit);
        public MPS_UOM_Units Unit { get; set; }

        public void LoadValue(double value, MPS_UOM_Units numerator, MPS_UOM_Units denominator = MPS_UOM_Units.SYSDEF)
        {
            Value = value;
            Unit = mpsUnits.Compose(numerator, denominator);
        }

        public double Convert(MPS_UOM_Units unit) => mpsUnits.Convert(Value, Unit, unit);
        public ImpsUOM CloneAsUOM() => new mpsUOM(Unit);
        public override string ToString() => Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + new mpsUOM(Unit);
    }

    public class mpsUOMFactory : ImpsUOMFactory
    {
        public ImpsUOM GetUOM(MPS_UOM_Units unit, MPS_UOM_Units denominator = MPS_UOM_Units.SYSDEF)
        {
            return new mpsUOM(mpsUnits.Compose(unit, denominator));
        }

        public ImpsUOMValue GetUOMValue(MPS_UOM_Units numerator, MPS_UOM_Units denominator)
        {
            return new mpsUOMValue(mpsUnits.Compose(numerator, denominator), 0);
        }

        public ImpsUOMValue GetUOMValue3(MPS_UOM_Units unit, double value)
        {
            return new mpsUOMValue(unit, value);
        }

        public ImpsUOM GetCommodityUOM(MPS_UOM_Units baseUnit, MPS_UOM_Units marketUnit, double lbsPerBu, double targetMC, bool dry, bool shrink)
        {
            return new mpsUOM(marketUnit == MPS_UOM_Units.UnitsUnknown ? baseUnit : marketUnit);
        }

        public double Convert(double value, ImpsUOM from, ImpsUOM to) => mpsUnits.Convert(value, from.Unit, to.Unit);
        public bool CanConvertUnits(ImpsUOM from, ImpsUOM to) => mpsUnits.CanConvert(from.Unit, to.Unit);
    }
}
