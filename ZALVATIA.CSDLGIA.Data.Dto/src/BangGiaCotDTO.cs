/*
 * Column description for a price table, filled either by hand through the empty constructor or
 * from a CH_BANG_GIA_COT entity.
 */
using System;
using ZALVATIA.CSDLGIA.Data.Context;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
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

        public string GIA_TRI_SEARCH { get; set; }

        public string GIA_TRI_SEARCH_TU { get; set; }

        public string GIA_TRI_SEARCH_DEN { get; set; }

        public string KIEU_GIA_TRI { get; set; }

        public string KIEU_SEARCH { get; set; }

        public string COMPONENT_NAME { get; set; }

        public int? SORT_ORDER { get; set; }

        public string KIEU_COT { get; set; }

        public BangGiaCotDTO() { }

        /// <summary>
        /// Copies seven values from the entity, and COT_CHA_ID is null when the CH_COT navigation
        /// is null. The search fields, KIEU_GIA_TRI, KIEU_SEARCH, TONG_SO_CON, HANG, LA_CHA and
        /// COMPONENT_NAME stay null. A null cot throws NullReferenceException.
        /// </summary>
        public BangGiaCotDTO(CH_BANG_GIA_COT cot)
        {
            BANG_GIA_COT_ID = cot.CH_BANG_GIA_COT_ID;
            CH_BANG_GIA_ID = cot.CH_BANG_GIA_ID;
            COT_ID = cot.ID;
            COT_CHA_ID = cot.CH_COT?.COT_CHA_ID;
            SORT_ORDER = cot.SORT_ORDER;
            TEN_COT = cot.TEN_COT;
            KIEU_COT = cot.KIEU_COT;
        }
    }
}
