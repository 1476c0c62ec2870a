/*
 * Issues and redeems OWIN refresh tokens, with each request resolving its repository from a DryIoc
 * scoped container. CreateAsync stores a hash of a random id together with the serialized ticket
 * and hands the raw id to the client. ReceiveAsync hashes the presented token and looks up the
 * stored record to restore the ticket. It can move the identity to another unit named by the
 * "donvi" request value, then deletes the record.
 */
using DryIoc;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Repository;
using Microsoft.Owin.Security.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using static DryIoc.Owin.DryIocOwin;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Provider
{
    public class RefreshTokenProvider : IAuthenticationTokenProvider
    {
        public async Task CreateAsync(AuthenticationTokenCreateContext context)
        {
            var clientid = context.Ticket.Properties.Dictionary["as:client_id"];

            // Returning without calling SetToken means no refresh token is issued for this ticket.
            if (string.IsNullOrEmpty(clientid))
            {
                return;
            }
            // The "n" format gives 32 hex digits without hyphens; only its hash is stored, and the
            // raw value goes to the client.
            var refreshTokenId = Guid.NewGuid().ToString("n");

            using (IRepository<int> repo = GetDryIocScopedContainer(context.OwinContext).Resolve<IRepository<int>>())
            {
                var refreshTokenLifeTime = context.OwinContext.Get<string>("as:clientRefreshTokenLifeTime");

                var token = new IDENTITY_REFRESH_TOKEN()
                {
                    Id = CryptographyHelper.GetHash(refreshTokenId),
                    ClientId = clientid,
                    Identity = context.Ticket.Identity.Name,
                    IssuedUtc = DateTime.UtcNow,
                    ExpiresUtc = DateTime.UtcNow.AddMinutes(Convert.ToDouble(refreshTokenLifeTime))
                };
                // The ticket times are set before SerializeTicket so the stored ticket carries the
                // same issue and expiry times as the record.
                context.Ticket.Properties.IssuedUtc = token.IssuedUtc;
                context.Ticket.Properties.ExpiresUtc = token.ExpiresUtc;
                token.ProtectedTicket = context.SerializeTicket();

                try
                {
                    await repo.CreateAsync(token);
                }
                catch (Exception)
                {
                    repo?.Dispose();
                }

                if (token.Id != null)
                {
                    // The client gets the unhashed id, which ReceiveAsync hashes again to find the
                    // record.
                    context.SetToken(refreshTokenId);
                }
            }
        }
        public async Task ReceiveAsync(AuthenticationTokenReceiveContext context)
        {
            var allowedOrigin = context.OwinContext.Get<string>("as:clientAllowedOrigin");
            // The CORS header value comes from the OWIN environment key "as:clientAllowedOrigin".
            context.OwinContext.Response.Headers.Add("Access-Control-Allow-Origin", new[] { allowedOrigin });
            // Hashing the same way as CreateAsync makes the lookup key match the stored Id.
            var hashedTokenId = CryptographyHelper.GetHash(context.Token);
            IRepository<int> repo = GetDryIocScopedContainer(context.OwinContext).Resolve<IRepository<int>>();

            try
            {
                var refreshToken = await repo.FindAsync<IDENTITY_REFRESH_TOKEN>(hashedTokenId);
                // An unknown token leaves the ticket unset, so the refresh is refused.
                if (refreshToken != null)
                {
                    context.DeserializeTicket(refreshToken.ProtectedTicket);

                    if (HttpContext.Current.Request["donvi"] != null)
                    {
                        // A non-numeric value makes int.Parse throw, which the catch below turns
                        // into a cleared ticket.
                        var donviId = int.Parse(HttpContext.Current.Request["donvi"]);
                        var donvi = repo.Find<C_DON_VI>(donviId);

                        var currentUserId = Convertion.To<int>(context.Ticket.Identity.Claims.FirstOrDefault(x => x.Type == System.Security.Claims.ClaimTypes.NameIdentifier).Value);
                        var currentUser = repo.Find<ASPNETUSER>(currentUserId);
                        // Other users may only pick a unit whose code starts with their own unit
                        // code: with their own code "01", "0103" is accepted and "02" is rejected,
                        // which deletes the token.
                        if (currentUser.UserName.ToLower() != "administrator")
                        {
                            var userDonvi = currentUser.C_DON_VI;
                            if (!donvi.MA_DON_VI.StartsWith(userDonvi.MA_DON_VI))
                            {
                                await repo.DeleteAsync<IDENTITY_REFRESH_TOKEN>(x => x.Id == hashedTokenId);
                                context.DeserializeTicket(null);
                                return;
                            }
                        }


                        // Records the chosen unit as the user's last login unit.
                        currentUser.DON_VI_DANG_NHAP_LAN_CUOI = donviId;

                        // The old unit claims are removed before the new ones are added, so each
                        // type appears once; QuyTrinhPheDuyet is removed with TryRemoveClaim and
                        // is not added back.
                        context.Ticket.Identity.RemoveClaim(context.Ticket.Identity.Claims.FirstOrDefault(x => x.Type == "BusinessUnitId"));
                        context.Ticket.Identity.RemoveClaim(context.Ticket.Identity.Claims.FirstOrDefault(x => x.Type == "BusinessUnitName"));
                        context.Ticket.Identity.RemoveClaim(context.Ticket.Identity.Claims.FirstOrDefault(x => x.Type == "BusinessUnitCode"));
                        context.Ticket.Identity.RemoveClaim(context.Ticket.Identity.Claims.FirstOrDefault(x => x.Type == "DonViNhapLieu"));
                        context.Ticket.Identity.TryRemoveClaim(context.Ticket.Identity.Claims.FirstOrDefault(x => x.Type == "QuyTrinhPheDuyet"));
                        context.Ticket.Identity.RemoveClaim(context.Ticket.Identity.Claims.FirstOrDefault(x => x.Type == "MaDiaBan"));

                        context.Ticket.Identity.AddClaim(new System.Security.Claims.Claim("BusinessUnitId", donvi.DON_VI_ID.ToString()));
                        context.Ticket.Identity.AddClaim(new System.Security.Claims.Claim("BusinessUnitName", donvi.TEN_DON_VI));
                        context.Ticket.Identity.AddClaim(new System.Security.Claims.Claim("BusinessUnitCode", donvi.MA_DON_VI));
                        context.Ticket.Identity.AddClaim(new System.Security.Claims.Claim("DonViNhapLieu", donvi.LA_QUAN_LY == true ? "1" : "0"));
                        context.Ticket.Identity.AddClaim(new System.Security.Claims.Claim("MaDiaBan", donvi.MA_DIA_BAN ?? ""));


                        // The ticket properties mirror the new claims; laDonViChaCap1 is "1" when
                        // the unit has no parent.
                        context.Ticket.Properties.Dictionary["donviId"] = donvi.DON_VI_ID.ToString();
                        context.Ticket.Properties.Dictionary["maDonVi"] = donvi.MA_DON_VI;
                        context.Ticket.Properties.Dictionary["tenDonVi"] = donvi.TEN_DON_VI;
                        context.Ticket.Properties.Dictionary["laDonViNhapLieu"] = donvi.LA_QUAN_LY == true ? "1" : "0";
                        context.Ticket.Properties.Dictionary["laDonViChaCap1"] = donvi.DON_VI_CHA_ID == null ? "1" : "0";
                        context.Ticket.Properties.Dictionary["maDiaBan"] = donvi.MA_DIA_BAN == null ? "91" : donvi.MA_DIA_BAN;

                        // Writes an audit entry naming the user, the new unit and the caller's
                        // host address.
                        await repo.CreateAsync(new AUDITLOG() { ROWID = Guid.NewGuid(), ENTITYNAME = nameof(ASPNETUSER), ENTITYTEXT = currentUser.UserName, LOGBYUSERID = currentUser.Id, ENTITYVALUE = donvi.TEN_DON_VI, LOGDATE = DateTime.Now, LOGTYPE = 64, ORIGIN = HttpContext.Current.Request.UserHostAddress });
                    }
                    // The record is deleted on every successful lookup, so each refresh token can
                    // be redeemed only once.
                    await repo.DeleteAsync<IDENTITY_REFRESH_TOKEN>(x => x.Id == hashedTokenId);
                }
            }
            catch
            {
                // Any exception clears the ticket so the refresh fails rather than passing on a
                // partly updated identity.
                context.DeserializeTicket(null);
                repo?.Dispose();
            }
        }

        /// <summary>
        /// The synchronous members do nothing; tokens are issued and read only by the async
        /// methods.
        /// </summary>
        public void Create(AuthenticationTokenCreateContext context)
        {
        }

        public void Receive(AuthenticationTokenReceiveContext context)
        {
        }
    }
}
