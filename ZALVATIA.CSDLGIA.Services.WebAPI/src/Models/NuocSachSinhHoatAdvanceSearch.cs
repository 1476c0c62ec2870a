/*
 * Builds LINQ filters over NuocSachSinhHoatDTO rows from a search form, one predicate per set
 * value. The decision ID, status and the three usage IDs match exactly. Validity dates and unit
 * price are inclusive bounds, and the area code, supply unit and supply area match as substrings.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class NuocSachSinhHoatAdvanceSearch : IAdvanceSearch<NuocSachSinhHoatDTO>
    {
        public int ID { get; set; }
        public string LOAI_DICH_VU { get; set; }

        public string SO_QUYET_DINH { get; set; }

        public int? MUCDICH_SUDUNG_ID { get; set; }

        public int? DOITUONG_SUDUNG_ID { get; set; }

        public int? DINHMUC_SUDUNG_ID { get; set; }

        public int? TRANG_THAI { get; set; }
        public DateTime? NGAYTAO { get; set; }

        public DateTime? HIEU_LUC_TU { get; set; }

        public string MA_DIA_BAN { get; set; }
        public string MA_TINH { get; set; }
        public string MA_HUYEN { get; set; }
        public string MA_XA { get; set; }
        public DateTime? HIEU_LUC_DEN { get; set; }

        public decimal? DON_GIA_TU { get; set; }

        public decimal? DON_GIA_DEN { get; set; }

        public string DON_VI_CAP_NUOC { get; set; }

        public string KHU_VUC_CAP_NUOC { get; set; }

        /// <summary>
        /// ID is compared with BANGGIA_QUYETDINH_ID. Because an int's text is never empty, the
        /// filter is skipped only at 0.
        /// </summary>
        public List<Expression<Func<NuocSachSinhHoatDTO, bool>>> GetPredicates()
        {
            List<Expression<Func<NuocSachSinhHoatDTO, bool>>> predicates = new List<Expression<Func<NuocSachSinhHoatDTO, bool>>>();
            if ((ID.ToString() ?? "") != "")
            {
                if ((ID.ToString() ?? "") != "0")
                {
                    predicates.Add(x => x.BANGGIA_QUYETDINH_ID == ID);
                }
            }
            // A row passes only if its whole validity period lies inside the given dates, with
            // both ends inclusive.
            if (HIEU_LUC_DEN.HasValue)
            {
                predicates.Add(x => x.HIEU_LUC_DEN <= HIEU_LUC_DEN);
            }
            
            if (HIEU_LUC_TU.HasValue)
            {
                predicates.Add(x => x.HIEU_LUC_TU >= HIEU_LUC_TU);
            }

            // TRANG_THAI and the three usage IDs are int?, so 0 is a real filter value here,
            // unlike ID.
            if (TRANG_THAI.HasValue)
            {
                predicates.Add(x => x.TRANG_THAI == TRANG_THAI);
            }
            if(!string.IsNullOrWhiteSpace(MA_DIA_BAN))
            {
                
                // Whitespace-only area codes are ignored. Contains is a case-sensitive substring
                // match.
                predicates.Add(x => x.MA_DIA_BAN.Contains( MA_DIA_BAN));
            }
            if (DON_GIA_TU.HasValue)
            {
                predicates.Add(x => x.DON_GIA >= DON_GIA_TU);
            }
            if (DON_GIA_DEN.HasValue)
            {
                predicates.Add(x => x.DON_GIA <= DON_GIA_DEN);
            }
            if (DOITUONG_SUDUNG_ID.HasValue)
            {
                predicates.Add(x => x.DOITUONG_SUDUNG_ID == DOITUONG_SUDUNG_ID);
            }
            if (DINHMUC_SUDUNG_ID.HasValue)
            {
                predicates.Add(x => x.DINHMUC_SUDUNG_ID == DINHMUC_SUDUNG_ID);
            }
            if (MUCDICH_SUDUNG_ID.HasValue)
            {
                predicates.Add(x => x.MUCDICH_SUDUNG_ID == MUCDICH_SUDUNG_ID);
            }
            // IsNullOrEmpty lets a whitespace-only value through. Trim then turns it into "", and
            // Contains("") is true for any non-null column, so such input narrows nothing. Input "
            // Ha  " is searched as "Ha".
            if (!string.IsNullOrEmpty(KHU_VUC_CAP_NUOC))
            {
                predicates.Add(x => x.KHU_VUC_CAP_NUOC.Contains(KHU_VUC_CAP_NUOC.Trim()));
            }
            if (!string.IsNullOrEmpty(DON_VI_CAP_NUOC))
            {
                predicates.Add(x => x.DON_VI_CAP_NUOC.Contains(DON_VI_CAP_NUOC.Trim()));
            }
            return predicates;
        }
    }
}
