/*
 * Holds five nullable decimal values for one row, plus two nullable ID fields and two references;
 * the IDs and references are independent properties, so setting one leaves the other as it was.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{

    public class CSTD_DU_LIEU_BANG_GIA
    {
        public int ID { get; set; }
        public int? BANG_GIA_ID { get; set; }
        public int? DM_CHI_SO_ID { get; set; }
        public decimal? KY_GOC_NAM { get; set; }
        public decimal? CUNG_THANG_NAM_TRUOC { get; set; }
        public decimal? THANG_12_NAM_TRUOC { get; set; }
        public decimal? THANG_TRUOC { get; set; }
        public decimal? BINH_QUAN_CUNG_KY { get; set; }

        public virtual CSTD_BANG_GIA CSTD_BANG_GIA { get; set; }
        public virtual CSTD_DM_CHI_SO CSTD_DM_CHI_SO { get; set; }
    }
}
