/*
 * Holds two Select2Item<int> subclasses and a data-contract DTO. DanhMucDTOSelect carries a whole
 * DanhMucDTO in cDanhMuc next to its own ComponentName, while SanPhamDichVuDTOSelect only adds a
 * nullable int status. In the DTO, ID is the key; LOAI_DICHVU_ID, MA_DANHMUC and TEN_DANHMUC are
 * required and capped, and URL and COMPONENT_NAME are only capped.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using ZALVATIA.CSDLGIA.Data.Dto.Common;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    #region DTOSelect
    public class DanhMucDTOSelect : Select2Item<int>
    {
        public DanhMucDTO cDanhMuc { get; set; }

        /// <summary>
        /// Separate from cDanhMuc.COMPONENT_NAME; nothing here copies one into the other.
        /// </summary>
        public string ComponentName { set; get; }
    }
    public class SanPhamDichVuDTOSelect : Select2Item<int>
    {
        public int? TRANG_THAI { set; get; }
    }
    #endregion
    #region DTODanhMuc
    [Serializable, DataContract]
    public class DanhMucDTO
    {
        [DataMember, Key, Required]
        public int ID { get; set; }

        [DataMember, Required, MaxLength(10)]
        public string LOAI_DICHVU_ID { get; set; }

        [DataMember]
        public string RefTitleOfLOAI_DICHVU_ID { get; set; }

        [DataMember, Required, MaxLength(50)]
        public string MA_DANHMUC { get; set; }

        [DataMember, Required, MaxLength(200)]
        public string TEN_DANHMUC { get; set; }

        [DataMember]
        public int? STT { get; set; }

        [DataMember, MaxLength(1000)]
        public string URL { get; set; }


        [DataMember, MaxLength(50)]
        public string COMPONENT_NAME { get; set; }

        [DataMember]
        public bool? COMPONENT_ONLY { get; set; }

        [DataMember]
        public int? NGUOITAO_ID { get; set; }

        [DataMember]
        public string TEN_NGUOI_TAO { get; set; }

        [DataMember]
        public DateTime? NGAYTAO { get; set; }

        /// <summary>
        /// A nullable Id sits beside the key ID, and the two are independent properties.
        /// </summary>
        [DataMember]
        public int? Id { get; set; }

        [DataMember]
        public int? TRANG_THAI { get; set; }


    }
    #endregion
}
