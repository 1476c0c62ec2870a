using System;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// Column definition of a price table. COT_CHA_ID points to a parent column's COT_ID, which
    /// allows nested headers.
    /// </summary>
    public class BangGiaCotDTO
    {
        public int BANG_GIA_COT_ID { get; set; }

        public int? CH_BANG_GIA_ID { get; set; }

        public Guid? COT_ID { get; set; }

        public Guid? COT_CHA_ID { get; set; }

        public int? TONG_SO_CON { get; set; }

        public int? HANG { get; set; }

        public Boolean? LA_CHA { get; set; }

        public string TEN_COT { get; set; }

        /// <summary>
        /// Single-value filter. The _TU and _DEN pair below holds a range filter instead.
        /// </summary>
        public string GIA_TRI_SEARCH { get; set; }

        public string GIA_TRI_SEARCH_TU { get; set; }

        public string GIA_TRI_SEARCH_DEN { get; set; }

        public string KIEU_GIA_TRI { get; set; }

        public string KIEU_SEARCH { get; set; }

        public string COMPONENT_NAME { get; set; }
    }
}
