using System;
using System.Linq;
using System.Xml.Serialization;
using System.Linq.Expressions;
using System.Reflection;

namespace Caldavex.Service.CaldaVexService
{
	#region class: Identity
	[System.Runtime.Serialization.DataContractAttribute(Name = "Identity",
		Namespace = "http://schemas.caldavex.example/PrecisionAg/2010/09")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	public class Identity : BaseDataContract, IFwIdentity, IFwAccount, IFwData
	{

		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string AIPCodeField;

		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string FMSCodeField;

		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private int IntendedHarvestYearField;

		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string PolicyNumberField;

		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string TaxIdCodeField;

		public T CopyValues<T>() where T : IFwData, new()
		{
			return FwData.CopyValues<T, IFwIdentity>(this);
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string AIPCode
		{
			get
			{
				return this.AIPCodeField;
			}
			set
			{
				if ((object.ReferenceEquals(this.AIPCodeField, value) != true))
				{
					this.AIPCodeField = value;
					this.RaisePropertyChanged("AIPCode");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public string FMSCode
		{
			get
			{
				return this.FMSCodeField;
			}
			set
			{
				if ((object.ReferenceEquals(this.FMSCodeField, value) != true))
				{
					this.FMSCodeField = value;
					this.RaisePropertyChanged("FMSCode");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public int IntendedHarvestYear
		{
			get
			{
				return this.IntendedHarvestYearField;
			}
			set
			{
				if ((this.IntendedHarvestYearField.Equals(value) != true))
				{
					this.IntendedHarvestYearField = value;
					this.RaisePropertyChanged("IntendedHarvestYear");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public string PolicyNumber
		{
			get
			{
				return this.PolicyNumberField;
			}
			set
			{
				if ((object.ReferenceEquals(this.PolicyNumberField, value) != true))
				{
					this.PolicyNumberField = value;
					this.RaisePropertyChanged("PolicyNumber");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public string TaxIdCode
		{
			get
			{
				return this.TaxIdCodeField;
			}
			set
			{
				if ((object.ReferenceEquals(this.TaxIdCodeField, value) != true))
				{
					this.TaxIdCodeField = value;
					this.RaisePropertyChanged("TaxIdCode");
				}
			}
		}
	}
	#endregion


	#region class: Crop
	[System.Runtime.Serialization.DataContractAttribute(Name = "Crop",
		Namespace = "http://schemas.caldavex.example/PrecisionAg/2010/09")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	public class Crop : BaseDataContract, IFwCrop, IFwData
	{

		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string FIPSCountyCodeField;

		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string FIPSStateCodeField;

		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private int IntendedHarvestYearField;

		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string RMACropCodeField;

		public T CopyValues<T>() where T : IFwData, new()
		{
			return FwData.CopyValues<T, IFwCrop>(this);
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string FIPSCountyCode
		{
			get
			{
				return this.FIPSCountyCodeField;
			}
			set
			{
				if ((object.ReferenceEquals(this.FIPSCountyCodeField, value) != true))
				{
					this.FIPSCountyCodeField = value;
					this.RaisePropertyChanged("FIPSCountyCode");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public string FIPSStateCode
		{
			get
			{
				return this.FIPSStateCodeField;
			}
			set
			{
				if ((object.ReferenceEquals(this.FIPSStateCodeField, value) != true))
				{
					this.FIPSStateCodeField = value;
					this.RaisePropertyChanged("FIPSStateCode");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public int IntendedHarvestYear
		{
			get
			{
				return this.IntendedHarvestYearField;
			}
			set
			{
				if ((this.IntendedHarvestYearField.Equals(value) != true))
				{
					this.IntendedHarvestYearField = value;
					this.RaisePropertyChanged("IntendedHarvestYear");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public string RMACropCode
		{
			get
			{
				return this.RMACropCodeField;
			}
			set
			{
				if ((object.ReferenceEquals(this.RMACropCodeField, value) != true))
				{
					this.RMACropCodeField = value;
					this.RaisePropertyChanged("RMACropCode");
				}
			}
		}
	}
	#endregion


	#region class: PlantingPolygon
	[System.Runtime.Serialization.DataContractAttribute(Name = "PlantingPolygon",
		Namespace = "http://schemas.caldavex.example/PrecisionAg/2010/09")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	public class PlantingPolygon : BaseDataContract, IFwPlantingPolygon, IFwData
	{

		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private ShareHolder[] AdditionalShareHoldersField;

		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string CommonNameField;

		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string FIPSCountyCodeField;

		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string FIPSStateCodeField;

		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private decimal InsuredSharePercentField;

		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private int IntendedHarvestYearField;

		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private PlantingOccurrence[] PlantingDataField;

		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string RMACropCodeField;

		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string RMAPracticeCodeField;

		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string RMATypeCodeField;

		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string WKTPolygonField;
        
		public IFwPlantingOccurrence[] PlantingOccurrences
		{
			get { return PlantingData; }
			set { PlantingData = FwData.CopyValueArray<PlantingOccurrence, IFwPlantingOccurrence>(value); }
		}

		public IFwShareHolder[] ShareHolders
		{
			get { return AdditionalShareHolders; }
			set { AdditionalShareHolders = FwData.CopyValueArray<ShareHolder, IFwShareHolder>(value); }
		}

		[System.Xml.Serialization.XmlIgnore]
		public string FarmName { get { throw new System.Exception("The FarmName attribute is not implemented."); } set { throw new System.Exception("The FarmName attribute is not implemented."); } }

		[System.Xml.Serialization.XmlIgnore]
		public string FSAFarm { get { throw new System.Exception("The FSAFarm attribute is not implemented."); } set { throw new System.Exception("The FSAFarm attribute is not implemented."); } }

		[System.Xml.Serialization.XmlIgnore]
		public string FSAField { get { throw new System.Exception("The FSAField attribute is not implemented."); } set { throw new System.Exception("The FSAField attribute is not implemented."); } }

		[System.Xml.Serialization.XmlIgnore]
		public string FSATract { get { throw new System.Exception("The FSATract attribute is not implemented."); } set { throw new System.Exception("The FSATract attribute is not implemented."); } }

		[System.Xml.Serialization.XmlIgnore]
		public string LegalSection { get { throw new System.Exception("The LegalSection attribute is not implemented."); } set { throw new System.Exception("The LegalSection attribute is not implemented."); } }

		[System.Xml.Serialization.XmlIgnore]
		public string LegalTownship { get { throw new System.Exception("The LegalTownship attribute is not implemented."); } set { throw new System.Exception("The LegalTownship attribute is not implemented."); } }

		[System.Xml.Serialization.XmlIgnore]
		public string LegalRange { get { throw new System.Exception("The LegalRange attribute is not implemented."); } set { throw new System.Exception("The LegalRange attribute is not implemented."); } }

		public T CopyValues<T>() where T : IFwData, new()
		{
			return FwData.CopyValues<T, IFwPlantingPolygon>(this);
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public ShareHolder[] AdditionalShareHolders
		{
			get
			{
				return this.AdditionalShareHoldersField;
			}
			set
			{
				if ((object.ReferenceEquals(this.AdditionalShareHoldersField, value) != true))
				{
					this.AdditionalShareHoldersField = value;
					this.RaisePropertyChanged("AdditionalShareHolders");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public string CommonName
		{
			get
			{
				return this.CommonNameField;
			}
			set
			{
				if ((object.ReferenceEquals(this.CommonNameField, value) != true))
				{
					this.CommonNameField = value;
					this.RaisePropertyChanged("CommonName");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public string FIPSCountyCode
		{
			get
			{
				return this.FIPSCountyCodeField;
			}
			set
			{
				if ((object.ReferenceEquals(this.FIPSCountyCodeField, value) != true))
				{
					this.FIPSCountyCodeField = value;
					this.RaisePropertyChanged("FIPSCountyCode");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public string FIPSStateCode
		{
			get
			{
				return this.FIPSStateCodeField;
			}
			set
			{
				if ((object.ReferenceEquals(this.FIPSStateCodeField, value) != true))
				{
					this.FIPSStateCodeField = value;
					this.RaisePropertyChanged("FIPSStateCode");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public decimal InsuredSharePercent
		{
			get
			{
				return this.InsuredSharePercentField;
			}
			set
			{
				if ((this.InsuredSharePercentField.Equals(value) != true))
				{
					this.InsuredSharePercentField = value;
					this.RaisePropertyChanged("InsuredSharePercent");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public int IntendedHarvestYear
		{
			get
			{
				return this.IntendedHarvestYearField;
			}
			set
			{
				if ((this.IntendedHarvestYearField.Equals(value) != true))
				{
					this.IntendedHarvestYearField = value;
					this.RaisePropertyChanged("IntendedHarvestYear");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public PlantingOccurrence[] PlantingData
		{
			get
			{
				return this.PlantingDataField;
			}
			set
			{
				if ((object.ReferenceEquals(this.PlantingDataField, value) != true))
				{
					this.PlantingDataField = value;
					this.RaisePropertyChanged("PlantingData");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public string RMACropCode
		{
			get
			{
				return this.RMACropCodeField;
			}
			set
			{
				if ((object.ReferenceEquals(this.RMACropCodeField, value) != true))
				{
					this.RMACropCodeField = value;
					this.RaisePropertyChanged("RMACropCode");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public string RMAPracticeCode
		{
			get
			{
				return this.RMAPracticeCodeField;
			}
			set
			{
				if ((object.ReferenceEquals(this.RMAPracticeCodeField, value) != true))
				{
					this.RMAPracticeCodeField = value;
					this.RaisePropertyChanged("RMAPracticeCode");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public string RMATypeCode
		{
			get
			{
				return this.RMATypeCodeField;
			}
			set
			{
				if ((object.ReferenceEquals(this.RMATypeCodeField, value) != true))
				{
					this.RMATypeCodeField = value;
					this.RaisePropertyChanged("RMATypeCode");
				}
			}
		}
        
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string WKTPolygon
		{
			get
			{
				return this.WKTPolygonField;
			}
			set
			{
				if ((object.ReferenceEquals(this.WKTPolygonField, value) != true))
				{
					this.WKTPolygonField = value;
					this.RaisePropertyChanged("WKTPolygon");
				}
			}
		}
	}
	#endregion


	#region class: PlantingOccurrence
	[System.Runtime.Serialization.DataContractAttribute(Name = "PlantingOccurrence",
		Namespace = "http://schemas.caldavex.example/PrecisionAg/2010/09")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	public class PlantingOccurrence : BaseDataContract, IFwPlantingOccurrence, IFwData
	{

		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private decimal PlantedAcresField;

		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private System.DateTime PlantingDateField;

		public T CopyValues<T>() where T : IFwData, new()
		{
			return FwData.CopyValues<T, IFwPlantingOccurrence>(this);
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public decimal PlantedAcres
		{
			get
			{
				return this.PlantedAcresField;
			}
			set
			{
				if ((this.PlantedAcresField.Equals(value) != true))
				{
					this.PlantedAcresField = value;
					this.RaisePropertyChanged("PlantedAcres");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.DateTime PlantingDate
		{
			get
			{
				return this.PlantingDateField;
			}
			set
			{
				if ((this.PlantingDateField.Equals(value) != true))
				{
					this.PlantingDateField = value;
					this.RaisePropertyChanged("PlantingDate");
				}
			}
		}
	}
	#endregion
    
	#region ShareHolder class
	[System.Runtime.Serialization.DataContractAttribute(Name = "ShareHolder",
		Namespace = "http://schemas.caldavex.example/PrecisionAg/2010/09")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	public class ShareHolder : BaseDataContract, IFwShareHolder, IFwData
	{
		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private string ShareHolderNameField;

		[System.Runtime.Serialization.OptionalFieldAttribute()]
		private decimal SharePercentField;

		public T CopyValues<T>() where T : IFwData, new()
		{
			return FwData.CopyValues<T, IFwShareHolder>(this);
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string ShareHolderName
		{
			get
			{
				return this.ShareHolderNameField;
			}
			set
			{
				if ((object.ReferenceEquals(this.ShareHolderNameField, value) != true))
				{
					this.ShareHolderNameField = value;
					this.RaisePropertyChanged("ShareHolderName");
				}
			}
		}
        
		[System.Runtime.Serialization.DataMemberAttribute()]
		public decimal SharePercent
		{
			get
			{
				return this.SharePercentField;
			}
			set
			{
				if ((this.SharePercentField.Equals(value) != true))
				{
					this.SharePercentField = value;
					this.RaisePropertyChanged("SharePercent");
				}
			}
		}
	}
	#endregion

	#region Fault classes
	[System.Runtime.Serialization.DataContractAttribute(Name = "ValidationFault",
		Namespace = "http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
	public class ValidationFault
	{
		[System.Runtime.Serialization.DataMemberAttribute()]
		public ValidationDetail[] Details { get; set; }
	}

	[System.Runtime.Serialization.DataContractAttribute(Name = "ValidationDetail",
		Namespace = "http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
	public class ValidationDetail
	{
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string Key { get; set; }

		[System.Runtime.Serialization.DataMemberAttribute()]
		public string Message { get; set; }

		[System.Runtime.Serialization.DataMemberAttribute()]
		public string Tag { get; set; }
	}

	[System.Runtime.Serialization.DataContractAttribute(Name = "SystemFault",
		Namespace = "http://schemas.caldavex.com/PrecisionAg/2010/09")]
	public class SystemFault
	{
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string Id { get; set; }

		[System.Runtime.Serialization.DataMemberAttribute()]
		public string Message { get; set; }
	}
	#endregion

	public static class CaldaVexData
	{
		public static T CopyValues<T, U>(U data) where T : IFwData, new()
		{
			return FwData.CopyValues<T, U>(data);
		}
	}
}
