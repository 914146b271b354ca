namespace Caldavex.Service.ValtaVelService {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/ValtaVel.Services.ValtaVel.Contracts.Data")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShareHolder))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PlantingPolygon))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PlantingOccurrence))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Credentials))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Crop))]
    public class BaseDataContract : object, System.ComponentModel.INotifyPropertyChanged {
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.valtavel.com/ValtaVel/2010/09")]
    public class PlantingPolygon : BaseDataContract, IFwPlantingPolygon, IFwData {
        
        private ShareHolder[] additionalShareHoldersField;
        
        private string commonNameField;
        
        private string farmNameField;
        
        private string fSAFarmField;
        
        private string fSAFieldField;
        
        private string fSATractField;
        
        private string legalSectionField;
        
        private string legalTownshipField;
        
        private string legalRangeField;
        
        private string fIPSCountyCodeField;
        
        private string fIPSStateCodeField;
        
        private decimal insuredSharePercentField;
        
        private bool insuredSharePercentFieldSpecified;
        
        private int intendedHarvestYearField;
        
        private bool intendedHarvestYearFieldSpecified;
        
        private PlantingOccurrence[] plantingDataField;
        
        private string rMACropCodeField;
        
        private string rMAPracticeCodeField;
        
        private string rMATypeCodeField;
        
        private string wKTPolygonField;

        [System.Xml.Serialization.XmlArrayItemAttribute("item", IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        public ShareHolder[] additionalShareHolders {
            get {
                return this.additionalShareHoldersField;
            }
            set {
                this.additionalShareHoldersField = value;
                this.RaisePropertyChanged("additionalShareHolders");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string commonName {
            get {
                return this.commonNameField;
            }
            set {
                this.commonNameField = value;
                this.RaisePropertyChanged("commonName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string farmName {
            get {
                return this.farmNameField;
            }
            set {
                this.farmNameField = value;
                this.RaisePropertyChanged("farmName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string FSAFarm {
            get {
                return this.fSAFarmField;
            }
            set {
                this.fSAFarmField = value;
                this.RaisePropertyChanged("FSAFarm");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string FSAField {
            get {
                return this.fSAFieldField;
            }
            set {
                this.fSAFieldField = value;
                this.RaisePropertyChanged("FSAField");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string FSATract {
            get {
                return this.fSATractField;
            }
            set {
                this.fSATractField = value;
                this.RaisePropertyChanged("FSATract");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string legalSection {
            get {
                return this.legalSectionField;
            }
            set {
                this.legalSectionField = value;
                this.RaisePropertyChanged("legalSection");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string legalTownship {
            get {
                return this.legalTownshipField;
            }
            set {
                this.legalTownshipField = value;
                this.RaisePropertyChanged("legalTownship");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string legalRange {
            get {
                return this.legalRangeField;
            }
            set {
                this.legalRangeField = value;
                this.RaisePropertyChanged("legalRange");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string FIPSCountyCode {
            get {
                return this.fIPSCountyCodeField;
            }
            set {
                this.fIPSCountyCodeField = value;
                this.RaisePropertyChanged("FIPSCountyCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string FIPSStateCode {
            get {
                return this.fIPSStateCodeField;
            }
            set {
                this.fIPSStateCodeField = value;
                this.RaisePropertyChanged("FIPSStateCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public decimal insuredSharePercent {
            get {
                return this.insuredSharePercentField;
            }
            set {
                this.insuredSharePercentField = value;
                this.RaisePropertyChanged("insuredSharePercent");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool insuredSharePercentSpecified {
            get {
                return this.insuredSharePercentFieldSpecified;
            }
            set {
                this.insuredSharePercentFieldSpecified = value;
                this.RaisePropertyChanged("insuredSharePercentSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public int intendedHarvestYear {
            get {
                return this.intendedHarvestYearField;
            }
            set {
                this.intendedHarvestYearField = value;
                this.RaisePropertyChanged("intendedHarvestYear");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool intendedHarvestYearSpecified {
            get {
                return this.intendedHarvestYearFieldSpecified;
            }
            set {
                this.intendedHarvestYearFieldSpecified = value;
                this.RaisePropertyChanged("intendedHarvestYearSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=13)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", IsNullable=false)]
        public PlantingOccurrence[] plantingData {
            get {
                return this.plantingDataField;
            }
            set {
                this.plantingDataField = value;
                this.RaisePropertyChanged("plantingData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string RMACropCode {
            get {
                return this.rMACropCodeField;
            }
            set {
                this.rMACropCodeField = value;
                this.RaisePropertyChanged("RMACropCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string RMAPracticeCode {
            get {
                return this.rMAPracticeCodeField;
            }
            set {
                this.rMAPracticeCodeField = value;
                this.RaisePropertyChanged("RMAPracticeCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string RMATypeCode {
            get {
                return this.rMATypeCodeField;
            }
            set {
                this.rMATypeCodeField = value;
                this.RaisePropertyChanged("RMATypeCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string WKTPolygon {
            get {
                return this.wKTPolygonField;
            }
            set {
                this.wKTPolygonField = value;
                this.RaisePropertyChanged("WKTPolygon");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string CommonName {
            get {
                return this.commonName;
            }
            set {
                this.commonName = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string FarmName {
            get {
                return this.farmName;
            }
            set {
                this.farmName = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int IntendedHarvestYear {
            get {
                return this.intendedHarvestYear;
            }
            set {
                this.intendedHarvestYear = value;
                this.intendedHarvestYearSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal InsuredSharePercent {
            get {
                return this.insuredSharePercent;
            }
            set {
                this.insuredSharePercent = value;
                this.insuredSharePercentSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string LegalSection {
            get {
                return this.legalSection;
            }
            set {
                this.legalSection = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string LegalTownship {
            get {
                return this.legalTownship;
            }
            set {
                this.legalTownship = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string LegalRange {
            get {
                return this.legalRange;
            }
            set {
                this.legalRange = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public IFwPlantingOccurrence[] PlantingOccurrences {
            get {
                return this.plantingData;
            }
            set {
                this.plantingData = FwData.CopyValueArray<PlantingOccurrence, IFwPlantingOccurrence>(value);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public IFwShareHolder[] ShareHolders {
            get {
                return this.additionalShareHolders;
            }
            set {
                this.additionalShareHolders = FwData.CopyValueArray<ShareHolder, IFwShareHolder>(value);
            }
        }
        
        public T CopyValues<T>() where T : IFwData, new() {
            return FwData.CopyValues<T, IFwPlantingPolygon>(this);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.valtavel.com/ValtaVel/2010/09")]
    public class PlantingOccurrence : BaseDataContract, IFwPlantingOccurrence, IFwData {
        
        private decimal plantedAcresField;
        
        private bool plantedAcresFieldSpecified;
        
        private System.DateTime plantingDateField;
        
        private bool plantingDateFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public decimal plantedAcres {
            get {
                return this.plantedAcresField;
            }
            set {
                this.plantedAcresField = value;
                this.RaisePropertyChanged("plantedAcres");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool plantedAcresSpecified {
            get {
                return this.plantedAcresFieldSpecified;
            }
            set {
                this.plantedAcresFieldSpecified = value;
                this.RaisePropertyChanged("plantedAcresSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public System.DateTime plantingDate {
            get {
                return this.plantingDateField;
            }
            set {
                this.plantingDateField = value;
                this.RaisePropertyChanged("plantingDate");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool plantingDateSpecified {
            get {
                return this.plantingDateFieldSpecified;
            }
            set {
                this.plantingDateFieldSpecified = value;
                this.RaisePropertyChanged("plantingDateSpecified");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal PlantedAcres {
            get {
                return this.plantedAcres;
            }
            set {
                this.plantedAcres = value;
                this.plantedAcresSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.DateTime PlantingDate {
            get {
                return this.plantingDate;
            }
            set {
                this.plantingDate = value;
                this.plantingDateSpecified = true;
            }
        }
        
        public T CopyValues<T>() where T : IFwData, new() {
            return FwData.CopyValues<T, IFwPlantingOccurrence>(this);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.valtavel.com/ValtaVel/2010/09")]
    public class ShareHolder : BaseDataContract, IFwShareHolder, IFwData {
        
        private string shareHolderNameField;
        
        private decimal sharePercentField;
        
        private bool sharePercentFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string shareHolderName {
            get {
                return this.shareHolderNameField;
            }
            set {
                this.shareHolderNameField = value;
                this.RaisePropertyChanged("shareHolderName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public decimal sharePercent {
            get {
                return this.sharePercentField;
            }
            set {
                this.sharePercentField = value;
                this.RaisePropertyChanged("sharePercent");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sharePercentSpecified {
            get {
                return this.sharePercentFieldSpecified;
            }
            set {
                this.sharePercentFieldSpecified = value;
                this.RaisePropertyChanged("sharePercentSpecified");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string ShareHolderName {
            get {
                return this.shareHolderName;
            }
            set {
                this.shareHolderName = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public decimal SharePercent {
            get {
                return this.sharePercent;
            }
            set {
                this.sharePercent = value;
                this.sharePercentSpecified = true;
            }
        }
        
        public T CopyValues<T>() where T : IFwData, new() {
            return FwData.CopyValues<T, IFwShareHolder>(this);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.valtavel.com/ValtaVel/2010/09")]
    public class GetInsuredCropsRequest : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Credentials credentialsField;
        
        private int requestedHarvestYearField;
        
        private bool requestedHarvestYearFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Credentials credentials {
            get {
                return this.credentialsField;
            }
            set {
                this.credentialsField = value;
                this.RaisePropertyChanged("credentials");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int requestedHarvestYear {
            get {
                return this.requestedHarvestYearField;
            }
            set {
                this.requestedHarvestYearField = value;
                this.RaisePropertyChanged("requestedHarvestYear");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool requestedHarvestYearSpecified {
            get {
                return this.requestedHarvestYearFieldSpecified;
            }
            set {
                this.requestedHarvestYearFieldSpecified = value;
                this.RaisePropertyChanged("requestedHarvestYearSpecified");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public Credentials Credentials {
            get {
                return this.credentials;
            }
            set {
                this.credentials = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int HarvestYear {
            get {
                return this.requestedHarvestYear;
            }
            set {
                this.requestedHarvestYear = value;
                this.requestedHarvestYearSpecified = true;
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.valtavel.com/ValtaVel/2010/09")]
    public class GetInsuredCropsResponse : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Crop[] cropsField;

        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", IsNullable=false)]
        public Crop[] crops {
            get {
                return this.cropsField;
            }
            set {
                this.cropsField = value;
                this.RaisePropertyChanged("crops");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public Crop[] Crops {
            get {
                return this.crops;
            }
            set {
                this.crops = value;
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.valtavel.com/ValtaVel/2010/09")]
    public class SubmitPlantingDataRequest : object, System.ComponentModel.INotifyPropertyChanged {
        
        private PlantingPolygon[] plantingPolygonsField;
        
        private Credentials credentialsField;

        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", IsNullable=false)]
        public PlantingPolygon[] plantingPolygons {
            get {
                return this.plantingPolygonsField;
            }
            set {
                this.plantingPolygonsField = value;
                this.RaisePropertyChanged("plantingPolygons");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Credentials credentials {
            get {
                return this.credentialsField;
            }
            set {
                this.credentialsField = value;
                this.RaisePropertyChanged("credentials");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public Credentials Credentials {
            get {
                return this.credentials;
            }
            set {
                this.credentials = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public PlantingPolygon[] PlantingPolygons {
            get {
                return this.plantingPolygons;
            }
            set {
                this.plantingPolygons = value;
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.valtavel.com/ValtaVel/2010/09")]
    public class SubmitPlantingDataResponse : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int responseCodeField;
        
        private bool responseCodeFieldSpecified;
        
        private string responseMessageField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int responseCode {
            get {
                return this.responseCodeField;
            }
            set {
                this.responseCodeField = value;
                this.RaisePropertyChanged("responseCode");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool responseCodeSpecified {
            get {
                return this.responseCodeFieldSpecified;
            }
            set {
                this.responseCodeFieldSpecified = value;
                this.RaisePropertyChanged("responseCodeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string responseMessage {
            get {
                return this.responseMessageField;
            }
            set {
                this.responseMessageField = value;
                this.RaisePropertyChanged("responseMessage");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int ResponseCode {
            get {
                return this.responseCode;
            }
            set {
                this.responseCode = value;
                this.responseCodeSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string ResponseMessage {
            get {
                return this.responseMessage;
            }
            set {
                this.responseMessage = value;
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.valtavel.com/ValtaVel/2010/09")]
    public class Credentials : BaseDataContract, IFwCredentials, IFwData {
        
        private string usernameField;
        
        private string passwordField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
                this.RaisePropertyChanged("username");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
                this.RaisePropertyChanged("password");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string Username {
            get {
                return this.username;
            }
            set {
                this.username = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string Password {
            get {
                return this.password;
            }
            set {
                this.password = value;
            }
        }
        
        public T CopyValues<T>() where T : IFwData, new() {
            return FwData.CopyValues<T, IFwCredentials>(this);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.valtavel.com/ValtaVel/2010/09")]
    public class Crop : BaseDataContract, IFwCrop, IFwData {
        
        private string fIPSCountyCodeField;
        
        private string fIPSStateCodeField;
        
        private int intendedHarvestYearField;
        
        private string rMACropCodeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string FIPSCountyCode {
            get {
                return this.fIPSCountyCodeField;
            }
            set {
                this.fIPSCountyCodeField = value;
                this.RaisePropertyChanged("FIPSCountyCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string FIPSStateCode {
            get {
                return this.fIPSStateCodeField;
            }
            set {
                this.fIPSStateCodeField = value;
                this.RaisePropertyChanged("FIPSStateCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int intendedHarvestYear {
            get {
                return this.intendedHarvestYearField;
            }
            set {
                this.intendedHarvestYearField = value;
                this.RaisePropertyChanged("intendedHarvestYear");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string RMACropCode {
            get {
                return this.rMACropCodeField;
            }
            set {
                this.rMACropCodeField = value;
                this.RaisePropertyChanged("RMACropCode");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int IntendedHarvestYear {
            get {
                return this.intendedHarvestYear;
            }
            set {
                this.intendedHarvestYear = value;
            }
        }
        
        public T CopyValues<T>() where T : IFwData, new() {
            return FwData.CopyValues<T, IFwCrop>(this);
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
    public class ValidationFault : IFwValidationFault, IFwData {
        
        [System.Xml.Serialization.XmlArrayAttribute("Details", Order=0)]
        public ValidationDetail[] ValidationDetails { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public IFwValidationDetail[] Details {
            get {
                return this.ValidationDetails;
            }
            set {
                this.ValidationDetails = FwData.CopyValueArray<ValidationDetail, IFwValidationDetail>(value);
            }
        }
        
        public T CopyValues<T>() where T : IFwData, new() {
            return FwData.CopyValues<T, IFwValidationFault>(this);
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
    public class ValidationDetail : IFwValidationDetail, IFwData {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Key { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Message { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Tag { get; set; }
        
        public T CopyValues<T>() where T : IFwData, new() {
            return FwData.CopyValues<T, IFwValidationDetail>(this);
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.valtavel.com/ValtaVel/2010/09")]
    public class SystemFault : IFwSystemFault, IFwData {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Id { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Message { get; set; }
        
        public T CopyValues<T>() where T : IFwData, new() {
            return FwData.CopyValues<T, IFwSystemFault>(this);
        }
    }
}
