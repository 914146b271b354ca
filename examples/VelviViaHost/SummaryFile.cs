// The host's part of publishing: reads a summary input file that a user writes into the host's
// summary classes (FODM stand-in). The format is shown in the README ("## Examples") and in
// data/summary.xml: growers, farms and fields nested, with boundary WKT and GUIDANCE and FEATURES
// XML; operators; crops with their varieties; products with properties and mix parts; markers and
// tags; prescriptions with value columns and zones.
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using FODM;
using MapShots.COM.FODM;
using MapShots.COM.UOM;

namespace VelviViaHost
{
    /// <summary>
    /// Turns the user's summary XML into an foSummary for the publisher.
    /// </summary>
    static class SummaryFile
    {
        /// <summary>
        /// Domains go in first, then operators, crops, top-level products, markers and tags, then
        /// prescriptions; a mix part can only find products already added to the summary.
        /// </summary>
        public static foSummary Read(XElement root)
        {
            var summary = new foSummary();
            // Descendants come in document order, so a grower is added before its farms and a farm
            // before its fields. The parent key is the enclosing element's Key, null when it has
            // none.
            foreach (XElement e in root.Descendants().Where(d => d.Name == "Grower" || d.Name == "Farm" || d.Name == "Field"))
            {
                // Domain type is "dt" plus the element name, e.g. Field gives dtField.
                foDomain domain = summary.AddDomain((string)e.Attribute("Key"), (string)e.Attribute("Name"),
                    (FODM_DomainTypes)Enum.Parse(typeof(FODM_DomainTypes), "dt" + e.Name), (string)e.Parent.Attribute("Key"));
                domain.BoundaryWKT = (string)e.Attribute("Boundary") ?? "";
                foreach (XElement p in e.Elements("Guidance").Concat(e.Elements("Features")))
                    domain.Properties.Create(p.Name.LocalName.ToUpperInvariant(), "", p.ToString());
            }
            foreach (XElement e in root.Elements("Operator"))
                summary.Add(new foOperator { Key = (string)e.Attribute("Key"), Name = (string)e.Attribute("Name") });
            foreach (XElement e in root.Elements("Crop"))
            {
                var crop = summary.Add(new foCrop { Key = (string)e.Attribute("Key"), Name = (string)e.Attribute("Name") });
                foreach (XElement p in e.Elements("Product"))
                    ((foProducts)crop.Commodities).Add(Product(summary, p));
            }
            foreach (XElement e in root.Elements("Product"))
                summary.Add(Product(summary, e));
            foreach (XElement e in root.Elements("Markers").Concat(root.Elements("Tags")))
                summary.OtherProperties.Create(e.Name.LocalName, "", e.ToString());
            foreach (XElement e in root.Elements("Rx"))
            {
                // Every Rx element becomes a zone prescription (foRxPoly).
                var rx = summary.Add(new foRxPoly((string)e.Attribute("Key"), (string)e.Attribute("Name"), (string)e.Attribute("Domain"), ""));
                foreach (XElement v in e.Elements("Value"))
                {
                    // Missing Type, Unit and Default give rxPrescription, U_NONE and 0.
                    foRxValue value = rx.CreateValue((string)v.Attribute("Key"), (string)v.Attribute("Name"),
                        (FODM_RxTypes)Enum.Parse(typeof(FODM_RxTypes), (string)v.Attribute("Type") ?? "rxPrescription"),
                        (string)v.Attribute("Product"), Unit((string)v.Attribute("Unit") ?? "U_NONE"), (double?)v.Attribute("Default") ?? 0);
                    foreach (XElement index in v.Elements("Index"))
                        value.Indices.Create(value.Indices.Count.ToString(CultureInfo.InvariantCulture), "", (string)index.Attribute("Product"));
                }
                // All Value elements are created before any Zone, whatever their order in the XML.
                // Each zone reads one attribute per value key, e.g. for key N with default 100,
                // N="120" gives 120 and a missing N gives 100.
                foreach (XElement z in e.Elements("Zone"))
                {
                    foRxRecord record = rx.AddRecord((string)z.Attribute("Geometry"));
                    foreach (IfoRxValue v in rx.Values)
                        record.Values[v.Key] = (double?)z.Attribute(v.Key) ?? v.DefaultValue;
                }
            }
            return summary;
        }

        static foProduct Product(foSummary summary, XElement e)
        {
            // Missing Type and Form give ptUnspecified and pfLiquid; a missing Restricted gives
            // false.
            var product = new foProduct
            {
                Key = (string)e.Attribute("Key"),
                Name = (string)e.Attribute("Name"),
                ProductType = (FODM_ProductTypes)Enum.Parse(typeof(FODM_ProductTypes), (string)e.Attribute("Type") ?? "ptUnspecified"),
                ProductForm = (FODM_ProductForms)Enum.Parse(typeof(FODM_ProductForms), (string)e.Attribute("Form") ?? "pfLiquid"),
                SubType = (string)e.Attribute("SubType") ?? "",
                EPARegistration = (string)e.Attribute("EPA"),
                IsRestricted = (bool?)e.Attribute("Restricted") ?? false,
                AppUOM = new mpsUOM(Unit((string)e.Attribute("AppUnit") ?? "U_NONE")),
            };
            foreach (XElement p in e.Elements("Property"))
                product.Properties.Create((string)p.Attribute("Name"), "", (string)p.Attribute("Value"));
            foreach (XElement m in e.Elements("Element"))
                product.MixElements.Create(summary.Products[(string)m.Attribute("Product")],
                    new mpsUOMValue(Unit((string)m.Attribute("Unit")), (double)m.Attribute("Quantity")));
            return product;
        }

        static MPS_UOM_Units Unit(string text)
        {
            // Parts are trimmed, so "X / Y" composes X over Y; a single name parses directly, and
            // any parts after the second are ignored.
            var parts = text.Split('/').Select(s => (MPS_UOM_Units)Enum.Parse(typeof(MPS_UOM_Units), s.Trim())).ToArray();
            return parts.Length == 1 ? parts[0] : mpsUnits.Compose(parts[0], parts[1]);
        }
    }
}
