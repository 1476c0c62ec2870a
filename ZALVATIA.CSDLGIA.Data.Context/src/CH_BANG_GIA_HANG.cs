/*
 * One row of a CH_BANG_GIA, with a Guid id, an optional parent row id and order number, and
 * collections of cell data and configured data.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;
    using System.Collections.Generic;

    public class CH_BANG_GIA_HANG
    {
        /// <summary>
        /// The two collections start as empty HashSets, so data can be attached to a new row
        /// directly.
        /// </summary>
        public CH_BANG_GIA_HANG()
        {
            this.CH_BANG_GIA_HANG_DULIEU = new HashSet<CH_BANG_GIA_HANG_DULIEU>();
            this.D_DULIEU_BANGGIA_CAUHINH = new HashSet<D_DULIEU_BANGGIA_CAUHINH>();
        }

        public System.Guid BANG_GIA_HANG_ID { get; set; }
        public Nullable<int> CH_BANG_GIA_ID { get; set; }
        /// <summary>
        /// This has the same Guid type as BANG_GIA_HANG_ID, so a row can name another row. The
        /// class declares no parent reference for it.
        /// </summary>
        public Nullable<System.Guid> BANG_GIA_HANG_CHA_ID { get; set; }
        public string MA_DIA_BAN { get; set; }
        public Nullable<int> STT { get; set; }
        public Nullable<bool> LA_CHA { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual CH_BANG_GIA CH_BANG_GIA { get; set; }
        public virtual ICollection<CH_BANG_GIA_HANG_DULIEU> CH_BANG_GIA_HANG_DULIEU { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_CAUHINH> D_DULIEU_BANGGIA_CAUHINH { get; set; }
    }
}
