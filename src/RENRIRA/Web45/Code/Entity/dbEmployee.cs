using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Diagnostics;
using Mindscape.LightSpeed;

namespace RENRIRA.Web45.Code.Entity {
    /// <summary>
    /// Entity class which represents the 'dbEmployees' entity.
    /// </summary>
    [Serializable]
    [GeneratedCode("LightSpeedModelGenerator", "1.0.0.0")]
    [DataObject]
    [Table("dbEmployees", IdentityMethod=IdentityMethod.IdentityColumn)]
    [Cached]
    public class dbEmployee : Entity<int>
    {
        private string _sCode;
        private string _title;
        private string _firstName;
        private string _middleName;
        private string _lastName;
        private string _suffix;
        private int _sex;
        private int _maritalState;
        private int _maritalFederal;
        private string _pass;
        private string _barCode;
        private string _maritialName;
        private string _birthDate;
        private string _hireDate;
        private string _leftDate;
        private string _address1;
        private string _address2;
        private string _city;
        private string _state;
        private string _zipCode;
        private string _homePhone;
        private string _mobilePhone;
        private string _pager;
        private string _emergencyPhone;
        private bool _active;
        private string _memo;
        private bool _permAdmin;
        private bool _permEmailAdmin;
        private bool _disableMail;
        private bool _permTimeList;
        private bool _permEmployeeList;
        private bool _permDepartmentList;
        private bool _permEmployeeLoginList;
        private bool _hoursEnable;
        private decimal _dailyHoursWorked;
        private decimal _needClockInBy;
        private decimal _needClockOutBy;
        private decimal _needToWorkMinHoursDaily;
        private decimal _needToWorkOtHoursDaily;
        private decimal _needToWorkMinHoursWeekly;
        private decimal _needToWorkOtHoursWeekly;
        private string _taxId;
        private int _dep0;
        private int _dep1;
        private int _dep2;
        private int _dep3;
        private int _dep4;
        private DateTime? _autoClockintime;
        private DateTime? _autoClockoutTime;
        private DateTime? _autoClockinLunch;
        private DateTime? _autoClockoutLunch;
        private DateTime? _autoClockinBreak1;
        private DateTime? _autoClockoutBreak1;
        private DateTime? _autoClockinBreak2;
        private DateTime? _autoClockoutBreak2;
        private bool _bPayDailyOvertime1;
        private int _payDailyOvertime1;
        private bool _bPayPeriodOvertime1;
        private int _payPeriodOvertime1;
        private bool _bPayDailyOvertime2;
        private int _payDailyOvertime2;
        private bool _bPayPeriodOvertime2;
        private int _payPeriodOvertime2;
        private decimal _overtimeCalc;
        private decimal _overtimeDay1;
        private decimal _overtimeDay2;
        private decimal _overtimeDay3;
        private decimal _overtimeDay4;
        private decimal _overtimeDay5;
        private decimal _overtimeDay6;
        private decimal _overtimeDay7;
        private string _homeArea;
        private string _mobileArea;
        private int _nodFederal;
        private int _nodState;
        private int _nodCade4;
        private int _nodCtw4;
        private bool _exFederal;
        private bool _exState;
        private bool _exFICA;
        private bool _exSDI;
        private bool _exMedicare;
        private bool _exLocal;
        private bool _exSUTA;
        private bool _exFUTA;
        private string _emergencyArea;
        private string _pagerArea;
        private bool _bDbreak;
        private bool _bDLunch;
        private int _dBreak;
        private int _dLunch;
        private string _memo2;
        private int _breakA;
        private int _dLunchA;
        private bool _bDBreak2;
        private int _dBreak2;
        private int _dBreak2A;
        private DateTime? _roundingStart;
        private DateTime? _roundingStop;
        private bool _bClockInSpot;
        private bool _bClockOutSpot;
        private int _clockInSpot;
        private int _clockOutSpot;
        private string _memoSpot;
        private bool _clockSend;
        private string _empNo;
        private bool? _roundingClockIn;
        private bool? _roundingClockOut;
        private string _roundingintrim;
        private int? _roundingInGrace;
        private string _roundingOutTrim;
        private int? _roundingOutGrace;
        private string _employeeRoleId;

        public object CopyTo()
        {
            return new {Id,SCode =SCode,Suffix = Suffix,FirstName=FirstName,LastName=LastName,MiddleName =MiddleName, Active=Active};
        }

