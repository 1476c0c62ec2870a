/*
 * Extends Select2Item<int> with TRANGTHAI and a nullable Guid NHOM_DAT_ID.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class LoaiDatKGDTOSelect : Select2Item<int>
    {
        public int? TRANGTHAI { get; set; }
        public Guid? NHOM_DAT_ID { get; set; }
    }
}
