/*
 * Data-contract bag of report settings, all plain strings with no validation: names of the unit
 * and of its parent unit, paired title and name fields for three signers, a place name, and four
 * CanhLe values.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    #region DTO
    [Serializable, DataContract]
    public class ThamSoBaoCao
    {
        [DataMember]
        public string DonViCapTren { get; set; }

        [DataMember]
        public string TenDonVi { get; set; }

        [DataMember]
        public string ChucDanhNguoiLapBieu { get; set; }
        [DataMember]
        public string TenNguoiLapBieu { get; set; }

        [DataMember]
        public string ChucDanhKeToanTruong { get; set; }
        [DataMember]
        public string TenKeToanTruong { get; set; }


        [DataMember]
        public string ChucDanhThuTruongDonVi { get; set; }
        [DataMember]
        public string TenThuTruongDonVi { get; set; }
        [DataMember]
        public string DiaDanh { get; set; }

        /// <summary>
        /// The four CanhLe values are text rather than numbers, so a caller that needs a number
        /// must parse them, and any of them may be null.
        /// </summary>
        [DataMember]
        public string CanhLeTraiBaoCao { get; set; }

        [DataMember]
        public string CanhLePhaiBaoCao { get; set; }

        [DataMember]
        public string CanhLeTrenBaoCao { get; set; }

        [DataMember]
        public string CanhLeDuoiBaoCao { get; set; }

    }
    #endregion
}
