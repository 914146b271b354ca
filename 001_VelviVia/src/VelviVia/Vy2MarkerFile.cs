/*
 * Specializes the task-file base for marker-log (scouting) datasets. It prefixes the key with
 * "mark:", names and keys the region for field marks, and selects only marker-log datasets. A
 * point counts as engaged when any of its samples came from a marker log.
 */
using CNHVoyager2;
using MapShots.COM.FODM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VelviVia
{
	[ComVisible(true)]
	[Guid("7F09E0A5-0232-4A76-8909-CA1CD5FD83EF")]
	[ProgId("VelviVia.Vy2Marker")]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class Vy2MarkerFile : Vy2TaskFile, IFileReader
	{
		public Vy2MarkerFile(Vyg2Card card, ICNHV2Farm farm, ICNHV2Field field, ICNHV2Task task) : base(card, farm, field, task)
		{
			Key = "mark:" + task.SUID;
			Helper.Assign(_properties, "Type", "Scouting");
		}

		protected override void ReadRegion(IfoSummaryLoader3 loader, FODMCallback callback)
		{
			ImportRegion(loader, callback, null);
		}

		protected override String GetRegionName()
		{
			// The "d" format gives the short date pattern of the current culture.
			return "Field Marks - " + _task.TaskStartTime.ToString("d");
		}

		protected override String GetRegionKey()
		{
			// The "_mark" suffix keeps this region's key apart from the plain task key returned by
			// Lookup.
			return Lookup.GetKey(LookupType.Task, _task.SUID) + "_mark";
		}

		protected override IEnumerable<ICNHV2Dataset> GetDatasets(ICNHV2Task task)
		{
			return _task.DatasetCollection.Cast<ICNHV2Dataset>().Where(o => o.Type == CNHV2DatasetType.CNHV2DatasetTypeMarkerLog);
		}

		protected override String GetOperationName()
		{
			return "Scouting";
		}

		internal override Boolean PointEngaged(IGrouping<UInt32, CNHSample> sampleGrouping)
		{
			return sampleGrouping.Any(s => s.Dataset.Type == CNHV2DatasetType.CNHV2DatasetTypeMarkerLog);
		}
	}
}
