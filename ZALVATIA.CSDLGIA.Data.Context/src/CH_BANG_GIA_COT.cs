/*
 * Links one CH_BANG_GIA to one CH_COT column by holding both keys and both references, plus
 * settings for that column in that table.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;

    public class CH_BANG_GIA_COT
    {
        public int CH_BANG_GIA_COT_ID { get; set; }
        public Nullable<int> CH_BANG_GIA_ID { get; set; }
        public Nullable<System.Guid> COT_ID { get; set; }
        public Nullable<int> GP_UNITPRICE_ID { get; set; }
        public Nullable<int> CREATED_BY { get; set; }
        public Nullable<System.DateTime> CREATE_DATE { get; set; }
        public Nullable<System.Guid> ID { get; set; }
        public Nullable<int> LA_DIEU_KIEN_GIA { get; set; }
        public Nullable<int> LA_HIEN_THI { get; set; }
        public Nullable<int> SORT_ORDER { get; set; }
        /// <summary>
        /// TEN_COT and KIEU_COT are stored here apart from the CH_COT fields of similar name.
        /// Changing one does not change the other.
        /// </summary>
        public string TEN_COT { get; set; }
        public string KIEU_COT { get; set; }

        public virtual CH_BANG_GIA CH_BANG_GIA { get; set; }
        public virtual CH_COT CH_COT { get; set; }
    }
}
