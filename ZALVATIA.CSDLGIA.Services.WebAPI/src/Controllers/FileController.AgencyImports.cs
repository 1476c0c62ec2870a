/*
 * Three non-action import methods each open an Excel workbook at a given path with EPPlus, require
 * a marker text in a header cell, then walk rows from row 4 downward, checking each row against
 * codes or names already in the database and against rows accepted earlier in the same file. Every
 * examined row gets a status message written into a status column, and the workbook is saved back
 * over the same file so the per-row results can be read there. Accepted rows become entity objects
 * that are reversed, added to the matching DbSet and committed with one SaveChangesAsync call.
 * Each method returns accepted and examined row counts as "accepted/total" and throws
 * NullReferenceException when the marker cell does not match.
 */
namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers {
    using ZALVATIA.CSDLGIA.Data.Context;
    using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
    using OfficeOpenXml;
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Web.Http;

    public partial class FileController : BaseController {
        /// <summary>
        /// Imports C_DONVI_CONGTAC rows: column B code (required, unique ignoring case and
        /// surrounding spaces), column C name (required), optional column D province and column E
        /// type, with status written into column F. [NonAction] keeps Web API from routing requests
        /// to it, so it is only reached from other controller code.
        /// </summary>
        [NonAction]
        public async Task<String> ImportDonViCongTac(string filePath) {
            var db = this.Repository.GetDbContext<CSDLGIA2Entities>();
            var ListDonViCongTac = new List<C_DONVI_CONGTAC>();
            FileInfo excel = new FileInfo(filePath);
            // Existing codes are trimmed and lowercased so the row check compares normalised text;
            // the list is also extended with each new code, so it catches duplicates within the
            // file as well.
            var expr = await (from x in db.C_DONVI_CONGTAC select x.MA_DONVI.Trim().ToLower()).ToListAsync();
            // Maps the exact text of column E to DONVI_ID; any other text makes the lookup throw,
            // and the per-row catch turns that into a failure status for the row.
            Dictionary<String, Int32> DonViCongTacMapping = new Dictionary<String, Int32>
            {
                { "Dùng chung", 0},
                { "Giá các loại đất", 1},
            };
            using (var excelPackage = new ExcelPackage(excel)) {
                var worksheet = excelPackage.Workbook.Worksheets[1];

                int dongThanhCong = 0;
                int tongSoDong = 0;
                //Mẫu import mới check "DVCT"
                if (worksheet.Cells["E1"].Value != null && worksheet.Cells["E1"].Value.ToString().Trim() == "DVCT") {
                    try {
                        int i = 4;//file mẫu bắt đầu từ row 4
                        // Scanning stops at the first row where both code and name cells are null,
                        // so a row with only one of them filled is still counted and reported as
                        // missing the other.
                        while (worksheet.Cells[i, 2].Value != null || worksheet.Cells[i, 3].Value != null) {
                            tongSoDong++;
                            try {
                                C_DONVI_CONGTAC dvct = new C_DONVI_CONGTAC();
                                if (worksheet.Cells[i, 2].Value != null && worksheet.Cells[i, 2].Value.ToString().Trim() != "") {//Giá trị bắt buộc nhập
                                    if (!expr.Contains(worksheet.Cells[i, 2].Value.ToString().Trim().ToLower()))
                                    {
                                        dvct.MA_DONVI = worksheet.Cells[i, 2].Value.ToString().Trim();
                                        // The code is recorded here, before the remaining checks,
                                        // so a row that later fails for a missing name or an
                                        // unknown type still blocks later rows with the same code,
                                        // which are then reported as already existing.
                                        expr.Add(worksheet.Cells[i, 2].Value.ToString().Trim().ToLower());
                                    }
                                    else //Nếu đã tồn tại
                                    {
                                        worksheet.Cells[i, 6].Value = "Mã đơn vị công tác đã tồn tại";
                                        i = i + 1;
                                        continue;
                                    }
                                }
                                else //Thiếu giá trị
                                {
                                    worksheet.Cells[i, 6].Value = "Thiếu mã đơn vị công tác";
                                    i = i + 1;
                                    continue;
                                }

                                if (worksheet.Cells[i, 3].Value != null && worksheet.Cells[i, 3].Value.ToString().Trim() != "") {//Giá trị bắt buộc nhập                                        
                                    dvct.TEN_DONVI = worksheet.Cells[i, 3].Value.ToString().Trim();
                                }
                                else//Thiếu giá trị
                                {
                                    worksheet.Cells[i, 6].Value = "Thiếu tên đơn vị công tác";
                                    i = i + 1;
                                    continue;
                                }

                                // Tỉnh Thành
                                if (worksheet.Cells[i, 4].Value != null && worksheet.Cells[i, 4].Value.ToString().Trim() != "") {//Giá trị cho phép trống
                                    // Keeps the text before the first '-', e.g. "01-Hà Nội" gives
                                    // "01"; a value with no '-' is kept whole.
                                    string[] ma = worksheet.Cells[i, 4].Value.ToString().Trim().Split(new char[] { '-' });
                                    dvct.MA_TINH = ma[0];
                                }
                                // Loại ĐVCT
                                if (worksheet.Cells[i, 5].Value != null && worksheet.Cells[i, 5].Value.ToString().Trim() != "") {  //Giá trị cho phép trống                                    
                                    // The key is the untrimmed cell text, so leading or trailing
                                    // spaces also make the lookup miss.
                                    dvct.DONVI_ID = DonViCongTacMapping[worksheet.Cells[i, 5].Value.ToString()];
                                }
                                dvct.TRANGTHAI = 1;
                                dvct.NGUOITAO_ID = CurrentUser.UserId;
                                dvct.NGAYTAO = DateTime.Now;
                                ListDonViCongTac.Add(dvct);
                                dongThanhCong++;
                                worksheet.Cells[i, 6].Value = "Thành công";
                                i = i + 1;
                            }
                            catch (Exception ex) {
                                // Any exception while building the row leaves it out of the list
                                // and appends the exception message to the failure text; i still
                                // advances so the loop moves on to the next row.
                                worksheet.Cells[i, 6].Value = "Không thành công" + ex.Message;
                                i = i + 1;
                            }
                        }
                        // Save writes the status cells back into the file the package was opened
                        // from.
                        excelPackage.Save();
                    }
                    catch {
                        // Errors outside the per-row handling, such as a failed save, are replaced
                        // by this exception, so the original type and message are not passed on.
                        throw new NullReferenceException("Import không thành công. Xem lại file import");
                    }
                    excelPackage.Save();
                    // The accepted entities are passed to AddRange in reverse row order, last
                    // sheet row first.
                    ListDonViCongTac = ListDonViCongTac.Where(x => true).Reverse().ToList();
                    db.C_DONVI_CONGTAC.AddRange(ListDonViCongTac);
                    // The status cells are already saved by this point, so they reflect the row
                    // checks rather than the outcome of this database save.
                    await db.SaveChangesAsync();
                    // For example, 3 accepted rows out of 5 scanned returns "3/5".
                    return dongThanhCong.ToString() + "/" + tongSoDong.ToString();
                }
                else {
                    throw new NullReferenceException("Mẫu import không đúng. Vui lòng chọn đúng file mẫu");
                }
            }
        }

        /// <summary>
        /// Imports HOSO_C_COQUAN_BANHANH names from column B, rejecting any that match an existing
        /// or already accepted name regardless of case, and writes each row's status into column C;
        /// the marker is C1 = CQBHHS.
        /// </summary>
        [NonAction]
        public async Task<string> ImportCoQuanBanHanhHoSo(string filePath ) {

            var db = this.Repository.GetDbContext<CSDLGIA2Entities>();

            var ListCoQuanBHHS = new List<HOSO_C_COQUAN_BANHANH>();

            FileInfo excel = new FileInfo(filePath);

            // Check trùng group tên cơ quan ban hành ngay từ khi load từ excel -> ko add vào db
            var checkTrung = await (from x in db.HOSO_C_COQUAN_BANHANH select x.TEN_COQUAN_BANHANH).ToListAsync();
            List<string> ListCQDaCo = checkTrung;
            // Null names are dropped and the rest lowercased but not trimmed, so a stored name
            // with surrounding spaces does not match the trimmed cell text.
            ListCQDaCo = ListCQDaCo.Where(s => s != null).Select(s => s.ToLower()).ToList();
            using (var excelPackage = new ExcelPackage(excel))
            {
                var worksheet = excelPackage.Workbook.Worksheets[1];
                int dongThanhCong = 0;
                int tongSoDong = 0;
                //Mẫu import mới check "CQBHHS"
                if (worksheet.Cells["C1"].Value != null && worksheet.Cells["C1"].Value.ToString().Trim() == "CQBHHS")
                {
                    try
                    {
                        int i = 4;//file mẫu bắt đầu từ row 4
                        // Unlike the other imports, the loop ends at the first row whose column B
                        // is null; the name is the only column read.
                        while (worksheet.Cells[i, 2].Value != null)
                        {
                            tongSoDong++;
                            try
                            {
                                HOSO_C_COQUAN_BANHANH cq = new HOSO_C_COQUAN_BANHANH();
                                if (worksheet.Cells[i, 2].Value != null && worksheet.Cells[i, 2].Value.ToString().Trim() != "")
                                {//Giá trị bắt buộc nhập
                                    // Checks both the database names and the names accepted
                                    // earlier in this run against the lowercased, trimmed cell
                                    // text, so "ABC" and " abc " count as the same name.
                                    if (!ListCQDaCo.Contains(worksheet.Cells[i, 2].Value.ToString().ToLower().Trim()) && !ListCoQuanBHHS.Any(x => x.TEN_COQUAN_BANHANH != null && x.TEN_COQUAN_BANHANH.ToLower() == worksheet.Cells[i, 2].Value.ToString().ToLower().Trim()))//Giá trị tên cơ quan ban hành hồ sơ 
                                    {

                                        cq.TEN_COQUAN_BANHANH = worksheet.Cells[i, 2].Value.ToString().Trim();
                                    }
                                    else //Nếu đã tồn tại
                                    {
                                        worksheet.Cells[i, 3].Value = "Tên cơ quan ban hành hồ sơ đã tồn tại";
                                        i = i + 1;
                                        continue;
                                    }
                                }
                                
                                // A cell holding only spaces skips the name check above and
                                // reaches here with a null name, so the row is counted and marked
                                // successful, but the filter before AddRange removes it.
                                cq.TRANGTHAI = true;
                                cq.NGUOITAO_ID = CurrentUser.UserId;
                                cq.NGAYTAO = DateTime.Now;
                                ListCoQuanBHHS.Add(cq);
                                dongThanhCong++;
                                worksheet.Cells[i, 3].Value = "Thành công";
                                i = i + 1;
                            }
                            catch (Exception ex)
                            {
                                worksheet.Cells[i, 3].Value = "Không thành công" + ex.Message;
                                i = i + 1;
                            }
                        }
                        excelPackage.Save();
                    }
                    catch
                    {
                        // As in the C_DONVI_CONGTAC import, failures outside the row handling
                        // surface as NullReferenceException with a generic message.
                        throw new NullReferenceException("Import không thành công. Xem lại file import");
                    }

                    excelPackage.Save();
                    // Drops entities whose name is null or empty or is found verbatim in the
                    // lowercased existing list, then reverses the order as the other imports do.
                    ListCoQuanBHHS = ListCoQuanBHHS.Where(x => ListCQDaCo.Contains(x.TEN_COQUAN_BANHANH) == false && !string.IsNullOrEmpty(x.TEN_COQUAN_BANHANH)).Reverse().ToList();
                    db.HOSO_C_COQUAN_BANHANH.AddRange(ListCoQuanBHHS);
                    await db.SaveChangesAsync();
                    return dongThanhCong.ToString() + "/" + tongSoDong.ToString();
                }
                else
                {
                    throw new NullReferenceException("Mẫu import không đúng. Vui lòng chọn đúng file mẫu");
                    
                }
            }
        }

        /// <summary>
        /// Imports C_DOITUONG_SUDUNG rows with a required code in column B and a required name in
        /// column C, writing status into column D; the marker is C1 = DTSD.
        /// </summary>
        [NonAction]
        public async Task<string> ImportDoiTuongSuDung(string filePath)
        {
            var db = this.Repository.GetDbContext<CSDLGIA2Entities>();

            var ListDoiTuongSuDung = new List<C_DOITUONG_SUDUNG>();
            List<string> ListMaDT = new List<string>();

            var expr = await (from x in db.C_DOITUONG_SUDUNG select x.MA_DOI_TUONG).ToListAsync();
            List<String> ListDTSDDaCo = expr;
            // Existing codes are lowercased without trimming and, unlike the C_DONVI_CONGTAC
            // import, are not extended during the run; duplicates inside the file are caught by
            // the check against the pending list below.
            ListDTSDDaCo = ListDTSDDaCo.Where(s => s != null).Select(s => s.ToLower()).ToList();

            FileInfo excel1 = new FileInfo(filePath);
            using (var excelPackage = new ExcelPackage(excel1))
            {
                var worksheet = excelPackage.Workbook.Worksheets[1];

                int dongThanhCong = 0;
                int tongSoDong = 0;
                //Mẫu import mới check "DTSD"
                if (worksheet.Cells["C1"].Value != null && worksheet.Cells["C1"].Value.ToString().Trim() == "DTSD")
                {
                    try
                    {
                        int i = 4;//file mẫu bắt đầu từ row 4
                        // As in the first import, a row with either code or name present keeps the
                        // scan going and is counted in the total.
                        while (worksheet.Cells[i, 2].Value != null || worksheet.Cells[i, 3].Value != null)
                        {
                            tongSoDong++;
                            try
                            {
                                C_DOITUONG_SUDUNG dtsd = new C_DOITUONG_SUDUNG();
                                if (worksheet.Cells[i, 2].Value != null && worksheet.Cells[i, 2].Value.ToString().Trim() != "")
                                {//Giá trị bắt buộc nhập
                                    if (!ListDTSDDaCo.Contains(worksheet.Cells[i, 2].Value.ToString().ToLower().Trim()))
                                    {
                                        dtsd.MA_DOI_TUONG = worksheet.Cells[i, 2].Value.ToString().Trim();
                                    }
                                    else //Nếu đã tồn tại
                                    {
                                        worksheet.Cells[i, 4].Value = "Mã đối tượng sử dụng đã tồn tại";
                                        i = i + 1;
                                        continue;
                                    }
                                }
                                else //Thiếu giá trị
                                {
                                    worksheet.Cells[i, 4].Value = "Thiếu mã đối tượng sử dụng";
                                    i = i + 1;
                                    continue;
                                }

                                if (worksheet.Cells[i, 3].Value != null && worksheet.Cells[i, 3].Value.ToString().Trim() != "")
                                {//Giá trị bắt buộc nhập                                        
                                    dtsd.TEN_DOI_TUONG = worksheet.Cells[i, 3].Value.ToString().Trim();
                                }
                                else//Thiếu giá trị
                                {
                                    worksheet.Cells[i, 4].Value = "Thiếu tên đối tượng sử dụng";
                                    i = i + 1;
                                    continue;
                                }
                                // Duplicate codes within the file are detected here, after both
                                // required cells pass, by comparing lowercased trimmed codes with
                                // entities already accepted; the first occurrence wins, and later
                                // ones get the "Trùng mã đối tượng sử dụng" status and are not
                                // counted as successful.
                                if (!ListDoiTuongSuDung.Any(item => item.MA_DOI_TUONG.ToLower().Trim() == dtsd.MA_DOI_TUONG.ToLower().Trim()))
                                {
                                    dtsd.TRANG_THAI = 1;
                                    dtsd.NGUOI_TAO_ID = CurrentUser.UserId;
                                    dtsd.NGAY_TAO = DateTime.Now;
                                    ListDoiTuongSuDung.Add(dtsd);
                                    dongThanhCong++;
                                    worksheet.Cells[i, 4].Value = "Thành công";
                                    i = i + 1;
                                }
                                else
                                {
                                    worksheet.Cells[i, 4].Value = "Trùng mã đối tượng sử dụng";
                                    i = i + 1;
                                }

                            }
                            catch (Exception ex)
                            {
                                worksheet.Cells[i, 4].Value = "Không thành công" + ex.Message;
                                i = i + 1;
                            }
                        }
                        excelPackage.Save();
                    }
                    catch (Exception ex)
                    {
                        // Exceptions outside the per-row handling are rethrown here rather than
                        // wrapped in a NullReferenceException.
                        throw ex;
                    }
                    excelPackage.Save();
                    // Filters out entities whose code is empty or appears verbatim in the
                    // lowercased existing list before reversing and adding them.
                    ListDoiTuongSuDung = ListDoiTuongSuDung.Where(x => ListDTSDDaCo.Contains(x.MA_DOI_TUONG) == false && !string.IsNullOrEmpty(x.MA_DOI_TUONG)).Reverse().ToList();
                    db.C_DOITUONG_SUDUNG.AddRange(ListDoiTuongSuDung);
                    await db.SaveChangesAsync();
                    // The total counts every scanned row, including rejected duplicates and rows
                    // with missing values.
                    return dongThanhCong.ToString() + "/" + tongSoDong.ToString();
                }
                else
                {
                    throw new NullReferenceException("Mẫu import không đúng. Vui lòng chọn đúng file mẫu");
                    
                }
            }
        }

    }
}
