/*
 * Derives from Select2Item<int>, adding a nullable TRANGTHAI and a nullable Guid NHOM_DAT_ID.
 */
namespace ZALVATIA.CSDLGIA.Data.Dto
{
    using ZALVATIA.CSDLGIA.Data.Dto.Common;
    using System;

    public class LoaiDatDTOSelect : Select2Item<int>
    {
        public int? TRANGTHAI { get; set; }
        public Guid? NHOM_DAT_ID { get; set; }
    }
}
