/*
 * Wraps a path on disk as an IfoFile exposed through COM. Extension, Folder, Key and Name are
 * computed from FullPath on every read, so reassigning FullPath changes all of them.
 */
using System;
using MapShots.COM.FODM;
using System.Runtime.InteropServices;
using System.IO;

namespace VelviVia
{
	[ComVisible(true)]
	[ProgId("FWVyg2FOD.File")]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	[Guid("A6596E53-DDE5-4EEE-8600-A21CC87875DB")]
	public class FODDFile : IfoFile
	{	
		public FODDFile(String fullPath)
		{
			FullPath = fullPath;
			// Each instance gets its own property collection, created by ProgID.
			Properties = Helper.CreateProgID<IfoProperties>("FODM.foProperties");
			Selected = true;
		}

		public Boolean Cartesian { get { return false; } }

		public String Extension { get { return Helper.GetExtension(FullPath); } }
		
		public String Folder { get { return Path.GetDirectoryName(FullPath); } }

		public String FullPath { get; set; }

		public String Key { get { return FullPath; } }
		
		public String Name { get { return Path.GetFileNameWithoutExtension(FullPath); } }
		
		public String ProjectionCode { get { return ""; } }
		
		public IfoProperties Properties { get; set; }
		
		public Boolean Selected { get; set; }

		public Object Tag { get; set; }
		/// <summary>
		/// The explicit interface accessor returns the same Tag value as the public property.
		/// </summary>
		Object IfoFile.get_Tag() { return Tag; }
	}
}
