/*
 * Reads an uploaded Excel workbook and turns each data row into a new catalogue record: service
 * groups of type "KCB", or enterprises linked to type ID 1 or 2. It first checks a marker in cell
 * E1 against the expected template. Each import method loads existing keys from the database, then
 * walks the sheet row by row. For each row it checks required cells, rejects keys already in the
 * database or earlier in the file, and writes a status message into a result column of that row.
 * The workbook is saved back to its own file so the caller gets per-row results, and all accepted
 * entities are then added and saved in one batch. The return value is accepted rows over rows
 * read, such as "3/5", and a wrong template or a failed row walk throws NullReferenceException
 * with a message.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Context.Commons;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;
using ZALVATIA.Utils.Common;
using OfficeOpenXml;
using log4net;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
	public partial class FileController : BaseController
	{
        #region Nhóm dịch vụ khám chữa bệnh
        /// <summary>
        /// Imports service groups from the sheet, where column B is the code, C the name, D an
        /// optional description and E the result. NonAction keeps Web API from exposing this as an
        /// HTTP endpoint.
        /// </summary>
        [NonAction]
        public async Task<string> ImportNhomDichVuKhamChuaBenh(string filePath)
        {
            // The same context runs the duplicate query, the STT maximum and the final insert.
            CSDLGIA2Entities db = Repository.GetDbContext<CSDLGIA2Entities>();
            List<C_NHOM_BANG_GIA> ListDVKCB = new List<C_NHOM_BANG_GIA>();
            FileInfo excel = new FileInfo(filePath);
            // Existing codes are trimmed and lower-cased, so the duplicate check ignores case and
            // surrounding spaces. Only groups of type "KCB" count as existing.
            List<string> maNhomDichVu = await db.C_NHOM_BANG_GIA.Where(x => x.LOAI_DICH_VU == "KCB").Select(x => x.MA_NHOM.Trim().ToLower()).ToListAsync();
            using (ExcelPackage excelPackage = new ExcelPackage(excel))
            {
                //Lấy sheet Nhóm dịch vụ khám chữa bệnh
                ExcelWorksheet worksheet = excelPackage.Workbook.Worksheets[1];

                // dongThanhCong counts accepted rows and tongSoDong counts every row the loop
                // visits, skipped and failed rows included.
                int dongThanhCong = 0;
                int tongSoDong = 0;

                // Any other text in E1, or an empty E1, falls through to the wrong-template
                // exception at the end of the method.
                if (worksheet.Cells["E1"].Value != null && worksheet.Cells["E1"].Value.ToString().Trim() == "NKCB")
                {
                    try
                    {
                        // vị trí bắt đầu của dữ liệu ghi trên excel
                        int row = 4;
                        // The walk stops at the first row where both code and name are empty. A
                        // row with only a name is still visited and reported as missing its code.
                        while (worksheet.Cells[row, 2].Value != null || worksheet.Cells[row, 3].Value != null)
                        {
                            // The total is raised before any check, so each path through the body,
                            // including the continue branches, counts the row once.
                            tongSoDong++;
                            try
                            {
                                C_NHOM_BANG_GIA nhomBangGia = new C_NHOM_BANG_GIA();

                                // Each skip branch must advance row itself before continue.
                                // Otherwise the loop would test the same row again forever.
                                if (worksheet.Cells[row, 2].Value != null && !String.IsNullOrEmpty(worksheet.Cells[row, 2].Value.ToString().Trim()))
                                {
                                    // The code is recorded as taken as soon as it passes this
                                    // check, before the name is validated. A later row with the
                                    // same code is therefore reported as already existing even if
                                    // this row is rejected for a missing name.
                                    if (!maNhomDichVu.Contains(worksheet.Cells[row, 2].Value.ToString().Trim().ToLower()))
                                    {
                                        nhomBangGia.MA_NHOM = worksheet.Cells[row, 2].Value.ToString().Trim();
                                        maNhomDichVu.Add(worksheet.Cells[row, 2].Value.ToString().Trim().ToLower());
                                    }
                                    else
                                    {
                                        // Rows rejected here or below get a message in column E
                                        // and are not counted as successes.
                                        worksheet.Cells[row, 5].Value = "Mã nhóm dịch vụ khám chữa bệnh đã tồn tại";
                                        row++;
                                        continue;
                                    }
                                }
                                else
                                {
                                    worksheet.Cells[row, 5].Value = "Thiếu mã nhóm dịch vụ khám chữa bệnh";
                                    row++;
                                    continue;
                                }

                                // The name is required, and like the code it is trimmed before
                                // being stored.
                                if (worksheet.Cells[row, 3].Value != null && !String.IsNullOrEmpty(worksheet.Cells[row, 3].Value.ToString().Trim()))
                                {
                                    nhomBangGia.TEN_NHOM = worksheet.Cells[row, 3].Value.ToString().Trim();
                                }
                                else
                                {
                                    worksheet.Cells[row, 5].Value = "Thiếu tên nhóm dịch vụ khám chữa bệnh";
                                    row++;
                                    continue;
                                }

                                // The description is optional. It is tested after trimming but
                                // stored untrimmed.
                                if (worksheet.Cells[row, 4].Value != null && !String.IsNullOrEmpty(worksheet.Cells[row, 4].Value.ToString().Trim()))
                                {
                                    nhomBangGia.MO_TA = worksheet.Cells[row, 4].Value.ToString();
                                }

                                // Every imported group is created active, stamped with the current
                                // user and time, and given a new GUID key.
                                nhomBangGia.TRANG_THAI = 1;
                                nhomBangGia.NGUOI_TAO = CurrentUser.UserId;
                                nhomBangGia.NGAY_TAO = DateTime.Now;
                                nhomBangGia.LOAI_DICH_VU = "KCB";
                                nhomBangGia.NHOM_BANG_GIA_ID = Guid.NewGuid();

                                ListDVKCB.Add(nhomBangGia);
                                dongThanhCong++;
                                // The success message is written only after the entity has been
                                // added to the pending list.
                                worksheet.Cells[row, 5].Value = "Thành công";
                                row++;
                            }
                            catch (Exception e)
                            {
                                // Any exception inside one row is reported in column E with its
                                // message. The row counts toward the total but not toward the
                                // successes, and the loop goes on to the next row.
                                worksheet.Cells[row, 5].Value = "Không thành công" + e.Message;
                                row++;
                            }
                        }

                        // Saving writes the status column back into the uploaded file itself.
                        excelPackage.Save();
                    }
                    catch
                    {
                        // Any exception that escapes the row loop, or the save, is replaced by
                        // this message. In that case nothing is inserted into the database.
                        throw new NullReferenceException("Import không thành công. Xem lại file import");
                    }
                    excelPackage.Save();
                    // The pending list is reversed, so the last accepted sheet row gets the lowest
                    // new STT.
                    ListDVKCB = ListDVKCB.Where(x => true).Reverse().ToList();
                    // STT is nullable here. If no "KCB" group exists, Max yields null and
                    // numbering starts from 0.
                    var max = db.C_NHOM_BANG_GIA.Where(x => x.LOAI_DICH_VU == "KCB").Select(x => x.STT).Max().GetValueOrDefault();
                    foreach (var item in ListDVKCB)
                    {
                        // Worked example: with max = 7 and accepted rows A, B, C, the reversed
                        // order C, B, A gets STT 8, 9 and 10.
                        item.STT = max + 1;
                        max = max + 1;
                    }
                    // All accepted groups are inserted together in a single SaveChangesAsync call.
                    db.C_NHOM_BANG_GIA.AddRange(ListDVKCB);
                    await db.SaveChangesAsync();
                    // For example, 5 rows read with 3 accepted returns "3/5".
                    return dongThanhCong.ToString() + "/" + tongSoDong.ToString();
                }

                // Reached only when the E1 marker is not "NKCB".
                throw new NullReferenceException("Mẫu import không đúng. Vui lòng chọn đúng file mẫu");
            }
        }
        #endregion
        #region Doanh nghiệp đăng ký kinh doanh
        [NonAction]
        public async Task<string> ImportDoanhNghiepDKKK(string filePath)
        {
            CSDLGIA2Entities db = Repository.GetDbContext<CSDLGIA2Entities>();
            List<C_DOANH_NGHIEP> ListDoanhNghiep = new List<C_DOANH_NGHIEP>();
            FileInfo excel = new FileInfo(filePath);
            // Only enterprises whose first linked type has ID 1 count as existing. The same tax
            // code under another type therefore does not block the import.
            List<string> ListDNDaCo = await db.C_DOANH_NGHIEP.Where(x => x.C_LOAI_DOANH_NGHIEP.FirstOrDefault().ID == 1).Select(x => x.MA_SO_THUE.Trim().ToLower()).ToListAsync();
            using (ExcelPackage excelPackage = new ExcelPackage(excel))
            {
                ExcelWorksheet worksheet = excelPackage.Workbook.Worksheets[1];

                int dongThanhCong = 0;
                int tongSoDong = 0;

                // A marker other than "DNDKKK" leads to the wrong-template exception below.
                if (worksheet.Cells["E1"].Value != null && worksheet.Cells["E1"].Value.ToString().Trim() == "DNDKKK")
                {
                    try
                    {
                        // vị trí bắt đầu của dữ liệu ghi trên excel
                        int row = 5;
                        // The loop also looks one row ahead. A single row with an empty tax code
                        // is visited and reported as missing the tax code, and two empty tax-code
                        // cells in a row end the walk.
                        while (worksheet.Cells[row, 2].Value != null || worksheet.Cells[row + 1, 2].Value != null)
                        {
                            tongSoDong++;
                            try
                            {
                                C_DOANH_NGHIEP doanhNghiep = new C_DOANH_NGHIEP();

                                // As in the service-group import, the tax code is reserved in the
                                // in-memory list before the name is checked.
                                if (worksheet.Cells[row, 2].Value != null && !String.IsNullOrEmpty(worksheet.Cells[row, 2].Value.ToString().Trim()))
                                {
                                    if (!ListDNDaCo.Contains(worksheet.Cells[row, 2].Value.ToString().Trim().ToLower()))
                                    {
                                        doanhNghiep.MA_SO_THUE = worksheet.Cells[row, 2].Value.ToString().Trim();
                                        ListDNDaCo.Add(worksheet.Cells[row, 2].Value.ToString().Trim().ToLower());
                                    }
                                    else
                                    {
                                        // Status messages for this template go in column J.
                                        worksheet.Cells[row, 10].Value = "Doanh nghiệp đã tồn tại";
                                        row++;
                                        continue;
                                    }
                                }
                                else
                                {
                                    worksheet.Cells[row, 10].Value = "Thiếu mã số thuế";
                                    row++;
                                    continue;
                                }

                                if (worksheet.Cells[row, 3].Value != null && !String.IsNullOrEmpty(worksheet.Cells[row, 3].Value.ToString().Trim()))
                                {
                                    doanhNghiep.TEN_DOANH_NGHIEP = worksheet.Cells[row, 3].Value.ToString().Trim();
                                }
                                else
                                {
                                    worksheet.Cells[row, 10].Value = "Thiếu tên doanh nghiệp";
                                    row++;
                                    continue;
                                }

                                // Address, email and phone are optional. Each is tested after
                                // trimming but stored untrimmed.
                                if (worksheet.Cells[row, 4].Value != null && !String.IsNullOrEmpty(worksheet.Cells[row, 4].Value.ToString().Trim()))
                                {
                                    doanhNghiep.DIA_CHI = worksheet.Cells[row,4].Value.ToString();
                                }

                                if (worksheet.Cells[row, 5].Value != null && !String.IsNullOrEmpty(worksheet.Cells[row, 5].Value.ToString().Trim()))
                                {
                                    // The goods-type link is added only when
                                    // LoaiDanhMuc.GetLoaiHangHoa returns true for the cell text.
                                    // Each of columns E, F and G maps to a fixed goods-type code:
                                    // "0013", "0010" or "0016".
                                    var check = LoaiDanhMuc.GetLoaiHangHoa(worksheet.Cells[row, 5].Value.ToString());
                                    if (check == true)
                                    {
                                        // This lookup runs once per flagged cell on every row, not
                                        // once per import.
                                        C_LOAI_HANG_HOA_DK_KK hangHoa = await Repository.FindAsync<C_LOAI_HANG_HOA_DK_KK>(x => x.MA_LOAI_HANG_HOA == "0013");
                                        doanhNghiep.C_LOAI_HANG_HOA_DK_KK.Add(hangHoa);
                                    }
                                }
                                if (worksheet.Cells[row, 6].Value != null && !String.IsNullOrEmpty(worksheet.Cells[row, 6].Value.ToString().Trim()))
                                {
                                    var check = LoaiDanhMuc.GetLoaiHangHoa(worksheet.Cells[row, 6].Value.ToString());
                                    if (check == true)
                                    {
                                        C_LOAI_HANG_HOA_DK_KK hangHoa = await Repository.FindAsync<C_LOAI_HANG_HOA_DK_KK>(x => x.MA_LOAI_HANG_HOA == "0010");
                                        doanhNghiep.C_LOAI_HANG_HOA_DK_KK.Add(hangHoa);
                                    }
                                }
                                if (worksheet.Cells[row, 7].Value != null && !String.IsNullOrEmpty(worksheet.Cells[row, 7].Value.ToString().Trim()))
                                {
                                    var check = LoaiDanhMuc.GetLoaiHangHoa(worksheet.Cells[row, 7].Value.ToString());
                                    if (check == true)
                                    {
                                        C_LOAI_HANG_HOA_DK_KK hangHoa = await Repository.FindAsync<C_LOAI_HANG_HOA_DK_KK>(x => x.MA_LOAI_HANG_HOA == "0016");
                                        doanhNghiep.C_LOAI_HANG_HOA_DK_KK.Add(hangHoa);
                                    }
                                }
                                if (worksheet.Cells[row, 8].Value != null && !String.IsNullOrEmpty(worksheet.Cells[row, 8].Value.ToString().Trim()))
                                {
                                    doanhNghiep.EMAIL = worksheet.Cells[row, 8].Value.ToString();
                                }
                                if (worksheet.Cells[row, 9].Value != null && !String.IsNullOrEmpty(worksheet.Cells[row, 9].Value.ToString().Trim()))
                                {
                                    doanhNghiep.DIEN_THOAI = worksheet.Cells[row, 9].Value.ToString();
                                }

                                // Imported enterprises start active and are stamped with the
                                // current user and time.
                                doanhNghiep.TRANG_THAI_HOAT_DONG = true;
                                doanhNghiep.NGUOI_TAO = CurrentUser.UserId;
                                doanhNghiep.NGAY_TAO = DateTime.Now;

                                dongThanhCong++;
                                // The success counter is raised before this lookup. The type ID 1
                                // link is what later makes the enterprise count as existing for
                                // this template.
                                C_LOAI_DOANH_NGHIEP loaiDoanhNghiep = await Repository.FindAsync<C_LOAI_DOANH_NGHIEP>(x => x.ID == 1);
                                doanhNghiep.C_LOAI_DOANH_NGHIEP.Add(loaiDoanhNghiep);
                                ListDoanhNghiep.Add(doanhNghiep);
                                worksheet.Cells[row, 10].Value = "Thành công";
                                row++;
                            }
                            catch (Exception e)
                            {
                                // A row-level exception is written to column J, and the walk
                                // continues with the next row.
                                worksheet.Cells[row, 10].Value = "Không thành công" + e.Message;
                                row++;
                            }
                        }

                        // Writes the column J statuses back into the uploaded file.
                        excelPackage.Save();
                    }
                    catch
                    {
                        throw new NullReferenceException("Import không thành công. Xem lại file import");
                    }
                    excelPackage.Save();
                    // Reverses the accepted enterprises before AddRange, so the last accepted
                    // sheet row is added first.
                    ListDoanhNghiep = ListDoanhNghiep.Where(x => true).Reverse().ToList();
                    // Nothing is written to the database until every row has been read. All new
                    // enterprises and their links are saved in one call.
                    db.C_DOANH_NGHIEP.AddRange(ListDoanhNghiep);
                    await db.SaveChangesAsync();
                    return dongThanhCong.ToString() + "/" + tongSoDong.ToString();
                }

                throw new NullReferenceException("Mẫu import không đúng. Vui lòng chọn đúng file mẫu");
            }
        }
        #endregion
        #region Doanh nghiệp thông tin giá
        #endregion
        /// <summary>
        /// Imports enterprises for the template marked "DNTDG". Columns are: B tax code, C name, D
        /// address, E email, F phone, and G result. Each new enterprise is linked to type ID 2, and
        /// there are no goods-type columns.
        /// </summary>
        [NonAction]
        public async Task<string> ImportDoanhNghiepTDG(string filePath)
        {
            CSDLGIA2Entities db = Repository.GetDbContext<CSDLGIA2Entities>();
            List<C_DOANH_NGHIEP> ListDoanhNghiep = new List<C_DOANH_NGHIEP>();
            FileInfo excel = new FileInfo(filePath);
            // Existing tax codes are taken only from enterprises whose first linked type has ID 2.
            List<string> ListDNDaCo = await db.C_DOANH_NGHIEP.Where(x => x.C_LOAI_DOANH_NGHIEP.FirstOrDefault().ID == 2).Select(x => x.MA_SO_THUE.Trim().ToLower()).ToListAsync();
            using (ExcelPackage excelPackage = new ExcelPackage(excel))
            {
                ExcelWorksheet worksheet = excelPackage.Workbook.Worksheets[1];

                int dongThanhCong = 0;
                int tongSoDong = 0;

                // A marker other than "DNTDG" leads to the wrong-template exception at the end.
                if (worksheet.Cells["E1"].Value != null && worksheet.Cells["E1"].Value.ToString().Trim() == "DNTDG")
                {
                    try
                    {
                        // vị trí bắt đầu của dữ liệu ghi trên excel
                        int row = 5;
                        // Uses the same one-row look-ahead as the other enterprise import: one
                        // empty tax-code cell is reported, and two in a row stop the walk.
                        while (worksheet.Cells[row, 2].Value != null || worksheet.Cells[row + 1, 2].Value != null)
                        {
                            tongSoDong++;
                            try
                            {
                                C_DOANH_NGHIEP doanhNghiep = new C_DOANH_NGHIEP();

                                if (worksheet.Cells[row, 2].Value != null && !String.IsNullOrEmpty(worksheet.Cells[row, 2].Value.ToString().Trim()))
                                {
                                    if (!ListDNDaCo.Contains(worksheet.Cells[row, 2].Value.ToString().Trim().ToLower()))
                                    {
                                        doanhNghiep.MA_SO_THUE = worksheet.Cells[row, 2].Value.ToString().Trim();
                                        ListDNDaCo.Add(worksheet.Cells[row, 2].Value.ToString().Trim().ToLower());
                                    }
                                    else
                                    {
                                        // Status messages for this template go in column G.
                                        worksheet.Cells[row, 7].Value = "Doanh nghiệp đã tồn tại";
                                        row++;
                                        continue;
                                    }
                                }
                                else
                                {
                                    worksheet.Cells[row, 7].Value = "Thiếu mã số thuế";
                                    row++;
                                    continue;
                                }

                                if (worksheet.Cells[row, 3].Value != null && !String.IsNullOrEmpty(worksheet.Cells[row, 3].Value.ToString().Trim()))
                                {
                                    doanhNghiep.TEN_DOANH_NGHIEP = worksheet.Cells[row, 3].Value.ToString().Trim();
                                }
                                else
                                {
                                    worksheet.Cells[row, 7].Value = "Thiếu tên doanh nghiệp";
                                    row++;
                                    continue;
                                }

                                if (worksheet.Cells[row, 4].Value != null && !String.IsNullOrEmpty(worksheet.Cells[row, 4].Value.ToString().Trim()))
                                {
                                    doanhNghiep.DIA_CHI = worksheet.Cells[row, 4].Value.ToString();
                                }

                                // Email and phone are optional here, in columns E and F rather
                                // than H and I.
                                if (worksheet.Cells[row, 5].Value != null && !String.IsNullOrEmpty(worksheet.Cells[row, 5].Value.ToString().Trim()))
                                {
                                    doanhNghiep.EMAIL = worksheet.Cells[row, 5].Value.ToString();
                                }
                                if (worksheet.Cells[row, 6].Value != null && !String.IsNullOrEmpty(worksheet.Cells[row, 6].Value.ToString().Trim()))
                                {
                                    doanhNghiep.DIEN_THOAI = worksheet.Cells[row, 6].Value.ToString();
                                }

                                doanhNghiep.TRANG_THAI_HOAT_DONG = true;
                                doanhNghiep.NGUOI_TAO = CurrentUser.UserId;
                                doanhNghiep.NGAY_TAO = DateTime.Now;
                                dongThanhCong++;
                                // Linking type ID 2 is what marks this enterprise as existing for
                                // later imports of this template.
                                C_LOAI_DOANH_NGHIEP loaiDoanhNghiep = await Repository.FindAsync<C_LOAI_DOANH_NGHIEP>(x => x.ID == 2);
                                doanhNghiep.C_LOAI_DOANH_NGHIEP.Add(loaiDoanhNghiep);
                                ListDoanhNghiep.Add(doanhNghiep);
                                worksheet.Cells[row, 7].Value = "Thành công";
                                row++;
                            }
                            catch (Exception e)
                            {
                                // A row that throws is recorded in column G and counted only in
                                // the total.
                                worksheet.Cells[row, 7].Value = "Không thành công" + e.Message;
                                row++;
                            }
                        }

                        excelPackage.Save();
                    }
                    catch
                    {
                        throw new NullReferenceException("Import không thành công. Xem lại file import");
                    }
                    excelPackage.Save();
                    // As in the other imports, the list is reversed and then inserted in one
                    // SaveChangesAsync call.
                    ListDoanhNghiep = ListDoanhNghiep.Where(x => true).Reverse().ToList();
                    db.C_DOANH_NGHIEP.AddRange(ListDoanhNghiep);
                    await db.SaveChangesAsync();
                    return dongThanhCong.ToString() + "/" + tongSoDong.ToString();
                }

                // Reached only when the E1 marker is not "DNTDG".
                throw new NullReferenceException("Mẫu import không đúng. Vui lòng chọn đúng file mẫu");
            }
        }
    }
}
