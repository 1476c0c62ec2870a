/*
 * Search filter for price table data: optional ids and area codes, plus ListParams, a list of
 * BangGiaCotDTO column descriptions that include search value fields.
 */
using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class BangGiaDuLieuSearchDTO
    {
        public int? ID { get; set; }

        public Guid? CH_NHOM_BANG_GIA_ID { get; set; }

        public int? CH_BANG_GIA_ID { get; set; }

        public string MA_TINH { get; set; }

        public string MA_HUYEN { get; set; }

        public string MA_XA { get; set; }


        public string LoaiDichVu { get; set; }

        public string MaDiaBan { get; set; }

        public List<BangGiaCotDTO> ListParams { get; set; }
    }
}
