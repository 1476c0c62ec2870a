/*
 * Data-contract record carrying NguoiTaoId beside a NguoiTao string and TrangThai beside
 * TenTrangThai, as separate auto-properties that nothing here keeps consistent.
 */
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    [Serializable]
    [DataContract]
    public partial class KieuLoaiDTO
    {
        [DataMember]
        public int KIEU_LOAI_ID { get; set; }
        [DataMember]
        public int? TrangThai { get; set; }
        [DataMember]
        public string NguoiTao { get; set; }
        [DataMember]
        public string MaKieuLoai { get; set; }
        [DataMember]
        public string TenKieuLoai { get; set; }
        [DataMember]
        public DateTime? NgayTao { get; set; }
        [DataMember]
        public int? NguoiTaoId { get; set; }
        [DataMember]
        public string MoTa { get; set; }
        [DataMember]
        public string TenTrangThai { get; set; }
        /// <summary>
        /// NhanHieuId is a string, not an int like the other id properties, and is paired with
        /// TenNhanHieu.
        /// </summary>
        [DataMember]
        public string NhanHieuId { get; set; }
        [DataMember]
        public string TenNhanHieu { get; set; }
    }
}