        public object CopyToEmployeeViewMode()
        {
            return new  {
                SCode =SCode,
                Title=Title,
                FirstName=FirstName,
                MiddleName =MiddleName,
                LastName=LastName,
                Suffix = Suffix,
                Sex=(int)Sex,
                MaritalState=(int)MaritalState,
                MaritalFederal=MaritalFederal,
                BarCode =BarCode,
                MaritialName=MaritialName,
                Address1=Address1,
                Address2=Address2,
                City=City,
                State=State,
                ZipCode=ZipCode,
                HomePhone=HomePhone,
                HomeArea=HomeArea,
                MobilePhone=MobilePhone,
                MobileArea=MobileArea,
                Pager=Pager,
                EmergencyPhone=EmergencyPhone,
                Active=Active,
                Memo=Memo,
                PermAdmin=PermAdmin,
                PermTimeList=PermTimeList,
                PermDepartmentList=PermDepartmentList,
                HoursEnable=HoursEnable,
                DailyHoursWorked=(float)DailyHoursWorked,
                NeedClockInBy=(float)NeedClockInBy,
                NeedClockOutBy=(float)NeedClockOutBy,
                NeedToWorkMinHoursDaily=(float)NeedToWorkMinHoursDaily,
                NeedToWorkOtHoursDaily=(float)NeedToWorkOtHoursDaily,
                NeedToWorkMinHoursWeekly=(float)NeedToWorkMinHoursWeekly,
                NeedToWorkOtHoursWeekly=(float)NeedToWorkOtHoursWeekly,

                TaxId=TaxId,
                Dep0=Dep0,
                Dep1=Dep1,
                Dep2=Dep2,
                Dep3=Dep3,
                Dep4=Dep4,
                AutoClockintime=AutoClockintime,
                AutoClockoutTime=AutoClockoutTime,
                AutoClockinLunch=AutoClockinLunch,
                AutoClockoutLunch=AutoClockoutLunch,
                AutoClockinBreak1=AutoClockinBreak1,
                AutoClockoutBreak1=AutoClockoutBreak1,
                AutoClockinBreak2=AutoClockinBreak2,
                AutoClockoutBreak2=AutoClockoutBreak2,
                BPayDailyOvertime1=BPayDailyOvertime1,
                PayDailyOvertime1=PayDailyOvertime1,
                BPayPeriodOvertime1=BPayPeriodOvertime1,
                PayPeriodOvertime1=PayPeriodOvertime1,
                BPayDailyOvertime2=BPayDailyOvertime2,
                PayDailyOvertime2=PayDailyOvertime2,
                BPayPeriodOvertime2=BPayPeriodOvertime2,
                PayPeriodOvertime2=PayPeriodOvertime2,

                OvertimeCalc=(float)OvertimeCalc,
                OvertimeDay1 = OvertimeDay1!=0,
                OvertimeDay2 = OvertimeDay2!=0,
                OvertimeDay3 = OvertimeDay3!=0,
                OvertimeDay4 = OvertimeDay4!=0,
                OvertimeDay5 = OvertimeDay5!=0,
                OvertimeDay6 = OvertimeDay6!=0,
                OvertimeDay7 = OvertimeDay7!=0,

                NodFederal=NodFederal,
                NodState=NodState,
                NodCade4=NodCade4,
                NodCtw4=NodCtw4,
                ExFederal=ExFederal,
                ExState=ExState,
                ExFICA=ExFICA,
                ExSDI=ExSDI,
                ExMedicare=	ExMedicare,
                ExLocal=	ExLocal	,
                ExSUTA=	ExSUTA,
                ExFUTA=	ExFUTA,
                EmergencyArea	=EmergencyArea	,
                PagerArea=	PagerArea	,
                BDbreak=BDbreak,
                BDLunch=	BDLunch	,
                DBreak=	DBreak	,
                DLunch=	DLunch	,
                Memo2=	Memo2	,
                BreakA=	BreakA	,
                DLunchA=	DLunchA	,
                BDBreak2=	BDBreak2	,
                DBreak2=	DBreak2	,
                DBreak2A=	DBreak2A	,
                RoundingStart=	RoundingStart	,
                RoundingStop=	RoundingStop	,
                BClockInSpot=	BClockInSpot	,
                BClockOutSpot=	BClockOutSpot	,
                ClockInSpot=	ClockInSpot	,
                ClockOutSpot=	ClockOutSpot	,
                MemoSpot=	MemoSpot	,
                ClockSend=	ClockSend	,
                EmpNo=	EmpNo	,
                RoundingClockIn=	RoundingClockIn==true,
                RoundingClockOut=	RoundingClockOut==true,
                Roundingintrim=	Roundingintrim	,
                RoundingInGrace=	RoundingInGrace	,
                RoundingOutTrim=	RoundingOutTrim	,
                RoundingOutGrace=	RoundingOutGrace	
            };
        }
        public const string SCodeField = "SCode";

        [DebuggerNonUserCode]
        public string SCode
        {
            get { return Get(ref _sCode, "SCode"); }
            set { Set(ref _sCode, value, "SCode"); }
        }

        public const string TitleField = "Title";

        [DebuggerNonUserCode]
        public string Title
        {
            get { return Get(ref _title, "Title"); }
            set { Set(ref _title, value, "Title"); }
        }

        public const string FirstNameField = "FirstName";

        [DebuggerNonUserCode]
        public string FirstName
        {
            get { return Get(ref _firstName, "FirstName"); }
            set { Set(ref _firstName, value, "FirstName"); }
        }

        public const string MiddleNameField = "MiddleName";

        [DebuggerNonUserCode]
        public string MiddleName
        {
            get { return Get(ref _middleName, "MiddleName"); }
            set { Set(ref _middleName, value, "MiddleName"); }
        }

        public const string LastNameField = "LastName";

        [DebuggerNonUserCode]
        public string LastName
        {
            get { return Get(ref _lastName, "LastName"); }
            set { Set(ref _lastName, value, "LastName"); }
        }

