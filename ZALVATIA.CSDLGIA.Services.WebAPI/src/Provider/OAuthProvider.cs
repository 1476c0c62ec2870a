/*
 * Implements the OWIN OAuth authorization server hooks for client checks, password login, token
 * refresh and the token response. Client validation looks up an IDENTITY_CLIENT record, checks its
 * secret and active flag, and stores the client's allowed origin and refresh token lifetime in the
 * OWIN context. The password grant then reads that origin for the CORS header and checks the
 * user's password against the Identity hash or an older SHA1 value. It picks a unit from the
 * "donvi" request value or the user's own unit, builds claims and ticket properties, and writes an
 * audit row. The refresh grant reuses the stored ticket when the client matches, and TokenEndpoint
 * copies the ticket properties into the token response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNet.Identity;
using Microsoft.Owin.Security.OAuth;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using System.Web;
using Microsoft.Owin.Security;
using Microsoft.Owin;
using DryIoc;
using ZALVATIA.Utils.Common;
using System.Data.Entity;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Provider
{
    /// <summary>
    /// Claim type names used for custom claims; each value is the same text as the constant's name,
    /// so tokens carry these literal strings as claim types.
    /// </summary>
    public class CustomClaimTypes
    {
        public const string Privilege = "Privilege";
        public const string BusinessUnitId = "BusinessUnitId";
        public const string BusinessUnitCode = "BusinessUnitCode";
        public const string BusinessUnitName = "BusinessUnitName";
        public const string BusinessUnitStartDate = "BusinessUnitStartDate";
        public const string BusinessUnitEndDate = "BusinessUnitEndDate";
        public const string CheDoNhapLieu = "CheDoNhapLieu";
        public const string DonViNhapLieu = "DonViNhapLieu";
        public const string LoaiHinhDonVi = "LoaiHinhDonVi";
        public const string QuyTrinhPheDuyet = "QuyTrinhPheDuyet";
        public const string DanhSachDonViCoThamQuyen = "DanhSachDonViCoThamQuyen";
        public const string MaDiaBan = "MaDiaBan";
        public const string MaTinh = "MaTinh";
        public const string DoanhNghiepId = "DoanhNghiepId";
    }

    /// <summary>
    /// The OWIN pipeline calls ValidateClientAuthentication before a grant method, so the "as:"
    /// values it stores in the OWIN context are in place when GrantResourceOwnerCredentials runs
    /// for the same request.
    /// </summary>
    public class OAuthProvider : OAuthAuthorizationServerProvider
    {
        #region AuthorizationRequest
        public override Task ValidateClientAuthentication(OAuthValidateClientAuthenticationContext context)
        {
            // Clients whose ClientType equals this value must send a secret; clients of any other
            // type skip the secret check.
            int applicationTypes = 1;
            string clientId = string.Empty;
            string clientSecret = string.Empty;
            IDENTITY_CLIENT client = null;

            // Resource owner password credentials does not provide a client ID.
            if (!context.TryGetBasicCredentials(out clientId, out clientSecret))
            {
                // The Basic authorization header is tried first; form fields client_id and
                // client_secret are the fallback.
                context.TryGetFormCredentials(out clientId, out clientSecret);
            }
            if (context.ClientId == null)
            {
                context.Validated();
                context.SetError("invalid_clientId", "ClientId should be sent.");
                return Task.FromResult<object>(null);
            }
            // The repository comes from the DryIoc scope attached to this OWIN request, so it
            // lives for the request.
            var _repoCtx = context.OwinContext.GetDryIocScopedContainer().Resolve<IRepository<int>>();

            try
            {
                _repoCtx.GetDbContext<CSDLGIA2Entities>().IDENTITY_CLIENT.ToList();
                // The lookup is by primary key. If it throws, the repository is disposed and
                // client stays null, so the request ends with the "not registered" error.
                client = _repoCtx.Find<IDENTITY_CLIENT>(context.ClientId);
            }
            catch (Exception ex)
            {
                if (_repoCtx != null)
                {
                    _repoCtx.Dispose();
                }

            }

            if (client == null)
            {
                context.SetError("invalid_clientId", string.Format("Client '{0}' is not registered in the system.", context.ClientId));
                return Task.FromResult<object>(null);
            }

            if (client.ClientType == applicationTypes)
            {
                if (string.IsNullOrWhiteSpace(clientSecret))
                {
                    context.SetError("invalid_clientId", "Client secret should be sent.");
                    return Task.FromResult<object>(null);
                }
                else
                {
                    // The sent secret is hashed and compared with the stored SecretKey, so the
                    // table holds only hashes.
                    if (client.SecretKey != CryptographyHelper.GetHash(clientSecret))
                    {
                        context.SetError("invalid_clientId", "Client secret is invalid.");
                        return Task.FromResult<object>(null);
                    }
                }
            }
            // This runs after the secret check, so an inactive client with a wrong secret gets the
            // secret error first.
            if (client.IsActive == false)
            {
                context.SetError("invalid_clientId", "Client is inactive.");
                return Task.FromResult<object>(null);
            }
            // Both values are stored as strings under fixed keys for later steps of this request;
            // the password grant below reads the origin.
            context.OwinContext.Set<string>("as:clientAllowedOrigin", client.AllowedOrigin);
            context.OwinContext.Set<string>("as:clientRefreshTokenLifeTime", client.RefreshTokenLifeTime.ToString());
            context.Validated();
            return Task.FromResult<object>(null);
        }
        public override async Task GrantResourceOwnerCredentials(OAuthGrantResourceOwnerCredentialsContext context)
        {

            var allowedOrigin = context.OwinContext.Get<string>("as:clientAllowedOrigin");
            // When no origin was stored, the response allows any origin.
            if (allowedOrigin == null) allowedOrigin = "*";
            context.OwinContext.Response.Headers.Add("Access-Control-Allow-Origin", new[] { allowedOrigin });
            var repo = context.OwinContext.GetDryIocScopedContainer().Resolve<IRepository<int>>();
            try
            {
                // Only accounts with TRANG_THAI equal to 1 match here; any other status leaves
                // user null, and VerifyPassword then returns false.
                ASPNETUSER user = await repo.FindAsync<ASPNETUSER>(x => x.UserName == context.UserName && x.TRANG_THAI == 1);
                if (!VerifyPassword(user, context.Password))
                {
                    context.SetError("invalid_grant", "Thông tin đăng nhập không chính xác");
                    // This second lookup ignores status and only chooses the message. SetError
                    // replaces the earlier error, so status 0 and 2 get their own texts, while a
                    // status 1 user with a wrong password keeps the generic one.
                    var userInactive = await repo.FindAsync<ASPNETUSER>(x => x.UserName == context.UserName);
                    if (userInactive != null)
                    {
                        if (userInactive.TRANG_THAI == 0)
                        {
                            context.SetError("invalid_grant", "Tài khoản chưa được duyệt, Vui lòng liên hệ đơn vị để được duyệt");
                        }
                        else if (userInactive.TRANG_THAI == 2)
                        {
                            context.SetError("invalid_grant", "Tài khoản đã bị khóa, Vui lòng liên hệ đơn vị để được mở khóa");
                        }
                    }
                    else
                    {
                        context.SetError("invalid_grant", "Thông tin đăng nhập không chính xác");
                    }
                    // The failed attempt is logged with ENTITYVALUE "0". When no status 1 user
                    // matched, it is attributed to the account named "Administrator".
                    var userAdmin = await repo.FindAsync<ASPNETUSER>(x => x.UserName == "Administrator");
                    await repo.CreateAsync<AUDITLOG>(new AUDITLOG()
                    {

                        ENTITYNAME = "ASPNETUSER",
                        ENTITYTEXT = context.UserName,
                        LOGBYUSERID = user == null ? userAdmin.Id : user.Id,
                        ENTITYVALUE = "0",
                        LOGDATE = DateTime.Now,
                        LOGTYPE = 16,
                        ORIGIN = HttpContext.Current.Request.UserHostAddress

                    });
                    return;
                }

                var identity = new ClaimsIdentity(context.Options.AuthenticationType);
                identity.AddClaim(new Claim(ClaimTypes.NameIdentifier, user.Id.ToString()));
                identity.AddClaim(new Claim(ClaimTypes.Name, context.UserName));
                // GivenName is the full name, else the linked enterprise name, else an empty
                // string.
                if (user.FullName != null)
                {
                    identity.AddClaim(new Claim(ClaimTypes.GivenName, user.FullName));

                }
                else
                {
                    identity.AddClaim(new Claim(ClaimTypes.GivenName, (user.C_DOANH_NGHIEP == null ? null : user.C_DOANH_NGHIEP.TEN_DOANH_NGHIEP) ?? string.Empty));

                }

                // All role names go into a single comma-separated Role claim, for example roles A
                // and B give one claim "A,B".
                var roles = string.Join(",", user.ASPNETROLES.Select(x => x.Name));
                identity.AddClaim(new Claim(ClaimTypes.Role, roles));

                // Permissions come from roles whose TRANG_THAI is not 0 plus the user's direct
                // permissions, with duplicates removed. For example, role permissions {X, Y} and
                // user permissions {Y, Z} give "X,Y,Z". Roles with status 0 still appear in the
                // Role claim above.
                var privileges = string.Join(",", user.ASPNETROLES.Where(c => c.TRANG_THAI != 0).SelectMany(x => x.PERMISSIONS.Select(y => y.NAME)).Concat(user.PERMISSIONS.Select(y => y.NAME)).Distinct());
                identity.AddClaim(new Claim(CustomClaimTypes.Privilege, privileges));

                // Fixed dates in day/month/year form, placed in both the claims and the ticket
                // properties.
                string startDateStr = "01/01/2015";
                string endDateStr = "31/12/9999";

                // Thiết lập Đơn vị cho đăng nhập
                var cheDoNhapLieu = "162";

                int? donViId = 0;
                // An empty or missing "donvi" value falls back to the user's own unit. A
                // non-numeric value makes int.Parse throw, and the catch below reports it as
                // invalid_grant.
                if (HttpContext.Current.Request["donvi"] == "" || HttpContext.Current.Request["donvi"] == null)
                {
                    donViId = user.DON_VI_ID;
                }
                else
                {
                    donViId = int.Parse(HttpContext.Current.Request["donvi"]);

                }

                var donVi = repo.Find<C_DON_VI>(donViId);

                //kiểm tra user có được đăng nhập vào đơn vị version 3.8
                var quyTrinh = repo.Find<SYSTEM_PARAMETERS>("DUYET_TAI_SAN");
                // The name check ignores case. Other users are rejected when the selected unit's
                // code does not start with their own unit's code. For example, a user in unit "01"
                // may pick "0102" but not "02", and a user with no unit is rejected whenever a
                // unit was found.
                if (user.UserName.ToLower() != "administrator")
                {

                    if (user.DON_VI_ID != null || donVi != null)
                    {
                        if (user.DON_VI_ID == null || !donVi.MA_DON_VI.StartsWith(user.C_DON_VI.MA_DON_VI))
                        {
                            context.SetError("invalid_grant", "Người dùng không có quyền trên đơn vị được chọn!");
                            await repo.CreateAsync<AUDITLOG>(new AUDITLOG()
                            {
                                ROWID = Guid.NewGuid(),
                                ENTITYNAME = "ASPNETUSER",
                                ENTITYTEXT = context.UserName,
                                LOGBYUSERID = user.Id,
                                ENTITYVALUE = "0",
                                FROMVALUE = donVi.TEN_DON_VI,
                                LOGDATE = DateTime.Now,
                                LOGTYPE = 16,
                                ORIGIN = HttpContext.Current.Request.UserHostAddress

                            });
                            return;
                        }
                    }

                }
                repo.SaveChanges();

                // With a unit, the claims describe the unit and its area; without one, only
                // DoanhNghiepId is added, with "0" when the user has no enterprise.
                if (donVi != null)
                {
                    identity.AddClaim(new Claim(CustomClaimTypes.BusinessUnitId, donVi.DON_VI_ID.ToString()));
                    identity.AddClaim(new Claim(CustomClaimTypes.BusinessUnitName, donVi.TEN_DON_VI));
                    identity.AddClaim(new Claim(CustomClaimTypes.BusinessUnitCode, donVi.MA_DON_VI));
                    identity.AddClaim(new Claim(CustomClaimTypes.BusinessUnitStartDate, startDateStr));
                    identity.AddClaim(new Claim(CustomClaimTypes.BusinessUnitEndDate, endDateStr));
                    identity.AddClaim(new Claim(CustomClaimTypes.CheDoNhapLieu, cheDoNhapLieu));
                    identity.AddClaim(new Claim(CustomClaimTypes.DonViNhapLieu, (donVi.LA_QUAN_LY == true ? "1" : "0")));
                    identity.AddClaim(new Claim(CustomClaimTypes.MaDiaBan, (donVi.MA_DIA_BAN ?? "")));
                    identity.AddClaim(new Claim(CustomClaimTypes.MaTinh, (donVi.C_DIA_BAN.MA_TINH ?? "")));

                }
                else
                {
                    identity.AddClaim(new Claim(CustomClaimTypes.DoanhNghiepId, (user.DoanhNghiepId == null ? "0" : user.DoanhNghiepId.ToString())));
                }
                // Collects the unit ids that count as "sở" for the isDonViSo flag: a fixed id plus
                // every unit whose lower-cased name starts with "sở".
                var so = new List<int>() { 1147 };
                foreach (var x in repo.Filter<C_DON_VI>(x => x.TEN_DON_VI.ToLower().StartsWith("sở")).ToList())
                {
                    so.Add(x.DON_VI_ID);
                }

                // These properties go into the ticket and, through TokenEndpoint, into the token
                // response. Unit fields are empty strings when no unit was found. laDonViChaCap1
                // is "1" for a unit without a parent, and isAdmin is "1" only for user id 1.
                var props = new AuthenticationProperties(new Dictionary<string, string>
                {
                    { "as:client_id", (context.ClientId == null) ? string.Empty : context.ClientId },
                    {"userName", context.UserName },
                    {"roles", roles },
                    {"privileges", privileges },
                    { "donviId", donVi == null ? string.Empty : donVi.DON_VI_ID.ToString()  },
                    { "maDonVi", (donVi == null) ? string.Empty : donVi.MA_DON_VI },
                    { "tenDonVi", (donVi == null) ? string.Empty : donVi.TEN_DON_VI  },
                    { "startDate", startDateStr},
                    { "endDate", endDateStr},
                    { "cheDoNhapLieu", cheDoNhapLieu},
                    {"laDonViNhapLieu",(donVi == null) ? string.Empty : (donVi.LA_QUAN_LY == true ? "1" : "0") },
                    {"laDonViChaCap1", (donVi == null)? string.Empty : (donVi.DON_VI_CHA_ID == null ? "1" : "0")},
                    {"avatar", user.AVATAR == null ? string.Empty : user.AVATAR},
                    {"maDiaBan",(donVi == null) ? string.Empty : (donVi.MA_DIA_BAN  ?? string.Empty)},
                    {"maTinh",(donVi == null) ? string.Empty : (donVi.C_DIA_BAN.MA_TINH  ?? string.Empty)},
                    {"maHuyen",(donVi == null) ? string.Empty : (donVi.C_DIA_BAN.MA_HUYEN  ?? string.Empty)},
                    {"maXa",(donVi == null) ? string.Empty : (donVi.C_DIA_BAN.MA_XA  ?? string.Empty)},
                    {"doanhNghiepId", (user.DoanhNghiepId == null) ? string.Empty : user.DoanhNghiepId.ToString()},
                    {"tenDoanhNghiep", (user.C_DOANH_NGHIEP == null) ? string.Empty : user.C_DOANH_NGHIEP.TEN_DOANH_NGHIEP.ToString() },
                    {"isDonViSo", (donVi == null) ? "0" : (so.Contains(donVi.DON_VI_ID) ? "1" : "0")},
                    {"isAdmin", user.Id == 1 ? "1" : "0"},
                });
                // A successful login is logged with ENTITYVALUE "1" and the unit name, or "" when
                // there is no unit.
                await repo.CreateAsync<AUDITLOG>(new AUDITLOG()
                {
                    ROWID = Guid.NewGuid(),
                    ENTITYNAME = "ASPNETUSER",
                    ENTITYTEXT = context.UserName,
                    LOGBYUSERID = user.Id,
                    ENTITYVALUE = "1",
                    FROMVALUE = donVi != null ? donVi.TEN_DON_VI : "",
                    LOGDATE = DateTime.Now,
                    LOGTYPE = 16,
                    ORIGIN = HttpContext.Current.Request.UserHostAddress

                });
                var ticket = new AuthenticationTicket(identity, props);
                context.Validated(ticket);
            }
            catch (Exception ex)
            {
                // Any exception in the grant, such as a parse or lookup failure, becomes an
                // invalid_grant error carrying the exception message, and the repository is
                // disposed.
                context.SetError("invalid_grant", ex.Message);
                if (repo != null)
                {
                    repo.Dispose();
                }
            }

        }


        /// <summary>
        /// The client id saved in the ticket properties at login must equal the client making the
        /// refresh request. On a match, the refreshed ticket copies the old claims and properties,
        /// so roles, privileges and unit are not reloaded from the database.
        /// </summary>
        public override Task GrantRefreshToken(OAuthGrantRefreshTokenContext context)
        {
            var originalClient = context.Ticket.Properties.Dictionary["as:client_id"];
            var currentClient = context.ClientId;

            if (originalClient != currentClient)
            {
                context.SetError("invalid_clientId", "Refresh token is issued to a different clientId.");
                return Task.FromResult<object>(null);
            }

            // Change auth ticket for refresh token requests
            var newIdentity = new ClaimsIdentity(context.Ticket.Identity);
            var newTicket = new AuthenticationTicket(newIdentity, context.Ticket.Properties);
            context.Validated(newTicket);

            return Task.FromResult<object>(null);
        }

        /// <summary>
        /// Every ticket property becomes a top-level field of the token response JSON, for example
        /// "userName", "roles" and "isAdmin" next to access_token. Dictionary.Add would throw if a
        /// key repeated one already present.
        /// </summary>
        public override Task TokenEndpoint(OAuthTokenEndpointContext context)
        {
            foreach (KeyValuePair<string, string> property in context.Properties.Dictionary)
            {
                context.AdditionalResponseParameters.Add(property.Key, property.Value);
            }

            return Task.FromResult<object>(null);
        }
        #endregion

        /// <summary>
        /// A null user returns false. Only the Failed result is rejected, so SuccessRehashNeeded
        /// counts as a match. On failure, a non-blank password is hashed with SHA1 over its
        /// UTF-16LE bytes, and BitConverter formats the hash as uppercase hex pairs joined by
        /// dashes. That text must equal OLD_PWD exactly for the older password to be accepted.
        /// </summary>
        private bool VerifyPassword(ASPNETUSER user, string password)
        {
            PasswordHasher ph = new PasswordHasher();
            if (user == null) return false;
            if (ph.VerifyHashedPassword(user.PasswordHash, password) == PasswordVerificationResult.Failed)
            {

                if (!String.IsNullOrWhiteSpace(password) && !String.IsNullOrWhiteSpace(user.OLD_PWD) && BitConverter.ToString(new System.Security.Cryptography.SHA1CryptoServiceProvider().ComputeHash(new System.Text.UnicodeEncoding().GetBytes(password))) == user.OLD_PWD)
                {
                    return true;
                }
                else
                    return false;


            }
            else
            {
                return true;
            }
        }

    }
}
