/*
 * Builds the search conditions for enterprise records as a list of LINQ expression predicates over
 * DoanhNghiepDTO. GetPredicates checks some of the inputs in a fixed order and adds a condition
 * only for those that carry a value, so a request with nothing set yields an empty list. The
 * lambdas refer to this object's properties, so the values are read when an expression is
 * evaluated, not when it is built.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchDoanhNghiep : IAdvanceSearch<DoanhNghiepDTO>
    {
        public int? TRANG_THAI_HOAT_DONG { get; set; }
        public string MA_SO_THUE { get; set; }
        public string TEN_DOANH_NGHIEP { get; set; }
        public int? NGUOI_TAO { get; set; }
        public int? TRANG_THAI_DK_KK { get; set; }
        public int? LOAI_DOANH_NGHIEP { get; set; }
        public string NHOM_HANG_HOA { get; set; }

        public int? TRANG_THAI_DANG_KY_TK { get; set; }

        public List<Expression<Func<DoanhNghiepDTO, bool>>> GetPredicates()
        {
            List<Expression<Func<DoanhNghiepDTO, bool>>> ListWHERE = new List<Expression<Func<DoanhNghiepDTO, bool>>>();

            if (TRANG_THAI_HOAT_DONG != null)
            {
               
                // The int input maps onto the DTO's boolean: 1 keeps rows whose flag is true and 0
                // keeps rows whose flag is false. Any other number, such as 2, passes the null
                // check but adds no condition.
                if (TRANG_THAI_HOAT_DONG == 1)
                {
                    ListWHERE.Add(x => x.TRANG_THAI_HOAT_DONG == true);
                }
                if (TRANG_THAI_HOAT_DONG == 0)
                {
                    ListWHERE.Add(x => x.TRANG_THAI_HOAT_DONG == false);
                }
            }

            // Null, empty and the literal "0" all mean no filter here. Any other text becomes a
            // case-insensitive substring test, so "abc" matches a stored "XABCY".
            if ((MA_SO_THUE ?? "") != "") {
                if ((MA_SO_THUE ?? "") != "0")
            {
                // Appending "" turns a null stored value into an empty string, so ToLower and
                // IndexOf run on a string.
                ListWHERE.Add(x => (x.MA_SO_THUE+"").ToLower().IndexOf(MA_SO_THUE.ToLower()) >= 0);
            }
        }
                
            if ((TEN_DOANH_NGHIEP ?? "")!="")
            {
                if ((TEN_DOANH_NGHIEP ?? "") != "0")
                {
                    ListWHERE.Add(x => (x.TEN_DOANH_NGHIEP + "").ToLower().IndexOf(TEN_DOANH_NGHIEP.ToLower()) >= 0);
                }
            }
                     
            if (NGUOI_TAO != null)
            {
                // For a set nullable int, ToString gives its digits, so this test skips only a
                // creator id of 0.
                if ((NGUOI_TAO.ToString() ?? "") != "0")
                {
                    ListWHERE.Add(x => x.NGUOI_TAO == NGUOI_TAO );
                }
            }

    
            if (LOAI_DOANH_NGHIEP !=null)
            {
                ListWHERE.Add(x => x.LOAI_DOANH_NGHIEP == LOAI_DOANH_NGHIEP );
            }
        
            return ListWHERE;
        }
    }
}