        public const string SuffixField = "Suffix";

        [DebuggerNonUserCode]
        public string Suffix
        {
            get { return Get(ref _suffix, "Suffix"); }
            set { Set(ref _suffix, value, "Suffix"); }
        }

        public const string SexField = "Sex";

        [DebuggerNonUserCode]
        public int Sex
        {
            get { return Get(ref _sex, "Sex"); }
            set { Set(ref _sex, value, "Sex"); }
        }

        public const string MaritalStateField = "MaritalState";

        [DebuggerNonUserCode]
        public int MaritalState
        {
            get { return Get(ref _maritalState, "MaritalState"); }
            set { Set(ref _maritalState, value, "MaritalState"); }
        }

        public const string MaritalFederalField = "MaritalFederal";

        [DebuggerNonUserCode]
        public int MaritalFederal
        {
            get { return Get(ref _maritalFederal, "MaritalFederal"); }
            set { Set(ref _maritalFederal, value, "MaritalFederal"); }
        }

        public const string PassField = "Pass";

        [DebuggerNonUserCode]
        public string Pass
        {
            get { return Get(ref _pass, "Pass"); }
            set { Set(ref _pass, value, "Pass"); }
        }

        public const string BarCodeField = "BarCode";

        [DebuggerNonUserCode]
        public string BarCode
        {
            get { return Get(ref _barCode, "BarCode"); }
            set { Set(ref _barCode, value, "BarCode"); }
        }

        public const string MaritialNameField = "MaritialName";

        [DebuggerNonUserCode]
        public string MaritialName
        {
            get { return Get(ref _maritialName, "MaritialName"); }
            set { Set(ref _maritialName, value, "MaritialName"); }
        }

        public const string BirthDateField = "BirthDate";

        [DebuggerNonUserCode]
        public string BirthDate
        {
            get { return Get(ref _birthDate, "BirthDate"); }
            set { Set(ref _birthDate, value, "BirthDate"); }
        }

        public const string HireDateField = "HireDate";

        [DebuggerNonUserCode]
        public string HireDate
        {
            get { return Get(ref _hireDate, "HireDate"); }
            set { Set(ref _hireDate, value, "HireDate"); }
        }

        public const string LeftDateField = "LeftDate";

        [DebuggerNonUserCode]
        public string LeftDate
        {
            get { return Get(ref _leftDate, "LeftDate"); }
            set { Set(ref _leftDate, value, "LeftDate"); }
        }

        public const string Address1Field = "Address1";

        [DebuggerNonUserCode]
        public string Address1
        {
            get { return Get(ref _address1, "Address1"); }
            set { Set(ref _address1, value, "Address1"); }
        }

        public const string Address2Field = "Address2";

        [DebuggerNonUserCode]
        public string Address2
        {
            get { return Get(ref _address2, "Address2"); }
            set { Set(ref _address2, value, "Address2"); }
        }

        public const string CityField = "City";

        [DebuggerNonUserCode]
        public string City
        {
            get { return Get(ref _city, "City"); }
            set { Set(ref _city, value, "City"); }
        }

        public const string StateField = "State";

        [DebuggerNonUserCode]
        public string State
        {
            get { return Get(ref _state, "State"); }
            set { Set(ref _state, value, "State"); }
        }

        public const string ZipCodeField = "ZipCode";

        [DebuggerNonUserCode]
        public string ZipCode
        {
            get { return Get(ref _zipCode, "ZipCode"); }
            set { Set(ref _zipCode, value, "ZipCode"); }
        }

        public const string HomePhoneField = "HomePhone";

        [DebuggerNonUserCode]
        public string HomePhone
        {
            get { return Get(ref _homePhone, "HomePhone"); }
            set { Set(ref _homePhone, value, "HomePhone"); }
        }

        public const string MobilePhoneField = "MobilePhone";

        [DebuggerNonUserCode]
        public string MobilePhone
        {
            get { return Get(ref _mobilePhone, "MobilePhone"); }
            set { Set(ref _mobilePhone, value, "MobilePhone"); }
        }

        public const string PagerField = "Pager";

        [DebuggerNonUserCode]
        public string Pager
        {
            get { return Get(ref _pager, "Pager"); }
            set { Set(ref _pager, value, "Pager"); }
        }

        public const string EmergencyPhoneField = "EmergencyPhone";

        [DebuggerNonUserCode]
        public string EmergencyPhone
        {
            get { return Get(ref _emergencyPhone, "EmergencyPhone"); }
            set { Set(ref _emergencyPhone, value, "EmergencyPhone"); }
        }

        public const string ActiveField = "Active";

        [DebuggerNonUserCode]
        public bool Active
        {
            get { return Get(ref _active, "Active"); }
            set { Set(ref _active, value, "Active"); }
        }

        public const string MemoField = "Memo";

        [DebuggerNonUserCode]
        public string Memo
        {
            get { return Get(ref _memo, "Memo"); }
            set { Set(ref _memo, value, "Memo"); }
        }

        public const string PermAdminField = "PermAdmin";

