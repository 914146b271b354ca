// Stand-in for Microsoft.SqlServer.Types' SqlGeometry: the served package needs a native library
// that Linux lacks, so the members the plug-in calls hand the work to NetTopologySuite and return
// the System.Data.SqlTypes types the callers expect. Indices are 1-based, as in SQL Server.
using System.Data.SqlTypes;
using NetTopologySuite.Geometries;
using NetTopologySuite.Geometries.Utilities;
using NetTopologySuite.IO;

namespace Microsoft.SqlServer.Types
{
    public class SqlGeometry
    {
        private readonly Geometry _geometry;

        private SqlGeometry(Geometry geometry)
        {
            _geometry = geometry;
        }

        public static SqlGeometry Parse(SqlString s)
        {
            return new SqlGeometry(new WKTReader().Read(s.Value));
        }

        public SqlGeometry MakeValid()
        {
            return _geometry.IsValid ? this : new SqlGeometry(GeometryFixer.Fix(_geometry));
        }

        public SqlInt32 STNumGeometries()
        {
            return _geometry.NumGeometries;
        }

        public SqlGeometry STGeometryN(int n)
        {
            return new SqlGeometry(_geometry.GetGeometryN(n - 1));
        }

        public SqlString STGeometryType()
        {
            return _geometry.GeometryType;
        }

        public SqlGeometry STExteriorRing()
        {
            return new SqlGeometry(((Polygon)_geometry).ExteriorRing);
        }

        public SqlInt32 STNumInteriorRing()
        {
            return _geometry is Polygon polygon ? polygon.NumInteriorRings : SqlInt32.Null;
        }

        public SqlGeometry STInteriorRingN(int n)
        {
            return new SqlGeometry(((Polygon)_geometry).GetInteriorRingN(n - 1));
        }

        public SqlInt32 STNumPoints()
        {
            return _geometry.NumPoints;
        }

        public SqlGeometry STPointN(int n)
        {
            return new SqlGeometry(_geometry.Factory.CreatePoint(_geometry.Coordinates[n - 1]));
        }

        public SqlDouble STX
        {
            get { return ((Point)_geometry).X; }
        }

        public SqlDouble STY
        {
            get { return ((Point)_geometry).Y; }
        }
    }
}
