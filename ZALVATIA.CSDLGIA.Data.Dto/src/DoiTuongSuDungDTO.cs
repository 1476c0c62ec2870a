/*
 * Data-contract DTO for one record: a non-nullable int id, three free-text strings with no length
 * limits, a nullable int status, a creation date and the creator's name as text.
 */
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    #region DTO
    [Serializable, DataContract]
    public class DoiTuongSuDungDTO
    {
        [DataMember]
        public int DOITUONG_SUDUNG_ID { get; set; }

        [DataMember]
        public string TEN_DOI_TUONG { set; get; }

        [DataMember]
        public string MA_DOI_TUONG { set; get; }

        [DataMember]
        public string MO_TA { set; get; }

        [DataMember]
        public int? TRANG_THAI { set; get; }

        [DataMember]
        public DateTime? NGAY_TAO { set; get; }

        [DataMember]
        public string TEN_NGUOI_TAO { set; get; }
    }
    #endregion
}
