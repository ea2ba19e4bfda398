namespace RENRIRA.Web45.Code.Entity {
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using Mindscape.LightSpeed;
    using Mindscape.LightSpeed.Linq;
    
    
    [Serializable()]
    [TableAttribute("dbMails", IdentityMethod=IdentityMethod.NativeDatabase), 
    DataObject()]
    [GeneratedCode("LightSpeedModelGenerator", "1.0.0.0")]
    public class dbMail : Entity<int> {
        
        public const string BodyField = "Body";
        
        public const string CodeField = "Code";
        
        public const string SubjectField = "Subject";
        
        public const string SendDateField = "SendDate";
        
        public const string EmployeeFromField = "EmployeeFrom";
        
        public const string EmployeeToField = "EmployeeTo";
        
        public const string ReadedField = "Readed";
        
        private string _body;
        
        private int _code;
        
        private string _subject;
        
        private System.DateTime _sendDate;
        
        private string _employeeFrom;
        
        private string _employeeTo;
        
        private bool _readed;
        
        public dbMail() {
        }
        
        public global::MvcApplication.KendoUIViewModel.MailViewModel CopyToMailViewModel() {
            
            global::MvcApplication.KendoUIViewModel.MailViewModel model = new global::MvcApplication.KendoUIViewModel.MailViewModel();
            
            model.Id = base.Id.ToString();
            
            model.Body = System.Net.WebUtility.HtmlDecode(this.Body);
            
            model.Code = this.Code;
            
            model.Subject = this.Subject;
            
            model.MailDate = this.SendDate;
            
            model.From = this.EmployeeFrom;
            
            model.To = this.EmployeeTo;
            
            model.Read = this.Readed;
            
            return model;
        }
        
        [DebuggerNonUserCode()]
        public string Body {
            get {
                return Get<string>(ref _body, "Body");
            }
            set {
                Set<string>(ref _body, value, "Body");
            }
        }
        
        [DebuggerNonUserCode()]
        public int Code {
            get {
                return Get<int>(ref _code, "Code");
            }
            set {
                Set<int>(ref _code, value, "Code");
            }
        }
        
        [DebuggerNonUserCode()]
        public string Subject {
            get {
                return Get<string>(ref _subject, "Subject");
            }
            set {
                Set<string>(ref _subject, value, "Subject");
            }
        }
        
        [DebuggerNonUserCode()]
        public System.DateTime SendDate {
            get {
                return Get<System.DateTime>(ref _sendDate, "SendDate");
            }
            set {
                Set<System.DateTime>(ref _sendDate, value, "SendDate");
            }
        }
        
        [DebuggerNonUserCode()]
        public string EmployeeFrom {
            get {
                return Get<string>(ref _employeeFrom, "EmployeeFrom");
            }
            set {
                Set<string>(ref _employeeFrom, value, "EmployeeFrom");
            }
        }
        
        [DebuggerNonUserCode()]
        public string EmployeeTo {
            get {
                return Get<string>(ref _employeeTo, "EmployeeTo");
            }
            set {
                Set<string>(ref _employeeTo, value, "EmployeeTo");
            }
        }
        
        [DebuggerNonUserCode()]
        public bool Readed {
            get {
                return Get<bool>(ref _readed, "Readed");
            }
            set {
                Set<bool>(ref _readed, value, "Readed");
            }
        }
    }
    
    [Serializable()]
    [TableAttribute("dbCompanies", IdentityMethod=IdentityMethod.NativeDatabase), 
    DataObject()]
    [GeneratedCode("LightSpeedModelGenerator", "1.0.0.0")]
    public class dbCompany : Entity<int> {
        
        public const string CodeField = "Code";
        
        public const string CompanyNameField = "CompanyName";
        
        public const string TradeNameField = "TradeName";
        
        public const string Address1Field = "Address1";
        
        public const string Address2Field = "Address2";
        
        public const string StateField = "State";
        
        public const string ZipField = "Zip";
        
        public const string Tel1Field = "Tel1";
        
        public const string Tel2Field = "Tel2";
        
        public const string Fax1Field = "Fax1";
        
        public const string Fax2Field = "Fax2";
        
        public const string WebsiteField = "Website";
        
        public const string EmailField = "Email";
        
        public const string CityField = "City";
        
        public const string FederalTaxField = "FederalTax";
        
        public const string StateTaxField = "StateTax";
        
        public const string LocalTaxField = "LocalTax";
        
        public const string ClientCaptionField = "ClientCaption";
        
        private int _code;
        
        private string _companyName;
        
        private string _tradeName;
        
        private string _address1;
        
        private string _address2;
        
        private string _state;
        
        private string _zip;
        
        private string _tel1;
        
        private string _tel2;
        
        private string _fax1;
        
        private string _fax2;
        
        private string _website;
        
        private string _email;
        
        private string _city;
        
        private string _federalTax;
        
        private string _stateTax;
        
        private string _localTax;
        
        private string _clientCaption;
        
        public dbCompany() {
        }
        
        public object CopyTo() {
        	return new {
            	  this.Id,       
                  this.Code,     
                  this.CompanyName,
                  this.TradeName,  
                  this.Address1,     
                  this.Address2, 
                  this.State,        
                  this.City,
				  this.ClientCaption,
				  this.FederalTax,
				  this.LocalTax,
				  this.StateTax,
				  this.Fax1,
				  this.Fax2,
				  this.Tel1,
				  this.Tel2,
				  this.Website,
				  this.Zip,
				  this.Email
				};
        }
        
        [DebuggerNonUserCode()]
        public int Code {
            get {
                return Get<int>(ref _code, "Code");
            }
            set {
                Set<int>(ref _code, value, "Code");
            }
        }
        
        [DebuggerNonUserCode()]
        public string CompanyName {
            get {
                return Get<string>(ref _companyName, "CompanyName");
            }
            set {
                Set<string>(ref _companyName, value, "CompanyName");
            }
        }
        
        [DebuggerNonUserCode()]
        public string TradeName {
            get {
                return Get<string>(ref _tradeName, "TradeName");
            }
            set {
                Set<string>(ref _tradeName, value, "TradeName");
            }
        }
        
        [DebuggerNonUserCode()]
        public string Address1 {
            get {
                return Get<string>(ref _address1, "Address1");
            }
            set {
                Set<string>(ref _address1, value, "Address1");
            }
        }
        
        [DebuggerNonUserCode()]
        public string Address2 {
            get {
                return Get<string>(ref _address2, "Address2");
            }
            set {
                Set<string>(ref _address2, value, "Address2");
            }
        }
        
        [DebuggerNonUserCode()]
        public string State {
            get {
                return Get<string>(ref _state, "State");
            }
            set {
                Set<string>(ref _state, value, "State");
            }
        }
        
        [DebuggerNonUserCode()]
        public string Zip {
            get {
                return Get<string>(ref _zip, "Zip");
            }
            set {
                Set<string>(ref _zip, value, "Zip");
            }
        }
        
        [DebuggerNonUserCode()]
        public string Tel1 {
            get {
                return Get<string>(ref _tel1, "Tel1");
            }
            set {
                Set<string>(ref _tel1, value, "Tel1");
            }
        }
        
        [DebuggerNonUserCode()]
        public string Tel2 {
            get {
                return Get<string>(ref _tel2, "Tel2");
            }
            set {
                Set<string>(ref _tel2, value, "Tel2");
            }
        }
        
        [DebuggerNonUserCode()]
        public string Fax1 {
            get {
                return Get<string>(ref _fax1, "Fax1");
            }
            set {
                Set<string>(ref _fax1, value, "Fax1");
            }
        }
        
        [DebuggerNonUserCode()]
        public string Fax2 {
            get {
                return Get<string>(ref _fax2, "Fax2");
            }
            set {
                Set<string>(ref _fax2, value, "Fax2");
            }
        }
        
        [DebuggerNonUserCode()]
        public string Website {
            get {
                return Get<string>(ref _website, "Website");
            }
            set {
                Set<string>(ref _website, value, "Website");
            }
        }
        
        [DebuggerNonUserCode()]
        public string Email {
            get {
                return Get<string>(ref _email, "Email");
            }
            set {
                Set<string>(ref _email, value, "Email");
            }
        }
        
        [DebuggerNonUserCode()]
        public string City {
            get {
                return Get<string>(ref _city, "City");
            }
            set {
                Set<string>(ref _city, value, "City");
            }
        }
        
        [DebuggerNonUserCode()]
        public string FederalTax {
            get {
                return Get<string>(ref _federalTax, "FederalTax");
            }
            set {
                Set<string>(ref _federalTax, value, "FederalTax");
            }
        }
        
        [DebuggerNonUserCode()]
        public string StateTax {
            get {
                return Get<string>(ref _stateTax, "StateTax");
            }
            set {
                Set<string>(ref _stateTax, value, "StateTax");
            }
        }
        
        [DebuggerNonUserCode()]
        public string LocalTax {
            get {
                return Get<string>(ref _localTax, "LocalTax");
            }
            set {
                Set<string>(ref _localTax, value, "LocalTax");
            }
        }
        
        [DebuggerNonUserCode()]
        public string ClientCaption {
            get {
                return Get<string>(ref _clientCaption, "ClientCaption");
            }
            set {
                Set<string>(ref _clientCaption, value, "ClientCaption");
            }
        }
    }
    
    [Serializable()]
    [TableAttribute("dbTimeLists", IdentityMethod=IdentityMethod.NativeDatabase), 
    CachedAttribute(), 
    DataObject()]
    [GeneratedCode("LightSpeedModelGenerator", "1.0.0.0")]
    public class dbTimeList : Entity<int> {
        
        public const string CodeField = "Code";
        
        public const string DateInField = "DateIn";
        
        public const string DateOutField = "DateOut";
        
        public const string ReasonInField = "ReasonIn";
        
        public const string ReasonOutField = "ReasonOut";
        
        public const string PauseField = "Pause";
        
        public const string Otor1Field = "Otor1";
        
        public const string Otor2Field = "Otor2";
        
        public const string EmployeeIdField = "EmployeeId";
        
        public const string DeptIdField = "DeptId";
        
        private int _code;
        
        private Nullable<System.DateTime> _dateIn;
        
        private Nullable<System.DateTime> _dateOut;
        
        private string _reasonIn;
        
        private string _reasonOut;
        
        private bool _pause;
        
        private bool _otor1;
        
        private bool _otor2;
        
        private string _employeeId;
        
        private string _deptId;
        
        public dbTimeList() {
        }
        
        public object CopyTo() {
        	return new {
            	this.Id,
        	};
        }
        
        public global::MvcApplication.KendoUIViewModel.AccountingTimesViewModel CopyToAccountingTimesViewModel() {
            global::MvcApplication.KendoUIViewModel.AccountingTimesViewModel model = new global::MvcApplication.KendoUIViewModel.AccountingTimesViewModel();
            model.Code = this.Code;        
            model.DateIn = this.DateIn.GetValueOrDefault();        
            model.DateIn1 = this.DateIn == null ? "" : this.DateIn.Value.ToString("dd/MM/yyyy HH:mm:ss");        
            model.DateOut1 = this.DateOut == null ? "" : this.DateOut.Value.ToString("dd/MM/yyyy HH:mm:ss");        
            model.Time = (this.DateOut != null && this.DateIn != null ? (TimeSpan?)(this.DateOut - this.DateIn) : null).HasValue && (this.DateOut.Value - this.DateIn.Value).TotalSeconds > 0 ? (int)(this.DateOut.Value - this.DateIn.Value).TotalHours + " ชั่วโมง " + (this.DateOut.Value - this.DateIn.Value).Minutes + " นาที " + (this.DateOut.Value - this.DateIn.Value).Seconds + " วินาที " : "";        
            model.ReasonIn = this.ReasonIn;        
            model.ReasonOut = this.ReasonOut;        
            model.DeptCode = this.DeptId;        
            model.Otor1 = this.Otor1;        
            model.Otor2 = this.Otor2;        
            model.Pause = this.Pause;

            return model;

        }
        
        [DebuggerNonUserCode()]
        public int Code {
            get {
                return Get<int>(ref _code, "Code");
            }
            set {
                Set<int>(ref _code, value, "Code");
            }
        }
        
        [DebuggerNonUserCode()]
        public Nullable<System.DateTime> DateIn {
            get {
                return Get<Nullable<System.DateTime>>(ref _dateIn, "DateIn");
            }
            set {
                Set<Nullable<System.DateTime>>(ref _dateIn, value, "DateIn");
            }
        }
        
        [DebuggerNonUserCode()]
        public Nullable<System.DateTime> DateOut {
            get {
                return Get<Nullable<System.DateTime>>(ref _dateOut, "DateOut");
            }
            set {
                Set<Nullable<System.DateTime>>(ref _dateOut, value, "DateOut");
            }
        }
        
        [DebuggerNonUserCode()]
        public string ReasonIn {
            get {
                return Get<string>(ref _reasonIn, "ReasonIn");
            }
            set {
                Set<string>(ref _reasonIn, value, "ReasonIn");
            }
        }
        
        [DebuggerNonUserCode()]
        public string ReasonOut {
            get {
                return Get<string>(ref _reasonOut, "ReasonOut");
            }
            set {
                Set<string>(ref _reasonOut, value, "ReasonOut");
            }
        }
        
        [DebuggerNonUserCode()]
        public bool Pause {
            get {
                return Get<bool>(ref _pause, "Pause");
            }
            set {
                Set<bool>(ref _pause, value, "Pause");
            }
        }
        
        [DebuggerNonUserCode()]
        public bool Otor1 {
            get {
                return Get<bool>(ref _otor1, "Otor1");
            }
            set {
                Set<bool>(ref _otor1, value, "Otor1");
            }
        }
        
        [DebuggerNonUserCode()]
        public bool Otor2 {
            get {
                return Get<bool>(ref _otor2, "Otor2");
            }
            set {
                Set<bool>(ref _otor2, value, "Otor2");
            }
        }
        
        [DebuggerNonUserCode()]
        public string EmployeeId {
            get {
                return Get<string>(ref _employeeId, "EmployeeId");
            }
            set {
                Set<string>(ref _employeeId, value, "EmployeeId");
            }
        }
        
        [DebuggerNonUserCode()]
        public string DeptId {
            get {
                return Get<string>(ref _deptId, "DeptId");
            }
            set {
                Set<string>(ref _deptId, value, "DeptId");
            }
        }
    }
    
    [Serializable()]
    [TableAttribute("dbDepts", IdentityMethod=IdentityMethod.NativeDatabase), 
    DataObject()]
    [GeneratedCode("LightSpeedModelGenerator", "1.0.0.0")]
    public class dbDept : Entity<int> {
        
        public const string CodeField = "Code";
        
        public const string IsReadOnlyField = "IsReadOnly";

        public const string NameField = "Name";
        
        public const string HourNormalField = "HourNormal";
        
        public const string HourOT1Field = "HourOT1";
        
        public const string HourOT2Field = "HourOT2";
        
        public const string EmployeeIdField = "EmployeeId";
        
        public const string TimeListIdField = "TimeListId";
        
        private int _code;

        private bool _isReadOnly;
        
        private string _name;
        
        private decimal _hourNormal;
        
        private decimal _hourOT1;
        
        private decimal _hourOT2;
        
        private string _employeeId;
        
        private string _timeListId;
        
        public dbDept() {
        }
        
        public object CopyTo() {
        	return new {
            	this.Id,       
                this.Name
        	};
        }
        
        [DebuggerNonUserCode()]
        public int Code {
            get {
                return Get<int>(ref _code, "Code");
            }
            set {
                Set<int>(ref _code, value, "Code");
            }
        }

        [DebuggerNonUserCode()]
        public bool IsReadOnly {
            get {
                return Get<bool>(ref _isReadOnly, "IsReadOnly");
            }
            set {
                Set<bool>(ref _isReadOnly, value, "IsReadOnly");
            }
        }
        
        [DebuggerNonUserCode()]
        public string Name {
            get {
                return Get<string>(ref _name, "Name");
            }
            set {
                Set<string>(ref _name, value, "Name");
            }
        }
        
        [DebuggerNonUserCode()]
        public decimal HourNormal {
            get {
                return Get<decimal>(ref _hourNormal, "HourNormal");
            }
            set {
                Set<decimal>(ref _hourNormal, value, "HourNormal");
            }
        }
        
        [DebuggerNonUserCode()]
        public decimal HourOT1 {
            get {
                return Get<decimal>(ref _hourOT1, "HourOT1");
            }
            set {
                Set<decimal>(ref _hourOT1, value, "HourOT1");
            }
        }
        
        [DebuggerNonUserCode()]
        public decimal HourOT2 {
            get {
                return Get<decimal>(ref _hourOT2, "HourOT2");
            }
            set {
                Set<decimal>(ref _hourOT2, value, "HourOT2");
            }
        }
        
        [DebuggerNonUserCode()]
        public string EmployeeId {
            get {
                return Get<string>(ref _employeeId, "EmployeeId");
            }
            set {
                Set<string>(ref _employeeId, value, "EmployeeId");
            }
        }
        
        [DebuggerNonUserCode()]
        public string TimeListId {
            get {
                return Get<string>(ref _timeListId, "TimeListId");
            }
            set {
                Set<string>(ref _timeListId, value, "TimeListId");
            }
        }
    }
}