        [DebuggerNonUserCode]
        public bool PermAdmin
        {
            get { return Get(ref _permAdmin, "PermAdmin"); }
            set { Set(ref _permAdmin, value, "PermAdmin"); }
        }

        public const string PermEmailAdminField = "PermEmailAdmin";

        [DebuggerNonUserCode]
        public bool PermEmailAdmin
        {
            get { return Get(ref _permEmailAdmin, "PermEmailAdmin"); }
            set { Set(ref _permEmailAdmin, value, "PermEmailAdmin"); }
        }

        public const string DisableMailField = "DisableMail";

        [DebuggerNonUserCode]
        public bool DisableMail
        {
            get { return Get(ref _disableMail, "DisableMail"); }
            set { Set(ref _disableMail, value, "DisableMail"); }
        }

        public const string PermTimeListField = "PermTimeList";

        [DebuggerNonUserCode]
        public bool PermTimeList
        {
            get { return Get(ref _permTimeList, "PermTimeList"); }
            set { Set(ref _permTimeList, value, "PermTimeList"); }
        }

        public const string PermEmployeeListField = "PermEmployeeList";

        [DebuggerNonUserCode]
        public bool PermEmployeeList
        {
            get { return Get(ref _permEmployeeList, "PermEmployeeList"); }
            set { Set(ref _permEmployeeList, value, "PermEmployeeList"); }
        }

        public const string PermDepartmentListField = "PermDepartmentList";

        [DebuggerNonUserCode]
        public bool PermDepartmentList
        {
            get { return Get(ref _permDepartmentList, "PermDepartmentList"); }
            set { Set(ref _permDepartmentList, value, "PermDepartmentList"); }
        }

        public const string PermEmployeeLoginListField = "PermEmployeeLoginList";

        [DebuggerNonUserCode]
        public bool PermEmployeeLoginList
        {
            get { return Get(ref _permEmployeeLoginList, "PermEmployeeLoginList"); }
            set { Set(ref _permEmployeeLoginList, value, "PermEmployeeLoginList"); }
        }

        public const string HoursEnableField = "HoursEnable";

        [DebuggerNonUserCode]
        public bool HoursEnable
        {
            get { return Get(ref _hoursEnable, "HoursEnable"); }
            set { Set(ref _hoursEnable, value, "HoursEnable"); }
        }

        public const string DailyHoursWorkedField = "DailyHoursWorked";

        [DebuggerNonUserCode]
        public decimal DailyHoursWorked
        {
            get { return Get(ref _dailyHoursWorked, "DailyHoursWorked"); }
            set { Set(ref _dailyHoursWorked, value, "DailyHoursWorked"); }
        }

        public const string NeedClockInByField = "NeedClockInBy";

        [DebuggerNonUserCode]
        public decimal NeedClockInBy
        {
            get { return Get(ref _needClockInBy, "NeedClockInBy"); }
            set { Set(ref _needClockInBy, value, "NeedClockInBy"); }
        }

        public const string NeedClockOutByField = "NeedClockOutBy";

        [DebuggerNonUserCode]
        public decimal NeedClockOutBy
        {
            get { return Get(ref _needClockOutBy, "NeedClockOutBy"); }
            set { Set(ref _needClockOutBy, value, "NeedClockOutBy"); }
        }

        public const string NeedToWorkMinHoursDailyField = "NeedToWorkMinHoursDaily";

        [DebuggerNonUserCode]
        public decimal NeedToWorkMinHoursDaily
        {
            get { return Get(ref _needToWorkMinHoursDaily, "NeedToWorkMinHoursDaily"); }
            set { Set(ref _needToWorkMinHoursDaily, value, "NeedToWorkMinHoursDaily"); }
        }

        public const string NeedToWorkOtHoursDailyField = "NeedToWorkOtHoursDaily";

        [DebuggerNonUserCode]
        public decimal NeedToWorkOtHoursDaily
        {
            get { return Get(ref _needToWorkOtHoursDaily, "NeedToWorkOtHoursDaily"); }
            set { Set(ref _needToWorkOtHoursDaily, value, "NeedToWorkOtHoursDaily"); }
        }

        public const string NeedToWorkMinHoursWeeklyField = "NeedToWorkMinHoursWeekly";

        [DebuggerNonUserCode]
        public decimal NeedToWorkMinHoursWeekly
        {
            get { return Get(ref _needToWorkMinHoursWeekly, "NeedToWorkMinHoursWeekly"); }
            set { Set(ref _needToWorkMinHoursWeekly, value, "NeedToWorkMinHoursWeekly"); }
        }

        public const string NeedToWorkOtHoursWeeklyField = "NeedToWorkOtHoursWeekly";

        [DebuggerNonUserCode]
        public decimal NeedToWorkOtHoursWeekly
        {
            get { return Get(ref _needToWorkOtHoursWeekly, "NeedToWorkOtHoursWeekly"); }
            set { Set(ref _needToWorkOtHoursWeekly, value, "NeedToWorkOtHoursWeekly"); }
        }

        public const string TaxIdField = "TaxId";

        [DebuggerNonUserCode]
        public string TaxId
        {
            get { return Get(ref _taxId, "TaxId"); }
            set { Set(ref _taxId, value, "TaxId"); }
        }

