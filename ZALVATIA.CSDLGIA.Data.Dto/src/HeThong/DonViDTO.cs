/*
 * Serializable record of code strings, a name, level, parent links by id and by code, an
 * ApDungTu/ApDungDen date pair and a child count, plus one display string computed from the name
 * and a count.
 */
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto.HeThong
{
    [Serializable]
    [DataContract]
    public class DonViDTO
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string MaDonVi { get; set; }
        [DataMember]
        public string MaPhanCap { get; set; }
        [DataMember]
        public string TenDonVi { get; set; }
        [DataMember]
        public string DiaChi { get; set; }
        [DataMember]
        public int? Cap { get; set; }
        [DataMember]
        public int? DonViCha { get; set; }
        [DataMember]
        public string MoTa { get; set; }
        [DataMember]
        public string MaTinh { get; set; }
        [DataMember]
        public string MaQuanHuyen { get; set; }
        [DataMember]
        public string MaXaPhuong { get; set; }
        [DataMember]
        public string MaDonViCha { get; set; }
        [DataMember]
        public DateTime? ApDungTu { get; set; }
        [DataMember]
        public DateTime? ApDungDen { get; set; }
        [DataMember]
        public string MaDiaBan { get; set; }
        /// <summary>
        /// Plain int, so 0 when not filled in; no other member derives it.
        /// </summary>
        [DataMember]
        public int ChildrenCount { get; set; }
        /// <summary>
        /// Composed on each read: TenDonVi "A" with SoLuongToChuc 3 gives "A (3 cá nhân, tổ chức)",
        /// and a null TenDonVi gives " (3 cá nhân, tổ chức)".
        /// </summary>
        [DataMember]
        public string TenDonViDuocChon { get => TenDonVi + " (" + SoLuongToChuc + " cá nhân, tổ chức)"; set => value = TenDonVi; }  
        /// <summary>
        /// Has no DataMember, so it is left out of serialized output; its value reaches clients
        /// only through TenDonViDuocChon.
        /// </summary>
        public int SoLuongToChuc { get; set; }
    }
}
