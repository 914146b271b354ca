/*
 * Turns one stored task into a summary region. The constructor keeps the farm, field and task
 * SUIDs and the properties shown in the file list. Read finds those objects again on the card it
 * is given, runs ReadRegion, frees every dataset's samples and then drops all references.
 * ReadRegion picks one importer by the first dataset kind it finds, and the importers build
 * machines through GetMachine, whose setup callbacks add components and sensors once per key.
 * ImportDatasets groups samples by ID across datasets, adds one site per group and loads sensor
 * values before Update, so sensor keys built at setup must match the keys used at import.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MapShots.COM.FODM;
using CNHVoyager2;
using FODM;
using FODM.GuidanceEx;
using FODM.Features;
using MapShots.COM.UOM;
using ImpsUOMValue = MapShots.COM.UOM.ImpsUOMValue;
using Settings = VelviVia.Properties.Settings;

namespace VelviVia
{
	/// <summary>
	/// COM-visible class with a fixed Guid and ProgId and a late-bound dispatch interface. Through
	/// IfoFile it is an entry in a file list, and through IFileReader it is the reader for that
	/// entry. The fields holding card, grower, farm, field and task are valid only while Read runs.
	/// Every import method below reads them, so none of those methods can be called on its own.
	/// </summary>
	[Guid("11C083C2-6F23-4357-A090-DD62EF16A4D3")]
	[ProgId("VelviVia.Vy2Task")]
	[ClassInterface(ClassInterfaceType.AutoDispatch),
	ComVisible(true)]
	public class Vy2TaskFile : IfoFile, IFileReader {
		/// <summary>
		/// Shared by every instance and incremented only when GetDefaultProduct creates a product.
		/// Names therefore run "Unknown Product 1", "Unknown Product 2" and so on for the life of
		/// the process, not per task.
		/// </summary>
		private static int _UnknownProductCount = 1;
		/// <summary>
		/// Scale and offset of the DownForce and NetAppForce sensor loads in ImportRegionApplication.
		/// </summary>
		private const double _downForceConv = 0.101971621;
		private const double _netAppForceConv = 0.101971621;
		private const double _netAppForceOffset = -453.592;
		//-------------------------------------------------------------------------------
		protected Vyg2Card				_card;
		/// <summary>
		/// _card is set by the constructor and replaced by the card passed to Read. _task and the
		/// other object fields below are set in Read and set back to null when it ends, so a second
		/// Read looks everything up again from the SUIDs.
		/// </summary>
		protected ICNHV2Task			_task;
		private Vyg2Grower				_grower;
		private ICNHV2Farm				_farm;
		private ICNHV2Field				_field;
		private Crop.CropTypeEnum		_cropType;
		private CNHV2OperationType		_opType;
		protected IfoProperties			_properties;
		/// <summary>
		/// The constructor's farm, field and task objects are not kept; Read uses these SUIDs to
		/// find them again on the card it receives. _growerSUID is only written to the log, because
		/// the grower is found from the farm.
		/// </summary>
		private string					_growerSUID;
		private string					_farmSUID;
		private string					_fieldSUID;
		private string					_taskSUID;
		/// <summary>
		/// Reported through IFileReader.ProgressTotal. It is fixed at construction from the task's
		/// sample counts and Read does not update it.
		/// </summary>
		private double					_progressTotal;

		/// <summary>
		/// True when any application dataset has a sample subsection with a usable rate (see
		/// HasValidApplicationRate). ImportRegionApplication sets it before GetMachine runs
		/// SetupApplicator. Both the setup methods and the per-sample loader test it, so swath and
		/// sensor keys get the extra subsection level in both places or in neither.
		/// </summary>
		private bool _bTaskHasSubSections;
		//-------------------------------------------------------------------------------
		public Vy2TaskFile(Vyg2Card card, ICNHV2Farm farm, ICNHV2Field field, ICNHV2Task task) {
            // The constructor reads only what the file list shows. Operation type, grower, farm,
            // field, crop and start time go into _properties, and the entry starts selected. No
            // samples are read here.
            Vyg2Grower grower = card.GetGrower(farm);
            CNHV2OperationType opType = CNHInfo.GetOperationType(task);
            Crop.CropTypeEnum cropType = Crop.GetCropType(task.CropID);
            Crop crop = Crop.FindCrop(cropType);

            // The properties object is created from its ProgID, so it is a COM object held by this
            // entry and handed out through Properties.
            _properties = Helper.CreateProgID<IfoProperties>("FODM.foProperties");
            _growerSUID = grower.SUID;
            _farmSUID = farm.SUID;
            _fieldSUID = field.SUID;
            _taskSUID = task.SUID;

            // The progress total is the in-work and out-of-work sample count, or 2 without spatial
            // data. ImportDatasets steps once per sample group, and samples that share an ID
            // across datasets make one group.
            _progressTotal = task.HasSpatialData ? task.InWorkSampleCount + task.OutOfWorkSampleCount : 2;

            _card = card;

            // For a task SUID of T1 the key is "tsk:T1".
            Key = "tsk:" + task.SUID;

            Name = task.Name;
            Selected = true;

            Helper.Assign(_properties, "Type", CNHInfo.GetOperationName(opType));
            Helper.Assign(_properties, "Grower", grower.Name);
            Helper.Assign(_properties, "Farm", farm.Name);
            Helper.Assign(_properties, "Field", field.Name);
            Helper.Assign(_properties, "Crop", crop.Name);
            // Status is always "Completed", whatever the task's state. StartTime uses
            // DateTime.ToString with the current culture, unlike the invariant-culture values
            // written elsewhere in this class.
            Helper.Assign(_properties, "Status", "Completed");
            Helper.Assign(_properties, "StartTime", task.TaskStartTime.ToString());
        }

		//-------------------------------------------------------------------------------
		private Dictionary<int, DatasetFlags> _datasetFlags = new Dictionary<int, DatasetFlags>();
		
		#region	MapShots.COM.FODM.IfoFile
		/// <summary>
		/// These IfoFile members return constants. The entry has no folder, path, extension or
		/// projection code, and it is not Cartesian.
		/// </summary>
		public bool Cartesian       { get { return false; } }
		public string Extension     { get { return ""; } }
		public string Folder        { get { return ""; } }
		public string FullPath      { get { return ""; } }

		public string Key { get; protected set; }

		public string Name { get; protected set; }

		public string ProjectionCode   { get { return ""; } }

		public IfoProperties Properties     { get { return _properties; } }

		public bool Selected { get; set; }

		public object Tag { get; set; }

		/// <summary>
		/// The explicit IfoFile.Tag gives callers of the interface a read-only view of the same
		/// value that the public Tag property can set.
		/// </summary>
		object IfoFile.Tag {
			get { return Tag; }
		}
		#endregion
		
		#region IFileReader
		double IFileReader.ProgressTotal {
			get { return _progressTotal; }
		}
		
		/// <summary>
		/// Looks up farm, field and task in that order. If any of them is missing, it logs and
		/// returns after clearing whatever it had already found, so no partly loaded state stays in
		/// the fields. The card argument is cast to Vyg2Card, so any other ICard type raises
		/// InvalidCastException.
		/// </summary>
		void IFileReader.Read(IfoSummaryLoader3 loader, FODMCallback callback, ICard card)
		{
            DebugLog.Log("Reading task.");

            _card = (Vyg2Card)card;
            _farm = _card.GetFarm(_farmSUID);

            if (_farm == null) {
                DebugLog.Log(string.Format("Unable to find farm [{0}].", _farmSUID));
                return;
            }

            _field = Helper.GetField(_farm, _fieldSUID);

            if (_field == null) {
                DebugLog.Log(string.Format("Unable to find field [{0}].", _fieldSUID));
                _farm = null;
                return;
            }

            _task = Helper.GetTask(_field, _taskSUID);

            if (_task == null) {
                DebugLog.Log(string.Format("Unable to find task [{0}].", _taskSUID));
                _farm = null;
                _field = null;
                return;
            }

            // Grower, operation type and crop type are recomputed from the current card and task
            // rather than taken from the constructor, so they match the card passed to this call.
            _grower = _card.GetGrower(_farm);
            _opType = CNHInfo.GetOperationType(_task);
            _cropType = Crop.GetCropType(_task.CropID);

            DebugLog.Log(string.Format("[Task]Name={0},SUID={1}", _task.Name, _taskSUID));
            DebugLog.Log(string.Format("[Grower]Name={0},SUID={1}", _grower.Name, _growerSUID));
            DebugLog.Log(string.Format("[Farm]Name={0},SUID={1}", _farm.Name, _farmSUID));
            DebugLog.Log(string.Format("[Field]Name={0},SUID={1}", _field.Name, _fieldSUID));

            // ReadRegion does all of the importing. The samples must still be loaded at this
            // point, because ImportDatasets enumerates every dataset's sample collection.
            ReadRegion(loader, callback);

            // Sample collections are freed only after the import. This covers every dataset of the
            // task, including marker logs and datasets the chosen importer ignored.
            foreach (ICNHV2Dataset ds in _task.DatasetCollection.AsEnumerable()) {
                ds.FreeSampleCollection();
            }

            DebugLog.Log("Sample Collection memory deleted.");

            // Clearing the fields ends the state that the import methods share. _cropType goes
            // back to Unknown, and _datasetFlags is left as it is.
            _card = null;
            _grower = null;
            _farm = null;
            _field = null;
            _task = null;
            _cropType = Crop.CropTypeEnum.Unknown;

            DebugLog.Log("Reading complete.");
        }
		#endregion
		
		//-------------------------------------------------------------------------------
		protected virtual void ReadRegion(IfoSummaryLoader3 loader, FODMCallback callback)
		{
			// The checks run in a fixed order and the first dataset kind found wins. A task with
			// both grain harvest and application datasets is imported as grain harvest only, and
			// its application rates are not loaded. With none of these kinds, ImportRegion runs
			// without a callback, and ImportDatasets loads only the shared machine data.
			if (Helper.GetGrainHarvestDatasets(_task).Any()) {
				ImportRegion(loader, callback, ImportRegionGrainHarvest);
			} else if (Helper.GetForageDatasets(_task).Any()) {
				ImportRegion(loader, callback, ImportRegionForage);
			} else if (Helper.GetCottonDatasets(_task).Any()) {
				ImportRegion(loader, callback, ImportRegionCottonHarvest);
			} else if (Helper.GetCaneDatasets(_task).Any()) {
				ImportRegion(loader, callback, ImportRegionCaneHarvest);
			} else if (Helper.GetApplicationDatasets(_task).Any()) {
				ImportRegion(loader, callback, ImportRegionApplication);
			} else {
				ImportRegion(loader, callback);
			}
		}
		//-------------------------------------------------------------------------------
		protected virtual string GetOperationName() {
			// These three virtual methods supply the operation name, region name and region key
			// that ImportRegion uses; subclasses can override each of them.
			return CNHInfo.GetOperationName(_opType);
		}
		//-------------------------------------------------------------------------------
		protected virtual string GetRegionName() {
			return _task.Name;
		}
		//-------------------------------------------------------------------------------
		protected virtual string GetRegionKey() {
			// The region key is the task's lookup key with "_task" appended; for a lookup key of
			// K1 it is "K1_task". It is passed to loader.GetRegion in ImportRegion.
			return Lookup.GetKey(LookupType.Task, _task.SUID) + "_task";
		}
		//-------------------------------------------------------------------------------
		protected void ImportRegion(IfoSummaryLoader3 loader, FODMCallback callback, Action<IfoSummaryLoader3, IfoRegionLoader, FODMCallback> processRegion = null)
		{
			// Builds the region and everything that does not depend on the operation: device
			// properties, time extent, area, operator, vehicle and implement uses, and a machine
			// use for each kind of shared data found. It then hands control to processRegion,
			// which goes on to call ImportDatasets itself. When no callback is given, it calls
			// ImportDatasets directly.
			string	sOperation		= GetOperationName();
			string	sSerialNumber	= CNHInfo.GetSerialNumber(_task).ToString();

			loader.UpdateDeviceProperty("Grower",			_grower.Name);
			loader.UpdateDeviceProperty("Task",				sOperation);
			loader.UpdateDeviceProperty("Commodity",		Crop.FindCrop(_cropType).Name);
			loader.UpdateDeviceProperty("Farm",				_farm.Name);
			loader.UpdateDeviceProperty("Field",			_field.Name);
			loader.UpdateDeviceProperty("Load",				_task.TagName);
			loader.UpdateDeviceProperty("Operator",			_task.OperatorName);
			loader.UpdateDeviceProperty("SerialNumber",		sSerialNumber);

			// GetDomain may create a crop and a crop zone first. The region is requested with the
			// crop zone as its domain when the crop is known, and with the field domain otherwise.
			IfoRegionLoader regionLoader = loader.GetRegion(GetRegionKey(), _task.OperationInstance, GetDomain(loader), sOperation);
			// Times are in seconds. With 3000 s in work and 600 s out of work, totalSeconds is
			// 3600 and workedSeconds is 3000. The extent below runs from the start time to start
			// plus 3600, while the machine uses report only the 3000 worked seconds.
			var totalSeconds = _task.InWorkTime + _task.OutOfWorkTime;
			var workedSeconds = _task.InWorkTime;

			regionLoader.Region.Name = GetRegionName();
			// AreaSummary is loaded as acres, and the same value is reported again on the vehicle
			// and implement uses below.
			regionLoader.Region.AreaTotals.Reported.LoadValue(_task.AreaSummary, MPS_UOM_Units.U_ACRES);

			var startTime = GetUTC(_task.TaskStartTime);
			var endTime = startTime + totalSeconds;

			regionLoader.Region.Extent.TimeAsUTC = true;
			regionLoader.Region.Extent.AddUTC(startTime);
			regionLoader.Region.Extent.AddUTC(endTime);

			// User property values are written with the invariant culture, so 3600.5 stays
			// "3600.5" on any locale and HasSpatialData becomes "True" or "False".
			regionLoader.Region.UserProperties.Create("TotalSeconds", "", totalSeconds.ToString(CultureInfo.InvariantCulture));
			regionLoader.Region.UserProperties.Create("WorkedSeconds", "", workedSeconds.ToString(CultureInfo.InvariantCulture));
			regionLoader.Region.UserProperties.Create("HasSpatialData", "", _task.HasSpatialData.ToString(CultureInfo.InvariantCulture));

			// GetOperator returns null when the task's operator SUID has no lookup key, and that
			// null is passed on to AddOperatorUse as it is.
			var regionOperator = GetOperator(loader);

			regionLoader.AddOperatorUse(regionOperator, Helper.UOM.GetUOMValue3(MPS_UOM_Units.U_SECONDS, totalSeconds));

			IfoMachineUse vehicleMachineUse = null;

			// A machine use is added only for a non-empty SUID. The machine key gets a "Vehicle"
			// or "Implement" prefix, so a vehicle and an implement with the same SUID stay
			// separate machines.
			if (_task.VehicleSUID != "") {
				var vehicleMachine = GetMachine(loader, "Vehicle" + _task.VehicleSUID, _task.VehicleName);
				
				vehicleMachineUse = regionLoader.AddMachineUse(vehicleMachine, null, "", false);
				vehicleMachineUse.AreaTotals.Reported.LoadValue(_task.AreaSummary, MPS_UOM_Units.U_ACRES);
				vehicleMachineUse.TimeTotals.Reported.LoadValue(workedSeconds, MPS_UOM_Units.U_SECONDS);
			}

			if (_task.ImplementSUID != "") {
				var implementMachine = GetMachine(loader, "Implement" + _task.ImplementSUID, _task.ImplementName);
				// The implement use is attached under the vehicle use. When the task has no
				// vehicle, vehicleMachineUse is still null here and is passed as the parent.
				var implementMachineUse = regionLoader.AddMachineUse(implementMachine, vehicleMachineUse, "", false);
				
				implementMachineUse.AreaTotals.Reported.LoadValue(_task.AreaSummary, MPS_UOM_Units.U_ACRES);
				implementMachineUse.TimeTotals.Reported.LoadValue(workedSeconds, MPS_UOM_Units.U_SECONDS);
			}

			// Only the first sample of the first dataset is checked. If that dataset is empty, no
			// GPS machine is added, even when later datasets have samples.
			var dataset = _task.DatasetCollection.AsEnumerable().FirstOrDefault();
			var sample = dataset?.DatasetSampleCollection.AsEnumerable().FirstOrDefault();

			if (sample != null) {
				var machineGpsData = GetMachine(loader, "MachineGpsData", "MachineGpsData", SetupMachineGpsData);

				regionLoader.AddMachineUse(machineGpsData);
			}
			
			// Each of these machines is created once per summary under a fixed key, and its setup
			// callback adds the components and sensors. The per-site loaders in ImportDatasets
			// index those sensors by the same keys. The VehiclePerformance machine must exist
			// before SetupHarvester_Base runs, because that method checks for its FuelUsed sensor.
			if (_task.GetVehiclePerformanceDatasets().Any()) {
				var vehiclePerformance = GetMachine(loader, "VehiclePerformance", "VehiclePerformance", SetupVehiclePerformance);

				regionLoader.AddMachineUse(vehiclePerformance);
			}
			
			if (_task.GetExtendedVehiclePerformanceDatasets().Any()) {
				var extendedVehiclePerformance = GetMachine(loader, "ExtendedVehiclePerformance", "ExtendedVehiclePerformance", SetupExtendedVehiclePerformance);

				regionLoader.AddMachineUse(extendedVehiclePerformance);
			}
			
			if (_task.GetIdleEventLogDatasets().Any()) {
				var machineIdleEvents = GetMachine(loader, "MachineIdleEvents", "MachineIdleEvents", SetupMachineIdleEvents);

				regionLoader.AddMachineUse(machineIdleEvents);
			}
			
			if (_task.GetTransportEventLogDatasets().Any()) {
				var machineTransportEvents = GetMachine(loader, "MachineTransportEvents", "MachineTransportEvents", SetupMachineTransportEvents);

				regionLoader.AddMachineUse(machineTransportEvents);
			}

			// Both calls run before the operation-specific code. The notes, weather properties and
			// TotalFuel are therefore on the region whether or not any samples are imported.
			ImportRegionData_FieldNotes(regionLoader);
			ImportRegionData_VehiclePerformance(regionLoader, vehicleMachineUse);
			
			if (processRegion != null) {
				processRegion(loader, regionLoader, callback);
			} else {
				ImportDatasets(regionLoader, callback);
			}
		}

		//-------------------------------------------------------------------------------
		protected void ImportRegionData_FieldNotes(IfoRegionLoader regionLoader)
		{
			// The field notes interface is optional. A task without it gets no notes and no
			// weather properties.
			var fieldNotes = (ICNHV2FieldNotes)_task.GetAdditionalInterface(CNHV2DAdditionalInterface.CNHV2AdditionalInterfaceFieldNotes);

			if (fieldNotes == null) {
				return;
			}

			var sSkyCondition = string.Empty;

			// The six mappings below share one rule. Undefined gives an empty string, Unknown
			// gives "Unknown", and any value not listed keeps the empty string set before the
			// switch.
			switch (fieldNotes.SkyCondition) {
				case CNHV2SkyCondition.CNHV2SkyConditionCloudy:
					sSkyCondition = "Cloudy";
					break;
				case CNHV2SkyCondition.CNHV2SkyConditionFoggy:
					sSkyCondition = "Foggy";
					break;
				case CNHV2SkyCondition.CNHV2SkyConditionPartlyCloudy:
					sSkyCondition = "Partly Cloudy";
					break;
				case CNHV2SkyCondition.CNHV2SkyConditionPartlySunny:
					sSkyCondition = "Partly Sunny";
					break;
				case CNHV2SkyCondition.CNHV2SkyConditionRainy:
					sSkyCondition = "Rainy";
					break;
				case CNHV2SkyCondition.CNHV2SkyConditionSnowy:
					sSkyCondition = "Snowy";
					break;
				case CNHV2SkyCondition.CNHV2SkyConditionSunny:
					sSkyCondition = "Sunny";
					break;
				case CNHV2SkyCondition.CNHV2SkyConditionUndefined:
					sSkyCondition = string.Empty;
					break;
				case CNHV2SkyCondition.CNHV2SkyConditionUnknown:
					sSkyCondition = "Unknown";
					break;
			}

			var sWindDirection = string.Empty;

			switch (fieldNotes.WindDirection) {
				case CNHV2WindDirection.CNHV2WindDirectionEast:
					sWindDirection = "East";
					break;
				case CNHV2WindDirection.CNHV2WindDirectionNorth:
					sWindDirection = "North";
					break;
				case CNHV2WindDirection.CNHV2WindDirectionNorthEast:
					sWindDirection = "Northeast";
					break;
				case CNHV2WindDirection.CNHV2WindDirectionNorthWest:
					sWindDirection = "Northwest";
					break;
				case CNHV2WindDirection.CNHV2WindDirectionSouth:
					sWindDirection = "South";
					break;
				case CNHV2WindDirection.CNHV2WindDirectionSouthEast:
					sWindDirection = "Southeast";
					break;
				case CNHV2WindDirection.CNHV2WindDirectionSouthWest:
					sWindDirection = "Southwest";
					break;
				case CNHV2WindDirection.CNHV2WindDirectionWest:
					sWindDirection = "West";
					break;
				case CNHV2WindDirection.CNHV2WindDirectionNone:
					sWindDirection = "None";
					break;
				case CNHV2WindDirection.CNHV2WindDirectionUndefined:
					sWindDirection = string.Empty;
					break;
				case CNHV2WindDirection.CNHV2WindDirectionUnknown:
					sWindDirection = "Unknown";
					break;
			}

			var sMoistureCond = string.Empty;

			switch (fieldNotes.MoistureCondition) {
				case CNHV2MoistureCondition.CNHV2MoistureConditionDry:
					sMoistureCond = "Dry";
					break;
				case CNHV2MoistureCondition.CNHV2MoistureConditionOptimal:
					sMoistureCond = "Optimal";
					break;
				case CNHV2MoistureCondition.CNHV2MoistureConditionVeryDry:
					sMoistureCond = "Very Dry";
					break;
				case CNHV2MoistureCondition.CNHV2MoistureConditionVeryWet:
					sMoistureCond = "Very Wet";
					break;
				case CNHV2MoistureCondition.CNHV2MoistureConditionWet:
					sMoistureCond = "Wet";
					break;
				case CNHV2MoistureCondition.CNHV2MoistureConditionUndefined:
					sMoistureCond = string.Empty;
					break;
				case CNHV2MoistureCondition.CNHV2MoistureConditionUnknown:
					sMoistureCond = "Unknown";
					break;
			}

			var sSoilType = string.Empty;

			switch (fieldNotes.SoilTexture) {
				case CNHV2SoilTexture.CNHV2SoilTextureClay:
					sSoilType = "Clay";
					break;
				case CNHV2SoilTexture.CNHV2SoilTextureClayLoam:
					sSoilType = "Clay Loam";
					break;
				case CNHV2SoilTexture.CNHV2SoilTextureLoam:
					sSoilType = "Loam";
					break;
				case CNHV2SoilTexture.CNHV2SoilTextureLoamySand:
					sSoilType = "Loamy Sand";
					break;
				case CNHV2SoilTexture.CNHV2SoilTextureSand:
					sSoilType = "Sand";
					break;
				case CNHV2SoilTexture.CNHV2SoilTextureSandyClay:
					sSoilType = "Sandy Clay";
					break;
				case CNHV2SoilTexture.CNHV2SoilTextureSandyClayLoam:
					sSoilType = "Sandy Clay Loam";
					break;
				case CNHV2SoilTexture.CNHV2SoilTextureSandyLoam:
					sSoilType = "Sandy Loam";
					break;
				case CNHV2SoilTexture.CNHV2SoilTextureSilt:
					sSoilType = "Silt";
					break;
				case CNHV2SoilTexture.CNHV2SoilTextureSiltClayLoam:
					sSoilType = "Silty Clay Loam";
					break;
				case CNHV2SoilTexture.CNHV2SoilTextureSiltLoam:
					sSoilType = "Silt Loam";
					break;
				case CNHV2SoilTexture.CNHV2SoilTextureSiltyClay:
					sSoilType = "Silty Clay";
					break;
				case CNHV2SoilTexture.CNHV2SoilTextureUndefined:
					sSoilType = string.Empty;
					break;
				case CNHV2SoilTexture.CNHV2SoilTextureUnknown:
					sSoilType = "Unknown";
					break;
			}

			var sCropResidue = string.Empty;

			switch (fieldNotes.CropResidue) {
				case CNHV2CropResidue.CNHV2CropResidueHigh:
					sCropResidue = "High";
					break;
				case CNHV2CropResidue.CNHV2CropResidueMedium:
					sCropResidue = "Medium";
					break;
				case CNHV2CropResidue.CNHV2CropResidueLow:
					sCropResidue = "Low";
					break;
				case CNHV2CropResidue.CNHV2CropResidueNone:
					sCropResidue = "None";
					break;
				case CNHV2CropResidue.CNHV2CropResidueUndefined:
					sCropResidue = string.Empty;
					break;
				case CNHV2CropResidue.CNHV2CropResidueUnknown:
					sCropResidue = "Unknown";
					break;
			}

			var sSoilCondition = string.Empty;

			switch (fieldNotes.SoilCondition) {
				case CNHV2SoilCondition.CNHV2SoilConditionCloddy:
					sSoilCondition = "Cloddy";
					break;
				case CNHV2SoilCondition.CNHV2SoilConditionCrust:
					sSoilCondition = "Crust";
					break;
				case CNHV2SoilCondition.CNHV2SoilConditionFine:
					sSoilCondition = "Fine";
					break;
				case CNHV2SoilCondition.CNHV2SoilConditionMedium:
					sSoilCondition = "Medium";
					break;
				case CNHV2SoilCondition.CNHV2SoilConditionUndefined:
					sSoilCondition = string.Empty;
					break;
				case CNHV2SoilCondition.CNHV2SoilConditionUnknown:
					sSoilCondition = "Unknown";
					break;
			}

			// Notes are built as fixed labelled lines, then a blank line, then the five free-text
			// notes one per line, empty ones included. ObservationTime is converted by string
			// concatenation, so its text follows the current culture. Crop residue and soil
			// condition appear only here and are not stored as user properties.
			var sNotes = string.Empty;

			sNotes += "Observation Time: "		+ fieldNotes.ObservationTime	+ Environment.NewLine;
			sNotes += "Crop Residue: "			+ sCropResidue					+ Environment.NewLine;
			sNotes += "Soil Condition: "		+ sSoilCondition				+ Environment.NewLine;
			sNotes += "Spray Tip Name: "		+ fieldNotes.SprayTipName		+ Environment.NewLine;
			sNotes += "Spray Tip SUID: "		+ fieldNotes.SprayTipSUID		+ Environment.NewLine;
			sNotes += Environment.NewLine;
			sNotes += fieldNotes.Note1			+ Environment.NewLine;
			sNotes += fieldNotes.Note2			+ Environment.NewLine;
			sNotes += fieldNotes.Note3			+ Environment.NewLine;
			sNotes += fieldNotes.Note4			+ Environment.NewLine;
			sNotes += fieldNotes.Note5			+ Environment.NewLine;

			regionLoader.Region.Notes = sNotes;

			// The stored wind speed is divided by 1000 and multiplied by 3600, so 5 becomes 18.
			// The result is what the WindSpeed property receives.
			var dWindSpeed = fieldNotes.WindSpeed;

			dWindSpeed /= 1000;
			dWindSpeed *= 3600;

			// Humidity is written only when it lies in the range 0 to 100 inclusive, so -1 or 101
			// leaves the property out.
			if (fieldNotes.Humidity >= 0 && fieldNotes.Humidity <= 100) {
				regionLoader.Region.UserProperties.Create("Humidity", string.Empty, fieldNotes.Humidity.ToString(CultureInfo.InvariantCulture));
			}

			if (IsConditionValid(fieldNotes.Temperature)) {
				regionLoader.Region.UserProperties.Create("AirTemperature",	string.Empty, fieldNotes.Temperature.ToString(CultureInfo.InvariantCulture));
			}

			if (IsConditionValid(sSkyCondition)) {
				regionLoader.Region.UserProperties.Create("SkyConditions",	string.Empty, sSkyCondition);
			}
		
			if (IsConditionValid(sMoistureCond)) {
				regionLoader.Region.UserProperties.Create("SoilMoisture",		string.Empty, sMoistureCond);
			}
			
			if (IsConditionValid(sSoilType)) {
				regionLoader.Region.UserProperties.Create("SoilType",		string.Empty, sSoilType);
			}

			if (IsConditionValid(sWindDirection)) {
				regionLoader.Region.UserProperties.Create("WindDirection",	string.Empty, sWindDirection);
			}

			if (IsConditionValid(dWindSpeed)) {
				regionLoader.Region.UserProperties.Create("WindSpeed",		string.Empty, dWindSpeed.ToString(CultureInfo.InvariantCulture));
			}
		}

		private bool IsConditionValid(string condition) {
			return true;
		}

		private bool IsConditionValid(double condition) {
			return true;
		}

		//-------------------------------------------------------------------------------
		protected void ImportRegionData_VehiclePerformance(IfoRegionLoader regionLoader, IfoMachineUse foVehicleUse)
		{
			// Adds the fuel used in work, out of work and while roading for every vehicle
			// performance dataset into the TotalFuel user property. Each pass reads TotalFuel
			// back, so the values accumulate: datasets giving 10+2+1 and 5+0+0 leave "18". A
			// missing property counts as 0, and any TotalFuel already on the region is the
			// starting value.
			foreach (var ds in _task.GetVehiclePerformanceDatasets()) {
				var totalFuel = regionLoader.Region.UserProperties.GetDouble("TotalFuel") ?? 0;
				
				totalFuel += ds.GetProperty<double>(CNHV2PropertyType.CNHV2PropertyTypeFuelUsedInWork) ?? 0;
				totalFuel += ds.GetProperty<double>(CNHV2PropertyType.CNHV2PropertyTypeFuelUsedOutofWork) ?? 0;
				totalFuel += ds.GetProperty<double>(CNHV2PropertyType.CNHV2PropertyTypeFuelUsedRoading) ?? 0;

				regionLoader.Region.UserProperties.Assign("TotalFuel", totalFuel.ToString(CultureInfo.InvariantCulture));
			}
		}
		
		//-------------------------------------------------------------------------------
		protected virtual IEnumerable<ICNHV2Dataset> GetDatasets(ICNHV2Task task) {
			// Decides which datasets ImportDatasets groups. Marker logs are left out here.
			// ImportDatasets sets region flags only from marker-log samples inside its groups, so
			// only an override that keeps marker logs makes flags appear.
			return _task.DatasetCollection.Cast<ICNHV2Dataset>().Where(o => o.Type != CNHV2DatasetType.CNHV2DatasetTypeMarkerLog);
		}

		//-------------------------------------------------------------------------------
		internal virtual bool PointEngaged(IGrouping<uint, CNHSample> sampleGrouping) {
			// A site counts as engaged when any sample sharing that ID is in work, even if other
			// datasets report the same point as out of work.
			return sampleGrouping.Any(s => s.Sample.WorkStatus == CNHV2WorkStatusType.CNHV2WorkStatusTypeInWork);
		}

		//-------------------------------------------------------------------------------
		internal void ImportDatasets(IfoRegionLoader loader, FODMCallback callback, Action<IEnumerable<CNHSample>> processSample = null)
		{
			// Adds the region's sites and loads their sensor values. These four value objects are
			// reused for every site, and each group reloads them from its first sample before
			// AddFCDSite reads them. With spatial data the order per site is: reset sensor uses,
			// run the shared loaders, run processSample, then Update. That order lets
			// processSample read values such as FuelUsed that were loaded earlier for the same
			// site.
			var samplingInterval = Helper.UOM.GetUOMValue(MPS_UOM_Units.U_SECONDS, MPS_UOM_Units.U_NONE);
			var distance = Helper.UOM.GetUOMValue(MPS_UOM_Units.U_FEET, MPS_UOM_Units.U_NONE);
			var width = Helper.UOM.GetUOMValue(MPS_UOM_Units.U_FEET, MPS_UOM_Units.U_NONE);
			var elevation = Helper.UOM.GetUOMValue(MPS_UOM_Units.U_FEET, MPS_UOM_Units.U_NONE);
			Helper.UOM.GetUOMValue(MPS_UOM_Units.U_BUSHEL, MPS_UOM_Units.U_SECONDS);
			Helper.UOM.GetUOMValue(MPS_UOM_Units.U_PERCENT, MPS_UOM_Units.U_NONE);

			var startTime = GetUTC(_task.TaskStartTime);
			var endTime = startTime + _task.InWorkTime + _task.OutOfWorkTime;

			if (_task.HasSpatialData) {
				// Samples are paired with their dataset and grouped by sample ID across all
				// datasets. A harvest sample with ID 7 and a vehicle performance sample with ID 7
				// form one group and one site. The query is deferred and runs when it is
				// enumerated.
				var sampleGroups = from dataset in GetDatasets(_task)
							from datasetSample in dataset.DatasetSampleCollection.Cast<ICNHV2DatasetSample>()
							let pair = new CNHSample { Dataset = dataset, Sample = datasetSample }
							group pair by pair.Sample.ID into pairGroup
							select pairGroup;

				foreach (var sampleGroup in sampleGroups) {
					// Position, time, heading, interval, distance, width and elevation come from
					// the first sample in the group only. The other samples contribute sensor
					// values.
					var firstSample		= sampleGroup.First().Sample;
					var timestamp		= GetUTC(firstSample.Timestamp);

					var state = FODM_MappableStates.FODM_MPS_MappingOn;
					var engaged = PointEngaged(sampleGroup);

					samplingInterval.LoadValue(firstSample.SamplingInterval, MPS_UOM_Units.U_SECONDS);
					distance.LoadValue(firstSample.Distance, MPS_UOM_Units.U_FEET);
					width.LoadValue(firstSample.Width, MPS_UOM_Units.U_FEET);
					elevation.LoadValue(firstSample.Elevation, MPS_UOM_Units.U_FEET);

					// When AddFCDSite returns false, the group's flags and sensor values are
					// skipped and no Update happens. The progress step below still counts the
					// group.
					if (loader.AddFCDSite(firstSample.Longitude, firstSample.Latitude, timestamp, state,
						engaged, firstSample.Heading,
						samplingInterval, distance, width, elevation)) {

						foreach (var info in sampleGroup) {
							if (info.Dataset.Type == CNHV2DatasetType.CNHV2DatasetTypeMarkerLog) {
								var sHostKey = Helper.GetAttribute<string>(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeMarkerSUID, "");
								var sFlag = Helper.GetAttribute<string>(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeMarkerName, "");

								loader.SetFlag(sHostKey, sFlag);
							}
						}

						// Helper.Reset runs on the region's sensor uses before each site's loads,
						// so the order reset, load, Update must be kept.
						Helper.Reset(loader.Region.SensorUses);

						ImportGpsSampleData(loader, sampleGroup);
						ImportVehiclePerformance(loader, sampleGroup);
						ImportExtendedVehiclePerformance(loader, sampleGroup);
						ImportMachineIdleEvents(loader, sampleGroup);
						ImportTransportEvents(loader, sampleGroup);

						if (processSample != null) {
							processSample(sampleGroup);
						}

						loader.Update();
					}

					callback.Increment(1);
				}

				// After running through all datasets, check for just one sample group
				if (sampleGroups.Count() == 1) {
					// With exactly one group, a second site is added at the task's end time. It
					// sits at longitude and latitude 0, is engaged, and uses the interval,
					// distance, width and elevation values still held from that group. This extra
					// site does not advance the callback.
					if (loader.AddFCDSite(0.0, 0.0, endTime, FODM_MappableStates.FODM_MPS_MappingOn, true, 0.0,
							 samplingInterval, distance, width, elevation)) {
						Helper.Reset(loader.Region.SensorUses);
						loader.Update();
					}
				}

			} else {
				// Only add FCD site start & end times
				samplingInterval.LoadValue(0.0, MPS_UOM_Units.U_SECONDS);
				distance.LoadValue(0.0, MPS_UOM_Units.U_FEET);
				width.LoadValue(0.0, MPS_UOM_Units.U_FEET);
				elevation.LoadValue(0.0, MPS_UOM_Units.U_FEET);

				// Both sites sit at longitude and latitude 0 with zero measurements. The callback
				// steps once per site, which matches the progress total of 2 set for tasks without
				// spatial data.
				if (loader.AddFCDSite(0.0, 0.0, startTime, FODM_MappableStates.FODM_MPS_MappingOn, true, 0.0, 
							samplingInterval, distance, width, elevation)) {
					loader.Update();
				}
				callback.Increment(1);

				// Add FCD site to denote end time, in case harvester used to prep field or haul before/after task
				if (loader.AddFCDSite(0.0, 0.0, endTime, FODM_MappableStates.FODM_MPS_MappingOn, true, 0.0,
							samplingInterval, distance, width, elevation)) {
					loader.Update();
				}
				callback.Increment(1);
			}
		}

		//-------------------------------------------------------------------------------
		private void ImportRegionCottonHarvest(IfoSummaryLoader3 loader, IfoRegionLoader regionLoader, FODMCallback callback)
		{
			// First takes the first dataset typed Cotton and throws InvalidOperationException if
			// there is none, so this importer needs the task to have one. Totals go on the link
			// between the product and the basket when the picker has a basket container use.
			// Otherwise they go on the product use itself.
			var cottonDataset = Helper.AsEnumerable(_task.DatasetCollection).First(o => o.Type == CNHV2DatasetType.CNHV2DatasetTypeCotton);
			var commodity = GetCommodity(loader, _cropType);
			var productUse = regionLoader.AddProductUse(commodity);
			var qTotals = productUse.QuantityTotals;
			var aTotals = productUse.AreaTotals;
			var rTotals = productUse.RateTotals;

			var cottonPicker = GetMachine(loader, "CottonPicker", "CottonPicker", SetupCottonPicker);

			regionLoader.AddMachineUse(cottonPicker);

			var containerUse = regionLoader.Region.ContainerUses[cottonPicker.Key + "/Basket"];
			
			if (containerUse != null) {
				var cpu = regionLoader.LinkProductToContainer(productUse, containerUse, 1.0);

				qTotals = cpu.QuantityTotals;
				aTotals = cpu.AreaTotals;
				rTotals = cpu.RateTotals;
			}

			// The user-entered mass is preferred. The measured summary is used only when the user
			// value is missing or exactly 0. With 12000 lb over 40 acres the rate is 300 lb per
			// acre; zero area gives a rate of 0 instead of dividing by zero.
			var dTotalYield   = cottonDataset.GetProperty<double>(CNHV2PropertyType.CNHV2PropertyTypeUserEnteredCottonMassSummary) ?? 0;
			if (dTotalYield == 0.0) {
				dTotalYield = cottonDataset.GetProperty<double>(CNHV2PropertyType.CNHV2PropertyTypeCottonMassSummary) ?? 0;
			}
			var dTotalArea    = _task.AreaSummary;
			var dAverageYield = (dTotalArea != 0 ? dTotalYield / dTotalArea : 0);

			qTotals.Reported.LoadValue(dTotalYield, MPS_UOM_Units.U_LBM);
			aTotals.Reported.LoadValue(dTotalArea,  MPS_UOM_Units.U_ACRES);
			rTotals.Reported.LoadValue(dAverageYield, MPS_UOM_Units.U_LBM, MPS_UOM_Units.U_ACRES);

			var sensorCottonFlow = regionLoader.Region.SensorUses[cottonPicker.Key + "/CottonFlow"];
			var sensorTurnout = regionLoader.Region.SensorUses[cottonPicker.Key + "/Turnout"];

			// Turnout is loaded once from the dataset property, not per sample, and the per-sample
			// loop below does not touch it.
			sensorTurnout.LoadValue(cottonDataset.GetProperty<double>(CNHV2PropertyType.CNHV2PropertyTypeCottonLintPercentage));

			// Without a CottonFlow sensor on the region, the samples are still imported, only
			// without cotton mass.
			if (sensorCottonFlow == null) {
				ImportDatasets(regionLoader, callback);
				return;
			}
			
			// For each site, the cotton dataset's sample in the group, if there is one, supplies
			// the cotton mass for the flow sensor. Groups without a cotton sample leave the sensor
			// unloaded for that site.
			ImportDatasets(regionLoader, callback, infos => {
				var info = infos.FirstOrDefault(s => s.Dataset == cottonDataset);

				if (info != null) {
					sensorCottonFlow.LoadValue(info.Sample.GetAttribute<double>(CNHV2AttributeType.CNHV2AttributeTypeCottonMass));
				}
			});
		}
		//-------------------------------------------------------------------------------
		private void SetupCottonPicker(IfoSummaryLoader3 loader, IfoMachine machine)
		{
			// Builds a Basket container and a Picker component. The picker carries a CottonFlow
			// sensor tied to the basket and a Turnout sensor with no container.
			// ImportRegionCottonHarvest looks these up as the machine key plus "/Basket",
			// "/CottonFlow" and "/Turnout", so the suffixes here must stay in step with it.
			var basket = loader.AddContainer(machine, "/Basket", "Basket", "Basket", Helper.UOM.GetUOMValue(MPS_UOM_Units.U_LBM, MPS_UOM_Units.U_NONE));
			var picker = loader.AddComponent(machine, "/Picker", "Picker", "Picker", Helper.UOM.GetUOM(MPS_UOM_Units.U_FEET, MPS_UOM_Units.U_NONE),
				0, 0, -5, 0, FODM_SourceModes.FODM_OffsetMode_Calculated, FODM_SourceModes.FODM_OffsetMode_Calculated);

			loader.AddSensor(picker, "/CottonFlow", "CottonFlow", "Mass Flow Rate", "CottonFlow",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_LBM, MPS_UOM_Units.U_SECONDS), false, true, null, basket);

			loader.AddSensor(picker, "/Turnout", "Turnout", "Turnout sensor", "Turnout",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_PERCENT, MPS_UOM_Units.U_NONE), false, false, null, null);
		}
		//-------------------------------------------------------------------------------
		private void ImportRegionGrainHarvest(IfoSummaryLoader3 loader, IfoRegionLoader regionLoader, FODMCallback callback)
		{
			// Grain and forage differ only in the dataset type passed on. Both use the "Harvester"
			// machine built by SetupHarvester, with its "/Flow" sensor.
			ImportRegionHarvest(CNHV2DatasetType.CNHV2DatasetTypeGrainHarvest, loader, regionLoader, callback);
		}
		//-------------------------------------------------------------------------------
		private void ImportRegionForage(IfoSummaryLoader3 loader, IfoRegionLoader regionLoader, FODMCallback callback)
		{
			ImportRegionHarvest(CNHV2DatasetType.CNHV2DatasetTypeForage, loader, regionLoader, callback);
		}
		//-------------------------------------------------------------------------------
		private void ImportRegionCaneHarvest(IfoSummaryLoader3 loader, IfoRegionLoader regionLoader, FODMCallback callback)
		{
			// Cane uses the same "Harvester" key but with SetupCaneHarvester. GetMachine runs a
			// setup only when the key is new, so within one summary the harvester's sensors come
			// from whichever of SetupHarvester and SetupCaneHarvester created it first.
			var harvester = GetMachine(loader, "Harvester", "Harvester", SetupCaneHarvester);
			regionLoader.AddMachineUse(harvester);

			var flowSensor = regionLoader.Region.SensorUses[harvester.Key + "/BulkFlow"];

			ImportRegionHarvest_Base(CNHV2DatasetType.CNHV2DatasetTypeCane, loader, regionLoader, callback, harvester, flowSensor);
		}
		//-------------------------------------------------------------------------------
		private void ImportRegionHarvest(CNHV2DatasetType harvestDatasetType, IfoSummaryLoader3 loader, IfoRegionLoader regionLoader, FODMCallback callback)
		{
			// Looks up the "/Flow" sensor that SetupHarvester adds. This works only if that setup
			// built the machine.
			var harvester = GetMachine(loader, "Harvester", "Harvester", SetupHarvester);
			regionLoader.AddMachineUse(harvester);

			var flowSensor = regionLoader.Region.SensorUses[harvester.Key + "/Flow"];

			ImportRegionHarvest_Base(harvestDatasetType, loader, regionLoader, callback, harvester, flowSensor);
		}
		//-------------------------------------------------------------------------------
		private void ImportRegionHarvest_Base(CNHV2DatasetType harvestDatasetType, IfoSummaryLoader3 loader, IfoRegionLoader regionLoader, FODMCallback callback, IfoMachine harvester, IfoSensorUse flowSensor)
		{
			// The first dataset of the given type supplies the summaries, and First throws if
			// there is none. Totals go on the bin link when a Bin container use exists, otherwise
			// on the product use. The user-entered wet yield is preferred unless it is missing or
			// 0. For example, 48000 lb over 80 acres gives 600 lb per acre, and zero area gives 0.
			var harvestDataset	= _task.DatasetCollection.Cast<ICNHV2Dataset>().First(o => o.Type == harvestDatasetType);
			var commodity		= GetCommodity(loader, _cropType);
			var productUse		= regionLoader.AddProductUse(commodity);
			var qTotals			= productUse.QuantityTotals;
			var aTotals			= productUse.AreaTotals;
			var rTotals			= productUse.RateTotals;
			var moistureSensor	= regionLoader.Region.SensorUses[harvester.Key + "/Moisture"];

			var specificConsumptionSensor = regionLoader.Region.SensorUses[harvester.Key + "/SpecificConsumption"];
			var headerOffsetSensor = regionLoader.Region.SensorUses[harvester.Key + "/HeaderOffset"];

			var containerUse = regionLoader.Region.ContainerUses[harvester.Key + "/Bin"];
			
			if (containerUse != null) {
				var cpu			= regionLoader.LinkProductToContainer(productUse, containerUse, 1.0);
				qTotals			= cpu.QuantityTotals;
				aTotals			= cpu.AreaTotals;
				rTotals			= cpu.RateTotals;
			}

			var dTotalYield		= harvestDataset.GetProperty<double>(CNHV2PropertyType.CNHV2PropertyTypeUserEnteredYieldWetSummary) ?? 0;

			if (dTotalYield == 0.0) {
				dTotalYield		= harvestDataset.GetProperty<double>(CNHV2PropertyType.CNHV2PropertyTypeYieldWetSummary) ?? 0;
			}

			
			var dTotalArea		= _task.AreaSummary;
			var dAverageYield	= (dTotalArea != 0 ? dTotalYield / dTotalArea : 0);

			qTotals.Reported.LoadValue(dTotalYield,	   MPS_UOM_Units.U_LBM);
			aTotals.Reported.LoadValue(dTotalArea,	   MPS_UOM_Units.U_ACRES);
			rTotals.Reported.LoadValue(dAverageYield,  MPS_UOM_Units.U_LBM, MPS_UOM_Units.U_ACRES);

			// Average moisture is stored only when it is non-zero. A value of 0, or a missing
			// value, leaves the moisture totals untouched.
			var dAverageMoisture = harvestDataset.GetProperty<double>(CNHV2PropertyType.CNHV2PropertyTypeAverageMoistureSummary) ?? 0;

			if (dAverageMoisture != 0) {
				moistureSensor.ValueTotals().Reported.LoadValue(dAverageMoisture, MPS_UOM_Units.U_PERCENT);
			}

			// Per site, only the harvest dataset's sample in the group feeds the flow, moisture,
			// specific consumption and header offset sensors. Samples from other datasets in the
			// group are handled by the shared loaders in ImportDatasets.
			ImportDatasets(regionLoader, callback, infos => {
				var info = infos.FirstOrDefault(s => s.Dataset == harvestDataset);

				if (info != null) {
					flowSensor.LoadValue(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeSampleCropFlow, 1.0);
					moistureSensor.LoadValue(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeMoisture, 1.0);

					if (harvestDatasetType == CNHV2DatasetType.CNHV2DatasetTypeCane) {

						moistureSensor.SetBoolPropertyIfTrue("HasData", true);

						// ImportVehiclePerformance has already loaded FuelUsed for this site,
						// because ImportDatasets calls it before processSample. FuelUsed holds
						// fuel per hour, so multiplying by the interval and dividing by 3600 gives
						// the fuel for this interval, while flow times interval gives the crop.
						// With 36 per hour, a flow of 20 per second and a 1 s interval: 0.01 / 20
						// = 0.0005.
						var fuelUsedSensor = regionLoader.Region.SensorUses["VehiclePerformance/FuelUsed"];
						var flow = info.Sample.GetAttribute<double>(CNHV2AttributeType.CNHV2AttributeTypeSampleCropFlow);
						var samplingInterval = info.Sample.SamplingInterval;
						if (fuelUsedSensor != null && fuelUsedSensor.Value != null && fuelUsedSensor.Value.Value.IsFinitePositive()
							&& flow.IsFinitePositive()) {
							var fuelUsed = (fuelUsedSensor.Value.Value * samplingInterval) / 3600;
							var cropAmount = flow * samplingInterval;
							specificConsumptionSensor.LoadValue(fuelUsed / cropAmount);
						}
					}

					// HeaderOffset is looked up once before the loop and can be null, so it is
					// checked before each load.
					if (headerOffsetSensor != null) {
						headerOffsetSensor.LoadValue(CalcHeaderOffset(info.Sample));
					}
				}
			});
		}

		//-------------------------------------------------------------------------------
		private double CalcHeaderOffset(ICNHV2DatasetSample sample) {
			// Finds how far the guidance point lies from the middle of the swath. Both edge points
			// are projected with the guidance point as origin, and equal distances (to 3 decimals)
			// mean no offset. Otherwise the offset is the distance from the origin to the midpoint
			// of the edges, signed by comparing directions rounded to 2 decimals. Example: left
			// edge at (-4, 0) and right edge at (2, 0) give lengths 4 and 2 and midpoint (-1, 0);
			// the midpoint's direction equals the left edge's, so the result is -1.
			var headerOffset = 0.0;

			//Create Rectangle
			var p1Lat = sample.LeftEdgeLatitude;
			var p1Lon = sample.LeftEdgeLongitude;
			var p3Lat = sample.RightEdgeLatitude;
			var p3Lon = sample.RightEdgeLongitude;

			//Find location of main guidance
			var mainLat = sample.Latitude;
			var mainLon = sample.Longitude;

			//Calculate offset Values
			var x1 = 0.0;
			var y1 = 0.0;
			var x3 = 0.0;
			var y3 = 0.0;

			Helper.Factory.ProjectLLtoXY(mainLon, mainLat, p1Lon, p1Lat, ref x1, ref y1);
			Helper.Factory.ProjectLLtoXY(mainLon, mainLat, p3Lon, p3Lat, ref x3, ref y3);

			//Calculate lengths
			var len1 = Math.Sqrt(x1 * x1 + y1 * y1);
			len1 = Math.Round(len1, 3);

			var len3 = Math.Sqrt(x3 * x3 + y3 * y3);
			len3 = Math.Round(len3, 3);

			//If the lengths are the same, main guidance is in the center of the vehicle. (No offset)
			if (len1 == len3) {
				return 0.0;
			}

			//Find Midpoint of offset values
			var pMidx = (x1 + x3) / 2.0;
			pMidx = Math.Round(pMidx, 3);

			var pMidy = (y1 + y3) / 2.0;
			pMidy = Math.Round(pMidy, 3);

			//Calculate offset
			var pLength = Math.Sqrt(pMidx * pMidx + pMidy * pMidy);
			pLength = Math.Round(pLength, 3);
			var pAngle1 = Math.Atan2(y1, x1);
			var pAngle3 = Math.Atan2(y3, x3);
			var pAngleOffset = Math.Atan2(pMidy, pMidx);

			var dAngle1 = Math.Round(pAngle1, 2);
			var dAngle3 = Math.Round(pAngle3, 2);
			var dAngle4 = Math.Round(pAngleOffset, 2);

			// Both edges in the same direction means the guidance point lies outside the swath.
			// The sign then depends on whether the left edge is farther away than the midpoint. If
			// no direction matches, the offset stays 0.
			if (dAngle1 == dAngle3) {
				headerOffset = len1 > pLength ? -pLength : pLength;
			}
			else if (dAngle1 == dAngle4) {
				headerOffset = -pLength;
			}
			else if (dAngle3 == dAngle4) {
				headerOffset = pLength;
			}

			return Math.Round(headerOffset, 2);
		}
		//-------------------------------------------------------------------------------
		private void SetupHarvester(IfoSummaryLoader3 loader, IfoMachine machine)
		{
			// Adds the common bin, separator and sensors, then the "/Flow" sensor on the
			// separator, tied to the bin, which ImportRegionHarvest looks up.
			IfoContainer	bin;
			IfoComponent	separator;

			SetupHarvester_Base(loader, machine, out bin, out separator);
			
			loader.AddSensor(separator, "/Flow", "Flow", "", "Flow",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_LBM, MPS_UOM_Units.U_SECONDS), false, true, null, bin);
		}

		//-------------------------------------------------------------------------------
		private void SetupCaneHarvester(IfoSummaryLoader3 loader, IfoMachine machine)
		{
			// Same as SetupHarvester, except that the flow sensor is "/BulkFlow", the key
			// ImportRegionCaneHarvest looks up.
			IfoContainer	bin;
			IfoComponent	separator;

			SetupHarvester_Base(loader, machine, out bin, out separator);
			
			loader.AddSensor(separator, "/BulkFlow", "BulkFlow", "", "BulkFlow",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_LBM, MPS_UOM_Units.U_SECONDS), false, true, null, bin);
		}
		//-------------------------------------------------------------------------------
		private void SetupHarvester_Base(IfoSummaryLoader3 loader, IfoMachine machine, out IfoContainer container, out IfoComponent component)
		{
			// Adds the "/Bin" container and the "/Seperator" component with a Moisture sensor.
			// SpecificConsumption is added only when the summary already has the
			// "VehiclePerformance/FuelUsed" sensor. ImportRegion creates that sensor before
			// processRegion runs when the task has vehicle performance datasets. HeaderOffset is
			// always added.
			container = loader.AddContainer(machine, "/Bin", "Harvest Bin", "", Helper.UOM.GetUOMValue(MPS_UOM_Units.U_LBM, MPS_UOM_Units.U_NONE));
			component = loader.AddComponent(machine, "/Seperator", "Seperator", "", Helper.UOM.GetUOM(MPS_UOM_Units.U_FEET, MPS_UOM_Units.U_NONE),
				0, 0, -5, 0, FODM_SourceModes.FODM_OffsetMode_Calculated, FODM_SourceModes.FODM_OffsetMode_Calculated);

			loader.AddSensor(component, "/Moisture", "Moisture", "", "Moisture",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_PERCENT, MPS_UOM_Units.U_NONE), false, true, null, null);


			if (loader.Summary.Sensors["VehiclePerformance/FuelUsed"] != null)
				Helper.AddSensorWithNULL(loader, component, "/SpecificConsumption", "SpecificConsumption", "", "SpecificConsumption",
					Helper.UOM.GetUOMValue(MPS_UOM_Units.U_GALLON, MPS_UOM_Units.U_LBM), false, true, null, null);

			Helper.AddSensorWithNULL(loader, component, "/HeaderOffset", "Header Offset", "", "HeaderOffset",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_FEET, MPS_UOM_Units.U_NONE), false, true, null, null, -100);
		}
		//-------------------------------------------------------------------------------
		private void ImportRegionApplication(IfoSummaryLoader3 loader, IfoRegionLoader regionLoader, FODMCallback callback)
		{
			// The subsection flag is set first, because SetupApplicator reads it when GetMachine
			// runs it just below. The applicator machine exists only with spatial data, and its
			// key is the task SUID, so each task gets its own applicator and tanks. For each
			// application dataset the product, commodity and totals are then added. The callback
			// passed to ImportDatasets fills the rate and planting sensors for each site.
			_bTaskHasSubSections = Helper.GetApplicationDatasets(_task).Any(
					ds => Helper.AsEnumerable(ds.DatasetSampleCollection).Any(s => Helper.AsEnumerable(s.SampleSubSectionCollection).Any(ss => HasValidApplicationRate(ss))));

			IfoMachine applicator = null;
			if (_task.HasSpatialData) {
				applicator = GetMachine(loader, _task.SUID, "Applicator", SetupApplicator);
				regionLoader.AddMachineUse(applicator);
			}

			var datasets = Helper.GetApplicationDatasets(_task);
			foreach (var dataset in datasets)
			{
				var nDatasetId = dataset.ID;
				var cropType = _cropType;
				// GetProduct may replace cropType with the crop of the card's product, and the
				// commodity below then follows that crop rather than the task's crop. Datasets
				// whose product cannot be found or made are skipped entirely.
				var product = GetProduct(loader, dataset, ref cropType);

				if (product == null) {
					continue;
				}

				var commodity = GetCommodity(loader, cropType);
				if (commodity != null) {
					regionLoader.AddProductUse(commodity);
				}

				var dDsTotalApplied = dataset.GetProperty<double>(CNHV2PropertyType.CNHV2PropertyTypeAmountApplied) ?? 0.0;
				var dDsTotalArea = dataset.GetProperty<double>(CNHV2PropertyType.CNHV2PropertyTypeAreaApplied) ?? 0.0;

				//Correct application total units in case the product is measured in thousands
				if (product.AppUOM.Numerator == MPS_UOM_Units.U_THOUSAND) {
					// For example, 32.5 becomes 32500.
					dDsTotalApplied *= 1000.0;
				}

				// There is one product use per product key, so a second dataset with the same
				// product reuses it. When a tank container use exists, the link's totals are set
				// to this dataset's values. Without one, the values are added to the product use,
				// so two datasets of 100 and 50 give 150.
				var uProduct = regionLoader.Region.ProductUses[product.Key];
				if (uProduct == null) {
					uProduct = regionLoader.AddProductUse(product);
					uProduct.AreaTotals.Reported.Unit = MPS_UOM_Units.U_ACRES;
				}
				
				IfoContainerUse container = null;
				if (applicator != null) {
					container = regionLoader.Region.ContainerUses[applicator.Key + "/Tank" + nDatasetId];
				}

				if (container != null) {
					var cpu = regionLoader.LinkProductToContainer(uProduct, container, 1.0);
					cpu.QuantityTotals.Reported.Value = dDsTotalApplied;
					cpu.AreaTotals.Reported.Unit = MPS_UOM_Units.U_ACRES;
					cpu.AreaTotals.Reported.Value = dDsTotalArea;
				} else {
					uProduct.QuantityTotals.Reported.Value += dDsTotalApplied;
					uProduct.AreaTotals.Reported.Value += dDsTotalArea;
				}
			}

			// Only the applicator path loads values. Without spatial data there is no applicator,
			// and this callback does nothing. Each application-rate sample in the group is handled
			// under its dataset ID.
			ImportDatasets(regionLoader, callback, infos => {
				if (applicator != null) {

					var applicationinfos = infos.Where(s => s.Dataset.Type == CNHV2DatasetType.CNHV2DatasetTypeAppRate);

					foreach (var info in applicationinfos) {

						var nDatasetId = info.Dataset.ID;
						var sDatasetId = applicator.Key + Helper.GetKey(nDatasetId);
						var sensors = regionLoader.Region.SensorUses;

						// The product is looked up again for each sample, and datasets without a
						// product are skipped here, just as SetupApplicator gave them no tank.
						var product = GetProduct(loader, info.Dataset);

						if (product != null) {

							// Datasets without the PlantRate flag, that is non-seed products, get
							// the whole-dataset Rate and TargetRate sensors. Seed datasets are
							// loaded per section below.
							if (!DatasetHasFlag(nDatasetId, DatasetFlags.DatasetFlag_PlantRate)) {
								sensors.LoadValue(sDatasetId + "/Rate",			info.Sample, CNHV2AttributeType.CNHV2AttributeTypeApplicationRate);
								sensors.LoadValue(sDatasetId + "/TargetRate",	info.Sample, CNHV2AttributeType.CNHV2AttributeTypeTargetRate);
							}

							// DatasetFlag_Any matches any set bit, so generic datasets, whose
							// flags stay 0, never enter the section loop. Sections are numbered
							// from 1 in collection order. A key is made of the applicator key, the
							// dataset key, the section key and, when used, the subsection key.
							// These must match the keys SetupSeedApplicator built in the same
							// order.
							if (DatasetHasFlag(nDatasetId, DatasetFlags.DatasetFlag_Any) && info.Sample.SampleSectionCollection != null) {
								var nSlaveSectionId = 1;

								foreach (ICNHV2SampleSection section in Helper.AsEnumerable(info.Sample.SampleSectionCollection))
								{
									if (DatasetHasFlag(nDatasetId, DatasetFlags.DatasetFlag_PlantRate)) {
										var dSeedAppliedRate = 0.0;
										var dSpacing = 0.0;
										GetCalculatedRates(info, section, out dSeedAppliedRate, out dSpacing);
										sDatasetId = applicator.Key + Helper.GetKey(info.Dataset.ID) + Helper.GetKey(nSlaveSectionId);

										sensors.LoadValue(sDatasetId + "/SeedAppliedRate_VM", dSeedAppliedRate);
										
									}

									// The same three-part test as in SetupSeedApplicator decides
									// whether sensors sit on subsections or on the section, so
									// both sides use the same key level.
									if (section.SampleSubSectionCollection != null && section.SampleSubSectionCollection.Count > 0 && _bTaskHasSubSections) {

										var nSlaveSubSectionId = 1;
										var subSections = Helper.AsEnumerable(section.SampleSubSectionCollection);

										foreach (var subSection in subSections) {
											sDatasetId = applicator.Key + Helper.GetKey(info.Dataset.ID) + Helper.GetKey(nSlaveSectionId) + Helper.GetKey(nSlaveSubSectionId);

											if (DatasetHasFlag(nDatasetId, DatasetFlags.DatasetFlag_PlantRate)) {
												double dSeedAppliedRate = 0;
												double dSpacing = 0;
												GetCalculatedRates(info, subSection, out dSeedAppliedRate, out dSpacing);

												sensors.LoadValue(sDatasetId + "/SeedAppliedRate",	dSeedAppliedRate);
												sensors.LoadValue(sDatasetId + "/SeedTargetRate",	subSection, CNHV2AttributeType.CNHV2AttributeTypeTargetRate);
												sensors.LoadValue(sDatasetId + "/SeedSpacingView",	dSpacing);
											}
											
											if (DatasetHasFlag(nDatasetId, DatasetFlags.DatasetFlag_SeedSense)) {
												sensors.LoadValue(sDatasetId + "/Singulation",		subSection, CNHV2AttributeType.CNHV2AttributeTypeSingulationPercentage);
												sensors.LoadValue(sDatasetId + "/Skips",			subSection, CNHV2AttributeType.CNHV2AttributeTypeSkipsPercentage);
												sensors.LoadValue(sDatasetId + "/Doubles",			subSection, CNHV2AttributeType.CNHV2AttributeTypeMultiplesPercentage);
												sensors.LoadValue(sDatasetId + "/SpacingCV",		subSection, CNHV2AttributeType.CNHV2AttributeTypeCoefficientOfVariation);
											}
											
											if (DatasetHasFlag(nDatasetId, DatasetFlags.DatasetFlag_DownForce)) {
												// DownForce and NetAppForce are loaded with the
												// scale and offset constants declared at the top of
												// the class. The two percentages are loaded without
												// a scale argument.
												sensors.LoadValue(sDatasetId + "/DownForce",		subSection, CNHV2AttributeType.CNHV2AttributeTypeDownForce,		_downForceConv, 0.0);
												sensors.LoadValue(sDatasetId + "/NetAppForce",		subSection, CNHV2AttributeType.CNHV2AttributeTypeDownForceMargin, _netAppForceConv, _netAppForceOffset);
												sensors.LoadValue(sDatasetId + "/GroundContact",	subSection, CNHV2AttributeType.CNHV2AttributeTypeGroundContactPercentage);
												sensors.LoadValue(sDatasetId + "/RowUnitRide",		subSection, CNHV2AttributeType.CNHV2AttributeTypeRowUnitRidePercentage);
											}

											nSlaveSubSectionId++;
										}
									} else {
										sDatasetId = applicator.Key + Helper.GetKey(info.Dataset.ID) + Helper.GetKey(nSlaveSectionId);

										if (DatasetHasFlag(nDatasetId, DatasetFlags.DatasetFlag_PlantRate)) {
											var dSeedAppliedRate = 0.0;
											var dSpacing = 0.0;
											GetCalculatedRates(info, section, out dSeedAppliedRate, out dSpacing);
											sensors.LoadValue(sDatasetId + "/SeedAppliedRate", dSeedAppliedRate);
											sensors.LoadValue(sDatasetId + "/SeedTargetRate", section, CNHV2AttributeType.CNHV2AttributeTypeTargetRate);
											sensors.LoadValue(sDatasetId + "/SeedSpacingView", dSpacing);
										}
										
										if (DatasetHasFlag(nDatasetId, DatasetFlags.DatasetFlag_SeedSense)) {
											sensors.LoadValue(sDatasetId + "/Singulation",	section, CNHV2AttributeType.CNHV2AttributeTypeSingulationPercentage);
											sensors.LoadValue(sDatasetId + "/Skips",		section, CNHV2AttributeType.CNHV2AttributeTypeSkipsPercentage);
											sensors.LoadValue(sDatasetId + "/Doubles",		section, CNHV2AttributeType.CNHV2AttributeTypeMultiplesPercentage);
											sensors.LoadValue(sDatasetId + "/SpacingCV",	section, CNHV2AttributeType.CNHV2AttributeTypeCoefficientOfVariation);
										}
										
										if (DatasetHasFlag(nDatasetId, DatasetFlags.DatasetFlag_DownForce)) {
											sensors.LoadValue(sDatasetId + "/DownForce",		section, CNHV2AttributeType.CNHV2AttributeTypeDownForce,		_downForceConv, 0.0);
											sensors.LoadValue(sDatasetId + "/NetAppForce",		section, CNHV2AttributeType.CNHV2AttributeTypeDownForceMargin, _netAppForceConv, _netAppForceOffset);
											sensors.LoadValue(sDatasetId + "/GroundContact",	section, CNHV2AttributeType.CNHV2AttributeTypeGroundContactPercentage);
											sensors.LoadValue(sDatasetId + "/RowUnitRide",		section, CNHV2AttributeType.CNHV2AttributeTypeRowUnitRidePercentage);
										}
									}
									nSlaveSectionId++;
								}
							}
						}
					}
				}
			});
		}
		//-------------------------------------------------------------------------------
		private void SetupApplicator(IfoSummaryLoader3 loader, IfoMachine machine)
		{
			// Runs once, when GetMachine creates the applicator. Each application dataset has its
			// _datasetFlags entry reset to 0 here. It then gets a container named "/Tank" plus the
			// dataset ID, for example "/Tank3", sized from the container capacity property or 0
			// when that is missing. The one value object is reused, with its Value set before each
			// AddContainer. Datasets without a product get no tank. A product counted in thousands
			// gets the seed layout; any other product gets the generic rate layout.
			ImpsUOMValue	containerUOMVal	= Helper.UOM.GetUOMValue(MPS_UOM_Units.U_GALLON, MPS_UOM_Units.U_NONE);

			foreach (var dataset in Helper.GetApplicationDatasets(_task))
			{
				var nDatasetId = dataset.ID;
				_datasetFlags[nDatasetId] = 0;
				containerUOMVal.Value = Helper.GetProperty<double>(dataset, CNHV2PropertyType.CNHV2PropertyTypeContainerCapacity) ?? 0;
				var product = GetProduct(loader, dataset);

				if (product == null) {
					continue;
				}

				var container = loader.AddContainer(machine, "/Tank" + nDatasetId, "", "", containerUOMVal);
				var isSeedProduct = product.AppUOM.Numerator == MPS_UOM_Units.U_THOUSAND;

				if (isSeedProduct) {
					SetupSeedApplicator(loader, machine, dataset, container, product);
				} else {
					SetupGenericApplicator(loader, machine, dataset, container, product);
				}

			}
		}
		//-------------------------------------------------------------------------------
		private void SetupSeedApplicator(IfoSummaryLoader3 loader, IfoMachine machine, ICNHV2Dataset dataset, IfoContainer tank, IfoProduct product)
		{
			// Seed layout for one dataset. A shared "/SeedApplication" component gets one swath
			// per section, reused when a swath with the same width and offset exists, and each
			// swath carries a SeedAppliedRate_VM sensor. Rate, target and spacing sensors go on
			// each subsection or, without subsections, on the section, and SeedSense and
			// down-force sensors are added the same way when enabled. The PlantRate flag is always
			// set, while SeedSense and DownForce need the ImportAdvancedPlanting setting and
			// matching data.
			var nSection = 0;
			var nSubSection = 0;
			var uom = Helper.UOM.GetUOM(MPS_UOM_Units.U_FEET, MPS_UOM_Units.U_NONE);
			Helper.UOM.GetUOMValue(MPS_UOM_Units.U_GALLON, MPS_UOM_Units.U_NONE);
			var ratesHeirarchy = loader.Summary.Components[machine.Key + "/SeedApplication"];

			if (ratesHeirarchy == null) {
				ratesHeirarchy = loader.AddComponent(machine, "/SeedApplication", "", "", uom, 0, 0, 0, 0, FODM_SourceModes.FODM_OffsetMode_Calculated, FODM_SourceModes.FODM_OffsetMode_Calculated);
			}

			var nDatasetId = dataset.ID;
			var sSectionId = Helper.GetKey(nDatasetId);
			_datasetFlags[nDatasetId] |= DatasetFlags.DatasetFlag_PlantRate;
			var hasSeedSense = Settings.Default.ImportAdvancedPlanting && dataset.HasSeedSense();
			if (hasSeedSense) {
				_datasetFlags[nDatasetId] |= DatasetFlags.DatasetFlag_SeedSense;
			}
			var hasDownForce = Settings.Default.ImportAdvancedPlanting && dataset.HasDownForce();
			if (hasDownForce) {
				_datasetFlags[nDatasetId] |= DatasetFlags.DatasetFlag_DownForce;
			}

			if (dataset.DatasetSampleCollection.Count > 0) {

				nSection = 01;

				// Only the sample at index 1 supplies the sections, so the sections of other
				// samples add no swaths here.
				var sections = dataset.DatasetSampleCollection[1].SampleSectionCollection.AsEnumerable();

				foreach (var section in sections) {

					var sSlaveSectionId = sSectionId + Helper.GetKey(nSection);

					// Rounding to 3 decimals makes values such as 0.7600001 and 0.76 compare equal
					// in FindSubComponent. A missing Y offset defaults to minus half the width,
					// which gives 0 once half the width is added back. For a width of 0.76, an
					// offset of -0.38 gives 0 and an offset of 0.38 gives 0.76.
					var swathWidth = Math.Round(section.GetProperty<double>(CNHV2PropertyType.CNHV2PropertyTypeSectionSwathWidth) ?? 0.0, 3);
					var swathYOffset = Math.Round((section.GetProperty<double>(CNHV2PropertyType.CNHV2PropertyTypeSectionYOffset) ?? -swathWidth / 2.0) + swathWidth / 2.0, 3);

					string swathId = null;
					var swath = Helper.FindSubComponent(ratesHeirarchy, swathWidth, swathYOffset, 0, 0);

					// A new swath is numbered one past the components already under the rates
					// component. With two already present, its ID is "/SeedApplication" plus the
					// key for 3.
					if (swath == null) {
						nSubSection = ratesHeirarchy.Components.Count + 1;
						swathId = "/SeedApplication" + Helper.GetKey(nSubSection);
						swath = loader.AddComponent(ratesHeirarchy, swathId, "", "", uom, swathYOffset, swathWidth, 0, 0, FODM_SourceModes.FODM_OffsetMode_Override, FODM_SourceModes.FODM_OffsetMode_Override);
					} else {
						swathId = swath.PartID;
					}

					loader.AddSensorWithNULL(swath, sSlaveSectionId + "/SeedAppliedRate_VM", "SeedAppliedRate_VM", "Rate Variety Map", "Seed_Applied_Rate_VM",
						Helper.UOM.GetUOMValue(MPS_UOM_Units.U_THOUSAND, MPS_UOM_Units.U_ACRES), false, true, null, tank);

					if (section.SampleSubSectionCollection != null && section.SampleSubSectionCollection.Count > 0 && _bTaskHasSubSections) {

						nSubSection = 01;
						var subsections = section.SampleSubSectionCollection.AsEnumerable();

						foreach (var subsection in subsections) {

							var sSlaveSubSectionId = sSlaveSectionId + Helper.GetKey(nSubSection);

							var subSwathWidth = Math.Round(subsection.GetProperty<double>(CNHV2PropertyType.CNHV2PropertyTypeSectionSwathWidth) ?? 0.0, 3);
							// Subsection offsets are made relative to their swath by subtracting
							// the swath's offset. A section at 1.52 with a subsection computed at
							// 1.9 gives 0.38.
							var yOffset = Math.Round((subsection.GetProperty<double>(CNHV2PropertyType.CNHV2PropertyTypeSectionYOffset) ?? -subSwathWidth / 2.0) + subSwathWidth / 2.0 - swathYOffset, 3);

							var subSwath = Helper.FindSubComponent(swath, subSwathWidth, yOffset, 0, 0);
							if (subSwath == null) {

								var nSubSubSection = swath.Components.Count + 1;
								var sSubSubSectionId = swathId + Helper.GetKey(nSubSubSection);

								subSwath = loader.AddComponent(swath, sSubSubSectionId, "", "", uom, yOffset, subSwathWidth, 0, 0, FODM_SourceModes.FODM_OffsetMode_Override, FODM_SourceModes.FODM_OffsetMode_Override);
							}

							loader.AddSensorWithNULL(subSwath, sSlaveSubSectionId + "/SeedAppliedRate", "SeedAppliedRate", "Seed Rate", "Seed_Applied_Rate",
								Helper.UOM.GetUOMValue(MPS_UOM_Units.U_THOUSAND, MPS_UOM_Units.U_ACRES), false, true, null, tank);

							loader.AddSensorWithNULL(subSwath, sSlaveSubSectionId + "/SeedTargetRate", "SeedTargetRate", "Seed Target Rate", "Seed_Target_Rate",
								Helper.UOM.GetUOMValue(MPS_UOM_Units.U_THOUSAND, MPS_UOM_Units.U_ACRES), false, true, null, tank);

							loader.AddSensorWithNULL(subSwath, sSlaveSubSectionId + "/SeedSpacingView", "SeedSpacingView", "Seed Spacing View", "Seed_Spacing_View",
								Helper.UOM.GetUOMValue(MPS_UOM_Units.U_FEET, MPS_UOM_Units.U_THOUSAND), false, true, null, tank);

							if (hasSeedSense) {
								loader.AddSensorWithNULL(subSwath, sSlaveSubSectionId + "/Singulation", "Singulation", "Singulation", "Singulation",
									Helper.UOM.GetUOMValue(MPS_UOM_Units.U_PERCENT, MPS_UOM_Units.U_NONE), false, true, null, null);

								loader.AddSensorWithNULL(subSwath, sSlaveSubSectionId + "/Skips", "Skips", "Skips", "Skips",
									Helper.UOM.GetUOMValue(MPS_UOM_Units.U_PERCENT, MPS_UOM_Units.U_NONE), false, true, null, null);

								loader.AddSensorWithNULL(subSwath, sSlaveSubSectionId + "/Doubles", "Doubles", "Doubles", "Doubles",
									Helper.UOM.GetUOMValue(MPS_UOM_Units.U_PERCENT, MPS_UOM_Units.U_NONE), false, true, null, null);

								loader.AddSensorWithNULL(subSwath, sSlaveSubSectionId + "/SpacingCV", "Spacing CV", "Spacing CV", "SpacingCV",
									Helper.UOM.GetUOMValue(MPS_UOM_Units.U_NONE, MPS_UOM_Units.U_NONE), false, true, null, null);
							}

							if (hasDownForce) {
								loader.AddSensorWithNULL(subSwath, sSlaveSubSectionId + "/DownForce", "Down Force", "Down Force", "DownForce",
									Helper.UOM.GetUOMValue(MPS_UOM_Units.U_LBM, MPS_UOM_Units.U_NONE), false, true, null, null);

								loader.AddSensorWithNULL(subSwath, sSlaveSubSectionId + "/NetAppForce", "Net Applied Force", "New Applied Force", "NetAppForce",
									Helper.UOM.GetUOMValue(MPS_UOM_Units.U_LBM, MPS_UOM_Units.U_NONE), false, true, null, null);
		
								loader.AddSensorWithNULL(subSwath, sSlaveSubSectionId + "/GroundContact", "Ground Contact", "Ground Contact", "Ground_Contact",
									Helper.UOM.GetUOMValue(MPS_UOM_Units.U_PERCENT, MPS_UOM_Units.U_NONE), false, true, null, null);
		
								loader.AddSensorWithNULL(subSwath, sSlaveSubSectionId + "/RowUnitRide", "Row Unit Ride", "Row Unit Ride", "GoodRide",
									Helper.UOM.GetUOMValue(MPS_UOM_Units.U_NONE, MPS_UOM_Units.U_NONE), false, true, null, null);
							}

							nSubSection++;
						}
					} else {

						loader.AddSensorWithNULL(swath, sSlaveSectionId + "/SeedAppliedRate", "SeedAppliedRate", "Seed Rate", "Seed_Applied_Rate",
							Helper.UOM.GetUOMValue(MPS_UOM_Units.U_THOUSAND, MPS_UOM_Units.U_ACRES), false, true, null, tank);

						loader.AddSensorWithNULL(swath, sSlaveSectionId + "/SeedTargetRate", "SeedTargetRate", "Seed Target Rate", "Seed_Target_Rate",
							Helper.UOM.GetUOMValue(MPS_UOM_Units.U_THOUSAND, MPS_UOM_Units.U_ACRES), false, true, null, tank);

						loader.AddSensorWithNULL(swath, sSlaveSectionId + "/SeedSpacingView", "SeedSpacingView", "Seed Spacing View", "Seed_Spacing_View",
							Helper.UOM.GetUOMValue(MPS_UOM_Units.U_FEET, MPS_UOM_Units.U_THOUSAND), false, true, null, tank);

						if (hasSeedSense) {
							loader.AddSensorWithNULL(swath, sSlaveSectionId + "/Singulation", "Singulation", "Singulation", "Singulation",
								Helper.UOM.GetUOMValue(MPS_UOM_Units.U_PERCENT, MPS_UOM_Units.U_NONE), false, true, null, null);

							loader.AddSensorWithNULL(swath, sSlaveSectionId + "/Skips", "Skips", "Skips", "Skips",
								Helper.UOM.GetUOMValue(MPS_UOM_Units.U_PERCENT, MPS_UOM_Units.U_NONE), false, true, null, null);

							loader.AddSensorWithNULL(swath, sSlaveSectionId + "/Doubles", "Doubles", "Doubles", "Doubles",
								Helper.UOM.GetUOMValue(MPS_UOM_Units.U_PERCENT, MPS_UOM_Units.U_NONE), false, true, null, null);

							loader.AddSensorWithNULL(swath, sSlaveSectionId + "/SpacingCV", "Spacing CV", "Spacing CV", "SpacingCV",
								Helper.UOM.GetUOMValue(MPS_UOM_Units.U_NONE, MPS_UOM_Units.U_NONE), false, true, null, null);
						}

						if (hasDownForce) {
							loader.AddSensorWithNULL(swath, sSlaveSectionId + "/DownForce", "Down Force", "Down Force", "DownForce",
								Helper.UOM.GetUOMValue(MPS_UOM_Units.U_POUND_FORCE, MPS_UOM_Units.U_NONE), false, true, null, null);

							loader.AddSensorWithNULL(swath, sSlaveSectionId + "/NetAppForce", "Net Applied Force", "Net Applied Force", "NetAppForce",
								Helper.UOM.GetUOMValue(MPS_UOM_Units.U_LBM, MPS_UOM_Units.U_NONE), false, true, null, null);

							loader.AddSensorWithNULL(swath, sSlaveSectionId + "/GroundContact", "Ground Contact", "Ground Contact", "GroundContact",
								Helper.UOM.GetUOMValue(MPS_UOM_Units.U_PERCENT, MPS_UOM_Units.U_NONE), false, true, null, null);

							loader.AddSensorWithNULL(swath, sSlaveSectionId + "/RowUnitRide", "Row Unit Ride", "Row Unit Ride", "RowUnitRide",
								Helper.UOM.GetUOMValue(MPS_UOM_Units.U_NONE, MPS_UOM_Units.U_NONE), false, true, null, null);
						}
					}
					nSection++;
				}
			}
		}
		//-------------------------------------------------------------------------------
		private void SetupGenericApplicator(IfoSummaryLoader3 loader, IfoMachine machine, ICNHV2Dataset dataset, IfoContainer tank, IfoProduct product)
		{
			// Generic layout for one dataset. Rate and TargetRate master sensors go on the shared
			// "/Application" component, in the product's unit per acre and tied to the tank. Each
			// section or subsection then gets a swath with slave sensors linked to those masters.
			// Slave sensors are first looked up by machine key plus ID, so a repeated run with the
			// same keys adds nothing twice.
			var nSection = 0;
			var nSubSection = 0;
			var uom = Helper.UOM.GetUOM(MPS_UOM_Units.U_FEET, MPS_UOM_Units.U_NONE);
			Helper.UOM.GetUOMValue(MPS_UOM_Units.U_GALLON, MPS_UOM_Units.U_NONE);
			var ratesHeirarchy = loader.Summary.Components[machine.Key + "/Application"];

			if (ratesHeirarchy == null) {
				ratesHeirarchy = loader.AddComponent(machine, "/Application", "", "", uom, 0, 0, 0, 0, FODM_SourceModes.FODM_OffsetMode_Calculated, FODM_SourceModes.FODM_OffsetMode_Calculated);
			}

			var nDatasetId = dataset.ID;
			var sSectionId = Helper.GetKey(nDatasetId);
			var rateSensor = Helper.AddSensorWithNULL(loader, ratesHeirarchy, sSectionId + "/Rate", "", "", "Rate",
				Helper.UOM.GetUOMValue(product.AppUOM.Unit, MPS_UOM_Units.U_ACRES), false, true, null, tank);

			var targetRateSensor = Helper.AddSensorWithNULL(loader, ratesHeirarchy, sSectionId + "/TargetRate", "", "", "Target Rate",
				Helper.UOM.GetUOMValue(product.AppUOM.Unit, MPS_UOM_Units.U_ACRES), false, true, null, tank);

			if (dataset.DatasetSampleCollection.Count > 0) {

				nSection = 01;

				var sections = dataset.DatasetSampleCollection[1].SampleSectionCollection.AsEnumerable();

				foreach (var section in sections)
				{
					var sSlaveSectionId = sSectionId + Helper.GetKey(nSection);

					var swathWidth = Math.Round(section.GetProperty<double>(CNHV2PropertyType.CNHV2PropertyTypeSectionSwathWidth) ?? 0.0, 3);
					var swathYOffset = Math.Round((section.GetProperty<double>(CNHV2PropertyType.CNHV2PropertyTypeSectionYOffset) ?? -swathWidth / 2.0) + swathWidth / 2.0, 3);

					string swathId = null;
					var swath = Helper.FindSubComponent(ratesHeirarchy, swathWidth, swathYOffset, 0, 0);

					if (swath == null) {
						nSubSection = ratesHeirarchy.Components.Count + 1;
						swathId = "/Application" + Helper.GetKey(nSubSection);
						swath = loader.AddComponent(ratesHeirarchy, swathId, "", "", uom, swathYOffset, swathWidth, 0, 0, FODM_SourceModes.FODM_OffsetMode_Override, FODM_SourceModes.FODM_OffsetMode_Override);
					} else {
						swathId = swath.PartID;
					}

					if (section.SampleSubSectionCollection != null && section.SampleSubSectionCollection.Count > 0 && _bTaskHasSubSections) {

						nSubSection = 01;
						var subsections = section.SampleSubSectionCollection.AsEnumerable();

						foreach (var SubSection in subsections) {

							var sSlaveSubSectionId = sSlaveSectionId + Helper.GetKey(nSubSection);

							var subSwathWidth = Math.Round(SubSection.GetProperty<double>(CNHV2PropertyType.CNHV2PropertyTypeSectionSwathWidth) ?? 0.0, 3);
							var yOffset = Math.Round((SubSection.GetProperty<double>(CNHV2PropertyType.CNHV2PropertyTypeSectionYOffset) ?? -subSwathWidth / 2.0) + subSwathWidth / 2.0 - swathYOffset, 3);

							var subSwath = Helper.FindSubComponent(swath, subSwathWidth, yOffset, 0, 0);
							if (subSwath == null) {
								var nSubSubSection = swath.Components.Count + 1;
								var sSubSubSectionId = swathId + Helper.GetKey(nSubSubSection);
								subSwath = loader.AddComponent(swath, sSubSubSectionId, "", "", uom, yOffset, subSwathWidth, 0, 0, FODM_SourceModes.FODM_OffsetMode_Override, FODM_SourceModes.FODM_OffsetMode_Override);
							}

							var sSubSectionId = sSlaveSubSectionId + "/Rate";
							var subSectionSensor = subSwath.Sensors[subSwath.Machine.Key + sSubSectionId];
							if (subSectionSensor == null) {
								subSectionSensor = loader.AddSlaveSensor(subSwath, sSubSectionId, "", "", rateSensor, tank);
							}
							var sSubSectionTargetId = sSlaveSubSectionId + "/TargetRate";
							var subSectionTargetSensor = subSwath.Sensors[subSwath.Machine.Key + sSubSectionTargetId];
							if (subSectionTargetSensor == null) {
								subSectionTargetSensor = loader.AddSlaveSensor(subSwath, sSubSectionTargetId, "", "", targetRateSensor, tank);
							}

							nSubSection++;
						}
					} else {
						var sSubSectionId = sSlaveSectionId + "/Rate";
						var subSectionSensor = swath.Sensors[swath.Machine.Key + sSubSectionId];
						if (subSectionSensor == null) {
							subSectionSensor = loader.AddSlaveSensor(swath, sSubSectionId, "", "", rateSensor, tank);
						}
						var sSubSectionTargetId = sSlaveSectionId + "/TargetRate";
						var subSectionTargetSensor = swath.Sensors[swath.Machine.Key + sSubSectionTargetId];
						if (subSectionTargetSensor == null) {
							subSectionTargetSensor = loader.AddSlaveSensor(swath, sSubSectionTargetId, "", "", targetRateSensor, tank);
						}
					}
					nSection++;
				}
			}
		}

		//-------------------------------------------------------------------------------
		private void ImportVehiclePerformance(IfoRegionLoader regionLoader, IEnumerable<CNHSample> infos) {
			// Loads the group's vehicle performance sample, if it has one. Every sensor is indexed
			// directly, which works because ImportRegion creates the VehiclePerformance machine
			// whenever the task has such datasets. FuelUsed is scaled to per hour by 3600 over the
			// interval, so 0.01 over 1 s becomes 36; an interval of 0 gives a scale of 0.
			var info = infos.FirstOrDefault(s => s.Dataset.Type == CNHV2DatasetType.CNHV2DatasetTypeVehiclePerformance);

			if (info == null) {
				return;
			}

			var ts = info.Sample.SamplingInterval;
			var sensors = regionLoader.Region.SensorUses;

			sensors["VehiclePerformance/EngineLoad"].LoadValue(		info.Sample, CNHV2AttributeType.CNHV2AttributeTypeEngineLoad, 1.0);
			sensors["VehiclePerformance/EnginePower"].LoadValue(	info.Sample, CNHV2AttributeType.CNHV2AttributeTypeEnginePower, 1.0);
			sensors["VehiclePerformance/FuelEconomy"].LoadValue(	info.Sample, CNHV2AttributeType.CNHV2AttributeTypeFuelEconomy, 1.0);
			sensors["VehiclePerformance/FuelUsed"].LoadValue(		info.Sample, CNHV2AttributeType.CNHV2AttributeTypeFuelUsed, (ts > 0 ? 3600.0 / ts : 0.0));
			sensors["VehiclePerformance/PTOLoad"].LoadValue(		info.Sample, CNHV2AttributeType.CNHV2AttributeTypePTOLoad, 1.0);
			sensors["VehiclePerformance/TransmissionLoad"].LoadValue(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeTransmissionLoad, 1.0);
			sensors["VehiclePerformance/Slip"].LoadValue(			info.Sample, CNHV2AttributeType.CNHV2AttributeTypeSlip, 1.0);

			var exConsumedSensor = sensors["VehiclePerformance/FuelUsed"];
			var exEfficiencySensor = sensors["VehiclePerformance/FuelEconomy"];

			// The FuelEconomy value loaded above is then replaced by a value computed from
			// FuelUsed and the covered area.
			if (exConsumedSensor.Value.Value != exConsumedSensor.Sensor.NULLValue()) {
				// Undoes the hourly scaling to get the fuel for this interval, then divides by the
				// area covered (width × distance, square feet; 43560 to the acre). Zero area gives 0.
				var exConsumed = exConsumedSensor.Value.Value / 3600.0 * ts;
				// With FuelUsed 36 and a 1 s interval the fuel is 0.01. An area of 30 by 10 is 300
				// square feet, giving 0.01 / 300 × 43560 = 1.452.
				var coveredArea = info.Sample.Width * info.Sample.Distance;
				
				exEfficiencySensor.LoadValue(coveredArea > 0 ? exConsumed / coveredArea * 43560.0 : 0.0);
			} else {
				// A NULL fuel reading writes the sensor's NULL value to economy rather than
				// keeping the value loaded from the sample.
				exEfficiencySensor.LoadValue(exEfficiencySensor.Sensor.NULLValue());
			}
		}
		//-------------------------------------------------------------------------------
		private void ImportExtendedVehiclePerformance(IfoRegionLoader regionLoader, IEnumerable<CNHSample> infos) {
			// Loads the group's extended performance sample into its sensors, with the booleans
			// going through LoadValue<bool>. FuelEfficiency is then derived from the FuelUsed
			// value already loaded for this site, and Productivity from the covered area. The
			// pressure readings use the scale factors given in their calls.
			var info = infos.FirstOrDefault(s => s.Dataset.Type == CNHV2DatasetType.CNHV2DatasetTypeExtendedVehiclePerformance);

			if (info == null) {
				return;
			}

			var sensors = regionLoader.Region.SensorUses;

			sensors["ExtendedVehiclePerformance/BaseCutterPressure"].		LoadValue(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeBaseCutterPressure, 9.80665, 0.0);
			sensors["ExtendedVehiclePerformance/BaseCutterMode"].			LoadValue(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeBaseCutterMode, 1.0);
			sensors["ExtendedVehiclePerformance/BatteryVoltage"].			LoadValue(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeBatteryVoltage, 1.0);
			sensors["ExtendedVehiclePerformance/ConveyorRPMs"].				LoadValue(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeConveyorRPMs, 1.0);
			sensors["ExtendedVehiclePerformance/CoolantTemperature"].		LoadValue(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeCoolantTemperature, 1.0);
			sensors["ExtendedVehiclePerformance/EngineOilPressure"].		LoadValue(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeEngineOilPressure, 9.80665, 0.0);
			sensors["ExtendedVehiclePerformance/EngineRPMs"].				LoadValue(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeEngineRPMs, 1.0);
			sensors["ExtendedVehiclePerformance/FanSpeedRPMs"].				LoadValue(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeFanSpeedRPMs, 1.0);
			sensors["ExtendedVehiclePerformance/HydraulicOilTemperature"].	LoadValue(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeHydraulicOilTemperature, 1.0);

			sensors["ExtendedVehiclePerformance/CoolantLevelLow"].			LoadValue<bool>(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeCoolantLevelLow);
			sensors["ExtendedVehiclePerformance/EngineOilLevelLow"].		LoadValue<bool>(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeEngineOilLevelLow);
			sensors["ExtendedVehiclePerformance/HydraulicOilLevelLow"].		LoadValue<bool>(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeHydraulicOilLevelLow);
			sensors["ExtendedVehiclePerformance/CoolantTemperatureOOR"].	LoadValue<bool>(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeCoolantTemperatureOOR);
			sensors["ExtendedVehiclePerformance/EngineOilPressureOOR"].		LoadValue<bool>(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeEngineOilPressureOOR);
			sensors["ExtendedVehiclePerformance/HydraulicOilTemperatureOOR"].LoadValue<bool>(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeHydraulicOilTemperatureOOR);
			sensors["ExtendedVehiclePerformance/AirFilterStatusOK"].		LoadValue<bool>(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeAirFilterStatusOK);
			sensors["ExtendedVehiclePerformance/FuelFilterStatusOK"].		LoadValue<bool>(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeFuelFilterStatusOK);
			sensors["ExtendedVehiclePerformance/OilFilterStatusOK"].		LoadValue<bool>(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeOilFilterStatusOK);
			sensors["ExtendedVehiclePerformance/ConcaveSetting"].			LoadValue(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeConcaveSetting, 1.0);
			sensors["ExtendedVehiclePerformance/ElevatorStatus"].			LoadValue(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeElevatorStatus, 1.0);
			sensors["ExtendedVehiclePerformance/Sieve1Setting"].			LoadValue(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeSieve1Setting, 1.0);
			sensors["ExtendedVehiclePerformance/Sieve2Setting"].			LoadValue(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeSieve2Setting, 1.0);
			sensors["ExtendedVehiclePerformance/SoftwareEmergencyStopCode"].LoadValue<bool>(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeSoftwareEmergencyStopCode);
			sensors["ExtendedVehiclePerformance/UnloadAugerStatus"].		LoadValue(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeUnloadAugerStatus, 1.0);
			sensors["ExtendedVehiclePerformance/PowerSetting"].				LoadValue(info.Sample, CNHV2AttributeType.CNHV2AttributeTypePowerSetting, 1.0);
			sensors["ExtendedVehiclePerformance/ChopperHydraulicPressure"].	LoadValue(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeChopperHydrPress, Math.Pow(10, 5), 0.0);
			sensors["ExtendedVehiclePerformance/InWork"].					LoadValue(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeWorkStatus, 1.0);

			var exConsumedSensor	= sensors["VehiclePerformance/FuelUsed"];
			var exEfficiencySensor	= sensors["ExtendedVehiclePerformance/FuelEfficiency"];

			if (exConsumedSensor.Value.Value != exConsumedSensor.Sensor.NULLValue()) {
				var exConsumed	= exConsumedSensor.Value.Value;
				var coveredArea	= info.Sample.Width * info.Sample.Distance;
				
				// Efficiency is area over fuel: 300 square feet over a FuelUsed of 36 gives about
				// 8.33. Zero or negative fuel gives 0.
				exEfficiencySensor.LoadValue(exConsumed > 0 ? coveredArea / exConsumed : 0.0);
			} else {
				exEfficiencySensor.LoadValue(exEfficiencySensor.Sensor.NULLValue());
			}

			var productivitySensor = sensors["ExtendedVehiclePerformance/Productivity"];
			// For example, a 1 s interval gives 1/3600 h, so productivity is area per hour (acres,
			// from square feet).
			var elapsedHours = info.Sample.SamplingInterval / 3600.0;
			var workedArea = info.Sample.Width * info.Sample.Distance;

			// With width 30 and distance 10 (300 square feet) over 1 s: 300 / 43560 / (1/3600) ≈
			// 24.79.
			productivitySensor.LoadValue(elapsedHours > 0 ? workedArea / 43560.0 / elapsedHours : 0.0);
		}
		//-------------------------------------------------------------------------------
		private void SetupVehiclePerformance(IfoSummaryLoader3 loader, IfoMachine machine) {
			// These sensor IDs, added to the "VehiclePerformance" machine key, give the keys that
			// ImportVehiclePerformance indexes, such as "VehiclePerformance/FuelUsed". FuelUsed is
			// declared per hour, which is why the import scales it by 3600 over the interval.
			var componentUom = Helper.UOM.GetUOM(MPS_UOM_Units.U_FEET, MPS_UOM_Units.U_NONE);

			var component = loader.AddComponent(machine, "/Performance", "Performance", "", componentUom, 0, 0, 0, 0, FODM_SourceModes.FODM_OffsetMode_Calculated, FODM_SourceModes.FODM_OffsetMode_Calculated);

			loader.AddSensorWithNULL(component, "/EngineLoad",			"Engine Load",		"Engine Load",			"EngineLoad",		
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_PERCENT, MPS_UOM_Units.U_NONE), false, true, null, null);

			loader.AddSensorWithNULL(component, "/EnginePower",			"Engine Power",		"Engine Power",			"EnginePower",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_HORSEPOWER, MPS_UOM_Units.U_NONE), false, true, null, null);

			loader.AddSensorWithNULL(component, "/FuelEconomy",		"Fuel Economy",		"Fuel Economy",			"FuelEconomy",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_GALLON, MPS_UOM_Units.U_ACRES), false, true, null, null);

			loader.AddSensorWithNULL(component, "/PTOLoad",				"PTO Load",			"PTO Load",				"PTOLoad",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_PERCENT, MPS_UOM_Units.U_NONE), false, true, null, null);

			loader.AddSensorWithNULL(component, "/FuelUsed",			"Fuel Used",		"Fuel Used",			"FuelUsed",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_GALLON, MPS_UOM_Units.U_HOUR), false, true, null, null);

			loader.AddSensorWithNULL(component, "/TransmissionLoad",	"Transmission Load","Transmission Load",	"TransmissionLoad",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_PERCENT, MPS_UOM_Units.U_NONE), false, true, null, null);

			loader.AddSensorWithNULL(component, "/Slip",				"Wheel Slippage",	"Wheel Slippage",		"WheelSlippage",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_PERCENT, MPS_UOM_Units.U_NONE), false, true, null, null);
		}

		private void SetupExtendedVehiclePerformance(IfoSummaryLoader3 loader, IfoMachine machine) {
			// Same pattern for the "ExtendedVehiclePerformance" machine. Each sensor ID must match
			// a key used in ImportExtendedVehiclePerformance. FuelEfficiency and Productivity are
			// filled with values computed there rather than read from samples.
			var componentUom = Helper.UOM.GetUOM(MPS_UOM_Units.U_FEET, MPS_UOM_Units.U_NONE);

			var component = loader.AddComponent(machine, "/Performance", "Performance", "", componentUom, 0, 0, 0, 0, FODM_SourceModes.FODM_OffsetMode_Calculated, FODM_SourceModes.FODM_OffsetMode_Calculated);

			loader.AddSensorWithNULL(component, "/BaseCutterPressure",			"Base Cutter Pressure",			"Base Cutter Pressure",			"BaseCutterPressure",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_BAR, MPS_UOM_Units.U_NONE), false, true, null, null);

			loader.AddSensorWithNULL(component, "/BaseCutterMode",				"Base Cutter Mode",				"Base Cutter Mode",				"BaseCutterMode",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_NONE, MPS_UOM_Units.U_NONE), false, true, null, null);

			loader.AddSensorWithNULL(component, "/BatteryVoltage",				"Battery Voltage",				"Battery Voltage",				"BatteryVoltage",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_VOLTS, MPS_UOM_Units.U_NONE), false, true, null, null);

			loader.AddSensorWithNULL(component, "/ConveyorRPMs",				"Conveyor RPMs",				"Conveyor RPMs",				"ConveyorRPMs",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_REV, MPS_UOM_Units.U_MIN), false, true, null, null);

			loader.AddSensorWithNULL(component, "/CoolantLevelLow",				"Coolant Level Low",			"Coolant Level Low",			"CoolantLevelLow",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_NONE, MPS_UOM_Units.U_NONE), false, true, null, null);

			loader.AddSensorWithNULL(component, "/CoolantTemperature",			"Coolant Temperature",			"Coolant Temperature",			"CoolantTemperature",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_CELSIUS, MPS_UOM_Units.U_NONE), false, true, null, null);

			loader.AddSensorWithNULL(component, "/CoolantTemperatureOOR",		"Coolant Temperature OOR",		"Coolant Temperature OOR",		"CoolantTemperatureOOR",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_NONE, MPS_UOM_Units.U_NONE), false, true, null, null);

			loader.AddSensorWithNULL(component, "/EngineOilLevelLow",			"EngineOilLevelLow",			"Engine Oil Level Low",			"EngineOilLevelLow",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_NONE, MPS_UOM_Units.U_NONE), false, true, null, null);

			loader.AddSensorWithNULL(component, "/EngineOilPressure",			"Engine Oil Pressure",			"Engine Oil Pressure",			"EngineOilPressure",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_BAR, MPS_UOM_Units.U_NONE), false, true, null, null);

			loader.AddSensorWithNULL(component, "/EngineOilPressureOOR",		"Engine Oil Pressure OOR",		"Engine Oil Pressure OOR",		"EngineOilPressureOOR",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_NONE, MPS_UOM_Units.U_NONE), false, true, null, null);

			loader.AddSensorWithNULL(component, "/EngineRPMs",					"Engine RPMs",					"Engine RPMs",					"EngineRPMs",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_REV, MPS_UOM_Units.U_MIN), false, true, null, null);

			loader.AddSensorWithNULL(component, "/FanSpeedRPMs",				"Fan Speed RPMs",				"Fan Speed RPMs",				"FanSpeedRPMs",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_REV, MPS_UOM_Units.U_MIN), false, true, null, null);

			loader.AddSensorWithNULL(component, "/HydraulicOilLevelLow",		"Hydraulic Oil Level Low",		"Hydraulic Oil Level Low",		"HydraulicOilLevelLow",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_NONE, MPS_UOM_Units.U_NONE), false, true, null, null);

			loader.AddSensorWithNULL(component, "/HydraulicOilTemperature",		"Hydraulic Oil Temperature",	"Hydraulic Oil Temperature",	"HydraulicOilTemperature",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_CELSIUS, MPS_UOM_Units.U_NONE), false, true, null, null);

			loader.AddSensorWithNULL(component, "/HydraulicOilTemperatureOOR",	"Hydraulic Oil Temperature OOR","Hydraulic Oil Temperature OOR","HydraulicOilTemperatureOOR",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_NONE, MPS_UOM_Units.U_NONE), false, true, null, null);

			loader.AddSensorWithNULL(component, "/ChopperHydraulicPressure",	"Chopper Hydraulic Pressure",	"ChopperHydraulicPressure",		"ChopperHydraulicPressure",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_BAR, MPS_UOM_Units.U_NONE), false, true, null, null);

			loader.AddSensorWithNULL(component, "/InWork",						"In Work",						"In Work",						"InWork",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_NONE, MPS_UOM_Units.U_NONE), false, true, null, null);

			loader.AddSensorWithNULL(component, "/PowerSetting",				"Power Setting",				"Power Setting",				"PowerSetting",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_NONE, MPS_UOM_Units.U_NONE), false, true, null, null);

			loader.AddSensorWithNULL(component, "/AirFilterStatusOK",			"Air Filter Status OK",			"Air Filter Status OK",			"AirFilterStatusOK",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_NONE, MPS_UOM_Units.U_NONE), false, true, null, null);

			loader.AddSensorWithNULL(component, "/ConcaveSetting",				"Concave Setting",				"Concave Setting",				"ConcaveSetting",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_NONE, MPS_UOM_Units.U_NONE), false, true, null, null);

			loader.AddSensorWithNULL(component, "/ElevatorStatus",				"Elevator Status",				"Elevator Status",				"ElevatorStatus",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_NONE, MPS_UOM_Units.U_NONE), false, true, null, null);

			loader.AddSensorWithNULL(component, "/FuelFilterStatusOK",			"Fuel Filter Status OK",		"Fuel Filter Status OK",		"FuelFilterStatusOK",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_NONE, MPS_UOM_Units.U_NONE), false, true, null, null);

			loader.AddSensorWithNULL(component, "/OilFilterStatusOK",			"Oil Filter Status OK",			"Oil Filter Status OK",			"OilFilterStatusOK",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_NONE, MPS_UOM_Units.U_NONE), false, true, null, null);

			loader.AddSensorWithNULL(component, "/Sieve1Setting",				"Sieve 1 Setting",				"Sieve 1 Setting",				"Sieve1Setting",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_NONE, MPS_UOM_Units.U_NONE), false, true, null, null);

			loader.AddSensorWithNULL(component, "/Sieve2Setting",				"Sieve 2 Setting",				"Sieve 2 Setting",				"Sieve2Setting",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_NONE, MPS_UOM_Units.U_NONE), false, true, null, null);

			loader.AddSensorWithNULL(component, "/SoftwareEmergencyStopCode",	"Software Emergency Stop Code",	"Software Emergency Stop Code",	"SoftwareEmergencyStopCode",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_NONE, MPS_UOM_Units.U_NONE), false, true, null, null);

			loader.AddSensorWithNULL(component, "/UnloadAugerStatus",			"Unload Auger Status",			"Unload Auger Status",			"UnloadAugerStatus",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_NONE, MPS_UOM_Units.U_NONE), false, true, null, null);

			loader.AddSensorWithNULL(component, "/FuelEfficiency",				"Fuel Efficiency",				"Fuel Efficiency",				"FuelEfficiency",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_HECTARES, MPS_UOM_Units.U_GALLON), false, true, null, null);

			loader.AddSensorWithNULL(component, "/Productivity",				"Productivity",					"Productivity",					"Productivity",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_ACRES, MPS_UOM_Units.U_HOUR), false, true, null, null);
		}
		//-------------------------------------------------------------------------------
		private void ImportMachineIdleEvents(IfoRegionLoader regionLoader, IEnumerable<CNHSample> infos) {
			// Loads idle reason and duration from the group's idle-event sample. Groups without
			// one load nothing.
			var info = infos.FirstOrDefault(s => s.Dataset.Type == CNHV2DatasetType.CNHV2DatasetTypeIdleEventLog);

			if (info == null) {
				return;
			}

			var sensors = regionLoader.Region.SensorUses;

			sensors.LoadValue("MachineIdleEvents/IdleReason",	info.Sample, CNHV2AttributeType.CNHV2AttributeTypeIdleReason);
			sensors.LoadValue("MachineIdleEvents/IdleDuration",	info.Sample, CNHV2AttributeType.CNHV2AttributeTypeDuration);
		}

		//-------------------------------------------------------------------------------
		private void SetupMachineIdleEvents(IfoSummaryLoader3 loader, IfoMachine machine) {
			// Adds the "/IdleEvents" component with the two sensors that ImportMachineIdleEvents
			// fills.
			var componentUom = Helper.UOM.GetUOM(MPS_UOM_Units.U_FEET, MPS_UOM_Units.U_NONE);

			var component = loader.AddComponent(machine, "/IdleEvents", "IdleEvents", "", componentUom, 0, 0, 0, 0, FODM_SourceModes.FODM_OffsetMode_Calculated, FODM_SourceModes.FODM_OffsetMode_Calculated);

			loader.AddSensorWithNULL(component, "/IdleReason",		"Idle Reason",		"Idle Reason",	"IdleReason",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_NONE, MPS_UOM_Units.U_NONE), false, true, null, null);

			loader.AddSensorWithNULL(component, "/IdleDuration",	"Idle Duration",	"Idle Duration","IdleDuration",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_SECONDS, MPS_UOM_Units.U_NONE), false, true, null, null);
		}

		//-------------------------------------------------------------------------------
		private void ImportGpsSampleData(IfoRegionLoader regionLoader, IEnumerable<CNHSample> infos) {
			// The first sample of any defined dataset type supplies the fix status. It maps to a
			// quality from 1 for a plain fix up to 5, in the order of the cases below.
			var info = infos.FirstOrDefault(s => s.Dataset.Type != CNHV2DatasetType.CNHV2DatasetTypeUndefined);

			if (info == null) {
				return;
			}

			var dGpsQuality = 0.0;

			switch (info.Sample.GPSFixStatus) {
				case CNHV2GPSFixStatus.CNHV2GPSFixStatusGPSFix:
					dGpsQuality = 1;
					break;
				case CNHV2GPSFixStatus.CNHV2GPSFixStatusDiffFix:
					dGpsQuality = 2;
					break;
				case CNHV2GPSFixStatus.CNHV2GPSFixStatusHPConv:
					dGpsQuality = 3;
					break;
				case CNHV2GPSFixStatus.CNHV2GPSFixStatusRtkFix:
					dGpsQuality = 4;
					break;
				case CNHV2GPSFixStatus.CNHV2GPSFixStatusRtkFloatHPUnconv:
					dGpsQuality = 5;
					break;
				case CNHV2GPSFixStatus.CNHV2GPSFixStatusNoFix:
				case CNHV2GPSFixStatus.CNHV2GPSFixStatusUndefined:
				default:
					// No fix, undefined and any unlisted status all map to int.MinValue.
					dGpsQuality = int.MinValue;
					break;
			}

			var sensors = regionLoader.Region.SensorUses;

			sensors.LoadValue("MachineGpsData/GPSQuality", dGpsQuality);
		}

		//-------------------------------------------------------------------------------
		private void SetupMachineGpsData(IfoSummaryLoader3 loader, IfoMachine machine) {
			// Adds the single GPSQuality sensor that ImportGpsSampleData fills.
			var componentUom = Helper.UOM.GetUOM(MPS_UOM_Units.U_FEET, MPS_UOM_Units.U_NONE);

			var component = loader.AddComponent(machine, "/GPSSampleData", "GPSSampleData", "", componentUom, 0, 0, 0, 0, FODM_SourceModes.FODM_OffsetMode_Calculated, FODM_SourceModes.FODM_OffsetMode_Calculated);

			loader.AddSensorWithNULL(component, "/GPSQuality",		"GPS Quality",		"GPS Quality",	"GPSQuality",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_NONE, MPS_UOM_Units.U_NONE), false, true, null, null);
		}

		//-------------------------------------------------------------------------------
		private void ImportTransportEvents(IfoRegionLoader regionLoader, IEnumerable<CNHSample> infos) {
			// Only the transport event type is loaded into a sensor, taken from the group's
			// transport-event sample.
			var info = infos.FirstOrDefault(s => s.Dataset.Type == CNHV2DatasetType.CNHV2DatasetTypeTransportEventLog);

			if (info == null) {
				return;
			}

			var sTransportSUID = Helper.GetAttribute<string>(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeTransportSUID, "");
			var sTransportName = Helper.GetAttribute<string>(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeTransportName, "");
			var nCapacity = Helper.GetAttribute<int>(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeCapacity, -1);
			var nTransportEventType = Helper.GetAttribute<int>(info.Sample, CNHV2AttributeType.CNHV2AttributeTypeTransportEventType, -1);

			var sensors = regionLoader.Region.SensorUses;

			sensors.LoadValue("MachineTransportEvents/TransportEventType", info.Sample, CNHV2AttributeType.CNHV2AttributeTypeTransportEventType);
		}

		//-------------------------------------------------------------------------------
		private void SetupMachineTransportEvents(IfoSummaryLoader3 loader, IfoMachine machine) {
			// Adds the one TransportEventType sensor that ImportTransportEvents fills.
			var componentUom = Helper.UOM.GetUOM(MPS_UOM_Units.U_FEET, MPS_UOM_Units.U_NONE);

			var component = loader.AddComponent(machine, "/TransportEvents", "TransportEvents", "", componentUom, 0, 0, 0, 0, FODM_SourceModes.FODM_OffsetMode_Calculated, FODM_SourceModes.FODM_OffsetMode_Calculated);

			loader.AddSensorWithNULL(component, "/TransportEventType",	"Transport Event Type",		"Transport Event Type",	"TransportEventType",
				Helper.UOM.GetUOMValue(MPS_UOM_Units.U_NONE, MPS_UOM_Units.U_NONE), false, true, null, null);
		}

		//-------------------------------------------------------------------------------
		private double GetUTC(DateTime timestamp) {
			// Treats the timestamp as local time and returns seconds since Helper.UTCEpoch minus
			// this computer's UTC offset at that moment. With an offset of -5 h, 18000 s are
			// added. The offset comes from TimeZone.CurrentTimeZone, so the result depends on the
			// importing computer's time zone and its daylight-saving rules for that date.
			var diff = timestamp.Subtract(Helper.UTCEpoch);
			return diff.TotalSeconds - TimeZone.CurrentTimeZone.GetUtcOffset(timestamp).TotalSeconds;
		}

		//-------------------------------------------------------------------------------
		private IfoMachine GetMachine(IfoSummaryLoader3 loader, string suid, string name, Action<IfoSummaryLoader3, IfoMachine> setupMachine = null) {
			// Find-or-create by key. setupMachine runs only when the machine is added, so
			// components and sensors are built once per summary, and later tasks reuse them
			// unchanged.
			var machine = loader.Summary.Machines[suid];

			if (machine == null) {
				machine = loader.AddMachine(suid, name, "", true);

				if (setupMachine != null) {
					setupMachine(loader, machine);
				}
			}
			return machine;
		}
		//-------------------------------------------------------------------------------
		private IfoDomain GetDomain(IfoSummaryLoader3 loader)
		{
			// Returns the field's domain when the crop is None or Unknown. Otherwise it makes sure
			// the crop and its commodity exist and are linked. It then gets a crop zone under the
			// field, keyed by a "32:" prefix, the field SUID and the crop type number, and named
			// with the field name plus the crop name, and sets that zone's crop key.
			var domain	= CNHInfo.GetField(loader, _grower, _farm, _field);
			var crop	= Crop.FindCrop(_cropType);

			if ((crop.CropType == Crop.CropTypeEnum.None) || (crop.CropType == Crop.CropTypeEnum.Unknown))
				return domain;

			var cropInfo		= GetCrop(loader, crop.CropType);
			var commodityInfo	= GetCommodity(loader, crop.CropType);

			loader.AddCommodityToCrop(cropInfo.Key, commodityInfo.Key);

			var cropZone				= Helper.GetDomain(
				loader, "32:" + _field.SUID + ":" + (int)crop.CropType,
				_field.Name + " " + crop.Name,
				FODM_DomainTypes.FODM_DMN_CropZone, 
				domain.Key);
			((IfoCropZone)cropZone).CropKey = cropInfo.Key;
			return cropZone;
		}

		//-------------------------------------------------------------------------------
		private IfoOperator GetOperator(IfoSummaryLoader3 loader)
		{
			// Returns null when the operator SUID has no lookup key. Otherwise it reuses the
			// operator with that key or adds one with the task's operator name.
			var key		= Lookup.GetKey(LookupType.Operator, _task.OperatorSUID);

			if (string.IsNullOrEmpty(key)) {
				return null;
			}

			var ifo		= loader.Summary.Operators[key];

			if (ifo == null) {
				ifo		= loader.AddOperator(key, _task.OperatorName, "");
			}
			return ifo;
		}

		//-------------------------------------------------------------------------------
		private static IfoCrop GetCrop(IfoSummaryLoader3 loader, Crop.CropTypeEnum cropType)
		{
			// Crop and commodity keys are the crop type number with a "crop" or "com" prefix, so
			// each crop type maps to one entry per summary.
			var info	= Crop.FindCrop(cropType);
			var key		= "crop" + (int)info.CropType;
			var ifo		= loader.Summary.Crops[key];
	
			if (ifo == null) {
				ifo		= loader.AddCrop(key, info.Name, "");
			}
			return ifo;
		}
		//-------------------------------------------------------------------------------
		private static IfoProduct GetCommodity(IfoSummaryLoader3 loader, Crop.CropTypeEnum cropType)
		{
			// A new commodity uses bushels with the crop's market units, pounds per bushel and
			// target moisture. It gets its RMA_ID property only when it is created.
			var info	= Crop.FindCrop(cropType);
			var key		= "com" + (int)info.CropType;
			var ifo		= loader.Summary.Products[key];

			if (ifo == null) {
				ifo		= loader.AddProduct(key, info.Name, "", Helper.UOM.GetCommodityUOM(MPS_UOM_Units.U_BUSHEL, info.MarketUnits, 
				                                                              info.LbsPerBu, info.TargetMC, true, false));

				var rmaId	= Crop.FindRmaID(info.CropType);
				ifo.Properties.Assign("RMA_ID", rmaId.ToString());
			}
			return ifo;
		}

		//-------------------------------------------------------------------------------
		private IfoProduct GetProduct(IfoSummaryLoader3 loader, ICNHV2Dataset dataset)
		{
			// Works on a copy of _cropType, so a crop found for the product does not change the
			// field.
			var cropType = _cropType;
			return GetProduct(loader, dataset, ref cropType);
		}

		//-------------------------------------------------------------------------------
		private IfoProduct GetProduct(IfoSummaryLoader3 loader, ICNHV2Dataset dataset, ref Crop.CropTypeEnum cropType)
		{
			// First tries the card's product for the dataset's product SUID. If that yields
			// nothing, a product is built from the dataset's own name, form and usage. An existing
			// product with the same name, type and form is reused; otherwise one is added under a
			// newly made SUID key. Only a newly added product gets IsCarrier and the Crop
			// property, and the result is null if AddProductEx returns null.
			var productSUID = Helper.GetPropertyString(dataset, CNHV2PropertyType.CNHV2PropertyTypeProductSUID);
			var ifo			= GetProduct(_card, loader, productSUID, ref cropType);

			if (ifo == null) {
				var productName = Helper.GetPropertyString(dataset, CNHV2PropertyType.CNHV2PropertyTypeProductName) ?? "Unknown Product";
				var form        = Helper.GetProperty<CNHV2ProductForm>(dataset, CNHV2PropertyType.CNHV2PropertyTypeProductForm) ?? CNHV2ProductForm.CNHV2ProductFormUnknown;
				var usage       = Helper.GetProperty<CNHV2ProductUsage>(dataset, CNHV2PropertyType.CNHV2PropertyTypeProductUsage) ?? CNHV2ProductUsage.CNHV2ProductUsageUnknown;
				var key         = Lookup.GetKey(LookupType.Product, Helper.CreateSUID());
				var subProdType = string.Empty;
				var type        = GetProductType(usage, out subProdType);
				var productForm = GetProductForm(form);
				var uom         = CNHInfo.GetProductUnits(form);

				// First try to find an existing product by name, type, and form.
				ifo = Helper.AsEnumerable(loader.Summary.Products).FirstOrDefault(p => p.Name == productName && p.ProductType == type && p.ProductForm == productForm);
				
				if (ifo == null) {
					ifo = loader.AddProductEx(key, productName, "", Helper.UOM.GetUOM(uom, MPS_UOM_Units.U_NONE), type, productForm, null);

					if (ifo != null) {
						ifo.IsCarrier = usage == CNHV2ProductUsage.CNHV2ProductUsageCarrier;
						ifo.Properties.Create("Crop", "", GetCrop(loader, cropType).Key);
					}
				}
			}
			return ifo;
		}

		//-------------------------------------------------------------------------------
		internal static IfoProduct GetDefaultProduct(IfoSummaryLoader3 loader, string suid) {
			// Find-or-create by the product lookup key. A new product is measured in gallons, has
			// undefined type and form, and takes the next number from _UnknownProductCount.
			var key = Lookup.GetKey(LookupType.Product, suid);
			var ifo = loader.Summary.Products[key];

			if (ifo == null) {
				ifo = loader.AddProductEx(key,
					$"Unknown Product {_UnknownProductCount++}",
					"",
					Helper.UOM.GetUOM(MPS_UOM_Units.U_GALLON),
					FODM_ProductTypes.FODM_PTP_Undefined,
					FODM_ProductForms.FODM_PDF_Undefined,
					null);
			}
			return ifo;
		}

		//-------------------------------------------------------------------------------
		internal static IfoProduct GetProduct(Vyg2Card card, IfoSummaryLoader3 loader, string suid)
		{
			// Starts from Unknown, so the crop only changes when the card's product has a known
			// crop.
			var cropType = Crop.CropTypeEnum.Unknown;

			return GetProduct(card, loader, suid, ref cropType);
		}

		//-------------------------------------------------------------------------------
		internal static IfoProduct GetProduct(Vyg2Card card, IfoSummaryLoader3 loader, string suid, ref Crop.CropTypeEnum cropType)
		{
			// Looks the product up in the summary by key and on the card by SUID. Whenever the
			// card product has a known crop, cropType is overwritten, even if the summary already
			// has the product. A product is added only when the summary lacks it and the card has
			// it; with neither, null is returned.
			var key = Lookup.GetKey(LookupType.Product, suid);
			var ifo = loader.Summary.Products[key];
			var vygProduct = card.GetProduct(suid);

			if (vygProduct != null) {
				var vygCropType = Crop.GetCropType(vygProduct.CropID);

				if (vygCropType != Crop.CropTypeEnum.Unknown) {
					cropType = vygCropType;
				}
			}

			if (ifo == null && vygProduct != null) {
				var subProdType = string.Empty;

				// A mix is typed as a product mix whatever its usage. Its total amount is kept in
				// the product's units.
				var type = vygProduct.IsMix ? FODM_ProductTypes.FODM_PTP_ProductMix : GetProductType(vygProduct.Usage, out subProdType);
				var form = GetProductForm(vygProduct.Form);
				var uom = CNHInfo.GetProductUnits(vygProduct.Form);

				ImpsUOMValue mixTotal = null;

				if (vygProduct.IsMix) {
					mixTotal = Helper.UOM.GetUOMValue3(uom, vygProduct.MixTotalAmount);
				}
				
				ifo = loader.AddProductEx(key, vygProduct.Name, "", Helper.UOM.GetUOM(uom), type, form, mixTotal);
				ifo.IsRestricted = vygProduct.IsRestricted;
				ifo.IsCarrier = vygProduct.Usage == CNHV2ProductUsage.CNHV2ProductUsageCarrier;
				ifo.EPARegistration = vygProduct.EPANumber;

				IfoCrop crop = null;

				// Only the seed and bulk seed forms get a crop and a commodity, linked to each
				// other. Other forms store an empty Crop property.
				if (vygProduct.Form == CNHV2ProductForm.CNHV2ProductFormSeed || vygProduct.Form == CNHV2ProductForm.CNHV2ProductFormBulkSeed) {
					crop = GetCrop(loader, cropType);
					var commodity = GetCommodity(loader, cropType);

					loader.AddCommodityToCrop(crop.Key, commodity.Key);
				}

				ifo.Properties.Create("Crop", "", crop != null ? crop.Key : "");
				ifo.Properties.Create("DefaultApplicationRate", "", vygProduct.DefaultApplicationRate.ToString(CultureInfo.InvariantCulture));
				ifo.Properties.Create("Manufacturer", "", vygProduct.Manufacturer);
				ifo.Properties.Create("IsNotificationRequired", "", vygProduct.IsNotificationRequired.ToString(CultureInfo.InvariantCulture));
				ifo.Properties.Create("MaximumWindSpeed", "", vygProduct.MaximumWindSpeed.ToString(CultureInfo.InvariantCulture));
				ifo.Properties.Create("MinimumApplicationRate", "", vygProduct.MinimumApplicationRate.ToString(CultureInfo.InvariantCulture));
				ifo.Properties.Create("MaximumApplicationRate", "", vygProduct.MaximumApplicationRate.ToString(CultureInfo.InvariantCulture));
				ifo.Properties.Create("ProductDensity", "", vygProduct.ProductDensity.ToString(CultureInfo.InvariantCulture));
				ifo.Properties.Create("PackageSize", "", vygProduct.PackageSize.ToString(CultureInfo.InvariantCulture));
				ifo.Properties.Create("RequiredBufferDistance", "", vygProduct.RequiredBufferDistance.ToString(CultureInfo.InvariantCulture));
				ifo.Properties.Create("SeedPlantDensity", "", vygProduct.SeedPlantDensity.ToString(CultureInfo.InvariantCulture));

				// Each mix component with a SUID and a positive amount is added by calling this
				// method again, with its own copy of cropType so a component's crop does not
				// change the mix's crop. A carrier component becomes the mix carrier; with several
				// carriers, the last one wins.
				foreach (var vygComp in vygProduct.ProductMixComponentCollection.AsEnumerable().Where(p => !string.IsNullOrEmpty(p.SUID) && p.Amount > 0)) {
					var componentCropType = cropType;
					var comp = GetProduct(card, loader, vygComp.SUID, ref componentCropType);

					if (comp != null) {
						var mixTotalAmt = Helper.UOM.GetUOMValue3(comp.AppUOM.Unit, vygComp.Amount);
						var mixElement = ifo.MixElements.Create(comp, mixTotalAmt);

						if (comp.ProductType == FODM_ProductTypes.FODM_PTP_Carrier) {
							ifo.MixElements.Carrier = mixElement;
						}
					}
				}
			}
			return ifo;
		}

		//-------------------------------------------------------------------------------
		private static FODM_ProductTypes GetProductType(CNHV2ProductUsage usage, out string subtype)
		{
			// Pesticide returns Undefined with subtype "Pesticide". Every other unlisted usage
			// returns Undefined with an empty subtype.
			switch (usage) {
				case CNHV2ProductUsage.CNHV2ProductUsageCarrier:
					subtype = "";
					return FODM_ProductTypes.FODM_PTP_Carrier;
				case CNHV2ProductUsage.CNHV2ProductUsageFertilizer:
					subtype = "";
					return FODM_ProductTypes.FODM_PTP_Fertilizer;
				case CNHV2ProductUsage.CNHV2ProductUsageFungicide:
					subtype = "";
					return FODM_ProductTypes.FODM_PTP_Fungicide;
				case CNHV2ProductUsage.CNHV2ProductUsageHerbicide:
					subtype = "";
					return FODM_ProductTypes.FODM_PTP_Herbicide;
				case CNHV2ProductUsage.CNHV2ProductUsageInsecticide:
					subtype = "";
					return FODM_ProductTypes.FODM_PTP_Insecticide;
				case CNHV2ProductUsage.CNHV2ProductUsagePesticide:
					subtype = "Pesticide";
					return FODM_ProductTypes.FODM_PTP_Undefined;
				case CNHV2ProductUsage.CNHV2ProductUsageSeedPlant:
					subtype = "";
					return FODM_ProductTypes.FODM_PTP_Seed;
				default:
					subtype = "";
					return FODM_ProductTypes.FODM_PTP_Undefined;
			}
		}
		//-------------------------------------------------------------------------------
		private static FODM_ProductForms GetProductForm(CNHV2ProductForm form)
		{
			// Bulk seed and dry granular both map to Granular, plant and seed map to Unit, and
			// anything unlisted maps to Undefined.
			switch (form) {
				case CNHV2ProductForm.CNHV2ProductFormBulkSeed:
					return FODM_ProductForms.FODM_PDF_Granular;
				case CNHV2ProductForm.CNHV2ProductFormDryGranular:
					return FODM_ProductForms.FODM_PDF_Granular;
				case CNHV2ProductForm.CNHV2ProductFormLiquid:
					return FODM_ProductForms.FODM_PDF_Liquid;
				case CNHV2ProductForm.CNHV2ProductFormPlant:
				case CNHV2ProductForm.CNHV2ProductFormSeed:
					return FODM_ProductForms.FODM_PDF_Unit;
				default:
					return FODM_ProductForms.FODM_PDF_Undefined;
			}
		}
		//-------------------------------------------------------------------------------
		public static bool IsInteresting(CNHV2Task task)
		{
			// A task qualifies by area at or above the AreaFilter setting, or by having any
			// idle-event log regardless of area. AreaSummary is in acres, AreaFilter in m².
			return (task.AreaSummary * 4046.8564224 >= Settings.Default.AreaFilter) || task.GetIdleEventLogDatasets().Any();
		}

		//-------------------------------------------------------------------------------
		private static void GetCalculatedRates(CNHSample info, ICNHV2SampleSection section, out double dSeedAppliedRate, out double dSpacing)
		{
			// The applied rate is the section's application rate as stored, or 0 when missing.
			// Spacing divides distance by the seeds over one subswath, where subswath width is
			// section width over the subsection count. Rate 2, width 4, two subsections and
			// distance 5 give a subswath of 2, an area of 10, 20 seeds and a spacing of 0.25. A
			// zero rate or a zero distance gives a spacing of 0.
			var productAppRateSeeds = (section.GetAttribute<double>(CNHV2AttributeType.CNHV2AttributeTypeApplicationRate) ?? 0);
			var swathWidth = (section.GetProperty<double>(CNHV2PropertyType.CNHV2PropertyTypeSectionSwathWidth) ?? 0);
			var swathCount = section.SampleSubSectionCollection.Count;
			var subswathWidth = swathCount > 0 ? swathWidth / swathCount : swathWidth;
			var distance = info.Sample.Distance;
			var coveredArea = distance * subswathWidth;
			var seedsApplied = productAppRateSeeds * coveredArea;
			dSeedAppliedRate = productAppRateSeeds;
			dSpacing = seedsApplied != 0 ? distance / seedsApplied : 0;
		}

		//-------------------------------------------------------------------------------
		private static void GetCalculatedRates(CNHSample info, ICNHV2SampleSubSection subsection, out double dSeedAppliedRate, out double dSpacing)
		{
			// The rate is multiplied by 1000 and spread by the interval over the covered area.
			// Rate 32, 1 s, distance 5 and width 2 give 32000 × 1 / 10 = 3200; seeds applied are
			// 3200 × 10 = 32000, and spacing is 5 / 32000 ≈ 0.000156. Zero area gives a rate of 0
			// and a spacing of 0.
			var appRate = (subsection.GetAttribute<double>(CNHV2AttributeType.CNHV2AttributeTypeApplicationRate) ?? 0);
			var swathWidth = (subsection.GetProperty<double>(CNHV2PropertyType.CNHV2PropertyTypeSectionSwathWidth) ?? 0);

			var seedsPerAcre = appRate * 1000;
			var timeElapsed = info.Sample.SamplingInterval;
			var distanceDriven = info.Sample.Distance;
			var coveredArea = distanceDriven * swathWidth;

			dSeedAppliedRate = coveredArea != 0 ? (seedsPerAcre * timeElapsed) / coveredArea : 0;

			var seedsApplied = dSeedAppliedRate * coveredArea;

			dSpacing = seedsApplied != 0 ? distanceDriven / seedsApplied : 0;
		}

		//-------------------------------------------------------------------------------
		private bool DatasetHasFlag(int datasetId, DatasetFlags datasetFlag) {
			// Returns false for an ID with no entry, such as a dataset SetupApplicator never saw.
			// With PlantRate and SeedSense set (0x05), asking for DownForce (0x02) gives false and
			// asking for Any (0xFF) gives true.
			return _datasetFlags.ContainsKey(datasetId) && (_datasetFlags[datasetId] & datasetFlag) != 0;
		}

		//-------------------------------------------------------------------------------
		private static bool HasValidApplicationRate(ICNHV2SampleSubSection s) {
			// A rate counts when it is present, finite and non-zero; a negative rate counts too.
			var d = s.GetAttribute<double>(CNHV2AttributeType.CNHV2AttributeTypeApplicationRate);
			return d != null && !Double.IsNaN(d.Value) && !Double.IsInfinity(d.Value) && d.Value != 0;
		}

		/// <summary>
		/// Bit values combined with | for each dataset in _datasetFlags. DatasetFlag_Any covers all
		/// eight low bits, so testing it asks whether any flag is set at all.
		/// </summary>
		private enum DatasetFlags {
			DatasetFlag_SeedSense	= 0x01,
			DatasetFlag_DownForce	= 0x02,
			DatasetFlag_PlantRate	= 0x04,
			DatasetFlag_Any			= 0xFF
		}
	}
}
