/*
 * Serves authorized HTTP endpoints for setting up users: checking whether a username is taken,
 * creating one user with a hashed password, and importing users in bulk from an uploaded Excel
 * workbook. The import saves the request's file data to a temporary file, reads one worksheet
 * through OLE DB into a DataTable, maps each row to a UserCreate, and passes each one whose
 * username is not yet stored to CreateUser, collecting an ErrorProfile for the rest. Both import
 * actions delete the temporary file in finally and append a summary ErrorProfile with Type 0
 * carrying the counts. CapDonVi is a static helper that turns a unit code into a level string.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using ZALVATIA.CSDLGIA.Services.HeThong;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using Microsoft.AspNet.Identity;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using System.Web.UI.WebControls;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.TSNNTT.Data.Context;
using System.IO;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System.Threading.Tasks;
using Stubs.OleDb;
using ZALVATIA.CSDLGIA.Services.Helper;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers.HeThong
{
    [CustomAuthorize()]
    public class ImportDataController : Base.BaseController
    {
        private IUserService _userService;
        private readonly IRoleService _roleService;
        public ImportDataController(IUserService userService, IRoleService roleService)
        {
            this._userService = userService;
            _roleService = roleService;
        }
        [HttpGet]
        public async Task<bool> CheckUsernameExisted(int? userId, string username)
        {
            // When an id is given, that user's own record is excluded, so keeping an unchanged
            // name while editing does not count as a clash.
            if (userId != null)
            {
                return await _userService.ContainAsync<UserInfo>(x => x.Username == username && x.Id != userId);
            }
            else
            {
                return await _userService.ContainAsync<UserInfo>(x => x.Username == username);
            }
        }
        [HttpPost]
        public void CreateUser(UserCreate user)
        {
            using (ITransaction trans = _userService.BeginTransaction())
            {

                // The caller's object is changed in place: its plain password is replaced by the
                // hash before it is stored.
                var ph = new Microsoft.AspNet.Identity.PasswordHasher();
                user.Password = ph.HashPassword(user.Password);
                _userService.CreateUser(CurrentUser.UserId, user, CurrentUser.Username);
                // Commit is reached only if CreateUser returns without throwing.
                trans.Commit();
            }
        }
        /// <summary>
        /// The level comes from how many whole three-character groups the code holds (Length / 3)
        /// and from whether it starts with '0'. For example, "001002" gives 2 groups and a leading
        /// '0', so "1"; "101" gives 1 group and no leading '0', so "1". Group counts outside 1–6,
        /// such as a two-character code, fall through to "0". An empty string makes Substring
        /// throw.
        /// </summary>
        internal static string CapDonVi(string maDonVi)
        {
            string kyTuDau = maDonVi.Substring(0, 1);
            int soNhom = maDonVi.Length / 3;
            int cap = 0;
            if (kyTuDau == "0")
                switch (soNhom.ToString())
                {
                    case "1":
                        cap = 0;
                        break;
                    case "2":
                        cap = 1;
                        break;
                    case "3":
                        cap = 2;
                        break;
                    case "4":
                        cap = 3;
                        break;
                    case "5":
                        cap = 4;
                        break;
                    case "6":
                        cap = 5;
                        break;
                }
            else
            {
                switch (soNhom.ToString())
                {
                    case "1":
                        cap = 1;
                        break;
                    case "2":
                        cap = 2;
                        break;
                    case "3":
                        cap = 3;
                        break;
                    case "4":
                        cap = 4;
                        break;
                    case "5":
                        cap = 5;
                        break;
                    case "6":
                        cap = 6;
                        break;
                }
            }
            return cap.ToString();
        }

        [HttpPut]
        public async Task<List<ErrorProfile>> ImportUser(ImportProfile file)
        {
            file.Id = CurrentUser.UserId;
            // The import reads and deletes only the copy of the file sent with this request.
            file.File = null;
            // If no file data arrives, File stays null and string.Format throws
            // ArgumentNullException below, before the try, so finally does not run.
            if (!string.IsNullOrEmpty(file.FileData) && !string.IsNullOrEmpty(file.FileName))
            {
                file.File = FileHelper.SaveTempFile(file.FileData, file.FileName, null);
            }
            List<ErrorProfile> listError = new List<ErrorProfile>();
            string File = string.Format(file.File);
            int tong = 0; int tonghoanthanh = 0;
            try
            {
                // The Jet 4.0 provider with Excel 8.0 properties reads the legacy .xls format; the
                // sheet is named with a trailing '$' in the query.
                string excelConnectionString = string.Format("Provider=Microsoft.Jet.OLEDB.4.0; data source={0}; Extended Properties=Excel 8.0;", File);
                //get datatable from the uploaded excel file
                OleDbDataAdapter adapter =
                    new OleDbDataAdapter("SELECT * FROM [DS_USER$]", excelConnectionString);

                DataSet data = new DataSet();
                adapter.Fill(data, "chuyendoi");
                DataTable dt = data.Tables["chuyendoi"];

                List<UserCreate> jouvee = new List<UserCreate>();

                tong = dt.Rows.Count;
                // Each row must have the TEN_DANG_NHAP, HO_TEN, MAT_KHAU, MA_VAI_TRO and MA_DON_VI
                // columns, or the DataRow indexer throws.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    UserCreate user = new UserCreate();
                    user.DonViLamViec = new List<Guid>();
                    user.ListRoleId = new List<int>();
                    user.Username = dt.Rows[i]["TEN_DANG_NHAP"].ToString();
                    user.FullName = dt.Rows[i]["HO_TEN"].ToString();
                    user.Password = dt.Rows[i]["MAT_KHAU"].ToString();
                    string roleid = dt.Rows[i]["MA_VAI_TRO"].ToString();
                    string donViId = dt.Rows[i]["MA_DON_VI"].ToString();
                    // Every imported user gets these same two fixed role ids, whatever the sheet's
                    // MA_VAI_TRO column holds.
                    user.ListRoleId.Add(24);
                    user.ListRoleId.Add(23);
                    var roleids = roleid.Split(';').Where(x => int.TryParse(x, out _)).Select(x => int.Parse(x)).ToList();
                    jouvee.Add(user);
                } 
                // Each user is created and committed before the next check, so a username repeated
                // further down the same sheet is reported as an error with Type 2.
                foreach (var item in jouvee)
                {
                    var check = await _userService.ContainAsync<UserInfo>(x => x.Username == item.Username);
                    if (!check)
                    {
                        // The counter is raised before CreateUser runs; if that call throws, the
                        // exception leaves the method and the counts are never returned.
                        tonghoanthanh = tonghoanthanh + 1;
                        // Each call opens and commits its own transaction, so users created before
                        // a failing row remain stored.
                        CreateUser(item);
                    }
                    else
                    {
                        ErrorProfile err = new ErrorProfile();
                        err.UserName = item.Username;
                        err.Type = 2;
                        err.Content = "Tài khoản đã tồn tại trên hệ thống.";
                        listError.Add(err);
                    }
                }
            }
            catch
            (Exception ex)
            {
                throw (ex);
            }
            finally
            {
                // The summary row is added last, so callers find the per-row errors first and the
                // totals at the end; it reaches them only when no exception was thrown.
                System.IO.File.Delete(file.File);
                ErrorProfile total = new ErrorProfile();
                total.Type = 0;     //VALUE cho biết đây là dòng hiển thị tổng
                total.TotalDone = tonghoanthanh;
                total.TotalError = listError.Count;
                total.FirstCount = tong;
                listError.Add(total);
            }
            return listError;
        }

        [HttpPut]
        public async Task<List<ErrorProfile>> ImportDonVi(ImportProfile file)
        {
            file.Id = CurrentUser.UserId;
            List<ErrorProfile> listError = new List<ErrorProfile>();
            // The import reads and deletes only the copy of the file sent with this request.
            file.File = null;
            if (!string.IsNullOrEmpty(file.FileData) && !string.IsNullOrEmpty(file.FileName))
            {
                // The same save-then-delete handling as ImportUser applies, with a null File
                // failing at string.Format before the try.
                file.File = FileHelper.SaveTempFile(file.FileData, file.FileName, null);
            }
            string File = string.Format(file.File);
            int tong = 0; int tonghoanthanh = 0;
            try
            {
                string excelConnectionString = string.Format("Provider=Microsoft.Jet.OLEDB.4.0; data source={0}; Extended Properties=Excel 8.0;", File);
                //get  the uploaded excel file
                OleDbDataAdapter adapter =
                    new OleDbDataAdapter("SELECT * FROM [DS_DON_VI$]", excelConnectionString);

                DataSet data = new DataSet();
                adapter.Fill(data, "chuyendoi");
                DataTable dt = data.Tables["chuyendoi"];
            }
            catch
            (Exception ex)
            {
                throw (ex);
            }
            finally
            {
                System.IO.File.Delete(file.File);
                ErrorProfile total = new ErrorProfile();
                total.Type = 0;     //VALUE cho biết đây là dòng hiển thị tổng
                total.TotalDone = tonghoanthanh;
                total.TotalError = listError.Count;
                total.FirstCount = tong;
                listError.Add(total);
            }
            return listError;
        }
    }
    /// <summary>
    /// Carries the same CustomAuthorize attribute as ImportDataController and declares no actions
    /// of its own.
    /// </summary>
    [CustomAuthorize()]
    public class DashBoardController : Base.BaseController
    {
      
    }
}
