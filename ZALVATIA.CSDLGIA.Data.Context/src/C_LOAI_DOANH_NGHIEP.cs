/*
 * Business type with a byte ID and a name, holding the C_DOANH_NGHIEP records linked to it.
 */
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_LOAI_DOANH_NGHIEP
    {
        public C_LOAI_DOANH_NGHIEP()
        {
            this.C_DOANH_NGHIEP = new HashSet<C_DOANH_NGHIEP>();
        }

        /// <summary>
        /// A byte id allows only 256 values, from 0 to 255.
        /// </summary>
        public byte ID { get; set; }
        public string TEN_LOAI_DOANH_NGHIEP { get; set; }

        public virtual ICollection<C_DOANH_NGHIEP> C_DOANH_NGHIEP { get; set; }
    }
}
