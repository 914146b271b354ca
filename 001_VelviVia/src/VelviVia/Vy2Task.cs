/*
 * Imports one recorded field task as a single region of an FODM summary, and also serves as the
 * COM-visible file entry that lists that task. The constructor keeps only the SUIDs of the grower,
 * farm, field and task, and fills the display properties. Read resolves the live objects again
 * from the card it is given and keeps them in fields for the rest of the import. It then picks a
 * grain harvest, cotton harvest, application or plain import path. Each path builds the region,
 * machines, sensors and products on the loader, and ImportDatasets then streams the samples as
 * sites.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using MapShots.COM.FODM;
using MapShots.COM.UOM;
using CNHVoyager2;

namespace VelviVia
{
	[Guid("11C083C2-6F23-4357-A090-DD62EF16A4D3")]
	[ProgId("VelviVia.Vy2Task")]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	[ComVisible(true)]
	public class Vy2Task : IfoFile, IFileReader
	{
		/// <summary>
		/// Reference point for GetUTC, which turns task and sample times into seconds from this
		/// instant.
		/// </summary>
		private static readonly DateTime UTCEpoch = new DateTime( 1970, 1, 1, 0, 0, 0, DateTimeKind.Utc );

		// File Reader Interface

		private IfoProperties _properties;
		/// <summary>
		/// SUIDs saved at construction so that Read can look the objects up again on whatever card
		/// it is handed.
		/// </summary>
		string                _growerSUID;
		string                _farmSUID;
		string                _fieldSUID;
		string                _taskSUID;
		/// <summary>
		/// Unit count that the caller's progress bar expects; ImportDatasets calls
		/// callback.Increment(1) once per imported site.
		/// </summary>
		double                _progressTotal;

		// Work/Region Loader state

		Vyg2Card             _card;
		/// <summary>
		/// The fields from here to _type hold state for one Read call and are filled at its start;
		/// every import helper reads them rather than taking parameters.
		/// </summary>
		Vyg2Grower           _grower;
		ICNHV2Farm           _farm;
		ICNHV2Field          _field;
		ICNHV2Task           _task;
		Crop                 _crop;
		CNHV2OperationType   _type;

		/// <summary>
		/// Gathers display data for one task from the card's live objects. It keeps only the SUIDs,
		/// so the live objects are not held between construction and Read.
		/// </summary>
		public Vy2Task( Vyg2Card card, ICNHV2Farm farm, ICNHV2Field field, ICNHV2Task task )
		{
			var grower = card.GetGrower( farm );
			var opType = CNHInfo.GetOperationType( task );
			var crop   = CNHInfo.GetCrop( task.CropID );

			_properties  = Helper.CreateProgID<IfoProperties>( "FODM.foProperties" );
			_growerSUID  = grower.SUID;
			_farmSUID    = farm.SUID;
			_fieldSUID   = field.SUID;
			_taskSUID    = task.SUID;
			// A task without spatial data is imported as exactly two sites, start and end, and
			// each calls Increment once. That is where the value 2 comes from.
			_progressTotal = task.HasSpatialData ? (task.InWorkSampleCount + task.OutOfWorkSampleCount) : 2;

			// The "tsk:" prefix keeps task keys distinct from other entry keys that share the same
			// SUID.
			Key = "tsk:" + task.SUID;
			Name = task.Name;
			Selected = true;

			//
			// Setup Properties
			//

			Helper.Assign( _properties, "Type",   CNHInfo.GetOperationName( opType ) );
			Helper.Assign( _properties, "Grower",    grower.Name );
			Helper.Assign( _properties, "Farm",      farm.Name );
			Helper.Assign( _properties, "Field",     field.Name );
			Helper.Assign( _properties, "Crop",      crop.Name );
			// Always reported as completed; the task object is not consulted for a status.
			Helper.Assign( _properties, "Status",    "Completed" );
			Helper.Assign( _properties, "StartTime", task.TaskStartTime.ToString() );
		}

		/// <summary>
		/// The entry has no file on disk, so path, extension and projection are empty and
		/// coordinates are not Cartesian.
		/// </summary>
		public bool              Cartesian         { get { return false; } }
		public string            Extension         { get { return ""; } }
		public string            Folder            { get { return ""; } }
		public string            FullPath          { get { return ""; } }
		public string            Key               { get; private set; }
		public string            Name              { get; private set; }
		public string            ProjectionCode    { get { return ""; } }
		public IfoProperties     Properties        { get { return _properties; } }
		public bool              Selected          { get; set; }
		public object            Tag               { get; set; }

		/// <summary>
		/// Explicit interface implementation, so the value can only be read through IFileReader.
		/// </summary>
		double IFileReader.ProgressTotal { get { return _progressTotal; } }

		/// <summary>
		/// Loads the task onto the summary loader. The card parameter is cast to Vyg2Card, so a
		/// card of another type throws InvalidCastException here. After the import, the per-read
		/// fields are set back to null, except _type.
		/// </summary>
		void IFileReader.Read( IfoSummaryLoader3 loader, FODMCallback callback, ICard card )
		{
			_card  = (Vyg2Card)card;
			_farm  = _card.GetFarm( _farmSUID );
			_grower  = _card.GetGrower( _farm );
			_field = Helper.GetField( _farm, _fieldSUID );
			_task  = Helper.GetTask( _field, _taskSUID );
			_crop  = CNHInfo.GetCrop( _task.CropID );
			_type  = CNHInfo.GetOperationType( _task );

			// The checks run in a fixed order and only the first match runs. A task that has both
			// grain harvest and application datasets is therefore imported only as a grain
			// harvest. A task with none of the three kinds gets the plain import, which records
			// sites but no products.
			if( Helper.GetGrainHarvestDatasets( _task ).Any() )
			{
				ImportRegion( loader, callback, ImportRegionGrainHarvest );
			}
			else
			if( Helper.GetCottonDatasets( _task ).Any() )
			{
				ImportRegion( loader, callback, ImportRegionCottonHarvest );
			}
			else
			if( Helper.GetApplicationDatasets( _task ).Any() )
			{
				ImportRegion( loader, callback, ImportRegionApplication );
			}
			else
			{
				ImportRegion( loader, callback );
			}

			// Clear state

			_card  = null;
			_grower  = null;
			_farm  = null;
			_field = null;
			_task  = null;
			_crop  = null;
		}

		#region Import

		/// <summary>
		/// Writes device properties, creates the region with its time extent, operator and machine
		/// uses, and then hands the region to processRegion. When processRegion is null, it runs
		/// the plain dataset import instead.
		/// </summary>
		void ImportRegion( IfoSummaryLoader3 loader, FODMCallback callback, Action<IfoSummaryLoader3, IfoRegionLoader, FODMCallback> processRegion = null )
		{
			string operationName = CNHInfo.GetOperationName( _type );
			string serialNumber  = CNHInfo.GetSerialNumber( _task ).ToString();

			loader.UpdateDeviceProperty( "Grower",       _grower.Name );
			loader.UpdateDeviceProperty( "Task",         operationName );
			loader.UpdateDeviceProperty( "Commodity",    _crop.Name );
			loader.UpdateDeviceProperty( "Farm",         _farm.Name );
			loader.UpdateDeviceProperty( "Field",        _field.Name );
			loader.UpdateDeviceProperty( "Load",         _task.TagName );
			loader.UpdateDeviceProperty( "Operator",     _task.OperatorName );
			loader.UpdateDeviceProperty( "SerialNumber", serialNumber );

			// The region is placed in the domain from GetDomain, which is either the field or a
			// crop zone inside it.
			IfoRegionLoader regionLoader = loader.GetRegion( Lookup.GetKey( LookupType.Task, _task.SUID ),
				_task.OperationInstance, GetDomain( loader ), operationName );

			// Durations are whole seconds. For example, InWorkTime 3000 and OutOfWorkTime 600 give
			// a 3600 s extent, while only the 3000 s of work time is reported as machine time.
			int duration = _task.InWorkTime + _task.OutOfWorkTime;
			int workTime = _task.InWorkTime;

			regionLoader.Region.Name = _task.Name;
			regionLoader.Region.AreaTotals.Reported.LoadValue( _task.AreaSummary, MPS_UOM_Units.MPS_UOM_ha, MPS_UOM_Units.MPS_UOM_none );
			double startTime = GetUTC( _task.TaskStartTime );
			double endTime = startTime + duration;
			// The extent is given two points, start and start plus total duration, so it spans the
			// whole task and not only the sampled times.
			regionLoader.Region.Extent.TimeAsUTC = true;
			regionLoader.Region.Extent.AddUTC( startTime );
			regionLoader.Region.Extent.AddUTC( endTime );

			regionLoader.Region.UserProperties.Create( "TotalSeconds", "", duration.ToString( CultureInfo.InvariantCulture ) );
			regionLoader.Region.UserProperties.Create( "WorkedSeconds", "", workTime.ToString( CultureInfo.InvariantCulture ) );
			// Property values are formatted with the invariant culture, so readers can parse them
			// the same way on any locale.
			regionLoader.Region.UserProperties.Create( "HasSpatialData", "", _task.HasSpatialData.ToString( CultureInfo.InvariantCulture ) );

			var operatorUse = GetOperator( loader );
			regionLoader.AddOperatorUse( operatorUse, Helper.UOM.GetUOMValue3( MPS_UOM_Units.MPS_UOM_s, duration ) );

			IfoMachineUse machineUse = null;

			// An empty VehicleSUID means no vehicle was recorded, so machineUse stays null.
			if( _task.VehicleSUID != "" )
			{
				IfoMachine machine = GetMachine( loader, _task.VehicleSUID, _task.VehicleName );
				machineUse = regionLoader.AddMachineUse( machine, null, "", false );

				machineUse.AreaTotals.Reported.LoadValue( _task.AreaSummary, MPS_UOM_Units.MPS_UOM_ha, MPS_UOM_Units.MPS_UOM_none );
				machineUse.TimeTotals.Reported.LoadValue( workTime, MPS_UOM_Units.MPS_UOM_s, MPS_UOM_Units.MPS_UOM_none );
			}

			// The implement's use is nested under the vehicle's use when one exists. Otherwise it
			// is passed a null parent. Both uses report the same task area and work time.
			if( _task.ImplementSUID != "" )
			{
				IfoMachine machine = GetMachine( loader, _task.ImplementSUID, _task.ImplementName );
				IfoMachineUse childMachineUse = regionLoader.AddMachineUse( machine, machineUse, "", false );

				childMachineUse.AreaTotals.Reported.LoadValue( _task.AreaSummary, MPS_UOM_Units.MPS_UOM_ha, MPS_UOM_Units.MPS_UOM_none );
				childMachineUse.TimeTotals.Reported.LoadValue( workTime, MPS_UOM_Units.MPS_UOM_s, MPS_UOM_Units.MPS_UOM_none );
			}

			// The specialised handlers call ImportDatasets themselves, passing a per-sample
			// callback that feeds their sensors.
			if( processRegion != null )
			{
				processRegion( loader, regionLoader, callback );
			}
			else
			{
				ImportDatasets( regionLoader, callback );
			}
		}

		/// <summary>
		/// Emits one site per sample ID, or two synthetic sites when the task has no spatial data.
		/// The four UOM value objects are created once and reloaded before each AddFCDSite call.
		/// For each site that the loader accepts, processSample receives every dataset/sample pair
		/// that shares that ID.
		/// </summary>
		void ImportDatasets( IfoRegionLoader loader, FODMCallback callback, Action<IEnumerable<CNHSample>> processSample = null )
		{
			var elapsedValue  = Helper.UOM.GetUOMValue( MPS_UOM_Units.MPS_UOM_s, MPS_UOM_Units.MPS_UOM_none );
			var distanceValue = Helper.UOM.GetUOMValue( MPS_UOM_Units.MPS_UOM_m, MPS_UOM_Units.MPS_UOM_none );
			var widthValue    = Helper.UOM.GetUOMValue( MPS_UOM_Units.MPS_UOM_m, MPS_UOM_Units.MPS_UOM_none );
			var elevationValue = Helper.UOM.GetUOMValue( MPS_UOM_Units.MPS_UOM_m, MPS_UOM_Units.MPS_UOM_none );

			double startTime = GetUTC( _task.TaskStartTime );
			double endTime   = startTime  + _task.InWorkTime + _task.OutOfWorkTime;

			if( _task.HasSpatialData )
			{
				// Each dataset keeps its own sample collection. Grouping by sample ID merges
				// samples taken at the same moment across datasets into one site, so that site can
				// carry values from all of them.
				var samples = ( from   dataset    in _task.DatasetCollection.Cast<ICNHV2Dataset>()
								from   sample     in dataset.DatasetSampleCollection.Cast<ICNHV2DatasetSample>()
								let    pair       = new CNHSample { Dataset = dataset, Sample = sample }
								group  pair by pair.Sample.ID
								into   pairGroup
								select pairGroup );

				foreach( var pairGroup in samples )
				{
					// Position, time, heading and the four measured values come only from the
					// first pair in the group. The other pairs contribute only markers and
					// processSample values.
					var sample = pairGroup.First().Sample;
					double timestamp = GetUTC( sample.Timestamp );

					// Every site is marked In; whether the implement was working is carried
					// separately by implStateValue.
					var stateValue       = FODM_MappableStates.FODM_MappableState_In;
					var implStateValue   = ( sample.WorkStatus == CNHV2WorkStatusType.CNHV2WorkStatusTypeInWork );

					elapsedValue.LoadValue( sample.SamplingInterval, MPS_UOM_Units.MPS_UOM_s, MPS_UOM_Units.MPS_UOM_none );
					distanceValue.LoadValue( sample.Distance, MPS_UOM_Units.MPS_UOM_m, MPS_UOM_Units.MPS_UOM_none );
					widthValue.LoadValue( sample.Width, MPS_UOM_Units.MPS_UOM_m, MPS_UOM_Units.MPS_UOM_none );
					elevationValue.LoadValue( sample.Elevation, MPS_UOM_Units.MPS_UOM_m, MPS_UOM_Units.MPS_UOM_none );

					bool added = loader.AddFCDSite( sample.Longitude, sample.Latitude, timestamp, stateValue, implStateValue,
								sample.Heading, elapsedValue, distanceValue, widthValue, elevationValue );

					// A rejected site gets no markers, no sensor values and no Update, but it
					// still counts toward progress below.
					if( added )
					{
						foreach( var pair in pairGroup )
						{
							// A marker log sample sets a flag on the current site using the marker
							// SUID and name. Empty strings are used when those attributes are
							// absent.
							if( pair.Dataset.Type == CNHV2DatasetType.CNHV2DatasetTypeMarkerLog )
							{
								var markerSUID = Helper.GetAttribute<string>( pair.Sample, CNHV2AttributeType.CNHV2AttributeTypeMarkerSUID, String.Empty );
								var markerName = Helper.GetAttribute<string>( pair.Sample, CNHV2AttributeType.CNHV2AttributeTypeMarkerName, String.Empty );
							
								loader.SetFlag( markerSUID, markerName );
							}
						}
						
						if( processSample != null )
							processSample( pairGroup );
						
						// Update is called only after the markers and the sensor values from
						// processSample are set, so the site is committed with them.
						loader.Update();
					}

					// Progress advances once per sample ID group and not once per raw sample.
					callback.Increment( 1 );
				}
			}
			else
			{
				// Add start

				elapsedValue.LoadValue( 0, MPS_UOM_Units.MPS_UOM_s, MPS_UOM_Units.MPS_UOM_none );
				distanceValue.LoadValue( 0, MPS_UOM_Units.MPS_UOM_m, MPS_UOM_Units.MPS_UOM_none );
				widthValue.LoadValue( 0, MPS_UOM_Units.MPS_UOM_m, MPS_UOM_Units.MPS_UOM_none );
				elevationValue.LoadValue( 0, MPS_UOM_Units.MPS_UOM_m, MPS_UOM_Units.MPS_UOM_none );

				bool added = loader.AddFCDSite( 0, 0, startTime, FODM_MappableStates.FODM_MappableState_In, true,
							0, elapsedValue, distanceValue, widthValue, elevationValue );

				if( added )
				{
					loader.Update();
				}

				callback.Increment( 1 );

				// Add end

				added = loader.AddFCDSite( 0, 0, endTime, FODM_MappableStates.FODM_MappableState_In, true,
							0, elapsedValue, distanceValue, widthValue, elevationValue );

				if( added )
				{
					loader.Update();
				}

				callback.Increment( 1 );
			}
		}

		#endregion

		#region CottonHarvest

		/// <summary>
		/// Adds the crop commodity and a cotton picker with basket, flow and turnout sensors. It
		/// then reports the total mass, area and rate, and imports the samples with per-site cotton
		/// flow values.
		/// </summary>
		void ImportRegionCottonHarvest( IfoSummaryLoader3 loader, IfoRegionLoader regionLoader, FODMCallback callback )
		{
			// Takes the first cotton dataset; First throws if the task has none.
			var cottonDataset = _task.DatasetCollection.Cast<ICNHV2Dataset>().First( o => o.Type == CNHV2DatasetType.CNHV2DatasetTypeCotton );
			var commodity = GetCommodity( loader );

			var productUse = regionLoader.AddProductUse( commodity );
			var productQuantityTotals = productUse.QuantityTotals;
			var productAreaTotals     = productUse.AreaTotals;
			var productRateTotals     = productUse.RateTotals;

			var machine = GetMachine( loader, "CottonPicker", "CottonPicker", SetupCottonPicker );
			regionLoader.AddMachineUse( machine, null, "", true );

			// The basket exists only when SetupCottonPicker ran for this machine. The machine key
			// plus the part ID forms the lookup key.
			var containerUse = regionLoader.Region.ContainerUses[ machine.Key + "/Basket" ];

			// When the basket exists, the product is linked to it and the totals are reported on
			// that link instead of on the bare product use.
			if( containerUse != null )
			{
				var containerProductUse = regionLoader.LinkProductToContainer( productUse, containerUse, 1 );
				productQuantityTotals = containerProductUse.QuantityTotals;
				productAreaTotals     = containerProductUse.AreaTotals;
				productRateTotals     = containerProductUse.RateTotals;
			}

			// A user-entered mass is preferred. A missing value or zero falls back to the recorded
			// mass summary, and if that is also missing the mass is 0.
			double mass               = Helper.GetProperty<double>( cottonDataset, CNHV2PropertyType.CNHV2PropertyTypeUserEnteredCottonMassSummary ) ?? 0;
			if( mass == 0 ) mass      = Helper.GetProperty<double>( cottonDataset, CNHV2PropertyType.CNHV2PropertyTypeCottonMassSummary ) ?? 0;
			double area               = _task.AreaSummary;
			// Mass per hectare, guarded against zero area. For example, 6000 over 2 ha gives 3000;
			// with an area of 0 the rate is 0 instead of infinity.
			double massRate           = area != 0 ? mass / area : 0;

			productQuantityTotals.Reported.LoadValue( mass,     MPS_UOM_Units.MPS_UOM_mg, MPS_UOM_Units.MPS_UOM_none );
			productAreaTotals.Reported.LoadValue(     area,     MPS_UOM_Units.MPS_UOM_ha, MPS_UOM_Units.MPS_UOM_none );
			productRateTotals.Reported.LoadValue(     massRate, MPS_UOM_Units.MPS_UOM_mg, MPS_UOM_Units.MPS_UOM_ha );

			var cottonFlow = regionLoader.Region.SensorUses[ machine.Key + "/CottonFlow" ];

			var turnout = regionLoader.Region.SensorUses[ machine.Key + "/Turnout" ];

			// The lint percentage is loaded once for the whole region and stays null when the
			// dataset lacks it. Turnout is not updated per sample.
			double? lintPercent = Helper.GetProperty<double>( cottonDataset, CNHV2PropertyType.CNHV2PropertyTypeCottonLintPercentage );
			Helper.LoadValue( turnout, lintPercent );

			// Without a flow sensor use, samples are imported as plain sites with no cotton
			// values.
			if( cottonFlow == null )
			{
				ImportDatasets( regionLoader, callback );
				return;
			}

			ImportDatasets( regionLoader, callback, infos =>
			{
				// Only the pair from the cotton dataset supplies the flow value; sites without a
				// cotton sample leave the sensor as it was.
				var info = infos.FirstOrDefault( s => s.Dataset == cottonDataset );
				if( info != null )
				{
					var cottonMass = Helper.GetAttribute<double>( info.Sample, CNHV2AttributeType.CNHV2AttributeTypeCottonMass );
					Helper.LoadValue( cottonFlow, cottonMass );
				}
			} );
		}

		/// <summary>
		/// Runs once, when GetMachine creates the picker. It builds the part IDs that
		/// ImportRegionCottonHarvest later finds by machine key plus "/Basket", "/CottonFlow" and
		/// "/Turnout".
		/// </summary>
		void SetupCottonPicker( IfoSummaryLoader3 loader, IfoMachine machine )
		{
			//
			// Basket Container
			//

			var basket = loader.AddContainer( machine, "/Basket", "Basket", "Basket", Helper.UOM.GetUOMValue( MPS_UOM_Units.MPS_UOM_mg, MPS_UOM_Units.MPS_UOM_none ) );

			//
			// Picker Component
			//

			var picker = loader.AddComponent( machine, "/Picker", "Picker", "Picker",
				Helper.UOM.GetUOM( MPS_UOM_Units.MPS_UOM_m, MPS_UOM_Units.MPS_UOM_none ), 0, 0, -5, 0,
				FODM_SourceModes.FODM_SourceMode_Implicit, FODM_SourceModes.FODM_SourceMode_Implicit );

			//
			// Flow Sensor
			//

			loader.AddSensor( picker, "/CottonFlow", "CottonFlow", "Mass Flow Rate", "CottonFlow",
				Helper.UOM.GetUOMValue( MPS_UOM_Units.MPS_UOM_mg, MPS_UOM_Units.MPS_UOM_s ), false, true, null, basket );

			//
			// Turnout Sensor
			//

			loader.AddSensor( picker, "/Turnout", "Turnout", "Turnout sensor", "Turnout",
				Helper.UOM.GetUOMValue( MPS_UOM_Units.MPS_UOM_p, MPS_UOM_Units.MPS_UOM_none ), false, false );
		}

		#endregion

		#region GrainHarvest

		/// <summary>
		/// Works like the cotton path: it adds the crop commodity and a grain harvester with a bin,
		/// flow and moisture sensors. It reports the wet yield totals and average moisture, and
		/// imports the samples with per-site flow and moisture values.
		/// </summary>
		void ImportRegionGrainHarvest( IfoSummaryLoader3 loader, IfoRegionLoader regionLoader, FODMCallback callback )
		{
			//
			// Harvest Dataset
			//

			var harvestDataset = _task.DatasetCollection.Cast<ICNHV2Dataset>().First( o => o.Type == CNHV2DatasetType.CNHV2DatasetTypeGrainHarvest );

			//
			// Product
			//

			var commodity = GetCommodity( loader );

			var productUse = regionLoader.AddProductUse( commodity );
			var productQuantityTotals = productUse.QuantityTotals;
			var productAreaTotals     = productUse.AreaTotals;
			var productRateTotals     = productUse.RateTotals;

			//
			// Machine
			//

			var machine = GetMachine( loader, "GrainHarvester", "GrainHarvester", SetupGrainHarvester );
			// The last argument is true here and in the other specialised handlers, but false for
			// the vehicle and implement uses in ImportRegion.
			regionLoader.AddMachineUse( machine, null, "", true );

			//
			// Sensors
			//

			var grainFlowSensor = regionLoader.Region.SensorUses[ machine.Key + "/GrainFlow" ];
			// Sensor uses are looked up by the machine key plus the part IDs created in
			// SetupGrainHarvester.
			var moistureSensor  = regionLoader.Region.SensorUses[ machine.Key + "/Moisture"  ];

			//
			// Bin
			//

			var containerUse = regionLoader.Region.ContainerUses[ machine.Key + "/GrainBin" ];

			// As with cotton, the totals go on the product's link to the bin when the bin exists.
			if( containerUse != null )
			{
				var containerProductUse = regionLoader.LinkProductToContainer( productUse, containerUse, 1 );

				productQuantityTotals = containerProductUse.QuantityTotals;
				productAreaTotals     = containerProductUse.AreaTotals;
				productRateTotals     = containerProductUse.RateTotals;
			}

			// User-entered wet yield wins; a zero or missing value falls back to the recorded wet
			// yield summary.
			double wetYield  = Helper.GetProperty<double>( harvestDataset, CNHV2PropertyType.CNHV2PropertyTypeUserEnteredYieldWetSummary ) ?? 0;
			if( wetYield == 0 ) wetYield  = Helper.GetProperty<double>( harvestDataset, CNHV2PropertyType.CNHV2PropertyTypeYieldWetSummary ) ?? 0;
			double area      = _task.AreaSummary;
			// Wet yield per hectare, or 0 when the task area is 0.
			double wetYieldRate = area != 0 ? wetYield / area : 0;

			productQuantityTotals.Reported.LoadValue( wetYield,     MPS_UOM_Units.MPS_UOM_mg, MPS_UOM_Units.MPS_UOM_none );
			productAreaTotals.Reported.LoadValue(     area,         MPS_UOM_Units.MPS_UOM_ha, MPS_UOM_Units.MPS_UOM_none );
			productRateTotals.Reported.LoadValue(     wetYieldRate, MPS_UOM_Units.MPS_UOM_mg, MPS_UOM_Units.MPS_UOM_ha );

			//
			// Harvest stats
			//

			double averageMoisture = Helper.GetProperty<double>( harvestDataset, CNHV2PropertyType.CNHV2PropertyTypeAverageMoistureSummary ) ?? 0;

			// An average moisture of 0 is read as absent and is not loaded.
			if( averageMoisture != 0 )
			{
				moistureSensor.ValueTotals().Reported.LoadValue( averageMoisture, MPS_UOM_Units.MPS_UOM_p, MPS_UOM_Units.MPS_UOM_none );
			}

			ImportDatasets( regionLoader, callback, infos =>
			{
				// Flow and moisture come from the sample of the harvest dataset found above; other
				// datasets in the group are ignored.
				var info = infos.FirstOrDefault( s => s.Dataset == harvestDataset );
				if( info != null )
				{
					Helper.LoadValue( grainFlowSensor, info.Sample, CNHV2AttributeType.CNHV2AttributeTypeSampleCropFlow );
					Helper.LoadValue( moistureSensor,  info.Sample, CNHV2AttributeType.CNHV2AttributeTypeMoisture );
				}
			} );
		}

		/// <summary>
		/// Runs once, when the harvester machine is created. The flow sensor is linked to the bin,
		/// so flow is attributed to the grain held in it.
		/// </summary>
		void SetupGrainHarvester( IfoSummaryLoader3 loader, IfoMachine machine )
		{
			//
			// Bin Container
			//

			var bin = loader.AddContainer( machine, "/GrainBin", "Grain Bin", "", Helper.UOM.GetUOMValue( MPS_UOM_Units.MPS_UOM_mg, MPS_UOM_Units.MPS_UOM_none ) );

			//
			// Crop Seperator Component
			//

			var seperator = loader.AddComponent( machine, "/Seperator", "Seperator", "",
				Helper.UOM.GetUOM( MPS_UOM_Units.MPS_UOM_m, MPS_UOM_Units.MPS_UOM_none ), 0, 0, -5, 0,
				FODM_SourceModes.FODM_SourceMode_Implicit, FODM_SourceModes.FODM_SourceMode_Implicit );

			//
			// Grain Flow Sensor
			//

			loader.AddSensor( seperator, "/GrainFlow", "Grain Flow", "", "GrainFlow",
				Helper.UOM.GetUOMValue( MPS_UOM_Units.MPS_UOM_mg, MPS_UOM_Units.MPS_UOM_s ), false, true, null, bin );

			//
			// Moisture Sensor
			//

			loader.AddSensor( seperator, "/Moisture", "Moisture", "", "Moisture",
				Helper.UOM.GetUOMValue( MPS_UOM_Units.MPS_UOM_p, MPS_UOM_Units.MPS_UOM_none ), false, true );
		}

        #endregion

        #region Application

        /// <summary>
        /// Adds one product use per distinct product across the application datasets, and
        /// attributes each dataset's applied amount and area to a tank when one exists. It then
        /// imports the samples, loading each dataset's rate sensor at every site.
        /// </summary>
        void ImportRegionApplication( IfoSummaryLoader3 loader, IfoRegionLoader regionLoader, FODMCallback callback )
        {
            IfoMachine applicator = null;

            // The applicator, with its tanks and sensors, is built only for spatial tasks. It is
            // keyed by the task SUID, so each task gets its own applicator. Without it, the
            // amounts go straight onto the product uses.
            if( _task.HasSpatialData )
            {
                applicator = GetMachine( loader, _task.SUID, "Applicator", SetupApplicator );
                regionLoader.AddMachineUse( applicator, null, "", true );
            }

            var datasets = Helper.GetApplicationDatasets( _task );

            foreach( var dataset in datasets )
            {
                int datasetId = dataset.ID;
                var productSUID = Helper.GetPropertyString( dataset, CNHV2PropertyType.CNHV2PropertyTypeProductSUID );
                var product = GetProduct( loader, productSUID );

                // Datasets whose product cannot be resolved are skipped entirely.
                if( product != null )
                {
                    double amount = Helper.GetProperty<double>( dataset, CNHV2PropertyType.CNHV2PropertyTypeAmountApplied ) ?? 0;
                    double area   = Helper.GetProperty<double>( dataset, CNHV2PropertyType.CNHV2PropertyTypeAreaApplied ) ?? 0;

                    // Datasets that share a product share one product use, so their amounts meet
                    // either on separate tanks or in the sum below.
                    var productUse = regionLoader.Region.ProductUses[ product.Key ];
                    if( productUse == null )
                    {
                        productUse = regionLoader.AddProductUse( product );
                        productUse.AreaTotals.Reported.Unit = MPS_UOM_Units.MPS_UOM_ha;
                    }

                    // Check if we have a container to carry the product
                    IfoContainerUse containerUse = null;
                    if( applicator != null )
                        containerUse = regionLoader.Region.ContainerUses[ applicator.Key + "/Tank" + datasetId ];

                    if( containerUse != null )
                    {
                        var containerProductUse = regionLoader.LinkProductToContainer( productUse, containerUse, 1 );
                        // Each tank gets its own dataset's values by assignment, since a tank
                        // belongs to exactly one dataset.
                        containerProductUse.QuantityTotals.Reported.Value = amount;
                        containerProductUse.AreaTotals.Reported.Unit      = MPS_UOM_Units.MPS_UOM_ha;
                        containerProductUse.AreaTotals.Reported.Value     = area;
                    }
                    else
                    {
                        // Without a tank, the amounts are added, so two datasets of one product
                        // with 10 and 15 units give 25 on the product use.
                        productUse.QuantityTotals.Reported.Value += amount;
                        productUse.AreaTotals.Reported.Value     += area;
                    }
                }
            }

            // The lambda uses the applicator variable captured above, so non-spatial tasks load no
            // rate values.
            ImportDatasets( regionLoader, callback, infos =>
            {
                if( applicator != null )
                {
                    foreach( var info in infos )
                    {
                        // Each pair in the group loads the rate sensor of its own dataset, so one
                        // site can carry rates for several products.
                        IfoSensorUse sensor = regionLoader.Region.SensorUses[ applicator.Key + "/Rate" + info.Dataset.ID ];
                        if( sensor != null )
                        {
                            Helper.LoadValue( sensor, info.Sample, CNHV2AttributeType.CNHV2AttributeTypeApplicationRate );
                        }
                    }
                }
            } );
        }
		/// <summary>
		/// Runs once, when GetMachine creates the applicator. For each application dataset with a
		/// resolvable product, it adds a tank, a master rate sensor and section components with
		/// slave rate sensors. The counters live across all datasets, so section and subsection
		/// part IDs stay unique within the implement.
		/// </summary>
		void SetupApplicator( IfoSummaryLoader3 loader, IfoMachine machine )
		{
			//
			// State
			//

			int sectionCounter    = 0;
			int subSectionCounter = 0;

			//
			// Implement Component
			//

			var lengthUOM = Helper.UOM.GetUOM( MPS_UOM_Units.MPS_UOM_m, MPS_UOM_Units.MPS_UOM_none );
			var containerVolume = Helper.UOM.GetUOMValue( MPS_UOM_Units.MPS_UOM_l, MPS_UOM_Units.MPS_UOM_none );

			var implement = loader.AddComponent( machine, "/Application", "", "",
				lengthUOM, 0, 0, 0, 0, FODM_SourceModes.FODM_SourceMode_Implicit, FODM_SourceModes.FODM_SourceMode_Implicit );

			//
			// Process Applications
			//

			foreach( var dataset in Helper.GetApplicationDatasets( _task ) )
			{
				// The one UOM value is refilled for each dataset before AddContainer; a missing
				// capacity becomes 0.
				containerVolume.Value = Helper.GetProperty<double>( dataset, CNHV2PropertyType.CNHV2PropertyTypeContainerCapacity ) ?? 0;

				int datasetId = dataset.ID;
				var productSUID = Helper.GetPropertyString( dataset, CNHV2PropertyType.CNHV2PropertyTypeProductSUID );
				var product = GetProduct( loader, productSUID );

				if( product != null )
				{
					//
					// Container
					//

					var container = loader.AddContainer( machine, "/Tank" + datasetId, "", "", containerVolume );

					//
					// Rate Sensor
					//

					var sensor = Helper.AddSensorWithNULL( loader, implement, "/Rate" + datasetId, "", "", "Rate",
						Helper.UOM.GetUOMValue( product.AppUOM.Unit, MPS_UOM_Units.MPS_UOM_ha ), false, true, null, container, -1 );

					//
					// Row Components
					//

					if( dataset.DatasetSampleCollection.Count > 0 )
					{
						// Section geometry is read from the sample at index 1 of each dataset's
						// sample collection and is applied to all of that dataset's samples, so
						// sections that change later in the task are not modelled.
						var sections = Helper.AsEnumerable( dataset.DatasetSampleCollection[ 1 ].SampleSectionCollection );

						// Values are rounded to 3 decimals before matching, so sections that
						// differ only by tiny float noise map to the same component.
						foreach( ICNHV2SampleSection section in sections )
						{
							double width     = Math.Round( Helper.GetProperty<double>( section, CNHV2PropertyType.CNHV2PropertyTypeSectionSwathWidth ) ?? 0, 3 );
							// Y offset is the section centre, shifted by half the width to give
							// the section's edge. For width 3 with offset -1.5 this gives 0, with
							// offset 1.5 it gives 3, and with no offset it gives 0.
							double offset    = Math.Round( ( Helper.GetProperty<double>( section, CNHV2PropertyType.CNHV2PropertyTypeSectionYOffset ) ?? (-width / 2) ) + (width / 2), 3 );
							double pitch     = Math.Round( Helper.GetProperty<double>( section, CNHV2PropertyType.CNHV2PropertyTypeSectionXOffset ) ?? 0, 3 );

							// A section with the same width, offset and pitch as one made for an
							// earlier dataset is reused. Products applied through the same section
							// then share one component, each with its own slave sensor.
							var subComponent = Helper.FindSubComponent( implement, width, offset, pitch, 0 );

							if( subComponent == null )
							{
								sectionCounter++;
								// Sections are numbered in creation order under the implement, for
								// example "/1", "/2".
								subComponent = loader.AddComponent( implement, "/" + sectionCounter, "", "",
									lengthUOM, offset, width, pitch, 0, FODM_SourceModes.FODM_SourceMode_Explicit, FODM_SourceModes.FODM_SourceMode_Explicit );
							}

							//
							// Row Subsections
							//

							var subSections = Helper.AsEnumerable( section.SampleSubSectionCollection );

							if( subSections.Any() )
							{
								foreach( ICNHV2SampleSubSection subSection in subSections )
								{
									double subWidth  = Math.Round( Helper.GetProperty<double>( subSection, CNHV2PropertyType.CNHV2PropertyTypeSectionSwathWidth ) ?? 0, 3 );
									// Subsection offset and pitch are converted to positions
									// relative to the parent section by subtracting the parent's
									// offset and pitch.
									double subOffset = Math.Round( ( Helper.GetProperty<double>( subSection, CNHV2PropertyType.CNHV2PropertyTypeSectionYOffset ) ?? (-subWidth / 2) ) + (subWidth / 2) - offset, 3 );
									double subPitch  = Math.Round( ( Helper.GetProperty<double>( subSection, CNHV2PropertyType.CNHV2PropertyTypeSectionXOffset ) ?? 0 ) - pitch, 3 );

									var subSubComponent = Helper.FindSubComponent( subComponent, subWidth, subOffset, subPitch, 0 );
									if( subSubComponent == null )
									{
										subSectionCounter++;
										// Subsection part IDs extend the section's part ID, for
										// example "/1/3"; the counter does not restart per
										// section.
										subSubComponent = loader.AddComponent( subComponent, subComponent.PartID + "/" + subSectionCounter, "", "",
											lengthUOM, subOffset, subWidth, subPitch, 0, FODM_SourceModes.FODM_SourceMode_Explicit, FODM_SourceModes.FODM_SourceMode_Explicit );
									}

									var subSensorKey = subSubComponent.PartID + "/Rate" + datasetId;
									// Sensors are keyed by machine key plus part ID. The check
									// stops a second slave sensor for the same dataset when the
									// geometry lookup returns an existing component.
									var subSensor = subSubComponent.Sensors[ subSubComponent.Machine.Key + subSensorKey ];
									if( subSensor == null )
									{
										subSensor = loader.AddSlaveSensor( subSubComponent, subSubComponent.PartID + "/Rate" + datasetId, "", "", sensor, container );
									}
								}
							}
							else
							{
								// A section without subsections carries the dataset's slave sensor
								// itself.
								var subSensorKey = subComponent.PartID + "/Rate" + datasetId;
								var subSensor = subComponent.Sensors[ subComponent.Machine.Key + subSensorKey ];
								if( subSensor == null )
								{
									subSensor = loader.AddSlaveSensor( subComponent, subComponent.PartID + "/Rate" + datasetId, "", "", sensor, container );
								}
							}
						}
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Treats the timestamp as local time. It takes the seconds since the epoch and subtracts
		/// the local UTC offset that applies at that moment. For example, at an offset of +2 h,
		/// 1970-01-01 02:00 gives 7200 - 7200 = 0.
		/// </summary>
		double GetUTC( DateTime timestamp )
		{
			TimeSpan timeSpan = timestamp.Subtract(UTCEpoch);
			return timeSpan.TotalSeconds - TimeZone.CurrentTimeZone.GetUtcOffset( timestamp ).TotalSeconds;
		}

		/// <summary>
		/// Find-or-create by key. setupMachine runs only when the machine is created, so the
		/// containers, components and sensors of one key are built once per summary.
		/// </summary>
		IfoMachine GetMachine( IfoSummaryLoader3 loader, string suid, string name, Action<IfoSummaryLoader3, IfoMachine> setupMachine = null )
		{
			var machine = loader.Summary.Machines[ suid ];
			if( machine == null )
			{
				machine = loader.AddMachine( suid, name, "", true );

				if( setupMachine != null )
					setupMachine( loader, machine );
			}

			return machine;
		}

		/// <summary>
		/// Returns the field domain with guidance and features stored as properties. When the task
		/// has a crop, it returns a crop zone inside that field instead, and links the crop's
		/// commodity to the crop on the loader.
		/// </summary>
		IfoDomain GetDomain( IfoSummaryLoader3 loader )
		{
			var domain = CNHInfo.GetField( loader, _grower, _farm, _field );

			// Guidance

			var guidance = CNHInfo.GetGuidance( _field );
			if( !string.IsNullOrEmpty( guidance ) )
			{
				domain.Properties.Create( "GUIDANCE", "", guidance );
			}

			var features = CNHInfo.GetFeatures( _field );
			if( !string.IsNullOrEmpty( features ) )
			{
				domain.Properties.Create( "FEATURES", "", features );
			}

			if( _crop == Crop.None )
				return domain;

			var crop = GetCrop( loader, _crop );
			var product = GetCommodity( loader );
			loader.AddCommodityToCrop( crop.Key, product.Key );

			// The crop zone key combines the field SUID and crop ID, so every task with the same
			// field and crop lands in one zone.
			var cropZone = Helper.GetDomain( loader, "32:" + _field.SUID + ":" + _crop.Id,
				_field.Name + " " + _crop.Name, FODM_DomainTypes.FODM_DomainType_CropZone, domain.Key );

			( (IfoCropZone)cropZone ).CropKey = crop.Key;
			return cropZone;
		}

		/// <summary>
		/// Returns null when the operator SUID has no lookup key. Otherwise it finds or creates the
		/// operator under that key, named from the task.
		/// </summary>
		IfoOperator GetOperator( IfoSummaryLoader3 loader )
		{
			var key = Lookup.GetKey( LookupType.Operator, _task.OperatorSUID );
			if( string.IsNullOrEmpty( key ) )
			{
				return null;
			}

			var operatorElement = loader.Summary.Operators[ key ];
			if( operatorElement == null )
			{
				operatorElement = loader.AddOperator( key, _task.OperatorName, "" );
			}

			return operatorElement;
		}

		/// <summary>
		/// Maps a card crop ID to a Crop and defers to the overload below.
		/// </summary>
		IfoCrop GetCrop( IfoSummaryLoader3 loader, int cropId )
		{
			return GetCrop( loader, CNHInfo.GetCrop( cropId ) );
		}

		IfoCrop GetCrop( IfoSummaryLoader3 loader, Crop crop )
		{
			// Crops are keyed "crop" plus the crop ID and are created only once per summary.
			var key = "crop" + crop.Id;
			var cropElement = loader.Summary.Crops[ key ];

			if( cropElement == null )
			{
				cropElement = loader.AddCrop( key, crop.Name, "" );
			}

			return cropElement;
		}

		IfoProduct GetCommodity( IfoSummaryLoader3 loader )
		{
			// The commodity is keyed "com" plus the crop ID and shared by all tasks of that crop.
			// It is measured in bushels, using the crop's market units, pounds per bushel and
			// target moisture.
			var key = "com" + _crop.Id;
			var product = loader.Summary.Products[ key ];

			if( product == null )
			{
				product = loader.AddProduct( key, _crop.Name, "",
						Helper.UOM.GetCommodityUOM( MPS_UOM_Units.MPS_UOM_bu, _crop.MarketUnits, _crop.LbsPerBu, _crop.TargetMC, true, false ) );
			}

			return product;
		}

		/// <summary>
		/// Returns the summary product for a card product SUID. When the product is not yet in the
		/// summary and the card has it, the method creates it with its properties and mix
		/// components. It returns null when neither has it.
		/// </summary>
		IfoProduct GetProduct( IfoSummaryLoader3 loader, string suid )
		{
			var key = Lookup.GetKey( LookupType.Product, suid );
			var product = loader.Summary.Products[ key ];

			var p = _card.GetProduct( suid );

			// If we have the product, we don't need to create or update it.
			if( product != null || p == null )
			{
				return product;
			}

			String productSubtype;
			var productType = p.IsMix ? FODM_ProductTypes.FODM_ProductType_TankMix :
							  GetProductType( p.Usage, out productSubtype );

			var productForm = GetProductForm( p.Form );
			var productFormUnits = CNHInfo.GetProductUnits( p.Form );
			ImpsUOMValue mixValue = null;

			// A formula mix's total is its amount in the form's units. Any other mix totals 100
			// percent, to match the percentage amounts given to its components below.
			if( p.IsMix )
			{
				if( p.IsFormula )
				{
					mixValue = Helper.UOM.GetUOMValue3( productFormUnits, p.MixTotalAmount );
				}
				else
				{
					mixValue = Helper.UOM.GetUOMValue3( MPS_UOM_Units.MPS_UOM_p, 100 );
				}
			}

			product = loader.AddProductEx( key, p.Name, "",
					Helper.UOM.GetUOM( productFormUnits, MPS_UOM_Units.MPS_UOM_none ),
					productType, productForm, mixValue );
			product.IsRestricted = p.IsRestricted;
			product.IsCarrier    = ( p.Usage == CNHV2ProductUsage.CNHV2ProductUsageCarrier );
			product.EPARegistration = p.EPANumber;

			product.Properties.Create( "Crop", "", GetCrop( loader, p.CropID ).Key );
			product.Properties.Create( "DefaultApplicationRate", "", p.DefaultApplicationRate.ToString( CultureInfo.InvariantCulture ) );
			product.Properties.Create( "Manufacturer", "", p.Manufacturer );
			product.Properties.Create( "IsNotificationRequired", "", p.IsNotificationRequired.ToString( CultureInfo.InvariantCulture ) );
			product.Properties.Create( "MaximumApplicationRate", "", p.MaximumApplicationRate.ToString( CultureInfo.InvariantCulture ) );
			product.Properties.Create( "MaximumWindSpeed", "", p.MaximumWindSpeed.ToString( CultureInfo.InvariantCulture ) );
			product.Properties.Create( "MinimumApplicationRate", "", p.MinimumApplicationRate.ToString( CultureInfo.InvariantCulture ) );
			product.Properties.Create( "PackageSize", "", p.PackageSize.ToString( CultureInfo.InvariantCulture ) );
			product.Properties.Create( "ProductDensity", "", p.ProductDensity.ToString( CultureInfo.InvariantCulture ) );
			product.Properties.Create( "RequiredBufferDistance", "", p.RequiredBufferDistance.ToString( CultureInfo.InvariantCulture ) );
			product.Properties.Create( "SeedPlantDensity", "", p.SeedPlantDensity.ToString( CultureInfo.InvariantCulture ) );

			// Components with an empty SUID or a zero or negative amount are dropped before
			// resolution.
			var mixComponents = Helper.AsEnumerable( p.ProductMixComponentCollection )
																			.Where( pc => !string.IsNullOrEmpty( pc.SUID ) && pc.Amount > 0 );

			foreach( ICNHV2ProductComp pc in mixComponents )
			{
				// Mix components are resolved recursively, so nested mixes are created before they
				// are added as elements. A component found neither in the summary nor on the card
				// is left out.
				var componentProduct = GetProduct( loader, pc.SUID );
				if( componentProduct == null )
					continue;
				var componentAmount = p.IsFormula ? Helper.UOM.GetUOMValue3( componentProduct.AppUOM.Unit, pc.Amount ) :
											  Helper.UOM.GetUOMValue3( MPS_UOM_Units.MPS_UOM_p, pc.Amount );

				var mixElement = product.MixElements.Create( componentProduct, componentAmount );
				// A component whose type is carrier becomes the mix's carrier; with several, the
				// last one wins.
				if( componentProduct.ProductType == FODM_ProductTypes.FODM_ProductType_Carrier )
					product.MixElements.Carrier = mixElement;
			}

			return product;
		}

		/// <summary>
		/// Maps card product usage to an FODM product type; any usage not listed becomes Unknown.
		/// Pesticide also becomes Unknown but reports the subtype "Pesticide", and every other
		/// usage reports an empty subtype.
		/// </summary>
		static FODM_ProductTypes GetProductType( CNHV2ProductUsage usage, out string subtype )
		{
			switch( usage )
			{
				case CNHV2ProductUsage.CNHV2ProductUsageCarrier:
					subtype = "";
					return FODM_ProductTypes.FODM_ProductType_Carrier;
				case CNHV2ProductUsage.CNHV2ProductUsageFertilizer:
					subtype = "";
					return FODM_ProductTypes.FODM_ProductType_Nutrient;
				case CNHV2ProductUsage.CNHV2ProductUsageFungicide:
					subtype = "";
					return FODM_ProductTypes.FODM_ProductType_Protect;
				case CNHV2ProductUsage.CNHV2ProductUsageHerbicide:
					subtype = "";
					return FODM_ProductTypes.FODM_ProductType_Control;
				case CNHV2ProductUsage.CNHV2ProductUsageInsecticide:
					subtype = "";
					return FODM_ProductTypes.FODM_ProductType_Insecticide;
				case CNHV2ProductUsage.CNHV2ProductUsagePesticide:
					subtype = "Pesticide";
					return FODM_ProductTypes.FODM_ProductType_Unknown;
				case CNHV2ProductUsage.CNHV2ProductUsageSeedPlant:
					subtype = "";
					return FODM_ProductTypes.FODM_ProductType_Treat;
				default:
					subtype = "";
					return FODM_ProductTypes.FODM_ProductType_Unknown;
			}
		}

		/// <summary>
		/// Bulk seed and dry granular both map to Solid, seed and plant map to Seed, and any other
		/// form maps to None.
		/// </summary>
		FODM_ProductForms GetProductForm( CNHV2ProductForm form )
		{
			switch( form )
			{
				case CNHV2ProductForm.CNHV2ProductFormBulkSeed:
					return FODM_ProductForms.FODM_ProductForm_Solid;
				case CNHV2ProductForm.CNHV2ProductFormDryGranular:
					return FODM_ProductForms.FODM_ProductForm_Solid;
				case CNHV2ProductForm.CNHV2ProductFormLiquid:
					return FODM_ProductForms.FODM_ProductForm_Liquid;
				case CNHV2ProductForm.CNHV2ProductFormSeed:
				case CNHV2ProductForm.CNHV2ProductFormPlant:
					return FODM_ProductForms.FODM_ProductForm_Seed;
				default:
					return FODM_ProductForms.FODM_ProductForm_None;
			}
		}

		#region IfoFile

		/// <summary>
		/// Explicit read-only implementation that returns the settable public Tag.
		/// </summary>
		object IfoFile.Tag { get { return Tag; } }

		#endregion
	}
}
