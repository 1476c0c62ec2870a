/*
 * Connects four entities to a shared audit library. AUDITLOG implements IAuditLog<ASPNETUSER,
 * int>, each member reading and writing one upper-case property, so the library fills and reads
 * log rows through the interface alone. ASPNETUSER, ASPNETROLE, C_DON_VI and C_DIA_BAN all take
 * the same EnableAuditLogBase<CSDLGIA2Entities, ASPNETUSER, int, AUDITLOG> base, and their
 * AuditLog attribute gives a label and, as a string, a property name; the compiler does not check
 * that string, so renaming the property means changing it too.
 */
using System;
using ZALVATIA.Utils.Repository.Audit;
using ZALVATIA.Utils.Repository.EntityFramework.Audit;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    // Entities whose create, update and delete write AUDITLOG rows (CSDLGIARepository keeps those named in NHAT_KY_HE_THONG).
    public partial class AUDITLOG : IAuditLog<ASPNETUSER, int>
    {
        /// <summary>
        /// Explicit implementation: these members are reachable only through an
        /// IAuditLog&lt;ASPNETUSER, int&gt; reference, while code holding an AUDITLOG uses LOGTYPE
        /// and the other column properties directly; both routes read and write the same value.
        /// </summary>
        int IAuditLog<ASPNETUSER, int>.LogType { get { return LOGTYPE; } set { LOGTYPE = value; } }
        DateTime IAuditLog<ASPNETUSER, int>.LogDate { get { return LOGDATE; } set { LOGDATE = value; } }
        /// <summary>
        /// LogByUserId is int, matching the int key type argument given with ASPNETUSER.
        /// </summary>
        int IAuditLog<ASPNETUSER, int>.LogByUserId { get { return LOGBYUSERID; } set { LOGBYUSERID = value; } }
        string IAuditLog<ASPNETUSER, int>.EntityName { get { return ENTITYNAME; } set { ENTITYNAME = value; } }
        string IAuditLog<ASPNETUSER, int>.EntityValue { get { return ENTITYVALUE; } set { ENTITYVALUE = value; } }
        string IAuditLog<ASPNETUSER, int>.EntityText { get { return ENTITYTEXT; } set { ENTITYTEXT = value; } }
        string IAuditLog<ASPNETUSER, int>.FieldName { get { return FIELDNAME; } set { FIELDNAME = value; } }
        string IAuditLog<ASPNETUSER, int>.FromValue { get { return FROMVALUE; } set { FROMVALUE = value; } }
        string IAuditLog<ASPNETUSER, int>.ToValue { get { return TOVALUE; } set { TOVALUE = value; } }
        string IAuditLog<ASPNETUSER, int>.GroupName { get { return GROUPNAME; } set { GROUPNAME = value; } }
        string IAuditLog<ASPNETUSER, int>.Origin { get { return ORIGIN; } set { ORIGIN = value; } }
    }

    [AuditLog(Description = "Người dùng", TextProperty = "UserName")]
    public partial class ASPNETUSER : EnableAuditLogBase<CSDLGIA2Entities, ASPNETUSER, int, AUDITLOG>
    {
    }

    [AuditLog(Description = "Nhóm người dùng", TextProperty = "Name")]
    public partial class ASPNETROLE : EnableAuditLogBase<CSDLGIA2Entities, ASPNETUSER, int, AUDITLOG>
    {
    }

    [AuditLog(Description = "Đơn vị", TextProperty = "TEN_DON_VI")]
    public partial class C_DON_VI : EnableAuditLogBase<CSDLGIA2Entities, ASPNETUSER, int, AUDITLOG>
    {
    }

    [AuditLog(Description = "Địa bàn", TextProperty = "TEN_DIA_BAN")]
    public partial class C_DIA_BAN : EnableAuditLogBase<CSDLGIA2Entities, ASPNETUSER, int, AUDITLOG>
    {
    }
}
