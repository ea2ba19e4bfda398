/*
 * Holds flat, mutable export records for time entries, companies, departments and mail, each built
 * either empty or by copying fields from a database entity or from plain arguments. The copying
 * constructors mostly move values across unchanged; the time-entry one also replaces empty reasons
 * with "NA" and converts the department id to an int. The types share no state and need no call
 * order beyond construction.
 */
using System;

namespace Entity.ExportEntity
{
    public sealed class ExportAccountingTime
    {
        
        /// <summary>
        /// Leaves every property at its default so callers can fill them one at a time.
        /// </summary>
        public ExportAccountingTime() {}
        /// <summary>
        /// Copies one time-list row, normalising reasons and converting the department id on the
        /// way.
        /// </summary>
        public ExportAccountingTime(RENRIRA.Web45.Code.Entity.dbTimeList accountingTime)
        {
            DateIn = accountingTime.DateIn;
            DateOut = accountingTime.DateOut;
            // An empty incoming reason is stored as "NA" rather than "", so "" becomes "NA" and
            // "Sick" stays "Sick".
            ReasonIn = accountingTime.ReasonIn.Length > 0 ? accountingTime.ReasonIn : "NA";
            // Same rule as the entry reason, written with the test inverted: length 0 yields "NA",
            // anything else is kept.
            ReasonOut = accountingTime.ReasonOut.Length == 0 ? "NA" : accountingTime.ReasonOut;
            Pause = accountingTime.Pause;
            Otor2 = accountingTime.Otor2;
            Otor1 = accountingTime.Otor1;
            // The source's EmployeeId is carried under the name SCode, the same employee code the
            // mail export uses.
            SCode = accountingTime.EmployeeId;
            // Converted with Convert.ToInt32, so a source value that cannot become an int throws
            // here instead of producing a default.
            DeptId = Convert.ToInt32(accountingTime.DeptId);
        }


        /// <summary>
        /// Nullable, so an entry with no time-in value can be exported as null.
        /// </summary>
        public System.DateTime? DateIn { get; set; }

        
        public System.DateTime? DateOut { get; set; }

        public string ReasonIn { get; set; }

        public string ReasonOut { get; set; }

        public bool Pause { get; set; }

        public bool Otor1 { get; set; }

        public bool Otor2 { get; set; }

        public string SCode { get; set; }

        public int DeptId { get; set; }
    }

    public sealed class ExportCompany
    {
        public ExportCompany() { }

        /// <summary>
        /// This overload takes no second address line, so Address2 keeps its default null unless
        /// set later.
        /// </summary>
        public ExportCompany(string companyName, string tradeName, string address1, string state, string zip, string tel1, string tel2, string fax1, string fax2, string website, string email, string city, string federalTax, string stateTax, string localTax, string clientCaption)
        {
            CompanyName = companyName;
            TradeName = tradeName;
            Address1 = address1;
            State = state;
            Zip = zip;
            Tel1 = tel1;
            Tel2 = tel2;
            Fax1 = fax1;
            Fax2 = fax2;
            Website = website;
            Email = email;
            City = city;
            FederalTax = federalTax;
            StateTax = stateTax;
            LocalTax = localTax;
            ClientCaption = clientCaption;
        }

        /// <summary>
        /// Unlike the argument overload, this copies Address2 as well, so both address lines come
        /// from the database row.
        /// </summary>
        public ExportCompany(RENRIRA.Web45.Code.Entity.dbCompany company)
        {
            CompanyName = company.CompanyName;
            TradeName = company.TradeName;
            Address1 = company.Address1;
            Address2 = company.Address2;
            State = company.State;
            Zip = company.Zip;
            Tel1 = company.Tel1;
            Tel2 = company.Tel2;
            Fax1 = company.Fax1;
            Fax2 = company.Fax2;
            Website = company.Website;
            Email = company.Email;
            City = company.City;
            FederalTax = company.FederalTax;
            StateTax = company.StateTax;
            LocalTax = company.LocalTax;
            ClientCaption = company.ClientCaption;
        }

        public string CompanyName { get; set; }

        /// <summary>
        /// Nombre comercial
        /// </summary>
        public string TradeName { get; set; }

        /// <summary>
        /// Dirección principal
        /// </summary>
        public string Address1 { get; set; }

        /// <summary>
        /// Dirección secundaria
        /// </summary>
        public string Address2 { get; set; }

        /// <summary>
        /// Empresa Estado
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// Empresa Zip
        /// </summary>
        public string Zip { get; set; }

        /// <summary>
        /// Tel1
        /// </summary>
        public string Tel1 { get; set; }

        /// <summary>
        /// Tel 2
        /// </summary>
        public string Tel2 { get; set; }
        
        /// <summary>
        /// Fax 1
        /// </summary>
        public string Fax1 { get; set; }

        /// <summary>
        /// Fax2
        /// </summary>
        public string Fax2 { get; set; }

        /// <summary>
        /// Sitio Web
        /// </summary>
        public string Website { get; set; }

        /// <summary>
        /// Correo electronico
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Cuidad o Poblacion
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Impuesto Federal
        /// </summary>
        public string FederalTax { get; set; }
        
        /// <summary>
        /// Impuesto Estatal
        /// </summary>
        public string  StateTax { get; set; }

        /// <summary>
        /// Impuesto Local
        /// </summary>
        public string LocalTax { get; set; }

        /// <summary>
        /// Nombre de lo que le llama a un cliente en la compañia
        /// </summary>
        public string ClientCaption { get; set; }


    }

    public sealed class ExportDept
    {

        public ExportDept() { }

        /// <summary>
        /// Pairs a numeric department code with its display name.
        /// </summary>
        public ExportDept(int code, string name)
        {
            DeptCode = code;
            DeptName = name;
        }

        public int DeptCode { get; set; }

        public string DeptName { get; set; }
    }

    public sealed class ExportEmail
    {
        public ExportEmail(){}

        /// <summary>
        /// The mailDate argument is stored in the Mail property.
        /// </summary>
        public ExportEmail(string subject, string body, DateTime mailDate, bool read, string toEmpScode, string fromEmpScode)
        {
            Subject = subject;
            Body = body;
            Mail = mailDate;
            Read = read;
            ToEmployeeSCode = toEmpScode;
            FromEmployeeSCode = fromEmpScode;
        }

        /// <summary>
        /// Maps the database mail row, renaming SendDate to Mail, Readed to Read and the sender and
        /// recipient ids to the SCode properties.
        /// </summary>
        public ExportEmail(RENRIRA.Web45.Code.Entity.dbMail dbEmail)
        {
            Subject = dbEmail.Subject;
            Body = dbEmail.Body;
            Mail = dbEmail.SendDate;
            Read = dbEmail.Readed;
            ToEmployeeSCode = dbEmail.EmployeeTo;
            FromEmployeeSCode = dbEmail.EmployeeFrom;
        }

        public string Subject { get; set; }

        public string Body { get; set; }

        /// <summary>
        /// Holds the send date, and is non-nullable, unlike the time-entry dates.
        /// </summary>
        public DateTime Mail { get; set; }

        public bool Read { get; set; }

        /// <summary>
        /// Recipient's employee code, in the same form as SCode on time entries.
        /// </summary>
        public string ToEmployeeSCode { get; set; }

        public string FromEmployeeSCode { get; set; }
    }
}
