/*
 * Links an external LoginProvider and ProviderKey pair to an int UserId and its ASPNETUSER.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class USERLOGIN
    {
        public string LoginProvider { get; set; }
        public string ProviderKey { get; set; }
        public int UserId { get; set; }
    
        public virtual ASPNETUSER ASPNETUSER { get; set; }
    }
}
