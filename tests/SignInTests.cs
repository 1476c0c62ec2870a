/*
 * Checks the OAuth endpoint of the shared started server. It covers the password and refresh
 * grants, refusals for a wrong password, an unknown client or a malformed unit, and bearer
 * checking on a protected action. The last test also checks that a refresh grant accepts a unit
 * the user belongs to and refuses one outside it. It works only through the fixture's Token, Call,
 * Get, Post and NewUnit helpers.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CSDLGIA.Tests
{
    /// <summary>The OAuth sign-in of the started server: password and refresh grants, bearer checking.</summary>
    [Collection("server")]
    public class SignInTests
    {
        private readonly ServerFixture _server;

        public SignInTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void PasswordGrantGivesTokensThatOpenProtectedActionsAndRefresh()
        {
            var (status, body) = _server.Token(("grant_type", "password"), ("username", ServerFixture.AdminUser),
                ("password", ServerFixture.AdminPassword), ("client_id", ServerFixture.ClientId));
            Assert.Equal(200, status);
            Assert.Equal("bearer", (string)body["token_type"]);
            Assert.Equal("Administrator", (string)body["userName"]);
            // isAdmin comes back as the string "1".
            Assert.Equal("1", (string)body["isAdmin"]);

            // Get sends the cached administrator token, so this shows that a token from the
            // password grant opens a protected action.
            var users = _server.Get("User/GetAllUserName");
            Assert.Contains(users, u => (string)u["Username"] == "Administrator");

            // The refresh token from the password grant must yield a fresh access token that
            // differs from the first one.
            var (refreshed, next) = _server.Token(("grant_type", "refresh_token"), ("refresh_token", (string)body["refresh_token"]), ("client_id", ServerFixture.ClientId));
            Assert.Equal(200, refreshed);
            Assert.NotEqual((string)body["access_token"], (string)next["access_token"]);
        }

        [Fact]
        public void WrongPasswordUnknownClientAndMissingTokenAreRefused()
        {
            var (status, body) = _server.Token(("grant_type", "password"), ("username", ServerFixture.AdminUser),
                ("password", "wrong"), ("client_id", ServerFixture.ClientId));
            Assert.Equal(400, status);
            Assert.Equal("invalid_grant", (string)body["error"]);

            (status, body) = _server.Token(("grant_type", "password"), ("username", ServerFixture.AdminUser),
                ("password", ServerFixture.AdminPassword), ("client_id", "nobody"));
            Assert.Equal(400, status);
            Assert.Equal("invalid_clientId", (string)body["error"]);

            (status, body) = _server.Token(("grant_type", "password"), ("username", ServerFixture.AdminUser),
                ("password", ServerFixture.AdminPassword), ("client_id", ServerFixture.ClientId), ("donvi", "abc"));
            Assert.Equal(400, status);
            Assert.Equal("Input string was not in a correct format.", (string)body["error_description"]);

            // Without any Authorization header the protected action answers 401.
            Assert.Equal(401, _server.Call(HttpMethod.Get, "User/GetAllUserName", signedIn: false).Status);
        }

        [Fact]
        public void RefreshToAUnitOutsideTheUsersBranchIsRefused()
        {
            // A fresh code names both the new unit and the new user, so repeated runs never
            // collide.
            var code = "R" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var unit = _server.NewUnit(code);
            // The user is attached to the new unit and given no roles.
            var id = (int)_server.Post("User/CreateUser", new { Username = code, NewPassword = "Pass@1", DonViTrucThuoc = int.Parse(unit), ListRoleId = new int[0] });
            // Calls LockAndUnlock with value 1 on the new user; the status is not checked.
            _server.Call(HttpMethod.Put, $"User/LockAndUnlock/{id}?value=1");
            // Each call signs in again with the password grant to get a new refresh token, then
            // refreshes it for the given unit and answers only the status.
            Func<string, int> refresh = donvi => _server.Token(("grant_type", "refresh_token"), ("client_id", ServerFixture.ClientId), ("donvi", donvi), ("refresh_token",
                (string)_server.Token(("grant_type", "password"), ("username", code), ("password", "Pass@1"), ("client_id", ServerFixture.ClientId)).Body["refresh_token"])).Status;
            // The user's own unit is accepted and unit 1 is refused.
            Assert.Equal(200, refresh(unit));
            Assert.Equal(400, refresh("1"));
        }
    }
}
