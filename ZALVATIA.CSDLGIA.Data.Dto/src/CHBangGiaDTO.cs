/*
 * Carries one CHBangGiaDTO record between layers: identifiers, location codes and names, status,
 * FORM_NHAP_ID and DON_VI_TINH_ID references, plus column trees and data rows. CHBangGiaDTOSelect
 * is a lighter list item that adds TRANG_THAI and MA_TINH to the Common.Select2Item<int> base.
 * CHBangGiaDTO is a data contract, so DataContractSerializer writes only its properties marked
 * [DataMember].
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class CHBangGiaDTOSelect : Common.Select2Item<int>
    {
        public Nullable<int> TRANG_THAI { get; set; }
        public string MA_TINH { get; set; }
    }

    [Serializable]
    [DataContract]
    public class CHBangGiaDTO
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int CH_BANG_GIA_ID { get; set; }

        [DataMember]
        public string MA_BANG_GIA { get; set; }

        [DataMember]
        public string TEN_BANG_GIA { get; set; }

        [DataMember]
        public Nullable<int> FORM_NHAP_ID { get; set; }

        [DataMember]
        public string TEN_FORM_NHAP { get; set; }

        [DataMember]
        public string TEN_TINH { get; set; }

        [DataMember]
        public string TEN_HUYEN { get; set; }

        [DataMember]
        public string TEN_XA { get; set; }

        [DataMember]
        public Nullable<int> TRANG_THAI { get; set; }
        
        [DataMember]
        public Nullable<int> VI_TRI { get; set; }

        [DataMember]
        public string MA_TINH { get; set; }

        [DataMember]
        public string MA_HUYEN { get; set; }

        [DataMember]
        public string MA_XA { get; set; }

        [DataMember]
        public string MA_DIA_BAN { get; set; }

        [DataMember]
        public Nullable<int> DON_VI_TINH_ID { get; set; }

        [DataMember]
        public Nullable<int> NGUOI_TAO { get; set; }

        [DataMember]
        public Nullable<DateTime> NGAY_TAO { get; set; }

        [DataMember]
        public Nullable<bool> GROUP_COT { get; set; }

        [DataMember]
        public Nullable<Guid> NHOM_BANG_GIA_ID { get; set; }

        [DataMember]
        public string LOAI_DICH_VU { get; set; }

        [DataMember]
        public Nullable<int> LOAI_DAT_ID { get; set; }

        /// <summary>
        /// Holds column keys as Guids, while the CotTreeNodeDataDTO lists below key their nodes by
        /// string, so matching a Guid here against a node key needs a conversion.
        /// </summary>
        [DataMember]
        public List<Guid> ListMaCotHienThi { get; set; }

        /// <summary>
        /// Each CotTreeNodeDataDTO may carry its own children list, so this list and ListCotHienThi
        /// hold whole column trees rather than flat column sets, and code that walks them must
        /// recurse.
        /// </summary>
        [DataMember]
        public List<CotTreeNodeDataDTO> ListCotGiaTri { get; set; }
        [DataMember]
        public List<CotTreeNodeDataDTO> ListCotHienThi { get; set; }
        [DataMember]
        public List<DongDataDTO> ListData { get; set; }
        [DataMember]
        public DongDataDTO TemData { get; set; }

        [DataMember]
        public Nullable<bool> LA_TRA_CUU { get; set; }
        [DataMember]
        public Nullable<bool> isDataNhapLieu { get; set; }
    }
}
