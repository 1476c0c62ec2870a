using System;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// Values to apply to the cells of one price table row (BANGGIA_HANG_ID) in an area
    /// (MA_DIA_BAN); the file name differs from BangGiaQuyetDinhDTO.cs only because MSBuild
    /// compares file names without case.
    /// </summary>
    public class BangGiaQuyetDinhDto
    {
        public string MA_DIA_BAN { get; set; }
        public int BANG_GIA_ID { get; set; }
        public Guid BANGGIA_HANG_ID { get; set; }
    }
}
