/*
 * Declares the UserRole row shape, which holds the role name, a text of all permissions, a
 * UserRolePermissions object, status and date parts.
 */
using System.Data.OleDb;

namespace POS.Model
{
    public class UserRole
    {
        public string ID { get; set; }

        public bool IsSelected { get; set; }

        public string UserRoleName { get; set; }

        public string AllUserPermissions { get; set; }

        public UserRolePermissions UserPermissions { get; set; }

        public string _Status { get; set; }

        public string _Date { get; set; }

        public string _Time { get; set; }

        public string _Year { get; set; }
    }
}
