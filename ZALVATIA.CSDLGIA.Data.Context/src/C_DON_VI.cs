/*
 * Describes one unit with codes, address, level and validity dates, and links it to an area and to
 * other C_DON_VI records.
 */
using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public partial class C_DON_VI
    {
        /// <summary>
        /// C_DON_VI1 starts as an empty set, so units can be added to it directly.
        /// </summary>
        public C_DON_VI()
        {
            this.C_DON_VI1 = new HashSet<C_DON_VI>();
        }

        public int DON_VI_ID { get; set; }
        public string MA_DON_VI { get; set; }
        public string TEN_DON_VI { get; set; }
        public Nullable<int> DON_VI_CHA_ID { get; set; }
        public string MA_DON_VI_CHA { get; set; }
        public string MA_PHAN_CAP { get; set; }
        public string DIA_CHI { get; set; }
        public Nullable<int> CAP { get; set; }
        public Nullable<System.DateTime> AP_DUNG_TU { get; set; }
        public Nullable<System.DateTime> AP_DUNG_DEN { get; set; }
        public string MA_DIA_BAN { get; set; }
        public Nullable<bool> LA_QUAN_LY { get; set; }

        public virtual C_DIA_BAN C_DIA_BAN { get; set; }
        /// <summary>
        /// The type points to itself twice, as one C_DON_VI2 and as a C_DON_VI1 collection, so
        /// units can form a chain or tree.
        /// </summary>
        public virtual C_DON_VI C_DON_VI2 { get; set; }
        public virtual ICollection<C_DON_VI> C_DON_VI1 { get; set; }
    }
}
