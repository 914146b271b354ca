/*
 * Represents one Voyager 2 field as a selectable IfoFile and reads it into a loader domain. The
 * constructor records the grower, farm and field SUIDs plus the guidance and features text, and
 * fills the property bag shown before import. Read later looks up the farm, grower and field again
 * on the card by those SUIDs and builds the domain. It adds the boundary, guidance and features
 * only when they are present. Path-related members return empty strings.
 */
using CNHVoyager2;
using MapShots.COM.FODM;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VelviVia
{
	[ComVisible(true)]
	[Guid("27D2A504-CB39-4CED-ABEC-C411996B9702")]
	[ProgId("VelviVia.Vy2FieldFile")]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class Vy2FieldFile : IfoFile, IFileReader
	{
		private IfoProperties _properties;
		private String _growerSUID;
		private String _farmSUID;
		private String _fieldSUID;
		private String _guidance;
		private String _features;

		public Vy2FieldFile(Vyg2Card card, CNHV2Farm farm, CNHV2Field field)
		{
			Vyg2Grower grower = card.GetGrower(farm);
			_properties = Helper.CreateProgID<IfoProperties>("FODM.foProperties");
			_growerSUID = grower.SUID;
			_farmSUID = farm.SUID;
			_fieldSUID = field.SUID;
			// Guidance and features are computed once here and reused by Read, which skips them
			// when empty.
			_guidance = CNHInfo.GetGuidance(field);
			_features = CNHInfo.GetFeatures(field);

			Key = field.SUID;
			Name = field.Name;
			Selected = true;

			Helper.Assign(_properties, "Type", "Field");
			Helper.Assign(_properties, "Grower", grower.Name);
			Helper.Assign(_properties, "Farm", farm.Name);
			Helper.Assign(_properties, "Field", field.Name);
			// Crop, Status and StartTime are present for a field but left empty.
			Helper.Assign(_properties, "Crop", "");
			Helper.Assign(_properties, "Status", "");
			Helper.Assign(_properties, "StartTime", "");
		}

		public Boolean Cartesian { get { return false; } }
		public String Extension { get { return ""; } }
		public String Folder { get { return ""; } }
		public String FullPath { get { return ""; } }
		public String Key { get; private set; }
		public String Name { get; private set; }
		public String ProjectionCode { get { return ""; } }
		public IfoProperties Properties { get { return _properties; } }
		public Boolean Selected { get; set; }
		public Object Tag { get; set; }

		public static Boolean IsInteresting(CNHV2Field field)
		{
			ICNHV2ObstacleColl obstacleColl = (ICNHV2ObstacleColl)field.GetAdditionalInterface(CNHV2DAdditionalInterface.CNHV2AdditionalInterfaceObstacle);
			// A field qualifies if it has boundary cycles, at least one guidance entry, or a
			// non-empty obstacle collection. A null obstacle interface counts as having no
			// obstacles.
			return CNHInfo.HasBoundaryCycles(field) || field.GuidanceCollection.Count > 0 || (obstacleColl != null && obstacleColl.Count > 0);
		}

		/// <summary>
		/// Reading a field counts as one unit of progress, which matches the single Increment(1) in
		/// Read.
		/// </summary>
		double IFileReader.ProgressTotal { get { return 1.0; } }

		void IFileReader.Read(IfoSummaryLoader3 loader, FODMCallback callback, ICard card)
		{
			DebugLog.Log("Reading field.");

			// retrieve objects corresponding to the original SUIDs
			CNHV2Farm farm = ((Vyg2Card)card).GetFarm(_farmSUID);
			// The card argument must be a Vyg2Card, or this cast throws.
			Vyg2Grower grower = ((Vyg2Card)card).GetGrower(farm);
			CNHV2Field field = Helper.GetField(farm, _fieldSUID);

			IfoDomain domain = CNHInfo.GetField(loader, grower, farm, field);

			DebugLog.Log(String.Format("[Grower]Name={0},SUID={1}", grower.Name, _growerSUID));
			DebugLog.Log(String.Format("[Farm]Name={0},SUID={1}", farm.Name, _farmSUID));
			DebugLog.Log(String.Format("[Field]Name={0},SUID={1}", field.Name, _fieldSUID));

			if (CNHInfo.HasBoundaryCycles(field))
			{
				domain.BoundaryWKT = CNHInfo.GetBoundary(field);
			}
			if (!String.IsNullOrEmpty(_guidance))
			{
				Helper.Assign(domain.Properties, "GUIDANCE", _guidance);
			}
			if (!String.IsNullOrEmpty(_features))
			{
				Helper.Assign(domain.Properties, "FEATURES", _features);
			}
			callback.Increment(1);
			
			DebugLog.Log("Reading complete.");
		}
	}
}
