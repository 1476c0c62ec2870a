/*
 * Turns the filled-in fields of a search request into lists of LINQ expression predicates over
 * several DTO types. Each class's GetPredicates checks its properties in a fixed order and adds
 * one predicate for each field that carries a value, so an object with nothing set returns an
 * empty list. Text fields become case-insensitive substring tests and identifier, flag and status
 * fields become equality tests. Where a class has from/to creation dates, they become bounds that
 * take in whole days. What counts as "unset" depends on the field's type and the kind of check, as
 * noted at each check.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Service;
using System;
using System.Collections.Generic;
using System.Web;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    /// <summary>
    /// Search criteria for FormNhapDTO records. Every property is a plain settable value, so a
    /// caller can fill any subset and leave the rest at their defaults.
    /// </summary>
    public class ADVSearchFormNhap : IAdvanceSearch<FormNhapDTO>
    {
        public int FORM_NHAP_ID { get; set; }
        public string MA_FORM_NHAP { get; set; }
        public string TEN_FORM_NHAP { get; set; }
        public string LOAI_DICH_VU { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }
        public int? NGUOI_TAO { get; set; }
        public int? TRANG_THAI { get; set; }
        public List<Expression<Func<FormNhapDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<FormNhapDTO, bool>>>();

            // ID is a non-nullable int, so ID+"" is never empty and the outer test always passes.
            // Only the "0" test matters, which makes the default of 0 mean no filter.
            if ((FORM_NHAP_ID+"") != "")
            {
                if ((FORM_NHAP_ID+"") != "0")
                {
                    // The lambda reads the property through this object rather than copying its
                    // value, so the predicate sees whatever the property holds when the expression
                    // is evaluated.
                    predicates.Add(x =>x.FORM_NHAP_ID == FORM_NHAP_ID);
                }
            }
            // For strings, null+"" yields "", so the outer test skips both null and empty input.
            // The inner test also treats the literal text "0" as unset. Whitespace-only text
            // passes both tests and produces a filter.
            if ((MA_FORM_NHAP + "") != "")
            {
                if ((MA_FORM_NHAP+"") != "0")
                {
                    // Case-insensitive substring match: a search for "abc" matches a record whose
                    // code is "XABCY". Appending "" on the record side turns a null column into an
                    // empty string, so ToLower is never called on null, and such a record matches
                    // no non-empty search text.
                    predicates.Add(x => (x.MA_FORM_NHAP+"").ToLower().IndexOf(MA_FORM_NHAP.ToLower()) >= 0);
                }
            }
            if ((TEN_FORM_NHAP + "") != "")
            {
                if ((TEN_FORM_NHAP+"") != "0")
                {
                    predicates.Add(x => (x.TEN_FORM_NHAP+"").ToLower().IndexOf(TEN_FORM_NHAP.ToLower()) >= 0);
                }
            }
            if (NGAY_TAO_TU != null)
            {
                // Truncating to midnight makes the lower bound cover the whole starting day. An
                // input of day D at 14:30 becomes D 00:00:00, so records created earlier on D
                // still match. The local copy fixes the bound when the predicate is built.
                var ngayTu = NGAY_TAO_TU.Value.Date;
                predicates.Add(x => x.NGAY_TAO >= ngayTu);
            }
            if (NGAY_TAO_DEN != null)
            {
                // Moves to midnight of the next day and steps back one millisecond, giving the
                // last instant of the end day. For example, day D at 09:15 becomes D 23:59:59.999,
                // so the range includes all of D. An end date on the last representable day makes
                // AddDays throw ArgumentOutOfRangeException.
                var ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                predicates.Add(x => x.NGAY_TAO <= ngayDen);
            }
            // Unlike the ID fields, only null is skipped here, so a status of 0 is a real filter
            // value.
            if (TRANG_THAI != null)
            {
                predicates.Add(x => x.TRANG_THAI == TRANG_THAI);
            }
            // The creator filter is skipped when null or 0, in line with how the IDs treat 0.
            if (NGUOI_TAO != null && NGUOI_TAO != 0)
            {
                predicates.Add(x => x.NGUOI_TAO == NGUOI_TAO);
            }
            // Service type is skipped when null, empty or whitespace. It is matched exactly, case
            // included, unlike the code and name fields.
            if (!string.IsNullOrWhiteSpace(LOAI_DICH_VU))
            {
                predicates.Add(x => x.LOAI_DICH_VU == LOAI_DICH_VU);
            }

            return predicates;
        }
    }

    /// <summary>
    /// Applies the same field rules as ADVSearchFormNhap to LoaiDuongDTO, without a service-type
    /// filter.
    /// </summary>
    public class ADVSearchLoaiDuong : IAdvanceSearch<LoaiDuongDTO>
    {
        public int LOAI_DUONG_ID { get; set; }
        public string MA_LOAI_DUONG { get; set; }
        public string TEN_LOAI_DUONG { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }
        public int? NGUOI_TAO { get; set; }
        public int? TRANG_THAI { get; set; }
        public List<Expression<Func<LoaiDuongDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<LoaiDuongDTO, bool>>>();

            if ((LOAI_DUONG_ID+"") != "")
            {
                if ((LOAI_DUONG_ID+"") != "0")
                {
                    predicates.Add(x => x.LOAI_DUONG_ID == LOAI_DUONG_ID);
                }
            }
            if ((MA_LOAI_DUONG + "") != "")
            {
                if ((MA_LOAI_DUONG+"") != "0")
                {
                    predicates.Add(x => (x.MA_LOAI_DUONG+"").ToLower().IndexOf(MA_LOAI_DUONG.ToLower()) >= 0);
                }
            }
            if ((TEN_LOAI_DUONG + "") != "")
            {
                if ((TEN_LOAI_DUONG+"") != "0")
                {
                    predicates.Add(x => (x.TEN_LOAI_DUONG+"").ToLower().IndexOf(TEN_LOAI_DUONG.ToLower()) >= 0);
                }
            }
            if (NGAY_TAO_TU != null)
            {
                var ngayTu = NGAY_TAO_TU.Value.Date;
                predicates.Add(x => x.NGAY_TAO >= ngayTu);
            }
            if (NGAY_TAO_DEN != null)
            {
                // Same end-of-day bound: the last millisecond of the given day.
                var ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                predicates.Add(x => x.NGAY_TAO <= ngayDen);
            }
            if (TRANG_THAI != null)
            {
                predicates.Add(x => x.TRANG_THAI == TRANG_THAI);
            }
            if (NGUOI_TAO != null && NGUOI_TAO != 0)
            {
                predicates.Add(x => x.NGUOI_TAO == NGUOI_TAO);
            }

            return predicates;
        }
    }

    /// <summary>
    /// Applies the same field rules as ADVSearchLoaiDuong to CuLyDTO.
    /// </summary>
    public class ADVSearchCuLy : IAdvanceSearch<CuLyDTO>
    {
        public int CU_LY_ID { get; set; }
        public string MA_CU_LY { get; set; }
        public string TEN_CU_LY { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }
        public int? NGUOI_TAO { get; set; }
        public int? TRANG_THAI { get; set; }
        public List<Expression<Func<CuLyDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<CuLyDTO, bool>>>();

            if ((CU_LY_ID+"") != "")
            {
                if ((CU_LY_ID+"") != "0")
                {
                    predicates.Add(x => x.CU_LY_ID == CU_LY_ID);
                }
            }
            if ((MA_CU_LY + "") != "")
            {
                if ((MA_CU_LY+"") != "0")
                {
                    predicates.Add(x => (x.MA_CU_LY+"").ToLower().IndexOf(MA_CU_LY.ToLower()) >= 0);
                }
            }
            if ((TEN_CU_LY + "") != "")
            {
                if ((TEN_CU_LY+"") != "0")
                {
                    predicates.Add(x => (x.TEN_CU_LY+"").ToLower().IndexOf(TEN_CU_LY.ToLower()) >= 0);
                }
            }
            if (NGAY_TAO_TU != null)
            {
                var ngayTu = NGAY_TAO_TU.Value.Date;
                predicates.Add(x => x.NGAY_TAO >= ngayTu);
            }
            if (NGAY_TAO_DEN != null)
            {
                var ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                predicates.Add(x => x.NGAY_TAO <= ngayDen);
            }
            if (TRANG_THAI != null)
            {
                predicates.Add(x => x.TRANG_THAI == TRANG_THAI);
            }
            if (NGUOI_TAO != null && NGUOI_TAO != 0)
            {
                predicates.Add(x => x.NGUOI_TAO == NGUOI_TAO);
            }

            return predicates;
        }
    }

    /// <summary>
    /// Applies the same field rules again, to BacHangDTO.
    /// </summary>
    public class ADVSearchBacHang : IAdvanceSearch<BacHangDTO>
    {
        public int BAC_HANG_ID { get; set; }
        public string MA_BAC_HANG { get; set; }
        public string TEN_BAC_HANG { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }
        public int? NGUOI_TAO { get; set; }
        public int? TRANG_THAI { get; set; }
        public List<Expression<Func<BacHangDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<BacHangDTO, bool>>>();

            if ((BAC_HANG_ID+"") != "")
            {
                if ((BAC_HANG_ID+"") != "0")
                {
                    predicates.Add(x => x.BAC_HANG_ID == BAC_HANG_ID);
                }
            }
            if ((MA_BAC_HANG + "") != "")
            {
                if ((MA_BAC_HANG+"") != "0")
                {
                    predicates.Add(x => (x.MA_BAC_HANG+"").ToLower().IndexOf(MA_BAC_HANG.ToLower()) >= 0);
                }
            }
            if ((TEN_BAC_HANG + "") != "")
            {
                if ((TEN_BAC_HANG+"") != "0")
                {
                    predicates.Add(x => (x.TEN_BAC_HANG+"").ToLower().IndexOf(TEN_BAC_HANG.ToLower()) >= 0);
                }
            }
            if (NGAY_TAO_TU != null)
            {
                var ngayTu = NGAY_TAO_TU.Value.Date;
                predicates.Add(x => x.NGAY_TAO >= ngayTu);
            }
            if (NGAY_TAO_DEN != null)
            {
                var ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                predicates.Add(x => x.NGAY_TAO <= ngayDen);
            }
            if (TRANG_THAI != null)
            {
                predicates.Add(x => x.TRANG_THAI == TRANG_THAI);
            }
            if (NGUOI_TAO != null && NGUOI_TAO != 0)
            {
                predicates.Add(x => x.NGUOI_TAO == NGUOI_TAO);
            }

            return predicates;
        }
    }


    /// <summary>
    /// Search criteria for CoQuanBanHanhHoSoDTO. Every field goes through the string-concatenation
    /// test, including the flag, the creator and the date, and there is no date range.
    /// </summary>
    public class ADVSearchCoQuanBanHanhHoSo : IAdvanceSearch<CoQuanBanHanhHoSoDTO>
    {
        public int ID { get; set; }
        public string TEN_COQUAN_BANHANH { get; set; }
        public bool? TRANGTHAI { get; set; }
        public int? NGUOITAO_ID { get; set; }
        public DateTime? NGAYTAO { get; set; }
        public List<Expression<Func<CoQuanBanHanhHoSoDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<CoQuanBanHanhHoSoDTO, bool>>>();

            if ((ID+"") != "")
            {
                if ((ID+"") != "0")
                {
                    predicates.Add(x => x.ID == ID);
                }
            }
            if ((TEN_COQUAN_BANHANH + "") != "")
            {
                if ((TEN_COQUAN_BANHANH+"") != "0")
                {
                    predicates.Add(x => (x.TEN_COQUAN_BANHANH+"").ToLower().IndexOf(TEN_COQUAN_BANHANH.ToLower()) >= 0);
                }
            }
            // A bool? formats as "True" or "False", never "0", so only null skips this filter. A
            // value of false still adds a filter for records whose flag is false.
            if ((TRANGTHAI+"") != "")
            {
                if ((TRANGTHAI+"") != "0")
                {
                    predicates.Add(x => x.TRANGTHAI == TRANGTHAI);
                }
            }
            // For an int?, null formats as "" and 0 as "0", so both leave the creator unfiltered.
            if ((NGUOITAO_ID+"") != "")
            {
                if ((NGUOITAO_ID+"") != "0")
                {
                    predicates.Add(x => x.NGUOITAO_ID == NGUOITAO_ID);
                }
            }
            // A non-null DateTime never formats as "0", so any set value filters. The match is
            // exact equality with the time of day included, not a whole-day range.
            if ((NGAYTAO+"") != "")
            {
                if ((NGAYTAO+"") != "0")
                {
                    predicates.Add(x => x.NGAYTAO == NGAYTAO);
                }
            }


            return predicates;
        }
    }



    /// <summary>
    /// Search criteria for DanhMucDTO: id, service-type id, code, name, order number, URL,
    /// component name and flag, creator, and creation date, given either as an exact value or as a
    /// from/to range.
    /// </summary>
    public class ADVSearchDanhMuc : IAdvanceSearch<DanhMucDTO>
    {
        public int ID { get; set; }
        public string LOAI_DICHVU_ID { get; set; }
        public string MA_DANHMUC { get; set; }
        public string TEN_DANHMUC { get; set; }
        public int? STT { get; set; }
        public string URL { get; set; }
        public string COMPONENT_NAME { get; set; }
        public bool? COMPONENT_ONLY { get; set; }
        public int? NGUOITAO_ID { get; set; }
        public DateTime? NGAYTAO { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }
        public List<Expression<Func<DanhMucDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<DanhMucDTO, bool>>>();

            if ((ID+"") != "")
            {
                if ((ID+"") != "0")
                {
                    predicates.Add(x => x.ID == ID);
                }
            }
            // The service-type id is a string but is compared exactly, so "5" does not match "05".
            // Null, empty and "0" skip it.
            if ((LOAI_DICHVU_ID + "") != "")
            {
                if ((LOAI_DICHVU_ID+"") != "0")
                {
                    predicates.Add(x => x.LOAI_DICHVU_ID == LOAI_DICHVU_ID);
                }
            }
            if ((MA_DANHMUC + "") != "")
            {
                if ((MA_DANHMUC+"") != "0")
                {
                    predicates.Add(x => (x.MA_DANHMUC+"").ToLower().IndexOf(MA_DANHMUC.ToLower()) >= 0);
                }
            }
            if ((TEN_DANHMUC + "") != "")
            {
                if ((TEN_DANHMUC+"") != "0")
                {
                    predicates.Add(x => (x.TEN_DANHMUC+"").ToLower().IndexOf(TEN_DANHMUC.ToLower()) >= 0);
                }
            }
            // An order number of 0 formats as "0" and is treated as unset, so order number 0 is
            // never filtered on.
            if ((STT+"") != "")
            {
                if ((STT+"") != "0")
                {
                    predicates.Add(x => x.STT == STT);
                }
            }
            if ((URL + "") != "")
            {
                if ((URL+"") != "0")
                {
                    // URL and component name use the same case-insensitive substring match as the
                    // code and name fields.
                    predicates.Add(x => (x.URL+"").ToLower().IndexOf(URL.ToLower()) >= 0);
                }
            }
            if ((COMPONENT_NAME + "") != "")
            {
                if ((COMPONENT_NAME+"") != "0")
                {
                    predicates.Add(x => (x.COMPONENT_NAME+"").ToLower().IndexOf(COMPONENT_NAME.ToLower()) >= 0);
                }
            }
            if ((COMPONENT_ONLY+"") != "")
            {
                if ((COMPONENT_ONLY+"") != "0")
                {
                    // As with the flag in ADVSearchCoQuanBanHanhHoSo, false still filters; only
                    // null skips it.
                    predicates.Add(x => x.COMPONENT_ONLY == COMPONENT_ONLY);
                }
            }
            if ((NGUOITAO_ID+"") != "")
            {
                if ((NGUOITAO_ID+"") != "0")
                {
                    predicates.Add(x => x.NGUOITAO_ID == NGUOITAO_ID);
                }
            }
            if ((NGAYTAO + "") != "")
            {
                if ((NGAYTAO + "") != "0")
                {
                    // An exact creation timestamp can be combined with the range below. Then all
                    // the predicates are returned together.
                    predicates.Add(x => x.NGAYTAO == NGAYTAO);
                }
            }

            if (NGAY_TAO_TU != null)
            {
                // Unlike the other classes, this start bound keeps its time of day and is read
                // from the property when the expression is evaluated. An input of day D at 14:30
                // therefore leaves out records created earlier on D.
                predicates.Add(x => x.NGAYTAO >= NGAY_TAO_TU);
            }
            if (NGAY_TAO_DEN != null)
            {
                // The end bound uses the same last-millisecond-of-the-day rule as the other
                // classes.
                var ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                predicates.Add(x => x.NGAYTAO <= ngayDen);
            }
            return predicates;
        }
    }



    /// <summary>
    /// Search criteria for CapHocDTO: id, a case-insensitive name substring, and a bool? status
    /// where false still counts as a filter.
    /// </summary>
    public class ADVSearchCapHoc : IAdvanceSearch<CapHocDTO>
    {
        public int CAP_HOC_ID { get; set; }
        public string TEN_CAP_HOC { get; set; }
        public bool? TRANG_THAI { get; set; }
        public List<Expression<Func<CapHocDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<CapHocDTO, bool>>>();

            if ((CAP_HOC_ID+"") != "")
            {
                if ((CAP_HOC_ID+"") != "0")
                {
                    predicates.Add(x => x.CAP_HOC_ID == CAP_HOC_ID);
                }
            }
            if ((TEN_CAP_HOC + "") != "")
            {
                if ((TEN_CAP_HOC+"") != "0")
                {
                    predicates.Add(x => (x.TEN_CAP_HOC+"").ToLower().IndexOf(TEN_CAP_HOC.ToLower()) >= 0);
                }
            }
            if ((TRANG_THAI+"") != "")
            {
                if ((TRANG_THAI+"") != "0")
                {
                    predicates.Add(x => x.TRANG_THAI == TRANG_THAI);
                }
            }


            return predicates;
        }
    }


    /// <summary>
    /// Search criteria for DoiTuongSuDungDTO. The search's ID property is compared with the
    /// record's DOITUONG_SUDUNG_ID.
    /// </summary>
    public class DoiTuongSuDungAdvanceSearch : IAdvanceSearch<DoiTuongSuDungDTO>
    {
        public int ID { get; set; }
        public string TEN_DOI_TUONG { get; set; }
        public int? TRANG_THAI { get; set; }
        public List<Expression<Func<DoiTuongSuDungDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<DoiTuongSuDungDTO, bool>>>();

            if ((ID + "") != "")
            {
                if ((ID + "") != "0")
                {
                    predicates.Add(x => x.DOITUONG_SUDUNG_ID == ID);
                }
            }
            if ((TEN_DOI_TUONG + "") != "")
            {
                if ((TEN_DOI_TUONG + "") != "0")
                {
                    predicates.Add(x => (x.TEN_DOI_TUONG + "").ToLower().IndexOf(TEN_DOI_TUONG.ToLower()) >= 0);
                }
            }
            // Here an int? status goes through the string test, so 0 is skipped as unset. The
            // first four classes instead treat a status of 0 as a real value.
            if ((TRANG_THAI + "") != "")
            {
                if ((TRANG_THAI + "") != "0")
                {
                    predicates.Add(x => x.TRANG_THAI == TRANG_THAI);
                }
            }


            return predicates;
        }
    }
}
