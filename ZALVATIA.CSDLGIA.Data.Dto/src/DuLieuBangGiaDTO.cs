/*
 * Flat row for price data from several kinds of tables. It combines area, decision, validity and
 * entry-date fields with optional fields used only by some kinds. Read-only ..._TEXT properties
 * turn numeric codes into fixed Vietnamese labels, and a null or unmapped code yields null. Three
 * of them read the same DON_VI_ID with different label sets, so the label depends on which
 * property is read.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class DuLieuBangGiaDTO
    {
        /// <summary>
        /// Id is a non-nullable Guid, unlike the nullable ids in the rest of the row.
        /// </summary>
        public Guid Id { get; set; }
        public string TEN_DV_KV_HC { get; set; }
        public string GIA_TRI { get; set; }
        public string SO_QUYET_DINH { get; set; }
        public DateTime? HIEU_LUC_TU { get; set; }
        public DateTime? HIEU_LUC_DEN { get; set; }
        public DateTime? NGAY_NHAP_TU { get; set; }
        public DateTime? NGAY_NHAP_DEN { get; set; }
        public DateTime? NGAY_BAN_HANH { get; set; }
        public DateTime? NGAY_TAO { get; set; }
        public int? DON_VI_ID { get; set; }
        public int? NGUOI_TAO { get; set; }
        public string MA_TINH { get; set; }
        public string MA_HUYEN { get; set; }
        public string MA_XA { get; set; }
        public int? VI_TRI { get; set; }
        public int? LOAI_DAT_ID { get; set; }
        public string TEN_VI_TRI { get; set; }
        public string TEN_LOAI_DAT { get; set; }
        public string TEN_TINH { get; set; }
        public string TEN_HUYEN { get; set; }
        public string TEN_xA { get; set; }
        public string LOAI_DICH_VU { get; set; }
        public string KIEU_GIA_TRI { get; set; }
        public int? TRANG_THAI { get; set; }
        public int? BANGGIA_QUYETDINH_ID { get; set; }
        public string HIEU_LUC { get; set; }
        public string Ten_Don_Vi_TD { get; set; }
        public int? BANG_GIA_DAT_ID { get; set; }
        public int? LA_COT_GIA_TRI { get; set; }
        public bool? LA_CHA { get; set; }
        public bool? TrangThaiCongKhai { get; set; }




        /// <summary>
        /// Each member below serves the table kind named in its trailing comment and has no link to
        /// the others. All are strings or nullable, so they default to null.
        /// </summary>
        public string DOITUONG_SUDUNG { get; set; } //doi tuong su dung tai san cong
        public string MUCDICH_SUDUNG { get; set; }  //muc dich su dung tai san cong
        public string DINHMUC_SUDUNG { get; set; }  //dinh muc su dung tai san cong
        public Decimal? DIEN_TICH { get; set; }           //dien tich tai san 
        public string DOI_TUONG_THUE { get; set; }          //nha o
        public int? HINH_THUC_TRA_TIEN { get; set; } //hinh thuc tra tien NHA O
        public decimal? THOI_GIAN_THUE { get; set; }        //Thoi gian thue NHA O
        public decimal? TY_LE { get; set; }               //ty le phan tram NHA O
        public int? HINH_THUC { get; set; } //hinh thuc tra NHA O
        public string DON_VI { get; set; }               //don vi NHA O
        public string TEN_DON_VI { get; set; }                //NHA O
        public decimal? HE_SO_TANG { get; set; }     //NHA O
        public decimal? SO_TIEN_TRA_TRUOC { get; set; }      //NHA O
        public decimal? SO_THANG { get; set; }               //NHA O
        public string LINH_VUC { get; set; }              //linh vuc TT
        public int? PP_CAP_NUOC { get; set; } //ppdn TT
        public string DT_DUNG_NUOC { get; set; }               //dt TT
        public int? HANG_CHO_ID { get; set; } //hang cho STGT
        public string TEN_LOAI_XE { get; set; }           //loai xe STGT
        public int? LOAI_DV_RAC_ID { get; set; } //giaTD STGT

        /// <summary>
        /// GIA_TRI_TINH and TEN_BANG are independent strings with no link to GIA_TRI or to the
        /// label properties.
        /// </summary>
        public string GIA_TRI_TINH { get; set; }
        public string TEN_BANG { get; set; }

        /// <summary>
        /// First label table for DON_VI_ID, with four entries. For example, DON_VI_ID 3 returns
        /// "lượt", while 5 or null returns null. It has no setter, so a JSON serializer that uses
        /// public properties writes it but cannot read it back.
        /// </summary>
        public string DON_VI_RAC_TEXT
        {
            get
            {
                // Each check compares an int? with a constant, which is false for null, so a null
                // DON_VI_ID falls through every branch to the final return null.
                if (DON_VI_ID == 1)
                {
                    return "tấn";
                }
                if (DON_VI_ID == 2)
                {
                    return "m3";
                }
                if (DON_VI_ID == 3)
                {
                    return "lượt";
                }
                if (DON_VI_ID == 4)
                {
                    return "tháng";
                }
                return null;
            }

        }

        /// <summary>
        /// Label for LOAI_DV_RAC_ID. Only 1 and 2 have text; any other value, including null,
        /// returns null.
        /// </summary>
        public string LOAI_DV_RAC_TEXT
        {
            get
            {
                if (LOAI_DV_RAC_ID == 1)
                {
                    return "Giá tối đa dịch vụ xử lý chất thải rắn sinh hoạt sử dụng nguồn vốn ngân sách nhà nước";

                }
                if (LOAI_DV_RAC_ID == 2)
                {
                    return "Giá tối đa dịch vụ thu gom, vận chuyển rác thải sinh hoạt sử dụng nguồn vốn ngân sách nhà nước";
                }
                return null;
            }
        }

        /// <summary>
        /// Reads the same DON_VI_ID as DON_VI_RAC_TEXT and TEN_DON_VI_TEXT but uses a nine-entry
        /// table. DON_VI_ID 2 yields "xe/lượt" here but "m3" in the other two, and 10 or null
        /// yields null.
        /// </summary>
        public string DON_VI_TGX_TEXT
        {
            get
            {
                if (DON_VI_ID == 1)
                {
                    return "m2/ngày";
                }
                if (DON_VI_ID == 2)
                {
                    return "xe/lượt";
                }
                if (DON_VI_ID == 3)
                {
                    return "m2/tháng";
                }
                if (DON_VI_ID == 4)
                {
                    return "gian/tháng";
                }
                if (DON_VI_ID == 5)
                {
                    return "đồng/hộ/ngày";
                }
                if (DON_VI_ID == 6)
                {
                    return "ngày/xe";
                }
                if (DON_VI_ID == 7)
                {
                    return "con/ngày";
                }
                if (DON_VI_ID == 8)
                {
                    return "đồng/lượt";
                }
                if (DON_VI_ID == 9)
                {
                    return "xe/tháng";
                }
                return null;
            }
        }

        /// <summary>
        /// Label for HANG_CHO_ID with three entries. For example, 2 returns "Cấp II", while 0, 4 or
        /// null return null.
        /// </summary>
        public string HANG_CHO_ID_TEXT
        {
            get
            {
                if (HANG_CHO_ID == 1)
                {
                    return "Cấp I";
                }
                if (HANG_CHO_ID == 2)
                {
                    return "Cấp II";
                }
                if (HANG_CHO_ID == 3)
                {
                    return "Đầu mối";
                }
                return null;
            }

        }

        /// <summary>
        /// Label for PP_CAP_NUOC. Only 1 and 2 are mapped; every other value returns null.
        /// </summary>
        public string PP_CAP_NUOC_TEXT
        {
            get
            {
                if (PP_CAP_NUOC == 1)
                {
                    return "Bơm";
                }
                if (PP_CAP_NUOC == 2)
                {
                    return "Hồ đập, kênh cống";
                }

                return null;
            }
        }

        /// <summary>
        /// Third reading of DON_VI_ID. Its four labels differ from DON_VI_RAC_TEXT except at 2,
        /// where both give "m3"; DON_VI_ID 4 gives "ha/năm" here and "tháng" there.
        /// </summary>
        public string TEN_DON_VI_TEXT
        {
            get
            {
                if (DON_VI_ID == 1)
                {
                    return "ha/vụ";
                }
                if (DON_VI_ID == 2)
                {
                    return "m3";
                }
                if (DON_VI_ID == 3)
                {
                    return "m2 mặt thoáng/năm";
                }
                if (DON_VI_ID == 4)
                {
                    return "ha/năm";
                }

                return null;
            }
        }

        /// <summary>
        /// Label for HINH_THUC, not HINH_THUC_TRA_TIEN. For example, 3 returns "Giá cho thuê mua",
        /// and any other value returns null.
        /// </summary>
        public string HINH_THUC_TEXT
        {
            get
            {
                if (HINH_THUC == 1)
                {
                    return "Giá bán";
                }
                if (HINH_THUC == 2)
                {
                    return "Giá cho thuê";
                }
                if (HINH_THUC == 3)
                {
                    return "Giá cho thuê mua";
                }

                return null;
            }
        }

        /// <summary>
        /// Label for HINH_THUC_TRA_TIEN. Only 1 and 2 are mapped, so 3 or null returns null.
        /// </summary>
        public string HINH_THUC_TRA_TIEN_TEXT
        {
            get
            {
                if (HINH_THUC_TRA_TIEN == 1)
                {
                    return "Hằng năm";
                }
                if (HINH_THUC_TRA_TIEN == 2)
                {
                    return "Một lần";
                }

                return null;
            }
        }
    }
}
