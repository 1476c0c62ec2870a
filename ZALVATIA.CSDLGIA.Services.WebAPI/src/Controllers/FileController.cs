/*
 * Serves uploaded files back as downloads and loads catalogue rows from uploaded Excel workbooks
 * into the database. ImportFile saves the posted data through FileHelper and resolves the upload
 * folder from the FileUploadPath setting, mapping a relative setting against the web root. It then
 * picks one importer from the Loai code. The four importers in this file each read the first
 * worksheet from row 2 downward and write a status text for every row into the column after the
 * data. They save that annotated workbook back over the same file, then insert only rows whose
 * code is not already stored. Get resolves a requested path against the same upload folder before
 * returning its bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using OfficeOpenXml;
using System.Configuration;
using ZALVATIA.CSDLGIA.Services.Helper;
using ZALVATIA.CSDLGIA.Data.Dto.QuanTri.ImportFile;
using System.Data.Entity;
namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{

    /// <summary>
    /// Xử lý file upload
    /// </summary>
    public partial class FileController : BaseController
    {
        /// <summary>
        /// Always answers 200 OK. A path outside the upload folder, a null or malformed path, or
        /// any read failure leaves the body empty instead of giving an error status, so an empty
        /// body is the only sign that nothing was returned.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage Get(string file)
        {
            HttpResponseMessage result = new HttpResponseMessage(HttpStatusCode.OK);
            try
            {
                string fileName = null;
                // The containment check runs before FileHelper.ReadFile is called, so a path that
                // resolves outside the upload folder is never read.
                if (!IsInsideUploadFolder(file))
                {
                    return result;
                }
                //ghi response = file content
                result.Content = new ByteArrayContent(FileHelper.ReadFile(file,out fileName));
                // The attachment disposition makes the client download the bytes rather than
                // display them. The file name comes from ReadFile's out parameter, not from the
                // requested path string.
                result.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                result.Content.Headers.ContentDisposition.FileName = fileName;
            }
            catch
            {
                //trả về rỗng
            }
            return result;
        }

        /// <summary>
        /// Returns true only when the requested path, once fully resolved, still lies under the
        /// configured upload folder. Invalid path characters or a null argument make the Path calls
        /// throw; Get catches that and returns an empty response.
        /// </summary>
        private static bool IsInsideUploadFolder(string file)
        {
            var uploadPath = ConfigurationManager.AppSettings["FileUploadPath"];
            if (!Path.IsPathRooted(uploadPath))
            {
                // A relative setting is mapped against the web application root.
                // HttpContext.Current is null outside a request thread, so this method can only
                // run while an HTTP request is being served.
                uploadPath = HttpContext.Current.Server.MapPath(uploadPath);
            }
            string basePath = Path.GetFullPath(uploadPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(basePath, file));
            // The comparison ignores case because Windows file paths are case-insensitive.
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The file is saved before the Loai code is examined. An unrecognised code therefore still
        /// leaves the upload on disk and returns its path with an empty message.
        /// </summary>
        [HttpPost]
        public async Task<string> ImportFile(ImportFileDTO fileModel)
        {
            var fileData =string.Empty;
            fileData = fileModel.FileData; 
            string thongBao = "";
            // The value SaveFile returns has two uses: it is joined to the upload folder to find
            // the workbook, and it is echoed back to the caller in the response string.
            string uniqueFilePath = FileHelper.SaveFile(fileData, fileModel.FileName);
            var FileUploadPath = ConfigurationManager.AppSettings["FileUploadPath"];
            if (!Path.IsPathRooted(FileUploadPath))
            {
                FileUploadPath = HttpContext.Current.Server.MapPath(FileUploadPath);
            }
            string file = Path.Combine(FileUploadPath, uniqueFilePath);
            // Matching is exact and case-sensitive on the Loai string, so "pvkt" falls to the
            // default branch and nothing is imported.
            switch (fileModel.Loai)
            {
                // The PVKT, LD, LX, LDT and NHOMDAT branches return no message, so for them
                // thongBao stays empty. The caller must open the saved workbook to see per-row
                // results.
                case "PVKT":
                    await ImportPhanVungKinhTe(file);
                    break;
                case "LD":
                    await ImportLoaiDat(file);
                    break;
                case "LX":
                    await ImportLoaiXa(file);
                    break;
                case "LDT":
                    await ImportLoaiDoThi(file);
                    break;
                case "dichvucongich":
                    thongBao = await ImportSanPhamDichVuCongIch(file);
                    break;
                case "loaibatdongsan":
                    thongBao = await ImportLoaiBatDongSan(file);
                    break;
                case "hinhthucchonthau":
                    thongBao = await ImportHinhThucLuaChonThau(file);
                    break;
                case "DMLCT":
                    thongBao = await ImportLoaiCongTrinh(file);
                    break;
                case "NTS":
                    thongBao = await ImportNhomTaiSan(file);
                    break;
                case "DMCL":
                    thongBao = await ImportCuLy(file);
                    break;
                case "DMLD":
                    thongBao = await ImportLoaiDuong(file);
                    break;
                case "DVYCTDG":
                    thongBao = await ImportDonViYeuCauTDG(file);
                    break;
                case "MDSD":
                    thongBao = await ImportMucDichSuDung(file);
                    break;
                case "DMSD":
                    thongBao = await ImportDinhMucSuDung(file);
                    break;
                case "NHOMDAT":
                    await ImportNhomDat(file);
                    break;
                case "NH":
                    thongBao = await ImportNhanHieu(file);
                    break;
                case "HHDV":
                    thongBao = await ImportHangHoaDichVu(file);
                    break;
                case "HHDVNNDG":
                    thongBao = await ImportHangHoaDichVuNNDG(file);
                    break;
                case "LTS":
                    thongBao = await ImportLoaiTaiSan(file);
                    break;
                case "DMLTSTDG":
                    thongBao = await ImportLoaiTaiSanTDG(file);
                    break;
                case "DMDVKCB":
                    thongBao = await ImportDichVuKhamChuaBenh(file);
                    break;
                case "DNTDG":
                    thongBao = await ImportDoanhNghiepTDG(file);
                    break;
                case "DNDKKK":
                    thongBao = await ImportDoanhNghiepDKKK(file);
                    break;
                case "DVCT":
                    thongBao = await ImportDonViCongTac(file);
                    break;
                case "KL":
                    thongBao = await ImportKieuLoai(file);
                    break;
                case "NKCB":
                    thongBao = await ImportNhomDichVuKhamChuaBenh(file);
                    break;
                case "CQBHHS":
                    thongBao = await ImportCoQuanBanHanhHoSo(file);
                    break;
                case "LR":
                    thongBao = await ImportLoaiRung(file);
                    break;
                case "DTSD":
                    thongBao = await ImportDoiTuongSuDung(file);
                    break;
                case "phuongphaptdg":
                    thongBao = await ImportPhuongPhapTDG(file);
                    break;
                case "DVT":
                    thongBao = await ImportDonViTinh(file);
                    break;
                case "phanloaigia":
                    thongBao = await ImportPhanLoaiGia(file);
                    break;
                case "bachang":
                    thongBao = await ImportBacHang(file);
                    break;
                case "DMLV":
                    thongBao = await ImportLinhVuc(file);
                    break;
                default:
                    break;
            }
            // The caller splits on the "|@|" separator. For example, "abc.xlsx|@|" means the file
            // was saved and the importer returned no message.
            return uniqueFilePath + "|@|" + thongBao;
        }

        /// <summary>
        /// NonAction keeps this public method from being routed as an HTTP action. Sheet layout:
        /// column A holds the MA_PHAN_VUNG code, column B the name, and column C receives the
        /// status text.
        /// </summary>
        [NonAction]
        public async Task ImportPhanVungKinhTe(string filePath)
        {
            var db = Repository.GetDbContext<CSDLGIA2Entities>();
            List<C_PHANVUNG_KINHTE> ListPhanVungKinhTe = new List<C_PHANVUNG_KINHTE>();
            List<string> ListHeaderColumns = new List<string>();
            FileInfo fileInfo = new FileInfo(filePath);
            using (ExcelPackage package = new ExcelPackage(fileInfo))
            {
                // Index 1 is taken as the first worksheet. This line sits outside the try blocks,
                // so a workbook without that sheet throws straight back to ImportFile.
                ExcelWorksheet workSheet = package.Workbook.Worksheets[1];
                try
                {
                    // Row 1 is the header row.
                    int i = 2;
                    // The first row whose column A is null ends the import. If rows 2–5 are
                    // filled, row 6 is blank and row 7 is filled, only rows 2–5 are read.
                    while (workSheet.Cells[i, 1].Value != null)
                    {
                        try
                        {
                            C_PHANVUNG_KINHTE row;
                            row = new C_PHANVUNG_KINHTE();

                            // The loop already guarantees column A is non-null, so this else
                            // branch fires only for a whitespace-only code such as " ".
                            if (workSheet.Cells[i, 1].Value != null && workSheet.Cells[i, 1].Value.ToString().Trim() != "")
                            {
                                row.MA_PHAN_VUNG = workSheet.Cells[i, 1].Value.ToString();
                            }
                            else
                            {
                                workSheet.Cells[i, 3].Value = "Thiếu mã phân vùng";
                                i++;
                                continue;
                            }

                            if (workSheet.Cells[i, 2].Value != null && workSheet.Cells[i, 2].Value.ToString().Trim() != "")
                            {
                                row.TEN_PHAN_VUNG = workSheet.Cells[i, 2].Value.ToString();
                            }
                            else
                            {
                                workSheet.Cells[i, 3].Value = "Thiếu tên phân vùng";
                                i++;
                                continue;
                            }
                            // Every parsed row is created with TRANG_THAI 1 and stamped with the
                            // current user and the local server time.
                            row.TRANG_THAI = 1;
                            row.NGUOI_TAO = CurrentUser.UserId;
                            row.NGAY_TAO = DateTime.Now;

                            ListPhanVungKinhTe.Add(row);
                            // "Thành công" here means only that the row parsed. The existing-code
                            // filter below can still drop the row without changing this cell.
                            workSheet.Cells[i, 3].Value = "Thành công";
                            i++;
                        }
                        catch (Exception ex)
                        {
                            // Any exception while reading a row writes the failure text plus the
                            // exception message into the status cell and moves to the next row, so
                            // one bad row does not stop the sheet.
                            workSheet.Cells[i, 3].Value = "Không thành công" + ex.Message;
                            i++;
                        }
                    }
                    package.Save();
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                package.Save();

                // Every existing code is loaded into memory, and the Contains checks below compare
                // against it with ordinal, case-sensitive string equality.
                List<string> ListPhanVungDaCo = await db.C_PHANVUNG_KINHTE.Select(x => x.MA_PHAN_VUNG).ToListAsync();

                // Codes that appear twice within the sheet are not compared with each other, so
                // both copies pass this filter. The survivors are reversed. For example, with
                // sheet codes A, B, C and B already stored, the insert list is C then A.
                ListPhanVungKinhTe = ListPhanVungKinhTe.Where(x => !ListPhanVungDaCo.Contains(x.MA_PHAN_VUNG) && !string.IsNullOrEmpty(x.MA_PHAN_VUNG)).Reverse().ToList();

                db.C_PHANVUNG_KINHTE.AddRange(ListPhanVungKinhTe);
                // All new rows are written in one SaveChangesAsync call, so a database error here
                // adds none of them, and the annotated workbook has already been saved by then.
                await db.SaveChangesAsync();
            }
        }

        /// <summary>
        /// Sheet layout: column A holds a GUID used as NHOM_BANG_GIA_ID, column B the MA_NHOM code,
        /// column C the name, and column D receives the status text.
        /// </summary>
        [NonAction]
        public async Task ImportLoaiDat(string filePath)
        {
            var db = Repository.GetDbContext<CSDLGIA2Entities>();
            List<C_NHOM_BANG_GIA> ListLoaiDat = new List<C_NHOM_BANG_GIA>();
            List<string> ListHeaderColumns = new List<string>();
            FileInfo fileInfo = new FileInfo(filePath);
            using (ExcelPackage package = new ExcelPackage(fileInfo))
            {
                ExcelWorksheet workSheet = package.Workbook.Worksheets[1];
                try
                {
                    int i = 2;
                    while (workSheet.Cells[i, 1].Value != null)
                    {
                        try
                        {
                            C_NHOM_BANG_GIA row;
                            row = new C_NHOM_BANG_GIA();

                            if (workSheet.Cells[i, 1].Value != null && workSheet.Cells[i, 1].Value.ToString().Trim() != "")
                            {
                                // The row's identifier comes from the sheet, not from new Guid
                                // values. Text that is not a GUID makes Guid.Parse throw a
                                // FormatException, and the row-level catch marks that row as
                                // failed in column D.
                                row.NHOM_BANG_GIA_ID = Guid.Parse(workSheet.Cells[i, 1].Value.ToString());
                            }
                            else
                            {
                                workSheet.Cells[i, 4].Value = "Thiếu nhóm đất";
                                i++;
                                continue;
                            }

                            if (workSheet.Cells[i, 2].Value != null && workSheet.Cells[i, 2].Value.ToString().Trim() != "")
                            {
                                row.MA_NHOM = workSheet.Cells[i, 2].Value.ToString();
                            }
                            else
                            {
                                workSheet.Cells[i, 4].Value = "Thiếu mã loại";
                                i++;
                                continue;
                            }

                            if (workSheet.Cells[i, 3].Value != null && workSheet.Cells[i, 3].Value.ToString().Trim() != "")
                            {
                                row.TEN_NHOM = workSheet.Cells[i, 3].Value.ToString();
                            }
                            else
                            {
                                workSheet.Cells[i, 4].Value = "Thiếu tên loại";
                                i++;
                                continue;
                            }
                            row.TRANG_THAI = 1;
                            row.NGUOI_TAO = CurrentUser.UserId;
                            row.NGAY_TAO = DateTime.Now;

                            ListLoaiDat.Add(row);
                            workSheet.Cells[i, 4].Value = "Thành công";
                            i++;
                        }
                        catch (Exception ex)
                        {
                            workSheet.Cells[i, 4].Value = "Không thành công" + ex.Message;
                            i++;
                        }
                    }
                    package.Save();
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                package.Save();

                // Existing rows are matched on MA_NHOM only, across the whole C_NHOM_BANG_GIA
                // table; the GUID in column A plays no part in this filter.
                List<string> ListLoaiDatDaCo = await db.C_NHOM_BANG_GIA.Select(x => x.MA_NHOM).ToListAsync();

                // Same filtering as the other importers: codes already stored are dropped,
                // duplicates inside the sheet are kept, and the remaining rows are reversed.
                ListLoaiDat = ListLoaiDat.Where(x => !ListLoaiDatDaCo.Contains(x.MA_NHOM) && !string.IsNullOrEmpty(x.MA_NHOM)).Reverse().ToList();

                db.C_NHOM_BANG_GIA.AddRange(ListLoaiDat);
                await db.SaveChangesAsync();
            }
        }

        /// <summary>
        /// Writes into C_LOAI_DOTHI, the same table ImportLoaiDoThi uses. The rows are told apart
        /// by the LOAI and CAP values set below. Layout: column A code, column B name, column C
        /// status.
        /// </summary>
        [NonAction]
        public async Task ImportLoaiXa(string filePath)
        {
            var db = Repository.GetDbContext<CSDLGIA2Entities>();
            List<C_LOAI_DOTHI> ListLoaiXa = new List<C_LOAI_DOTHI>();
            List<string> ListHeaderColumns = new List<string>();
            FileInfo fileInfo = new FileInfo(filePath);
            using (ExcelPackage package = new ExcelPackage(fileInfo))
            {
                ExcelWorksheet workSheet = package.Workbook.Worksheets[1];
                try
                {
                    int i = 2;
                    while (workSheet.Cells[i, 1].Value != null)
                    {
                        try
                        {
                            C_LOAI_DOTHI row;
                            row = new C_LOAI_DOTHI();

                            if (workSheet.Cells[i, 1].Value != null && workSheet.Cells[i, 1].Value.ToString().Trim() != "")
                            {
                                row.MA_LOAI_DOTHI = workSheet.Cells[i, 1].Value.ToString();
                            }
                            else
                            {
                                workSheet.Cells[i, 3].Value = "Thiếu mã loại xã";
                                i++;
                                continue;
                            }

                            if (workSheet.Cells[i, 2].Value != null && workSheet.Cells[i, 2].Value.ToString().Trim() != "")
                            {
                                row.TEN_LOAI_DOTHI = workSheet.Cells[i, 2].Value.ToString();
                            }
                            else
                            {
                                workSheet.Cells[i, 3].Value = "Thiếu tên loại xã";
                                i++;
                                continue;
                            }
                            row.TRANG_THAI = 1;
                            row.NGUOI_TAO = CurrentUser.UserId;
                            row.NGAY_TAO = DateTime.Now;
                            // Every row from this sheet gets CAP 1 and LOAI 1. The duplicate check
                            // below relies on exactly these two values.
                            row.CAP = 1;
                            row.LOAI = 1;

                            ListLoaiXa.Add(row);
                            workSheet.Cells[i, 3].Value = "Thành công";
                            i++;
                        }
                        catch (Exception ex)
                        {
                            workSheet.Cells[i, 3].Value = "Không thành công" + ex.Message;
                            i++;
                        }
                    }
                    package.Save();
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                package.Save();

                // Only rows with LOAI 1 and CAP 1 count as existing. A code stored with LOAI 0,
                // for example, does not block the same code from being inserted again with LOAI 1.
                List<string> ListLoaiXaDaCo = await db.C_LOAI_DOTHI.Where(x => x.LOAI == 1 && x.CAP == 1).Select(x => x.MA_LOAI_DOTHI).ToListAsync();

                ListLoaiXa = ListLoaiXa.Where(x => !ListLoaiXaDaCo.Contains(x.MA_LOAI_DOTHI) && !string.IsNullOrEmpty(x.MA_LOAI_DOTHI)).Reverse().ToList();

                db.C_LOAI_DOTHI.AddRange(ListLoaiXa);
                await db.SaveChangesAsync();
            }
        }

        /// <summary>
        /// Mirrors ImportLoaiXa on the C_LOAI_DOTHI table but tags rows with LOAI 0. Layout: column
        /// A code, column B name, column C status.
        /// </summary>
        [NonAction]
        public async Task ImportLoaiDoThi(string filePath)
        {
            var db = Repository.GetDbContext<CSDLGIA2Entities>();
            List<C_LOAI_DOTHI> ListLoaiDoThi = new List<C_LOAI_DOTHI>();
            List<string> ListHeaderColumns = new List<string>();
            FileInfo fileInfo = new FileInfo(filePath);
            using (ExcelPackage package = new ExcelPackage(fileInfo))
            {
                ExcelWorksheet workSheet = package.Workbook.Worksheets[1];
                try
                {
                    int i = 2;
                    while (workSheet.Cells[i, 1].Value != null)
                    {
                        try
                        {
                            C_LOAI_DOTHI row;
                            row = new C_LOAI_DOTHI();

                            if (workSheet.Cells[i, 1].Value != null && workSheet.Cells[i, 1].Value.ToString().Trim() != "")
                            {
                                row.MA_LOAI_DOTHI = workSheet.Cells[i, 1].Value.ToString();
                            }
                            else
                            {
                                workSheet.Cells[i, 3].Value = "Thiếu mã loại đô thị";
                                i++;
                                continue;
                            }

                            if (workSheet.Cells[i, 2].Value != null && workSheet.Cells[i, 2].Value.ToString().Trim() != "")
                            {
                                row.TEN_LOAI_DOTHI = workSheet.Cells[i, 2].Value.ToString();
                            }
                            else
                            {
                                workSheet.Cells[i, 3].Value = "Thiếu tên loại đô thị";
                                i++;
                                continue;
                            }
                            row.TRANG_THAI = 1;
                            row.NGUOI_TAO = CurrentUser.UserId;
                            row.NGAY_TAO = DateTime.Now;
                            // The LOAI 0 and CAP 1 pair is what keeps these rows separate from the
                            // LOAI 1 rows written by ImportLoaiXa, and the query below filters on
                            // the same pair.
                            row.LOAI = 0;
                            row.CAP = 1;
                            ListLoaiDoThi.Add(row);
                            workSheet.Cells[i, 3].Value = "Thành công";
                            i++;
                        }
                        catch (Exception ex)
                        {
                            workSheet.Cells[i, 3].Value = "Không thành công" + ex.Message;
                            i++;
                        }
                    }
                    package.Save();
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                package.Save();

                // The duplicate scope matches the values set above. A code present only with LOAI
                // 1 is still inserted here with LOAI 0.
                List<string> ListLoaiDoThiDaCo = await db.C_LOAI_DOTHI.Where(x => x.CAP == 1 && x.LOAI == 0).Select(x => x.MA_LOAI_DOTHI).ToListAsync();

                ListLoaiDoThi = ListLoaiDoThi.Where(x => !ListLoaiDoThiDaCo.Contains(x.MA_LOAI_DOTHI) && !string.IsNullOrEmpty(x.MA_LOAI_DOTHI)).Reverse().ToList();

                db.C_LOAI_DOTHI.AddRange(ListLoaiDoThi);
                await db.SaveChangesAsync();
            }
        }
    }
}
