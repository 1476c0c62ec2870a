/*
 * Turns the filled-in fields of this search model into a list of LINQ expression predicates over
 * TaiSanVoHinhDTO, one for each field that holds a value. Each _TU and _DEN pair gives inclusive
 * lower and upper bounds. The code fields give exact matches, and TEN_TAI_SAN gives a substring
 * match. Fields left null or blank, and an ID of 0, add nothing, so an empty search returns an
 * empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class TaiSanVoHinhAdvanceSearch : IAdvanceSearch<TaiSanVoHinhDTO> {

		public int ID { get; set; }

		public DateTime? NGAYTAO { get; set; }

		public string MA_DIA_BAN { get; set; }

		public int? LOAI_TAI_SAN_ID { get; set; }

		public int? NHOM_TAI_SAN_ID { get; set; }

		public string MA_LINHVUC_CHUYENNGANH { get; set; }

		public string TEN_TAI_SAN { get; set; }

		public decimal? NGUYEN_GIA_TU { get; set; }

		public decimal? NGUYEN_GIA_DEN { get; set; }

		public decimal? GIATRI_CONLAI_TU { get; set; }

		public decimal? GIATRI_CONLAI_DEN { get; set; }

		public int? NAM_TRICH_LAP_TU { get; set; }

		public int? NAM_TRICH_LAP_DEN { get; set; }

		public int? NAM_SU_DUNG_TU { get; set; }

		public int? NAM_SU_DUNG_DEN { get; set; }

		public int? CHATLUONG_CONLAI_TU { get; set; }

		public int? CHATLUONG_CONLAI_DEN { get; set; }

		public string MA_TINH { get; set; }

		public string MA_HUYEN { get; set; }

		public string MA_XA { get; set; }

		
		/// <summary>
		/// Each lambda captures this instance rather than a copy of the property, so the values are
		/// read when the expression is compiled or translated. Changing a property after this call
		/// changes what the returned predicates test. The list is returned as built, and nothing
		/// here combines its predicates.
		/// </summary>
		public List<Expression<Func<TaiSanVoHinhDTO, bool>>> GetPredicates()
        {
            
            var predicates = new List<Expression<Func<TaiSanVoHinhDTO, bool>>>();
            // ID is a non-nullable int, so ID + "" is never empty and only the inner check
            // matters, skipping the default 0; for example, ID = 12 adds x.BANGGIA_QUYETDINH_ID ==
            // 12.
            if ((ID + "") != "")
            {
                if ((ID + "") != "0")
                {
                    predicates.Add(x => x.BANGGIA_QUYETDINH_ID == ID);
                }
            }

			// IsNullOrEmpty, unlike the IsNullOrWhiteSpace checks on the code fields, lets a
			// whitespace-only name through, and the name is matched as a substring without
			// trimming.
			if (!string.IsNullOrEmpty(TEN_TAI_SAN))
			{
				predicates.Add(x => x.TEN_TAI_SAN.Contains( TEN_TAI_SAN));
			}

			if (!string.IsNullOrWhiteSpace(MA_LINHVUC_CHUYENNGANH))
			{
				predicates.Add(x => x.MA_LINHVUC_CHUYENNGANH == MA_LINHVUC_CHUYENNGANH);
			}
			if (LOAI_TAI_SAN_ID != null)
			{
				predicates.Add(x => x.LOAI_TAI_SAN_ID == LOAI_TAI_SAN_ID);
			}
			if (NHOM_TAI_SAN_ID != null)
			{
				predicates.Add(x => x.NHOM_TAI_SAN_ID == NHOM_TAI_SAN_ID);
			}

			// Each bound is added on its own and includes the bound itself: NGUYEN_GIA_TU = 100
			// with NGUYEN_GIA_DEN = 500 keeps 100 through 500, while a _TU above its _DEN leaves
			// no match.
			if (NGUYEN_GIA_TU != null)
			{
				predicates.Add(x => x.NGUYEN_GIA >= NGUYEN_GIA_TU);
			}

			if (NGUYEN_GIA_DEN != null)
			{
				predicates.Add(x => x.NGUYEN_GIA <= NGUYEN_GIA_DEN);
			}

			if (GIATRI_CONLAI_TU != null)
			{
				predicates.Add(x => x.GIATRI_CONLAI >= GIATRI_CONLAI_TU);
			}

			if (GIATRI_CONLAI_DEN != null)
			{
				predicates.Add(x => x.GIATRI_CONLAI <= GIATRI_CONLAI_DEN);
			}

			if (NAM_TRICH_LAP_TU != null)
			{
				predicates.Add(x => x.NAM_TRICH_LAP >= NAM_TRICH_LAP_TU);
			}

			if (NAM_TRICH_LAP_DEN != null)
			{
				predicates.Add(x => x.NAM_TRICH_LAP <= NAM_TRICH_LAP_DEN);
			}

			if (NAM_SU_DUNG_TU != null)
			{
				predicates.Add(x => x.NAM_SU_DUNG >= NAM_SU_DUNG_TU);
			}

			if (NAM_SU_DUNG_DEN != null)
			{
				predicates.Add(x => x.NAM_SU_DUNG <= NAM_SU_DUNG_DEN);
			}

			if (CHATLUONG_CONLAI_TU != null)
			{
				predicates.Add(x => x.CHATLUONG_CONLAI >= CHATLUONG_CONLAI_TU);
			}

			if (CHATLUONG_CONLAI_DEN != null)
			{
				predicates.Add(x => x.CHATLUONG_CONLAI <= CHATLUONG_CONLAI_DEN);
			}

			if (!string.IsNullOrWhiteSpace(MA_TINH))
			{
				predicates.Add(x => x.MA_TINH == MA_TINH);
			}

			if (!string.IsNullOrWhiteSpace(MA_HUYEN))
			{
				predicates.Add(x => x.MA_HUYEN == MA_HUYEN);
			}
			if (!string.IsNullOrWhiteSpace(MA_XA))
			{
				predicates.Add(x => x.MA_XA == MA_XA);
			}
			return predicates;
        }
    }
}