        public const string Dep0Field = "Dep0";

        [DebuggerNonUserCode]
        public int Dep0
        {
            get { return Get(ref _dep0, "Dep0"); }
            set { Set(ref _dep0, value, "Dep0"); }
        }

        public const string Dep1Field = "Dep1";

        [DebuggerNonUserCode]
        public int Dep1
        {
            get { return Get(ref _dep1, "Dep1"); }
            set { Set(ref _dep1, value, "Dep1"); }
        }

        public const string Dep2Field = "Dep2";

        [DebuggerNonUserCode]
        public int Dep2
        {
            get { return Get(ref _dep2, "Dep2"); }
            set { Set(ref _dep2, value, "Dep2"); }
        }

        public const string Dep3Field = "Dep3";

        [DebuggerNonUserCode]
        public int Dep3
        {
            get { return Get(ref _dep3, "Dep3"); }
            set { Set(ref _dep3, value, "Dep3"); }
        }

        public const string Dep4Field = "Dep4";

        [DebuggerNonUserCode]
        public int Dep4
        {
            get { return Get(ref _dep4, "Dep4"); }
            set { Set(ref _dep4, value, "Dep4"); }
        }

        public const string AutoClockintimeField = "AutoClockintime";

        [DebuggerNonUserCode]
        public DateTime? AutoClockintime
        {
            get { return Get(ref _autoClockintime, "AutoClockintime"); }
            set { Set(ref _autoClockintime, value, "AutoClockintime"); }
        }

        public const string AutoClockoutTimeField = "AutoClockoutTime";

        [DebuggerNonUserCode]
        public DateTime? AutoClockoutTime
        {
            get { return Get(ref _autoClockoutTime, "AutoClockoutTime"); }
            set { Set(ref _autoClockoutTime, value, "AutoClockoutTime"); }
        }

        public const string AutoClockinLunchField = "AutoClockinLunch";

        [DebuggerNonUserCode]
        public DateTime? AutoClockinLunch
        {
            get { return Get(ref _autoClockinLunch, "AutoClockinLunch"); }
            set { Set(ref _autoClockinLunch, value, "AutoClockinLunch"); }
        }

        public const string AutoClockoutLunchField = "AutoClockoutLunch";

        [DebuggerNonUserCode]
        public DateTime? AutoClockoutLunch
        {
            get { return Get(ref _autoClockoutLunch, "AutoClockoutLunch"); }
            set { Set(ref _autoClockoutLunch, value, "AutoClockoutLunch"); }
        }

        public const string AutoClockinBreak1Field = "AutoClockinBreak1";

        [DebuggerNonUserCode]
        public DateTime? AutoClockinBreak1
        {
            get { return Get(ref _autoClockinBreak1, "AutoClockinBreak1"); }
            set { Set(ref _autoClockinBreak1, value, "AutoClockinBreak1"); }
        }

        public const string AutoClockoutBreak1Field = "AutoClockoutBreak1";

        [DebuggerNonUserCode]
        public DateTime? AutoClockoutBreak1
        {
            get { return Get(ref _autoClockoutBreak1, "AutoClockoutBreak1"); }
            set { Set(ref _autoClockoutBreak1, value, "AutoClockoutBreak1"); }
        }

        public const string AutoClockinBreak2Field = "AutoClockinBreak2";

        [DebuggerNonUserCode]
        public DateTime? AutoClockinBreak2
        {
            get { return Get(ref _autoClockinBreak2, "AutoClockinBreak2"); }
            set { Set(ref _autoClockinBreak2, value, "AutoClockinBreak2"); }
        }

        public const string AutoClockoutBreak2Field = "AutoClockoutBreak2";

        [DebuggerNonUserCode]
        public DateTime? AutoClockoutBreak2
        {
            get { return Get(ref _autoClockoutBreak2, "AutoClockoutBreak2"); }
            set { Set(ref _autoClockoutBreak2, value, "AutoClockoutBreak2"); }
        }

        public const string BPayDailyOvertime1Field = "BPayDailyOvertime1";

        [DebuggerNonUserCode]
        public bool BPayDailyOvertime1
        {
            get { return Get(ref _bPayDailyOvertime1, "BPayDailyOvertime1"); }
            set { Set(ref _bPayDailyOvertime1, value, "BPayDailyOvertime1"); }
        }

        public const string PayDailyOvertime1Field = "PayDailyOvertime1";

        [DebuggerNonUserCode]
        public int PayDailyOvertime1
        {
            get { return Get(ref _payDailyOvertime1, "PayDailyOvertime1"); }
            set { Set(ref _payDailyOvertime1, value, "PayDailyOvertime1"); }
        }

        public const string BPayPeriodOvertime1Field = "BPayPeriodOvertime1";

        [DebuggerNonUserCode]
        public bool BPayPeriodOvertime1
        {
            get { return Get(ref _bPayPeriodOvertime1, "BPayPeriodOvertime1"); }
            set { Set(ref _bPayPeriodOvertime1, value, "BPayPeriodOvertime1"); }
        }

        public const string PayPeriodOvertime1Field = "PayPeriodOvertime1";

