/*
 * Presents one field's boundary from a card as a COM-visible file entry. The constructor stores
 * the grower, farm and field SUIDs and fills display properties. Read later uses those SUIDs to
 * look the records up again through a card and load the boundary. The card passed to Read must be
 * a Vyg2Card, or the casts throw.
 */
using System;
using System.Runtime.InteropServices;

namespace VelviVia
{
  [ClassInterface(ClassInterfaceType.AutoDispatch)]
  [ComVisible(true)]
  [ProgId("VelviVia.Vy2Boundary")]
  [Guid("08E1DBE1-4DC0-4D55-B264-6E65AA1F7465")]
  public class Vy2Boundary : MapShots.COM.FODM.IfoFile, IFileReader
  {
    private MapShots.COM.FODM.IfoProperties _properties;

    private string _growerSUID;
    private string _farmSUID;
    private string _fieldSUID;

    public Vy2Boundary(Vyg2Card card, CNHVoyager2.CNHV2Farm farm, CNHVoyager2.CNHV2Field field)
    {
      Vyg2Grower grower = card.GetGrower(farm);

      _properties = Helper.CreateProgID<MapShots.COM.FODM.IfoProperties>("FODM.foProperties");

      _growerSUID = grower.SUID;
      _farmSUID = farm.SUID;
      _fieldSUID = field.SUID;

      // The "bnd:" prefix plus the field SUID forms the key.
      this.Key = "bnd:" + field.SUID;
      this.Name = field.Name;
      this.Selected = true;

      DateTime created = field.Boundary.DateCreated;

      Helper.Assign(_properties, "Type", "Boundary");
      Helper.Assign(_properties, "Grower", grower.Name);
      Helper.Assign(_properties, "Farm", farm.Name);
      Helper.Assign(_properties, "Field", field.Name);
      Helper.Assign(_properties, "Crop", "");
      Helper.Assign(_properties, "Status", "");
      // ToString() with no arguments formats the creation date in the current culture's default
      // format.
      Helper.Assign(_properties, "StartTime", created.ToString());
    }
    #region IfoFile implement

    public bool Cartesian
    {
      get { return false; }
    }

    public string Extension
    {
      get { return ""; }
    }

    public string Folder
    {
      get { return ""; }
    }

    public string FullPath
    {
      get { return ""; }
    }

    public string Key { get; private set; }

    public string Name { get; private set; }

    public string ProjectionCode
    {
      get { return ""; }
    }

    public MapShots.COM.FODM.IfoProperties Properties
    {
      get { return _properties; }
    }

    public bool Selected { get; set; }

    public object Tag { get; set; }

    #endregion

    #region IFileReader implement

    double IFileReader.ProgressTotal
    {
      // Read calls Increment(1) once, so the total of 1 matches one reported unit of progress.
      get { return 1; }
    }

    void IFileReader.Read(MapShots.COM.FODM.IfoSummaryLoader3 loader, FODMCallback callback, ICard card)
    {
      // The entry keeps only SUIDs, not object references, so Read resolves the farm, grower and
      // field again from the card it is given.
      CNHVoyager2.CNHV2Farm farm = ((Vyg2Card)card).GetFarm(_farmSUID);
      Vyg2Grower grower = ((Vyg2Card)card).GetGrower(farm);
      CNHVoyager2.CNHV2Field field = Helper.GetField(farm, _fieldSUID);
      MapShots.COM.FODM.IfoDomain domain = CNHInfo.GetField(loader, grower, farm, field);
      // The boundary WKT is written onto the domain that CNHInfo.GetField returns for this field.
      domain.BoundaryWKT = CNHInfo.GetBoundary(field);

      callback.Increment(1);
    }

    #endregion
  }
}
