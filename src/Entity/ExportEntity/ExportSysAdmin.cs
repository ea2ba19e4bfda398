/*
 * Defines flat export copies of an employee and a role. Each type can be built empty, with its
 * properties set one by one, or built from a dbEmployee or dbRole entity, whose values the
 * constructor copies across once. After that, changes to the entity are not reflected here. The
 * role export parses the entity's string RoleId into a Guid and uses the role's SCode as its name.
 */
using System;

using RENRIRA.Web45.Code.Entity;

namespace Entity.ExportEntity
{
    public sealed class ExportSysAdmin
    {
        public ExportSysAdmin(dbEmployee employee)
        {
            SCode = employee.SCode;
            // The employee's Pass value is copied as it is, so the export carries exactly what the
            // employee row stores.
            Password = employee.Pass;
            Title = employee.Title;
            FirstName = employee.FirstName;
            MiddleName = employee.MiddleName;
            LastName = employee.LastName;
            Active = employee.Active;
        }

        public ExportSysAdmin()
        {
            
        }

        private string scode;
        public string SCode
        {
            get { return scode; }
            set { scode = value; }
        }

        private string password;
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        private string title;
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        private string firstname;
        public string FirstName
        {
            get { return firstname; }
            set { firstname = value; }
        }

        private string middlename;
        public string MiddleName
        {
            get { return middlename; }
            set { middlename = value; }
        }

        private string lastname;
        public string LastName
        {
            get { return lastname; }
            set { lastname = value; }
        }

        private bool? active;

        public bool? Active
        {
            get { return active; }
            set { active = value; }
        }
    }
    public sealed class ExportRole
    {
        public ExportRole()
        {
        }

        public ExportRole(dbRole dbRole)
        {
            // Guid.Parse throws when RoleId is null or is not in GUID form, so one malformed role
            // row makes this constructor fail.
            RoleId = Guid.Parse(dbRole.RoleId);
            // SCode serves as the exported role name, and the constructor never sets Description,
            // which stays null.
            RoleName = dbRole.SCode;
        }

        private Guid roleId;
        public Guid RoleId
        {
            get { return roleId; }
            set { roleId = value; }
        }

        private string roleName;

        public string RoleName
        {
            get { return roleName; }
            set { roleName = value; }
        }

        private string description;

        public string Description
        {
            get { return description; }
            set { description = value; }
        }
    }
}