        [DebuggerNonUserCode]
        public int PayPeriodOvertime1
        {
            get { return Get(ref _payPeriodOvertime1, "PayPeriodOvertime1"); }
            set { Set(ref _payPeriodOvertime1, value, "PayPeriodOvertime1"); }
        }

        public const string BPayDailyOvertime2Field = "BPayDailyOvertime2";

        [DebuggerNonUserCode]
        public bool BPayDailyOvertime2
        {
            get { return Get(ref _bPayDailyOvertime2, "BPayDailyOvertime2"); }
            set { Set(ref _bPayDailyOvertime2, value, "BPayDailyOvertime2"); }
        }

        public const string PayDailyOvertime2Field = "PayDailyOvertime2";

        [DebuggerNonUserCode]
        public int PayDailyOvertime2
        {
            get { return Get(ref _payDailyOvertime2, "PayDailyOvertime2"); }
            set { Set(ref _payDailyOvertime2, value, "PayDailyOvertime2"); }
        }

        public const string BPayPeriodOvertime2Field = "BPayPeriodOvertime2";

        [DebuggerNonUserCode]
        public bool BPayPeriodOvertime2
        {
            get { return Get(ref _bPayPeriodOvertime2, "BPayPeriodOvertime2"); }
            set { Set(ref _bPayPeriodOvertime2, value, "BPayPeriodOvertime2"); }
        }

        public const string PayPeriodOvertime2Field = "PayPeriodOvertime2";

        [DebuggerNonUserCode]
        public int PayPeriodOvertime2
        {
            get { return Get(ref _payPeriodOvertime2, "PayPeriodOvertime2"); }
            set { Set(ref _payPeriodOvertime2, value, "PayPeriodOvertime2"); }
        }

        public const string OvertimeCalcField = "OvertimeCalc";

        [DebuggerNonUserCode]
        public decimal OvertimeCalc
        {
            get { return Get(ref _overtimeCalc, "OvertimeCalc"); }
            set { Set(ref _overtimeCalc, value, "OvertimeCalc"); }
        }

        public const string OvertimeDay1Field = "OvertimeDay1";

        [DebuggerNonUserCode]
        public decimal OvertimeDay1
        {
            get { return Get(ref _overtimeDay1, "OvertimeDay1"); }
            set { Set(ref _overtimeDay1, value, "OvertimeDay1"); }
        }

        public const string OvertimeDay2Field = "OvertimeDay2";

        [DebuggerNonUserCode]
        public decimal OvertimeDay2
        {
            get { return Get(ref _overtimeDay2, "OvertimeDay2"); }
            set { Set(ref _overtimeDay2, value, "OvertimeDay2"); }
        }

        public const string OvertimeDay3Field = "OvertimeDay3";

        [DebuggerNonUserCode]
        public decimal OvertimeDay3
        {
            get { return Get(ref _overtimeDay3, "OvertimeDay3"); }
            set { Set(ref _overtimeDay3, value, "OvertimeDay3"); }
        }

        public const string OvertimeDay4Field = "OvertimeDay4";

        [DebuggerNonUserCode]
        public decimal OvertimeDay4
        {
            get { return Get(ref _overtimeDay4, "OvertimeDay4"); }
            set { Set(ref _overtimeDay4, value, "OvertimeDay4"); }
        }

        public const string OvertimeDay5Field = "OvertimeDay5";

        [DebuggerNonUserCode]
        public decimal OvertimeDay5
        {
            get { return Get(ref _overtimeDay5, "OvertimeDay5"); }
            set { Set(ref _overtimeDay5, value, "OvertimeDay5"); }
        }

        public const string OvertimeDay6Field = "OvertimeDay6";

        [DebuggerNonUserCode]
        public decimal OvertimeDay6
        {
            get { return Get(ref _overtimeDay6, "OvertimeDay6"); }
            set { Set(ref _overtimeDay6, value, "OvertimeDay6"); }
        }

        public const string OvertimeDay7Field = "OvertimeDay7";

        [DebuggerNonUserCode]
        public decimal OvertimeDay7
        {
            get { return Get(ref _overtimeDay7, "OvertimeDay7"); }
            set { Set(ref _overtimeDay7, value, "OvertimeDay7"); }
        }

        public const string HomeAreaField = "HomeArea";

        [DebuggerNonUserCode]
        public string HomeArea
        {
            get { return Get(ref _homeArea, "HomeArea"); }
            set { Set(ref _homeArea, value, "HomeArea"); }
        }

        public const string MobileAreaField = "MobileArea";

        [DebuggerNonUserCode]
        public string MobileArea
        {
            get { return Get(ref _mobileArea, "MobileArea"); }
            set { Set(ref _mobileArea, value, "MobileArea"); }
        }

        public const string NodFederalField = "NodFederal";

        [DebuggerNonUserCode]
        public int NodFederal
        {
            get { return Get(ref _nodFederal, "NodFederal"); }
            set { Set(ref _nodFederal, value, "NodFederal"); }
        }

        public const string NodStateField = "NodState";

        [DebuggerNonUserCode]
        public int NodState
        {
            get { return Get(ref _nodState, "NodState"); }
            set { Set(ref _nodState, value, "NodState"); }
        }

        public const string NodCade4Field = "NodCade4";

