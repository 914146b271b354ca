// Stand-in for the farm-records host's guidance and features type libraries (FODM.Guidance,
// FODM.Guidance.Patterns, FODM.GuidanceEx, FODM.Features): guidance patterns and field obstacles
// read from the XML text a field's GUIDANCE and FEATURES properties hold.
//
// GUIDANCE (Vertex X is longitude, Y latitude, in degrees; Width in metres):
//   <Guidance>
//     <Pattern Type="fgLine" Name="North" Description="H:ab12CD34" Width="9.144">
//       <Property Name="SwathNumber" Value="2"/>            (any number of properties)
//       <Vertex X="-93.61" Y="42.03"/> <Vertex X="-93.61" Y="42.04"/>
//     </Pattern>
//   </Guidance>
//   Type is an fgPatternTypes name: fgLine (vertices A, B), fgCurve, fgCurveClosed, fgPath (the
//   vertices in order), fgPivot (vertices centre, then a point B on the circle; properties M and
//   A, "x,y", mark a partial circle).
// FEATURES:
//   <Features>
//     <Obstacle Name="Pond" Type="pond" IsPassable="false" GeometryWKT="POLYGON ((lon lat, ...))"/>
//   </Features>
//   Type is one of fence, grasswaterway, terrace, pond, road, stream, slough, ditch, tileinlet, other.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using FODM.Guidance.Patterns;
using FODM.GuidanceEx;
using MapShots.COM.FODM;

namespace FODM.GuidanceEx
{
    public interface IfgVertex
    {
        double X { get; }
        double Y { get; }
    }

    public class fgVertex : IfgVertex
    {
        public fgVertex(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }
}

namespace FODM.Guidance.Patterns
{
    public enum fgPatternTypes { fgLine = 1, fgCurve = 2, fgCurveClosed = 3, fgPath = 4, fgPivot = 5 }

    public interface IfgPattern
    {
        string Name { get; }
        string Description { get; }
        double Width { get; }
        fgPatternTypes PatternType { get; }
        IfoProperties Properties { get; }
    }

    public interface IfgABPattern
    {
        IfgVertex A { get; }
        IfgVertex B { get; }
    }

    public interface IfgCurvePattern : IEnumerable<IfgVertex>
    {
        int Count { get; }
        IfgVertex this[int index] { get; }
    }

    public interface IfgPivotPattern
    {
        IfgVertex Center { get; }
        IfgVertex B { get; }
    }

    public abstract class fgPattern : IfgPattern
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public double Width { get; set; }
        public fgPatternTypes PatternType { get; set; }
        public IfoProperties Properties { get; } = new global::FODM.foProperties();
    }

    public class fgABPattern : fgPattern, IfgABPattern
    {
        public IfgVertex A { get; set; }
        public IfgVertex B { get; set; }
    }

    public class fgCurvePattern : fgPattern, IfgCurvePattern
    {
        public List<IfgVertex> Vertices { get; } = new List<IfgVertex>();
        public int Count => Vertices.Count;
        public IfgVertex this[int index] => Vertices[index];
        public IEnumerator<IfgVertex> GetEnumerator() => Vertices.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class fgPivotPattern : fgPattern, IfgPivotPattern
    {
        public IfgVertex Center { get; set; }
        public IfgVertex B { get; set; }
    }
}

namespace FODM.Guidance
{
    public class fgDomain
    {
        public List<IfgPattern> Patterns { get; } = new List<IfgPattern>();

        /// <summary>Reads the GUIDANCE XML text (shape at the top of this file).</summary>
        public void ImportXmlFile(string xml)
        {
            foreach (XElement e in XDocument.Parse(xml).Root.Elements("Pattern"))
            {
                fgPattern p;
                var type = (fgPatternTypes)System.Enum.Parse(typeof(fgPatternTypes), (string)e.Attribute("Type"));
                var vertices = e.Elements("Vertex").Select(v => new fgVertex((double)v.Attribute("X"), (double)v.Attribute("Y"))).ToList();
                if (type == fgPatternTypes.fgLine)
                    p = new fgABPattern { A = vertices[0], B = vertices[1] };
                else if (type == fgPatternTypes.fgPivot)
                    p = new fgPivotPattern { Center = vertices[0], B = vertices[1] };
                else
                {
                    var curve = new fgCurvePattern();
                    curve.Vertices.AddRange(vertices);
                    p = curve;
                }
                p.PatternType = type;
                p.Name = (string)e.Attribute("Name") ?? "";
                p.Description = (string)e.Attribute("Description") ?? "";
                p.Width = (double?)e.Attribute("Width") ?? 0;
                foreach (XElement prop in e.Elements("Property"))
                    p.Properties.Create((string)prop.Attribute("Name"), "", (string)prop.Attribute("Value"));
                Patterns.Add(p);
            }
        }
    }
}

namespace FODM.Features
{
    public class Obstacle
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public bool IsPassable { get; set; }
        public string GeometryWKT { get; set; }
    }

    public class Features
    {
        public List<Obstacle> Obstacles { get; } = new List<Obstacle>();

        /// <summary>Reads the FEATURES XML text (shape at the top of this file).</summary>
        public static Features ImportXML(string xml)
        {
            var features = new Features();
            foreach (XElement e in XDocument.Parse(xml).Root.Elements("Obstacle"))
            {
                features.Obstacles.Add(new Obstacle
                {
                    Name = (string)e.Attribute("Name") ?? "",
                    Type = (string)e.Attribute("Type") ?? "other",
                    IsPassable = (bool?)e.Attribute("IsPassable") ?? false,
                    GeometryWKT = (string)e.Attribute("GeometryWKT"),
                });
            }
            return features;
        }
    }
}
