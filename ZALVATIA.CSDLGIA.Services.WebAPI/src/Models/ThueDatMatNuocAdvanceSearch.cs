/*
 * Builds the LINQ expression predicates for a ThueDatMatNuocDTO search from whichever properties
 * of this model hold a value. The DON_GIA_THUE, DIEN_TICH and THOI_GIAN_THUE pairs give inclusive
 * bounds. The code fields and HINH_THUC_TRA_TIEN give exact matches, while VI_TRI and NOI_DUNG
 * give substring matches. Properties that are null or blank add no predicate, nor do ID and
 * LOAI_KHUNG_GIA when they are 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ThueDatMatNuocAdvanceSearch : IAdvanceSearch<ThueDatMatNuocDTO> {

		public int? ID { get; set; }

        public int? LOAI_KHUNG_GIA { get; set; }
        
		public string VI_TRI { get; set; }

		public int? GIA_HO_TRO_TU { get; set; }

		public int? GIA_HO_TRO_DEN { get; set; }

		public int? TONG_TIEN_THUE_TU { get; set; }

		public int? TONG_TIEN_THUE_DEN { get; set; }

		public int? DON_GIA_THUE_TU { get; set; }

		public int? DON_GIA_THUE_DEN { get; set; }

		public int? TY_LE_TU { get; set; }

		public int? TY_LE_DEN { get; set; }

		public int? DIEN_TICH_TU { get; set; }

		public int? DIEN_TICH_DEN { get; set; }

        public string MA_TINH { get; set; }
		
		public string MA_HUYEN { get; set; }
		
		public string MA_XA { get; set; }
		
		public string NOI_DUNG { get; set; }
        
		public int? HINH_THUC_TRA_TIEN { get; set; }

		public decimal? THOI_GIAN_THUE_TU { get; set; }

		public decimal? THOI_GIAN_THUE_DEN { get; set; }

		public List<Expression<Func<ThueDatMatNuocDTO, bool>>> GetPredicates()
        {
            
            var predicates = new List<Expression<Func<ThueDatMatNuocDTO, bool>>>();
            // Because ID is nullable, null + "" yields "", so the outer check skips a null ID and
            // the inner check skips 0; ID = 7 adds x.BANGGIA_QUYETDINH_ID == 7.
            if ((ID + "") != "")
            {
                if ((ID + "") != "0")
                {
                    predicates.Add(x => x.BANGGIA_QUYETDINH_ID == ID);
                }
            }
			
			// Zero counts as no selection here, just as it does for ID.
			if (LOAI_KHUNG_GIA != null && LOAI_KHUNG_GIA != 0)
            {
                predicates.Add(x => x.LOAI_KHUNG_GIA == LOAI_KHUNG_GIA);
            }
			
			// The value "0" is treated as unset. Both sides are lowercased so the match ignores
			// case: "Song" finds "ben song 2". Appending "" to x.VI_TRI turns a null column into
			// an empty string before ToLower is called.
			if ((VI_TRI + "") != "")
            {
                if ((VI_TRI + "") != "0")
                {
                    predicates.Add(x => (x.VI_TRI + "").ToLower().IndexOf(VI_TRI.ToLower()) >= 0);
                }
            }
            
           
			
			if(DON_GIA_THUE_TU!=null)
			{
				predicates.Add(x => x.DON_GIA_THUE >= DON_GIA_THUE_TU);
			}
			
			if(DON_GIA_THUE_DEN!=null)
			{
				predicates.Add(x => x.DON_GIA_THUE <= DON_GIA_THUE_DEN);
			}
			
			if(DIEN_TICH_TU!=null)
			{
				predicates.Add(x => x.DIEN_TICH >= DIEN_TICH_TU);
			}
			
			if(DIEN_TICH_DEN!=null)
			{
				predicates.Add(x => x.DIEN_TICH <= DIEN_TICH_DEN);
			}
			
			if (!string.IsNullOrWhiteSpace(MA_HUYEN))
			{
				predicates.Add(x => x.MA_HUYEN == MA_HUYEN);
			}

			if (!string.IsNullOrWhiteSpace(MA_XA))
			{
				predicates.Add(x => x.MA_XA == MA_XA);
			}

			if (!string.IsNullOrWhiteSpace(MA_TINH))
			{
				predicates.Add(x => x.MA_TINH == MA_TINH);
			}		
			
			// The trim runs inside the lambda, when the predicate is evaluated. A whitespace-only
			// value passes IsNullOrEmpty and trims to an empty string, which String.Contains finds
			// in every string.
			if (!string.IsNullOrEmpty(NOI_DUNG))
			{
				predicates.Add(x => x.NOI_DUNG.Contains(NOI_DUNG.Trim()));
			}

			if (HINH_THUC_TRA_TIEN != null)
			{
				predicates.Add(x => x.HINH_THUC_TRA_TIEN == HINH_THUC_TRA_TIEN);
			}

			if (THOI_GIAN_THUE_TU != null)
			{
				predicates.Add(x => x.THOI_GIAN_THUE >= THOI_GIAN_THUE_TU);
			}

			if (THOI_GIAN_THUE_DEN != null)
			{
				predicates.Add(x => x.THOI_GIAN_THUE <= THOI_GIAN_THUE_DEN);
			}
            return predicates;
        }
    }
}
