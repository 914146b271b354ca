using System;
using System.Collections.Generic;
using System.Linq;
using CNHVoyager2;

namespace VelviVia
{
  /// <summary>
  /// Represents a CNH attribute.
  /// </summary>
  public class FWAttribute
  {
    /// <summary>
    /// Gets or sets the valid status.
    /// </summary>
    public bool IsValid { get; set; }

    /// <summary>
    /// Gets or sets the type.
    /// </summary>
    public CNHV2AttributeType Type { get; set; }

    /// <summary>
    /// Gets or sets the attribute value.
    /// </summary>
    public object Value { get; set; }

    /// <summary>
    /// Creates this object from the provided CNH object.
    /// </summary>
    /// <param name="cnhAttr">The CNH attribute object.</param>
    /// <returns>a <see cref="FWAttribute"/> object.</returns>
    public static FWAttribute Create(ICNHV2Attribute cnhAttr)
    {
      // A null source yields null rather than an empty object, so callers must check before
      // reading properties.
      if (cnhAttr == null) return null;
      // Value is copied as the boxed vendor object; its runtime type depends on Type and is not
      // converted here.
      return new FWAttribute()
      {
        IsValid = cnhAttr.IsValid,
        Type = cnhAttr.Type,
        Value = cnhAttr.Value
      };
    }

    /// <summary>
    /// Creates a list fo this object from the provided CNH collection.
    /// </summary>
    /// <param name="cnhAttrs">The CNH attributes collection.</param>
    /// <returns>a list of <see cref="FWAttribute"/> objects or null.</returns>
    public static IList<FWAttribute> CreateList(ICNHV2AttributeColl cnhAttrs)
    {
      // A null collection maps to null, while an empty collection maps to an empty list; callers
      // can tell the two apart.
      if (cnhAttrs == null) return null;
      List<FWAttribute> fwAttrs = new List<FWAttribute>();
      foreach (ICNHV2Attribute cnhAttr in cnhAttrs)
      {
        // Create returns null for a null element, so the list keeps null entries at their original
        // positions and counts match the source.
        fwAttrs.Add(FWAttribute.Create(cnhAttr));
      }
      return fwAttrs;
    }
  }
}