        [DebuggerNonUserCode]
        public int NodCade4
        {
            get { return Get(ref _nodCade4, "NodCade4"); }
            set { Set(ref _nodCade4, value, "NodCade4"); }
        }

        public const string NodCtw4Field = "NodCtw4";

        [DebuggerNonUserCode]
        public int NodCtw4
        {
            get { return Get(ref _nodCtw4, "NodCtw4"); }
            set { Set(ref _nodCtw4, value, "NodCtw4"); }
        }

        public const string ExFederalField = "ExFederal";

        [DebuggerNonUserCode]
        public bool ExFederal
        {
            get { return Get(ref _exFederal, "ExFederal"); }
            set { Set(ref _exFederal, value, "ExFederal"); }
        }

        public const string ExStateField = "ExState";

        [DebuggerNonUserCode]
        public bool ExState
        {
            get { return Get(ref _exState, "ExState"); }
            set { Set(ref _exState, value, "ExState"); }
        }

        public const string ExFICAField = "ExFICA";

        [DebuggerNonUserCode]
        public bool ExFICA
        {
            get { return Get(ref _exFICA, "ExFICA"); }
            set { Set(ref _exFICA, value, "ExFICA"); }
        }

        public const string ExSDIField = "ExSDI";

        [DebuggerNonUserCode]
        public bool ExSDI
        {
            get { return Get(ref _exSDI, "ExSDI"); }
            set { Set(ref _exSDI, value, "ExSDI"); }
        }

        public const string ExMedicareField = "ExMedicare";

        [DebuggerNonUserCode]
        public bool ExMedicare
        {
            get { return Get(ref _exMedicare, "ExMedicare"); }
            set { Set(ref _exMedicare, value, "ExMedicare"); }
        }

        public const string ExLocalField = "ExLocal";

        [DebuggerNonUserCode]
        public bool ExLocal
        {
            get { return Get(ref _exLocal, "ExLocal"); }
            set { Set(ref _exLocal, value, "ExLocal"); }
        }

        public const string ExSUTAField = "ExSUTA";

        [DebuggerNonUserCode]
        public bool ExSUTA
        {
            get { return Get(ref _exSUTA, "ExSUTA"); }
            set { Set(ref _exSUTA, value, "ExSUTA"); }
        }

        public const string ExFUTAField = "ExFUTA";

        [DebuggerNonUserCode]
        public bool ExFUTA
        {
            get { return Get(ref _exFUTA, "ExFUTA"); }
            set { Set(ref _exFUTA, value, "ExFUTA"); }
        }

        public const string EmergencyAreaField = "EmergencyArea";

        [DebuggerNonUserCode]
        public string EmergencyArea
        {
            get { return Get(ref _emergencyArea, "EmergencyArea"); }
            set { Set(ref _emergencyArea, value, "EmergencyArea"); }
        }

        public const string PagerAreaField = "PagerArea";

        [DebuggerNonUserCode]
        public string PagerArea
        {
            get { return Get(ref _pagerArea, "PagerArea"); }
            set { Set(ref _pagerArea, value, "PagerArea"); }
        }

        public const string BDbreakField = "BDbreak";

        [DebuggerNonUserCode]
        public bool BDbreak
        {
            get { return Get(ref _bDbreak, "BDbreak"); }
            set { Set(ref _bDbreak, value, "BDbreak"); }
        }

        public const string BDLunchField = "BDLunch";

        [DebuggerNonUserCode]
        public bool BDLunch
        {
            get { return Get(ref _bDLunch, "BDLunch"); }
            set { Set(ref _bDLunch, value, "BDLunch"); }
        }

        public const string DBreakField = "DBreak";

        [DebuggerNonUserCode]
        public int DBreak
        {
            get { return Get(ref _dBreak, "DBreak"); }
            set { Set(ref _dBreak, value, "DBreak"); }
        }

        public const string DLunchField = "DLunch";

        [DebuggerNonUserCode]
        public int DLunch
        {
            get { return Get(ref _dLunch, "DLunch"); }
            set { Set(ref _dLunch, value, "DLunch"); }
        }

        public const string Memo2Field = "Memo2";

        [DebuggerNonUserCode]
        public string Memo2
        {
            get { return Get(ref _memo2, "Memo2"); }
            set { Set(ref _memo2, value, "Memo2"); }
        }

        public const string BreakAField = "BreakA";

        [DebuggerNonUserCode]
        public int BreakA
        {
            get { return Get(ref _breakA, "BreakA"); }
            set { Set(ref _breakA, value, "BreakA"); }
        }

        public const string DLunchAField = "DLunchA";

        [DebuggerNonUserCode]
        public int DLunchA
        {
            get { return Get(ref _dLunchA, "DLunchA"); }
            set { Set(ref _dLunchA, value, "DLunchA"); }
        }

        public const string BDBreak2Field = "BDBreak2";

        [DebuggerNonUserCode]
        public bool BDBreak2
        {
            get { return Get(ref _bDBreak2, "BDBreak2"); }
            set { Set(ref _bDBreak2, value, "BDBreak2"); }
        }

        public const string DBreak2Field = "DBreak2";

