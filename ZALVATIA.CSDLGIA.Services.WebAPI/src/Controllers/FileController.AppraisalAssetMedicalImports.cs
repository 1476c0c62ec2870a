/*
 * Imports three kinds of catalogue records from an uploaded Excel file: asset appraisal types,
 * medical service items and model types. Each importer reads the first worksheet and checks a
 * template marker or header text. It then walks data rows from row 4 and writes a status message
 * into a spare column of each row. The annotated workbook is saved back to `filePath` before the
 * accepted rows are bulk-inserted through the repository's `CSDLGIA2Entities` context, stamped
 * with `CurrentUser.UserId`. Each importer returns a "successful/total" row count string.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using Newtonsoft.Json;
using OfficeOpenXml;
using ZALVATIA.Utils.Common;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    public partial class FileController : BaseController
    {
        #region Loại tài sản thẩm định giá
        [NonAction]
        public async Task<string> ImportLoaiTaiSanTDG(string filePath)
        {
            var db = this.Repository.GetDbContext<CSDLGIA2Entities>();
            List<C_LOAI_TAI_SAN_TDG> ListBacHang = new List<C_LOAI_TAI_SAN_TDG>();
            List<string> messages = new List<string>();

            FileInfo excel = new FileInfo(filePath);
            using (ExcelPackage excelPackage = new ExcelPackage(excel))
            {
                ExcelWorksheet worksheet = excelPackage.Workbook.Worksheets[1];
                int dongThanhCong = 0;
                int tongSoDong = 0;
                try
                {
                    // The header check needs the exact title in A2 and the column captions in B3
                    // and C3, compared after trimming and lowercasing. If any of these cells is
                    // empty, `Value` is null and `ToString` throws, so the outer catch rethrows
                    // that too.
                    if (worksheet.Cells[2, 1].Value.ToString().Trim().ToLower() != "loại tài sản thẩm định giá" 
                        || worksheet.Cells[3, 2].Value.ToString().Trim().ToLower() != "mã loại tài sản" 
                        || worksheet.Cells[3, 3].Value.ToString().Trim().ToLower() != "tên loại tài sản" 
                        )
                    {
                        throw new NullReferenceException("Mẫu import không đúng. Vui lòng chọn đúng file mẫu!");
                    }
                    // Existing codes are trimmed and lowercased, so the check at 54 is
                    // case-insensitive. For example, "TS01" in the table rejects a sheet row "ts01
                    // " as already existing.
                    var ListBacHangDaCo = db.C_LOAI_TAI_SAN_TDG.Select(x => x.TDG_MA_LOAI_TAI_SAN.Trim().ToLower()).ToList();
                    // The loop ends at the first row whose code cell is null. A missing code
                    // therefore ends the import, and the branch at 64 only catches codes that are
                    // empty or whitespace.
                    for (int i = 4; worksheet.Cells[i, 2].Value != null; i++)
                    {
                        tongSoDong++;
                        try
                        {
                            C_LOAI_TAI_SAN_TDG loaiTaiSanThamDinhGia = new C_LOAI_TAI_SAN_TDG();
                            // Column 4 receives the per-row result. Any `continue` below leaves
                            // that row uncounted in `dongThanhCong` and out of `ListBacHang`.
                            if (worksheet.Cells[i, 2].Value != null && worksheet.Cells[i, 2].Value.ToString().Trim() != "")
                            {
                                if (ListBacHangDaCo.Contains(worksheet.Cells[i, 2].Value.ToString().Trim().ToLower()))
                                {
                                    worksheet.Cells[i, 4].Value = "Mã loại đã tồn tại";
                                    continue;
                                }
                                // The code is stored as typed, without trimming, although
                                // duplicate checks compare the trimmed form.
                                loaiTaiSanThamDinhGia.TDG_MA_LOAI_TAI_SAN = worksheet.Cells[i, 2].Value.ToString();
                                // Adding the code to the known list makes a later row in the same
                                // sheet with the same code count as "already exists". The code is
                                // added here, before the name check, so this holds even when this
                                // row then fails for a missing name.
                                ListBacHangDaCo.Add(loaiTaiSanThamDinhGia.TDG_MA_LOAI_TAI_SAN.ToLower().Trim());
                            }
                            else
                            {
                                worksheet.Cells[i,4].Value = "Thiếu mã loại tài sản"; continue;
                            }
                            if (worksheet.Cells[i,3].Value != null && worksheet.Cells[i, 3].Value.ToString().Trim() != "")
                            {
                                loaiTaiSanThamDinhGia.TDG_TEN_LOAI_TAI_SAN = worksheet.Cells[i, 3].Value.ToString();
                            }
                            else
                            {
                                worksheet.Cells[i, 4].Value = "Thiếu tên loại tài sản"; continue;
                            }
                            // Every accepted row gets status 1, the current user as creator and
                            // the server's local time.
                            loaiTaiSanThamDinhGia.TRANG_THAI = 1;
                            loaiTaiSanThamDinhGia.NGUOI_TAO = CurrentUser.UserId;
                            loaiTaiSanThamDinhGia.NGAY_TAO = DateTime.Now;
                            dongThanhCong++;
                            ListBacHang.Add(loaiTaiSanThamDinhGia);
                            worksheet.Cells[i, 4].Value = "Thành công";
                        }
                        catch (Exception ex)
                        {
                            // The exception text is appended straight after the fixed prefix, with
                            // no separator.
                            worksheet.Cells[i, 4].Value = "Không thành công" + ex.Message;
                        }
                    }
                    // Writing the package here stores the status column in the file at `filePath`
                    // before any database work. Rows marked "Thành công" keep that mark even if
                    // `SaveChangesAsync` later fails.
                    excelPackage.Save();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                excelPackage.Save();
                var ListBacHangDaCo1 = await db.C_LOAI_TAI_SAN_TDG.Select(x => x.TDG_MA_LOAI_TAI_SAN).ToListAsync();
                // Rows are re-filtered against a fresh, case-sensitive read of existing codes; the
                // case-insensitive check in the loop already dropped them.
                // Reverse() inserts rows in the opposite order from the sheet.
                ListBacHang = ListBacHang.Where(x => !ListBacHangDaCo1.Contains(x.TDG_MA_LOAI_TAI_SAN) && !String.IsNullOrEmpty(x.TDG_MA_LOAI_TAI_SAN)).Reverse().ToList();
                db.C_LOAI_TAI_SAN_TDG.AddRange(ListBacHang);
                await db.SaveChangesAsync();
                // For example, 8 accepted rows out of 10 scanned rows returns "8/10". Rejected
                // rows count only in the second number.
                return dongThanhCong.ToString() + "/" + tongSoDong.ToString();
            }
        }
        #endregion

        #region C_DICHVU_KHAMCHUABENH

        [NonAction]
        public async Task<string> ImportDichVuKhamChuaBenh(string filePath)
        {
            var db = this.Repository.GetDbContext<CSDLGIA2Entities>();

            var ListDVKCB = new List<C_DICHVU_KHAMCHUABENH>();
            var messages = new List<string>();
            // Existing service codes are loaded before the file is opened. Nulls are dropped and
            // the rest lowercased for case-insensitive lookups; unlike the first importer, they
            // are not trimmed.
            var ListDVKCBDaCo = await db.C_DICHVU_KHAMCHUABENH.Select(x => x.MA_DVKCB).ToListAsync();
            ListDVKCBDaCo = ListDVKCBDaCo.Where(s => s != null).Select(s => s.ToLower()).ToList();
            // The service type in column 4 must match one of these labels exactly, with case and
            // spacing kept. It maps to `LOAI_DVKCB` values 1 to 3.
            Dictionary<string, int> Dictionary = new Dictionary<string, int>
            {
                {"Dịch vụ khám bệnh",1},
                {"Dịch vụ ngày giường bệnh",2},
                {"Dịch vụ kỹ thuật và xét nghiệm khám áp dụng cho các hạng bệnh viện",3},
            };
            FileInfo excel = new FileInfo(filePath);
            using (ExcelPackage excelPackage = new ExcelPackage(excel))
            {
                ExcelWorksheet worksheet = excelPackage.Workbook.Worksheets[1];
                int dongThanhCong = 0;
                int tongSoDong = 0;

                // The template is recognised only by the marker "DVKCB" in D1; any other value, or
                // an empty cell, is rejected at 211.
                if (worksheet.Cells["D1"].Value != null && worksheet.Cells["D1"].Value.ToString().Trim() == "DVKCB")
                {
                    try
                    {
                        // Scanning goes on while either the code or the name cell is filled. A row
                        // with only a name is therefore counted and marked as missing its code.
                        for (int i = 4; worksheet.Cells[i, 2].Value != null || worksheet.Cells[i, 3].Value != null; i++)
                        {
                            tongSoDong++;
                            try
                            {
                                var dvkcb = new C_DICHVU_KHAMCHUABENH();
                                if (worksheet.Cells[i, 2].Value != null && worksheet.Cells[i, 2].Value.ToString().Trim() != "")
                                {
                                    // Codes are compared lowercased and trimmed against the
                                    // database list, but are not added to it. Repeats within the
                                    // sheet are caught by the check at 177 instead.
                                    if (!ListDVKCBDaCo.Contains(worksheet.Cells[i, 2].Value.ToString().ToLower().Trim()))
                                        dvkcb.MA_DVKCB = worksheet.Cells[i, 2].Value.ToString().Trim();
                                    else
                                    {
                                        worksheet.Cells[i, 5].Value = "Mã dịch vụ KCB đã tồn tại";
                                        continue;
                                    }
                                }
                                else
                                {
                                    worksheet.Cells[i, 5].Value = "Thiếu mã dịch vụ KCB";
                                    continue;
                                }
                                if (worksheet.Cells[i, 3].Value != null && worksheet.Cells[i, 3].Value.ToString().Trim() != "")
                                {
                                    dvkcb.TEN_DVKCB = worksheet.Cells[i, 3].Value.ToString().Trim();
                                }
                                else
                                {
                                    worksheet.Cells[i, 5].Value = "Thiếu tên dịch vụ KCB";
                                    continue;
                                }
                                // Column 4 is optional; when it is blank, `LOAI_DVKCB` keeps its
                                // default value.
                                if (worksheet.Cells[i, 4].Value != null && worksheet.Cells[i, 4].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // An unknown label makes the dictionary indexer throw
                                        // `KeyNotFoundException`, which the catch turns into "Sai
                                        // loại dịch vụ". The cell text is not trimmed before the
                                        // lookup, so trailing spaces also fail.
                                        dvkcb.LOAI_DVKCB = Dictionary[worksheet.Cells[i, 4].Value.ToString()];

                                    }
                                    catch
                                    {
                                        worksheet.Cells[i, 5].Value = "Sai loại dịch vụ";
                                        continue;
                                    }
                                }

                                // The second row in the sheet with the same code, compared
                                // case-insensitively and trimmed, is marked "Trùng mã dịch vụ
                                // KCB". Only the first such row is kept and counted.
                                if (!ListDVKCB.Any(item => item.MA_DVKCB.ToLower().Trim() == dvkcb.MA_DVKCB.ToLower().Trim()))
                                {
                                    dvkcb.TRANGTHAI = 1;
                                    dvkcb.NGUOI_TAO = CurrentUser.UserId;
                                    dvkcb.NGAYTAO = DateTime.Now;
                                    ListDVKCB.Add(dvkcb);
                                    dongThanhCong++;
                                    worksheet.Cells[i, 5].Value = "Thành công";
                                }
                                else
                                {
                                    worksheet.Cells[i, 5].Value = "Trùng mã dịch vụ KCB";
                                }
                            }
                            catch (Exception ex)
                            {
                                worksheet.Cells[i, 5].Value = "Không thành công" + ex.Message;
                            }
                        }
                        excelPackage.Save();
                    }
                    catch
                    {
                        throw new NullReferenceException("Import không thành công. Xem lại file import");
                    }

                    excelPackage.Save();
                    // The list is filtered against the lowercased database codes, using each new
                    // code as stored, and then reversed. Rows are inserted in the opposite order
                    // from the sheet.
                    ListDVKCB = ListDVKCB.Where(x => !ListDVKCBDaCo.Contains(x.MA_DVKCB) && !String.IsNullOrEmpty(x.MA_DVKCB)).Reverse().ToList();
                    db.C_DICHVU_KHAMCHUABENH.AddRange(ListDVKCB);
                    await db.SaveChangesAsync();
                    return dongThanhCong.ToString() + "/" + tongSoDong.ToString();
                }
                else
                {
                    throw new NullReferenceException("Mẫu import không đúng. Vui lòng chọn đúng file mẫu");

                }
            }
        }

        #endregion

        #region C_KIEU_LOAI
        [NonAction]
        public async Task<string> ImportKieuLoai(string filePath)
        {
            var db = this.Repository.GetDbContext<CSDLGIA2Entities>();
            List<C_KIEU_LOAI> ListKieuLoai = new List<C_KIEU_LOAI>();
            FileInfo excel = new FileInfo(filePath);
            // Existing model-type codes are lowercased and nulls dropped, as in the medical
            // service import.
            var ListKLDaCo = await db.C_KIEU_LOAI.Select(x => x.MA_KIEU_LOAI).ToListAsync();
            ListKLDaCo = ListKLDaCo.Where(s => s != null).Select(s => s.ToLower()).ToList();
            // Brand codes are kept in their stored case, so the brand lookup at 267 is
            // case-sensitive and exact.
            var ListMaNH = await db.C_NHAN_HIEU.Select(x => x.MA_NHAN_HIEU).ToListAsync();
            using (ExcelPackage excelPackage = new ExcelPackage(excel))
            {
                ExcelWorksheet worksheet = excelPackage.Workbook.Worksheets[1];
                int dongThanhCong = 0;
                int tongSoDong = 0;

                // This template is identified by "KL" in D1.
                if (worksheet.Cells["D1"].Value != null && worksheet.Cells["D1"].Value.ToString().Trim() == "KL")
                {
                    try
                    {
                        for (int i = 4; worksheet.Cells[i, 2].Value != null || worksheet.Cells[i, 3].Value != null; i++)
                        {
                            tongSoDong++;
                            try
                            {
                                var KieuLoai = new C_KIEU_LOAI();
                                if (worksheet.Cells[i, 2].Value != null && worksheet.Cells[i, 2].Value.ToString().Trim() != "")
                                {
                                    if (!ListKLDaCo.Contains(worksheet.Cells[i, 2].Value.ToString().ToLower().Trim()))
                                    {
                                        KieuLoai.MA_KIEU_LOAI = worksheet.Cells[i, 2].Value.ToString().Trim();
                                    }
                                    else
                                    {
                                        worksheet.Cells[i, 5].Value = "Mã kiểu loại đã tồn tại";
                                        continue;
                                    }
                                }
                                else
                                {
                                    worksheet.Cells[i, 5].Value = "Thiếu mã kiểu loại";
                                    continue;
                                }
                                // The brand cell is optional and is read as "code-name". Only the
                                // part before the first '-' is checked. For example, "NH01-ABC"
                                // yields "NH01", which must exist in `C_NHAN_HIEU`. A blank cell
                                // leaves `NHAN_HIEU_ID` unset.
                                if (worksheet.Cells[i, 4].Value != null && worksheet.Cells[i, 4].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        var NH = worksheet.Cells[i, 4].Value.ToString().Trim().Split('-');
                                        if (ListMaNH.Contains(NH[0]))
                                        {
                                            KieuLoai.NHAN_HIEU_ID = NH[0];
                                        }
                                        else
                                        {
                                            worksheet.Cells[i, 5].Value = "Sai mã nhãn hiệu";
                                            continue;
                                        }
                                    }
                                    catch
                                    {
                                        worksheet.Cells[i, 5].Value = "Sai nhãn hiệu";
                                        continue;
                                    }
                                }
                                // The brand is validated before the name. A row with a bad brand
                                // and a missing name reports only the brand error.
                                if (worksheet.Cells[i, 3].Value != null && worksheet.Cells[i, 3].Value.ToString().Trim() != "")
                                {
                                    KieuLoai.TEN_KIEU_LOAI = worksheet.Cells[i, 3].Value.ToString().Trim();
                                }
                                else
                                {
                                    worksheet.Cells[i, 5].Value = "Thiếu tên kiểu loại";
                                    continue;
                                }

                                // Repeats within the sheet are detected case-insensitively against
                                // rows already accepted, as in the medical service import.
                                if (!ListKieuLoai.Any(item => item.MA_KIEU_LOAI.ToLower().Trim() == KieuLoai.MA_KIEU_LOAI.ToLower().Trim()))
                                {
                                    KieuLoai.TRANG_THAI = 1;
                                    KieuLoai.NGUOI_TAO = CurrentUser.UserId;
                                    KieuLoai.NGAY_TAO = DateTime.Now;
                                    ListKieuLoai.Add(KieuLoai);
                                    dongThanhCong++;
                                    worksheet.Cells[i, 5].Value = "Thành công";
                                }
                                else
                                {
                                    worksheet.Cells[i, 5].Value = "Trùng mã kiểu loại";
                                }
                            }
                            catch (Exception ex)
                            {
                                worksheet.Cells[i, 5].Value = "Không thành công" + ex.Message;
                            }
                        }
                        excelPackage.Save();
                    }
                    catch
                    {
                        throw new NullReferenceException("Import không thành công. Xem lại file import");
                    }

                    excelPackage.Save();
                    // Unlike the other two importers, the list is not reversed, so rows are
                    // inserted in sheet order.
                    ListKieuLoai = ListKieuLoai.Where(x => !ListKLDaCo.Contains(x.MA_KIEU_LOAI) && !String.IsNullOrEmpty(x.MA_KIEU_LOAI)).ToList();
                    db.C_KIEU_LOAI.AddRange(ListKieuLoai);
                    // Validation results are already saved in the workbook. A failure here
                    // surfaces only as the rethrown exception, while the file still shows the rows
                    // as successful.
                    try
                    {
                        await db.SaveChangesAsync();
                        return dongThanhCong.ToString() + "/" + tongSoDong.ToString();

                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }

                }
                else
                {
                    throw new NullReferenceException("Mẫu import không đúng. Vui lòng chọn đúng file mẫu");

                }
                
            }
        }
        #endregion
    }
}
