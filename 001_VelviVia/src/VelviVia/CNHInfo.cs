using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using CNHVoyager2;
using MapShots.COM.FODM;
using MapShots.COM.UOM;

namespace VelviVia
{
    /// <summary>
    /// Reads card objects into what the host takes: domains, boundary and zone WKT, guidance and
    /// features XML, operation names and product units.
    /// </summary>
    internal static class CNHInfo
    {
        /// <summary>
        /// The field's domain under its farm and grower domains, each keyed by its card SUID.
        /// </summary>
        public static IfoDomain GetField(IfoSummaryLoader3 loader, Vyg2Grower grower, ICNHV2Farm farm, ICNHV2Field field)
        {
            IfoDomain growerDomain = Helper.GetDomain(loader, Lookup.GetKey(LookupType.Grower, grower.SUID), grower.Name, FODM_DomainTypes.dtGrower, "");
            IfoDomain farmDomain = Helper.GetDomain(loader, Lookup.GetKey(LookupType.Farm, farm.SUID), farm.Name, FODM_DomainTypes.dtFarm, growerDomain.Key);
            return Helper.GetDomain(loader, Lookup.GetKey(LookupType.Field, field.SUID), field.Name, FODM_DomainTypes.dtField, farmDomain.Key);
        }

        private static IEnumerable<ICNHV2SpatialPolygon> GetBoundaryPolygons(ICNHV2Field field)
        {
            ICNHV2Boundary boundary = field.Boundary;
            if (boundary == null || boundary.BoundaryPolygonCollection == null)
                return Enumerable.Empty<ICNHV2SpatialPolygon>();
            return boundary.BoundaryPolygonCollection.Cast<ICNHV2BoundaryPolygon>().Select(p => (ICNHV2SpatialPolygon)p.SpatialPolygon)
                .Where(p => p != null && p.SpatialPointCollection.Count >= 3);
        }

        /// <summary>
        /// A boundary has cycles when it holds at least one ring of three or more points.
        /// </summary>
        public static bool HasBoundaryCycles(ICNHV2Field field)
        {
            return GetBoundaryPolygons(field).Any();
        }

        /// <summary>
        /// The boundary as MULTIPOLYGON WKT: each outer ring with the inner rings that follow it.
        /// </summary>
        public static string GetBoundary(ICNHV2Field field)
        {
            var polygons = new List<List<string>>();
            foreach (ICNHV2SpatialPolygon polygon in GetBoundaryPolygons(field))
            {
                if (polygon.Type != CNHV2PolygonType.CNHV2PolygonTypePolygonInner || polygons.Count == 0)
                    polygons.Add(new List<string>());
                polygons[polygons.Count - 1].Add(GetRing(polygon.SpatialPointCollection.Cast<ICNHV2SpatialPoint>().Select(p => new[] { p.Longitude, p.Latitude })));
            }
            return "MULTIPOLYGON (" + string.Join(", ", polygons.Select(rings => "(" + string.Join(", ", rings) + ")")) + ")";
        }

        /// <summary>
        /// A zone polygon as POLYGON WKT.
        /// </summary>
        public static string GetGeometryWKT(FWSpatialPolygon polygon)
        {
            return "POLYGON (" + GetRing(polygon.SpatialPointCollection.Select(p => new[] { p.Longitude, p.Latitude })) + ")";
        }

        /// <summary>
        /// A closed ring "(x y, ...)", the first point repeated at the end when it is not already.
        /// </summary>
        private static string GetRing(IEnumerable<double[]> points)
        {
            var list = points.ToList();
            if (list[0][0] != list[list.Count - 1][0] || list[0][1] != list[list.Count - 1][1])
                list.Add(list[0]);
            return "(" + GetPoints(list) + ")";
        }

