/*
 * Groups BangGiaDuLieuDTO entries under a named group (TEN_NHOM_DAT) with its order, creation date
 * and NHOM_BANG_GIA_ID. The list is null until assigned.
 */
using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class NhomDatBangGiaDTO
    {
        public string TEN_NHOM_DAT { get; set; }

        public int? STT { get; set; }

        public DateTime? NGAY_TAO { get; set; }

        public Guid? NHOM_BANG_GIA_ID { get; set; }

        public List<BangGiaDuLieuDTO> bangGiaDuLieus { get; set; }
    }
}
