/*
 * Serves an Excel template file for the catalog type named by loaiDanhMuc. The action reads the
 * template folder from app settings, turns a relative folder into a physical server path, and
 * joins it with the file name that LoaiDanhMuc.GetTenFile gives for that type. One OK response is
 * created before the switch. Each listed type passes its FileInfo, that response and the type
 * string to a GetFileMau helper, while any other type sends the file's raw bytes as a download.
 * The same response object is returned in every case.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;

using ZALVATIA.CSDLGIA.Data.Context.Commons;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;
using OfficeOpenXml;
using System.Configuration;
using ZALVATIA.Utils.Common.Constants;
using ZALVATIA.CSDLGIA.Services.WebAPI.ActionFilters;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers {
    /// <summary>
    /// Controller for managing file operations.
    /// </summary>
    public partial class FileController : BaseController {
        /// <summary>
        /// Downloads a file template based on the provided type.
        /// </summary>
        /// <param name="loaiDanhMuc">The type of file template to download.</param>
        /// <returns>The HTTP response containing the file content.</returns>
        [HttpGet]
        [ActionName("GetFileTemplate")]
        [HandleException]
        public async Task<HttpResponseMessage> DownloadFileMau(string loaiDanhMuc) {
            string folderPath = ConfigurationManager.AppSettings["FileTemplatePath"];

            // A relative setting such as "~/Templates" is resolved against the web application
            // root through HttpContext.Current, so this line needs a live ASP.NET request; a
            // rooted path is used as it stands.
            if (!Path.IsPathRooted(folderPath)) folderPath = System.Web.HttpContext.Current.Server.MapPath(folderPath);

            // The path is built once before the switch, so every branch, including default, works
            // on the same file for the given type.
            string tenFile = LoaiDanhMuc.GetTenFile(loaiDanhMuc);

            string filePath = Path.Combine(folderPath, tenFile);

            // Create the HTTP response message to send the file back to the client
            HttpResponseMessage response = Request.CreateResponse(HttpStatusCode.OK);
            // The cases compare the exact string, so case matters: "lts" does not match "LTS" and
            // falls to default. Five types (LTS, DMLD, DTSD, DVT and phanloaigia) share
            // GetFileMauLoaiTaiSan, and only the loaiDanhMuc value passed along tells them apart.
            switch(loaiDanhMuc) {
                case "DNTDG":
                    FileInfo fileInfoDoanhNghiepTDG = new FileInfo(filePath);
                    GetFileMauDoanhNghiepTDG(fileInfoDoanhNghiepTDG, response, loaiDanhMuc);
                    break;
                case "DNDKKK":
                    FileInfo fileInfoDoanhNghiepDKKK = new FileInfo(filePath);
                    GetFileMauDoanhNghiepDKKK(fileInfoDoanhNghiepDKKK, response, loaiDanhMuc);
                    break;
                case "HHDV":
                    FileInfo fileInfoHHDV= new FileInfo(filePath);
                    GetFileMauHangHoaDichVu(fileInfoHHDV, response, loaiDanhMuc);
                    break;
                case "HHDVNNDG":
                    FileInfo fileInfoDVNN = new FileInfo(filePath);
                    GetFileMauHangHoaDichVuNhaNuocDinhGia(fileInfoDVNN, response, loaiDanhMuc);
                    break;
                case "DVCT":
                    FileInfo fileInfoDonViCongTac = new FileInfo(filePath);
                    GetFileMauDonViCongTac(fileInfoDonViCongTac, response, loaiDanhMuc);
                    break;
                case "DVYCTDG":
                    FileInfo fileInfoDonViYeuCauTDG = new FileInfo(filePath);
                    GetFileMauDonViYeuCauTDG(fileInfoDonViYeuCauTDG, response, loaiDanhMuc);
                    break;
                case "CQBHHS":
                    FileInfo fileInfoCoQuanBanHanhHoSo = new FileInfo(filePath);
                    GetFileMauCoQuanBanHanhHoSo(fileInfoCoQuanBanHanhHoSo, response, loaiDanhMuc);
                    break;
                case "NTS":
                    FileInfo fileInfoNhomTaiSan = new FileInfo(filePath);
                    GetFileMauNhomTaiSan(fileInfoNhomTaiSan, response, loaiDanhMuc);
                    break;
                case "KL":
                    FileInfo fileInfoKieuLoai = new FileInfo(filePath);
                    GetFileMauKieuLoai(fileInfoKieuLoai, response, loaiDanhMuc);
                    break;
                case "LTS":
                    FileInfo fileInfoHangHoa = new FileInfo(filePath);
                    GetFileMauLoaiTaiSan(fileInfoHangHoa, response, loaiDanhMuc);
                    break;
                case "DMDVKCB":
                    FileInfo fileInfoDMDV = new FileInfo(filePath);
                    GetFileMauDichVuKhamChuaBenh(fileInfoDMDV, response, loaiDanhMuc);
                    break;
                case "NH":
                    FileInfo fileInfoNhanHieu = new FileInfo(filePath);
                    GetFileMauNhanHieu(fileInfoNhanHieu, response, loaiDanhMuc);
                    break;
                case "LR":
                    FileInfo fileInfoLoaiRung = new FileInfo(filePath);
                    GetFileMauLoaiRung(fileInfoLoaiRung, response, loaiDanhMuc);
                    break;
                case "DMLD":
                    FileInfo fileInfoLuBaoLuLut = new FileInfo(filePath);
                    GetFileMauLoaiTaiSan(fileInfoLuBaoLuLut, response, loaiDanhMuc);
                    break;
                case "DTSD":
                    FileInfo fileInfoDuTinhSD = new FileInfo(filePath);
                    GetFileMauLoaiTaiSan(fileInfoDuTinhSD, response, loaiDanhMuc);
                    break;
                case "DVT":
                    FileInfo fileInfoDonViTinh = new FileInfo(filePath);
                    GetFileMauLoaiTaiSan(fileInfoDonViTinh, response, loaiDanhMuc);
                    break;
                case "phanloaigia":
                    FileInfo fileInfoNhomGiaTaiSan = new FileInfo(filePath);
                    GetFileMauLoaiTaiSan(fileInfoNhomGiaTaiSan, response, loaiDanhMuc);
                    break;
                // This market price report type has its own GCTT variant of the asset type helper
                // rather than the shared one.
                case "BaoCaoGiaCaThiTruong":
                    FileInfo fileInfoNhomBaoCaoGCTT = new FileInfo(filePath);
                    GetFileMauLoaiTaiSanBaoCaoGCTT(fileInfoNhomBaoCaoGCTT, response, loaiDanhMuc);
                    break;                
                default:
                    // Any type not listed above reads the whole template into memory unchanged. If
                    // the file is not there, File.ReadAllBytes throws FileNotFoundException and
                    // the response is never filled.
                    var fileBytes = File.ReadAllBytes(filePath);
                    // The timestamp is the server's local time from DateTime.Now. The T and Z in
                    // the format are copied as literal characters, giving a pattern such as
                    // DanhMuc_{type}_{yyyyMMdd}_T{HHmmss}Z.xlsx.
                    string generatedFileName = $"DanhMuc_{loaiDanhMuc}_{DateTime.Now:yyyyMMdd_THHmmssZ}.xlsx";

                    // Return the Excel file with the display name
                    var stream = new MemoryStream(fileBytes);
                    // StreamContent takes the MemoryStream, and the stream is disposed along with
                    // the content when the response is disposed.
                    response.Content = new StreamContent(stream);
                    // An attachment disposition tells the browser to save the file instead of
                    // showing it inline.
                    response.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                    response.Content.Headers.ContentDisposition.FileName = generatedFileName; // Prompt filename
                    // A generic binary media type is sent rather than the Excel type, so the .xlsx
                    // extension in the file name is what identifies the format.
                    response.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                    break;
            }

            // Listed types return the response in whatever state their helper leaves it, with the
            // status always OK as set above.
            return response;
        }
    }
}