        [DebuggerNonUserCode]
        public int DBreak2
        {
            get { return Get(ref _dBreak2, "DBreak2"); }
            set { Set(ref _dBreak2, value, "DBreak2"); }
        }

        public const string DBreak2AField = "DBreak2A";

        [DebuggerNonUserCode]
        public int DBreak2A
        {
            get { return Get(ref _dBreak2A, "DBreak2A"); }
            set { Set(ref _dBreak2A, value, "DBreak2A"); }
        }

        public const string RoundingStartField = "RoundingStart";

        [DebuggerNonUserCode]
        public DateTime? RoundingStart
        {
            get { return Get(ref _roundingStart, "RoundingStart"); }
            set { Set(ref _roundingStart, value, "RoundingStart"); }
        }

        public const string RoundingStopField = "RoundingStop";

        [DebuggerNonUserCode]
        public DateTime? RoundingStop
        {
            get { return Get(ref _roundingStop, "RoundingStop"); }
            set { Set(ref _roundingStop, value, "RoundingStop"); }
        }

        public const string BClockInSpotField = "BClockInSpot";

        [DebuggerNonUserCode]
        public bool BClockInSpot
        {
            get { return Get(ref _bClockInSpot, "BClockInSpot"); }
            set { Set(ref _bClockInSpot, value, "BClockInSpot"); }
        }

        public const string BClockOutSpotField = "BClockOutSpot";

        [DebuggerNonUserCode]
        public bool BClockOutSpot
        {
            get { return Get(ref _bClockOutSpot, "BClockOutSpot"); }
            set { Set(ref _bClockOutSpot, value, "BClockOutSpot"); }
        }

        public const string ClockInSpotField = "ClockInSpot";

        [DebuggerNonUserCode]
        public int ClockInSpot
        {
            get { return Get(ref _clockInSpot, "ClockInSpot"); }
            set { Set(ref _clockInSpot, value, "ClockInSpot"); }
        }

        public const string ClockOutSpotField = "ClockOutSpot";

        [DebuggerNonUserCode]
        public int ClockOutSpot
        {
            get { return Get(ref _clockOutSpot, "ClockOutSpot"); }
            set { Set(ref _clockOutSpot, value, "ClockOutSpot"); }
        }

        public const string MemoSpotField = "MemoSpot";

        [DebuggerNonUserCode]
        public string MemoSpot
        {
            get { return Get(ref _memoSpot, "MemoSpot"); }
            set { Set(ref _memoSpot, value, "MemoSpot"); }
        }

        public const string ClockSendField = "ClockSend";

        [DebuggerNonUserCode]
        public bool ClockSend
        {
            get { return Get(ref _clockSend, "ClockSend"); }
            set { Set(ref _clockSend, value, "ClockSend"); }
        }

        public const string EmpNoField = "EmpNo";

        [DebuggerNonUserCode]
        public string EmpNo
        {
            get { return Get(ref _empNo, "EmpNo"); }
            set { Set(ref _empNo, value, "EmpNo"); }
        }

        public const string RoundingClockInField = "RoundingClockIn";

        [DebuggerNonUserCode]
        public bool? RoundingClockIn
        {
            get { return Get(ref _roundingClockIn, "RoundingClockIn"); }
            set { Set(ref _roundingClockIn, value, "RoundingClockIn"); }
        }

        public const string RoundingClockOutField = "RoundingClockOut";

        [DebuggerNonUserCode]
        public bool? RoundingClockOut
        {
            get { return Get(ref _roundingClockOut, "RoundingClockOut"); }
            set { Set(ref _roundingClockOut, value, "RoundingClockOut"); }
        }

        public const string RoundingintrimField = "Roundingintrim";

        [DebuggerNonUserCode]
        public string Roundingintrim
        {
            get { return Get(ref _roundingintrim, "Roundingintrim"); }
            set { Set(ref _roundingintrim, value, "Roundingintrim"); }
        }

        public const string RoundingInGraceField = "RoundingInGrace";

        [DebuggerNonUserCode]
        public int? RoundingInGrace
        {
            get { return Get(ref _roundingInGrace, "RoundingInGrace"); }
            set { Set(ref _roundingInGrace, value, "RoundingInGrace"); }
        }

        public const string RoundingOutTrimField = "RoundingOutTrim";

        [DebuggerNonUserCode]
        public string RoundingOutTrim
        {
            get { return Get(ref _roundingOutTrim, "RoundingOutTrim"); }
            set { Set(ref _roundingOutTrim, value, "RoundingOutTrim"); }
        }

        public const string RoundingOutGraceField = "RoundingOutGrace";

        [DebuggerNonUserCode]
        public int? RoundingOutGrace
        {
            get { return Get(ref _roundingOutGrace, "RoundingOutGrace"); }
            set { Set(ref _roundingOutGrace, value, "RoundingOutGrace"); }
        }

        public const string EmployeeRoleIdField = "EmployeeRoleId";

        [DebuggerNonUserCode]
        public string EmployeeRoleId
        {
            get { return Get(ref _employeeRoleId, "EmployeeRoleId"); }
            set { Set(ref _employeeRoleId, value, "EmployeeRoleId"); }
        }
    }
}
