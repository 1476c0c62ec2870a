/*
 * Option types for pickers: an int-keyed Select2 item whose text joins code and name, and a
 * Guid-keyed list item with a nullable parent Guid.
 */
using System;
using ZALVATIA.CSDLGIA.Data.Dto.Common;

namespace ZALVATIA.CSDLGIA.Data.Dto.HeThong
{
    public class DonViSelect2Item : Select2Item<int>
    {
        /// <summary>
        /// Computed on read: MaDonVi "01" and TenDonVi "X" give "01 - X"; a null part becomes
        /// empty.
        /// </summary>
        public override string text { get => MaDonVi + " - " + TenDonVi; }
        public string MaDonVi { get; set; }
        public string TenDonVi { get; set; }
    }
    public class DonViSelectItem : SelectListItem<Guid>
    {
        public Guid? DonViChaId { get; set; }
        public string MaDonVi { get; set; }
    }
}
