/*
 * Holds one role record: audit ids and dates for create, update and delete, name and code fields,
 * a status value, and collections of PERMISSION and ASPNETUSER items; ASPNETUSER carries a
 * matching ASPNETROLES collection.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;
    using System.Collections.Generic;
    
    public partial class ASPNETROLE
    {
        /// <summary>
        /// Both collections start empty rather than null, so a new role can take items at once;
        /// nothing here adds the role to a user's ASPNETROLES set in return.
        /// </summary>
        public ASPNETROLE()
        {
            this.PERMISSIONS = new HashSet<PERMISSION>();
            this.ASPNETUSERS = new HashSet<ASPNETUSER>();
        }
    
        public int Id { get; set; }
        public string Description { get; set; }
        public Nullable<int> CreatedUserId { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public Nullable<int> LastUpdatedUserId { get; set; }
        public Nullable<System.DateTime> LastUpdatedDate { get; set; }
        public Nullable<int> DeletedUserId { get; set; }
        public Nullable<System.DateTime> DeletedDate { get; set; }
        public string Name { get; set; }
        public string FullName { get; set; }
        public Nullable<System.Guid> ROWID { get; set; }
        public string RoleCode { get; set; }
        public string CreatedByUsername { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
    
        public virtual ICollection<PERMISSION> PERMISSIONS { get; set; }
        public virtual ICollection<ASPNETUSER> ASPNETUSERS { get; set; }
    }
}
