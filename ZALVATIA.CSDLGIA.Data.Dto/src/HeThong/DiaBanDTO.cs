/*
 * Defines two DiaBan shapes. DiaBanDTO is a data contract with codes, names, parent code and name,
 * Cap, SoCon and a nullable TuNgay/DenNgay date pair. DiaBanSelect extends Select2Item with string
 * keys and adds only the parent code and Cap.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.Runtime.Serialization;
namespace ZALVATIA.CSDLGIA.Data.Dto.HeThong
{
    [DataContract, Serializable]
    public class DiaBanDTO
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string MaDiaBan { get; set; }

        [DataMember]
        public string MaDiaBanCha { get; set; }

        [DataMember]
        public string TenDiaBan { get; set; }

        [DataMember]
        public string TenDiaBanCha { get; set; }

        [DataMember]
        public string TenVietTat { get; set; }

        [DataMember]
        public string MaPhanCap { get; set; }

        [DataMember]
        public string MaTinh { get; set; }

        [DataMember]
        public string MaHuyen { get; set; }

        [DataMember]
        public string MaXa { get; set; }

        /// <summary>
        /// Cap is decimal? here and in DiaBanSelect, so values copy between the two without
        /// conversion.
        /// </summary>
        [DataMember]
        public decimal? Cap { get; set; }

        [DataMember]
        public int? SoCon { get; set; }

        [DataMember]
        public DateTime? TuNgay { get; set; }

        [DataMember]
        public DateTime? DenNgay { get; set; }

    }
    public class DiaBanSelect : Select2Item<string>
    {
        public string MaDiaBanCha { get; set; }

        public decimal? Cap { get; set; }
    }
}
