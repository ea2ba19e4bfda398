/*
 * Implements the ASP.NET role provider over the current unit of work's employee and role tables,
 * matching users and roles by their SCode. Each employee holds at most one role, through a single
 * EmployeeRoleId field that stores the role's id. Every method reads and writes through the shared
 * MvcApplication._unitOfWorkScope.Current, and the methods that write call SaveChanges themselves.
 * CreateRole stores each new role id as the string form of a new GUID.
 */
namespace MvcApplication.CustomizeMembership
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Security;
    using Mindscape.LightSpeed.Linq;
    using RENRIRA.Web45;
    using RENRIRA.Web45.Code.Entity;

    public class WelralioRoleProvider : RoleProvider
    {
        #region Properties (1) 

        public override string ApplicationName
        {
            // The name comes from the assembly that defines this provider, and the setter discards
            // its value, so an applicationName set in configuration has no effect here.
            get { return this.GetType().Assembly.GetName().Name; }
            set { }
        } 
        #endregion Properties 

        #region Methods (11) 

        public WelralioRoleProvider()
        {
        }

        public override void AddUsersToRoles(string[] usernames, string[] roleNames)
        {
            var users = MvcApplication._unitOfWorkScope.Current.dbEmployees.Where(a => usernames.Contains(a.SCode)).ToList();

            var roles = MvcApplication._unitOfWorkScope.Current.dbRoles.Where(a => roleNames.Contains(a.SCode)).ToList();

            // An employee has only one role id, so each pass overwrites the last one. With
            // roleNames {"A","B"}, a user ends with whichever role the query returned last. Names
            // that match no employee or role are skipped without error.
            foreach (var role in roles)
            {
                foreach (var user in users)
                {
                    user.EmployeeRoleId = role.RoleId.ToString();
                    // Changes are saved after every single assignment, not once at the end.
                    MvcApplication._unitOfWorkScope.Current.SaveChanges();
                }
                
            }
        }

        public override bool DeleteRole(string roleName, bool throwOnPopulatedRole)
        {
            if (string.IsNullOrEmpty(roleName)) return false;
            var role = MvcApplication._unitOfWorkScope.Current.dbRoles.FirstOrDefault(a => a.SCode == roleName);
            if (role == null) return false;
            // Employees are checked only when throwOnPopulatedRole is true; when it is false, the
            // role is removed whatever EmployeeRoleId values still refer to it.
            if (throwOnPopulatedRole && MvcApplication._unitOfWorkScope.Current.dbEmployees.Any(a => a.EmployeeRoleId == role.RoleId))
                throw new System.Configuration.Provider.ProviderException("The role " + roleName + " has users.");
            MvcApplication._unitOfWorkScope.Current.Remove(role);
            MvcApplication._unitOfWorkScope.Current.SaveChanges();
            return true;
        }

        public override string[] FindUsersInRole(string roleName, string usernameToMatch)
        {
            // Empty or null input returns null rather than an empty array, as do the other lookup
            // methods here.
            if (string.IsNullOrEmpty(roleName)) return null;
            if (string.IsNullOrEmpty(usernameToMatch)) return null;
            var role = MvcApplication._unitOfWorkScope.Current.dbRoles.FirstOrDefault(a => a.SCode == roleName);
            if (role == null) return null;
            var users = MvcApplication._unitOfWorkScope.Current.dbEmployees
                .Where(a => a.EmployeeRoleId == role.RoleId.ToString());
            // The array is sized for every employee in the role but filled only with matches, and
            // Take(i) trims the rest. With 5 employees in the role of which 2 contain the text, 2
            // names are returned.
            var usernames = new string[users.Count()];
            var i = 0;
            foreach (var user in users)
            {
                // string.Contains is an ordinal, case-sensitive substring test.
                if (user.SCode.Contains(usernameToMatch))
                {
                    usernames[i] = user.SCode;
                    i++;
                }
            }
            return usernames.Take(i).ToArray();
        }

        public override void CreateRole(string roleName)
        {
            if (!string.IsNullOrEmpty(roleName))
            {
                // A name that already exists is ignored silently, so SCode stays unique for roles
                // created here.
                var existingRole = MvcApplication._unitOfWorkScope.Current.dbRoles.FirstOrDefault(a => a.SCode == roleName);
                if (existingRole == null)
                {
                    var newRole = new dbRole() { RoleId = Guid.NewGuid().ToString(), SCode = roleName };
                    MvcApplication._unitOfWorkScope.Current.Add(newRole);
                    MvcApplication._unitOfWorkScope.Current.SaveChanges();
                }
            }
        }

        public override string[] GetAllRoles()
        {
            return MvcApplication._unitOfWorkScope.Current.dbRoles.Select(a => a.SCode).ToArray();
        }

        public override string[] GetRolesForUser(string username)
        {
            if (string.IsNullOrEmpty(username)) return null;
            var user = MvcApplication._unitOfWorkScope.Current.dbEmployees
                .FirstOrDefault(a => a.SCode == username);
            if (user != null)
            {
                // An employee with no role gets null, not an empty array.
                if (user.EmployeeRoleId == null) return null;
                return MvcApplication._unitOfWorkScope.Current.dbRoles.Where(a => a.RoleId == user.EmployeeRoleId).Select(a => a.SCode).ToArray();
            }
            return null;
        }

        public override string[] GetUsersInRole(string roleName)
        {
            if (string.IsNullOrEmpty(roleName)) return null;
            var role = MvcApplication._unitOfWorkScope.Current.dbRoles.FirstOrDefault(a => a.SCode == roleName);
            if (role == null) return null;
            var users = MvcApplication._unitOfWorkScope.Current.dbEmployees
                .Where(a => a.EmployeeRoleId == role.RoleId.ToString());
            // Unlike FindUsersInRole, every slot is filled, so the array is returned untrimmed.
            var usernames = new string[users.Count()];
            var i = 0;
            foreach (var user in users)
            {
                usernames[i] = user.SCode;
                i++;
            }
            return usernames;
        }

        public override bool IsUserInRole(string username, string roleName)
        {
            if (string.IsNullOrEmpty(username)) return false;
            if (string.IsNullOrEmpty(roleName)) return false;
            var user = MvcApplication._unitOfWorkScope.Current.dbEmployees.FirstOrDefault(a => a.SCode == username);
            if (user == null) return false;
            var role = MvcApplication._unitOfWorkScope.Current.dbRoles.FirstOrDefault(a => a.SCode == roleName);
            // The user is in the role only when the stored role id equals this role's id; a null
            // EmployeeRoleId gives false.
            if (role != null) return user.EmployeeRoleId != null && user.EmployeeRoleId.Equals(role.RoleId);
            return false;
        }

        public override void RemoveUsersFromRoles(string[] usernames, string[] roleNames)
        {
            
        }

        public override bool RoleExists(string roleName)
        {
            if (string.IsNullOrEmpty(roleName)) return false;
            var role = MvcApplication._unitOfWorkScope.Current.dbRoles.FirstOrDefault(a => a.SCode == roleName);
            return role != null;
        } 
        #endregion Methods 
    }
}