        private static string GetPoints(IEnumerable<double[]> points)
        {
            return string.Join(", ", points.Select(p => p[0].ToString("R", CultureInfo.InvariantCulture) + " " + p[1].ToString("R", CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// The field's guidance lines as the host's guidance XML, or "" when it has none.
        /// </summary>
        public static string GetGuidance(ICNHV2Field field)
        {
            var patterns = new List<XElement>();
            foreach (ICNHV2Guidance guidance in field.GuidanceCollection.AsEnumerable())
            {
                var points = guidance.SpatialPointCollection.Cast<ICNHV2SpatialPoint>().Select(p => new[] { p.Longitude, p.Latitude }).ToList();
                string type;
                string prefix = "";
                switch (guidance.SwathType)
                {
                    case CNHV2SwathType.CNHV2SwathTypeLine: type = "fgLine"; break;
                    case CNHV2SwathType.CNHV2SwathTypeCurve: type = "fgCurve"; break;
                    case CNHV2SwathType.CNHV2SwathTypeFieldSwath: type = "fgCurve"; prefix = "H:"; break;
                    case CNHV2SwathType.CNHV2SwathTypeSpiral: type = "fgCurve"; prefix = "S:"; break;
                    case CNHV2SwathType.CNHV2SwathTypeMultiSwathPlus: type = "fgCurve"; prefix = "P:"; break;
                    case CNHV2SwathType.CNHV2SwathTypePivot: type = "fgPivot"; points = GetPivot(points); break;
                    default: continue;
                }
                var pattern = new XElement("Pattern",
                    new XAttribute("Type", type),
                    new XAttribute("Name", guidance.Name ?? ""),
                    new XAttribute("Description", prefix + guidance.SwathGroup),
                    new XAttribute("Width", guidance.SwathWidth),
                    new XElement("Property", new XAttribute("Name", "SwathNumber"), new XAttribute("Value", guidance.SwathNumber)));
                if (guidance.SwathType == CNHV2SwathType.CNHV2SwathTypeFieldSwath)
                    pattern.Add(new XElement("Property", new XAttribute("Name", "NumOfHeadlands"), new XAttribute("Value", guidance.NumberOfHeadlands)));
                pattern.Add(points.Select(p => new XElement("Vertex", new XAttribute("X", p[0]), new XAttribute("Y", p[1]))));
                patterns.Add(pattern);
            }
            return patterns.Count == 0 ? "" : new XElement("Guidance", patterns).ToString();
        }

        /// <summary>
        /// A pivot is stored as three points on its circle; the host takes its centre and a point
        /// on the circle (the first one).
        /// </summary>
        private static List<double[]> GetPivot(List<double[]> points)
        {
            double bx = 0, by = 0, cx = 0, cy = 0;
            Helper.Factory.ProjectLLtoXY(points[0][0], points[0][1], points[1][0], points[1][1], ref bx, ref by);
            Helper.Factory.ProjectLLtoXY(points[0][0], points[0][1], points[2][0], points[2][1], ref cx, ref cy);
            // Circumcentre of (0,0), (bx,by), (cx,cy).
            double d = 2 * (bx * cy - by * cx);
            double ux = (cy * (bx * bx + by * by) - by * (cx * cx + cy * cy)) / d;
            double uy = (bx * (cx * cx + cy * cy) - cx * (bx * bx + by * by)) / d;
            double lon = 0, lat = 0;
            Helper.Factory.UnProjectXYtoLL(points[0][0], points[0][1], ux, uy, ref lon, ref lat);
            return new List<double[]> { new[] { lon, lat }, points[0] };
        }

        /// <summary>
        /// The field's obstacles as the host's features XML, or "" when it has none.
        /// </summary>
        public static string GetFeatures(ICNHV2Field field)
        {
            var obstacles = (ICNHV2ObstacleColl)field.GetAdditionalInterface(CNHV2DAdditionalInterface.CNHV2AdditionalInterfaceObstacle);
            if (obstacles == null || obstacles.Count == 0)
                return "";
            return new XElement("Features", obstacles.Cast<ICNHV2Obstacle>().Where(o => o.SpatialPolygon.SpatialPointCollection.Count > 0).Select(o => new XElement("Obstacle",
                new XAttribute("Name", o.Name ?? ""),
                new XAttribute("Type", GetObstacleTypeName(o.ObstacleSubType)),
                new XAttribute("IsPassable", o.ObstacleType == CNHV2ObstacleType.CNHV2ObstacleTypePossible),
                new XAttribute("GeometryWKT", GetObstacleWKT(o.SpatialPolygon))))).ToString();
        }

        private static string GetObstacleWKT(ICNHV2SpatialPolygon polygon)
        {
            var points = polygon.SpatialPointCollection.Cast<ICNHV2SpatialPoint>().Select(p => new[] { p.Longitude, p.Latitude }).ToList();
            if (polygon.Type == CNHV2PolygonType.CNHV2PolygonTypePolygonOuter)
                return "POLYGON (" + GetRing(points) + ")";
            return points.Count == 1 ? "POINT (" + GetPoints(points) + ")" : "LINESTRING (" + GetPoints(points) + ")";
        }

        private static string GetObstacleTypeName(CNHV2BoundaryObstacleType type)
        {
            switch (type)
            {
                case CNHV2BoundaryObstacleType.CNHV2BoundaryObstacleTypeFence: return "fence";
                case CNHV2BoundaryObstacleType.CNHV2BoundaryObstacleTypeGrassWaterway: return "grasswaterway";
                case CNHV2BoundaryObstacleType.CNHV2BoundaryObstacleTypeTerrace: return "terrace";
                case CNHV2BoundaryObstacleType.CNHV2BoundaryObstacleTypePond: return "pond";
                case CNHV2BoundaryObstacleType.CNHV2BoundaryObstacleTypeRoad: return "road";
                case CNHV2BoundaryObstacleType.CNHV2BoundaryObstacleTypeRiverStream: return "stream";
                case CNHV2BoundaryObstacleType.CNHV2BoundaryObstacleTypeSlough: return "slough";
                case CNHV2BoundaryObstacleType.CNHV2BoundaryObstacleTypeDitch: return "ditch";
                case CNHV2BoundaryObstacleType.CNHV2BoundaryObstacleTypeTileInlet: return "tileinlet";
                default: return "other";
            }
        }

        public static CNHV2OperationType GetOperationType(ICNHV2Task task)
        {
            return task.OperationType;
        }

        /// <summary>
        /// The operation's name in words, e.g. GrainHarvest gives "Grain Harvest".
        /// </summary>
        public static string GetOperationName(CNHV2OperationType type)
        {
            return Regex.Replace(type.ToString().Replace("CNHV2OperationType", ""), "(?<=[a-z])(?=[A-Z])", " ");
        }

        /// <summary>
        /// The serial number of the display that recorded the task, or "" when not recorded.
        /// </summary>
        public static string GetSerialNumber(ICNHV2Task task)
        {
            return Helper.FindProperty(task.AdditionalProperties, CNHV2PropertyType.CNHV2PropertyTypeMonitorSerialNumber)?.Value?.ToString() ?? "";
        }

        /// <summary>
        /// The card's quantity unit for a product form: gallons for liquids, pounds for dry and
        /// bulk seed, thousands of seeds or plants.
        /// </summary>
        public static MPS_UOM_Units GetProductUnits(CNHV2ProductForm form)
        {
            switch (form)
            {
                case CNHV2ProductForm.CNHV2ProductFormDryGranular:
                case CNHV2ProductForm.CNHV2ProductFormBulkSeed:
                    return MPS_UOM_Units.U_LBM;
                case CNHV2ProductForm.CNHV2ProductFormSeed:
                case CNHV2ProductForm.CNHV2ProductFormPlant:
                    return MPS_UOM_Units.U_THOUSAND;
                default:
                    return MPS_UOM_Units.U_GALLON;
            }
        }
    }
}
