/*
 * Select2Item keyed by Guid, with a nullable TRANGTHAI and a LOAI_DICH_VU string.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class NhomBangGiaDTOSelect : Select2Item<Guid>
    {
        public int? TRANGTHAI { get; set; }
        public string LOAI_DICH_VU { get; set; }
    }
}
