/*
 * Holds one row tied to a DULIEU_BANGGIA_ID, with optional decision links, three sets of price,
 * quantity and total values, item and address text, and two nested DiaBanSelect lists. No member
 * computes or checks anything, so each value stays exactly as the filling code set it. The type
 * carries DataMember marks but no DataContract, and DataContractSerializer therefore handles it as
 * a plain type, writing every public read-write property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class ThamDinhGiaDTO
    {
        /// <summary>
        /// ID
        /// </summary>
        [DataMember]
        public int ID
        {
            get;
            set;
        }
        /// <summary>
        /// iD bảng tham dịnh giá bảng dữ liệu giá
        /// </summary>
        [DataMember]
        public int DULIEU_BANGGIA_ID
        {
            get;
            set;
        }
        /// <summary>
        /// ID Bảng quyết định
        /// </summary>
        [DataMember]
        public int? BANGGIA_QUYETDINH_ID
        {
            get;
            set;
        }
        /// <summary>
        /// ID bảng tham đinh quyết định
        /// </summary>
        [DataMember]
        public int? BANGGIA_QUYETDINH_TDG_ID
        {
            get;
            set;
        }
        /// <summary>
        /// Người tạo
        /// </summary>
        [DataMember]
        public int? NGUOI_TAO
        {
            get;
            set;
        }
        /// <summary>
        /// Ngày tạo
        /// </summary>
        [DataMember]
        public DateTime? NGAY_TAO
        {
            get;
            set;
        }
        /// <summary>
        /// isError is a non-nullable bool and reads false unless set, while IS_DON_VI_NHAP is
        /// nullable and can also be unset.
        /// </summary>
        [DataMember]
        public bool isError { get; set; }
        [DataMember]
        public string message { get; set; }
        [DataMember]
        public decimal? DON_GIA { get; set; }
        [DataMember]
        public decimal? DON_GIA_TD { get; set; }
        [DataMember]
        public decimal? DON_GIA_TT { get; set; }
        /// <summary>
        /// Quantities are int? while prices and totals are decimal?, so a product that a caller
        /// forms is decimal? and is null when either side is null: SO_LUONG 3 times DON_GIA 1500.5
        /// gives 4501.5, but a null SO_LUONG gives null.
        /// </summary>
        [DataMember]
        public int? SO_LUONG { get; set; }
        [DataMember]
        public int? SO_LUONG_TD { get; set; }
        [DataMember]
        public int? SO_LUONG_TT { get; set; }
        [DataMember]
        public decimal? SO_TIEN_CHENH_LECH { get; set; }
        [DataMember]
        public bool? IS_DON_VI_NHAP { get; set; }
        [DataMember]
        public string TEN_TAI_SAN { get; set; }
        [DataMember]
        public string DACDIEM_KTKT { get; set; }
        [DataMember]
        public string XUAT_XU { get; set; }
        [DataMember]
        public string DON_VI_TINH { get; set; }
        [DataMember]
        public decimal? THANH_TIEN { get; set; }
        [DataMember]
        public decimal? THANH_TIEN_TD { get; set; }
        [DataMember]
        public decimal? THANH_TIEN_TT { get; set; }
        [DataMember]
        public string DIA_CHI { get; set; }
        [DataMember]
        public string XA_PHUONG { get; set; }
        [DataMember]
        public string TEN_XA_PHUONG { get; set; }
        [DataMember]
        public string QUAN_HUYEN { get; set; }
        [DataMember]
        public string TEN_QUAN_HUYEN { get; set; }
        [DataMember]
        public string TINH { get; set; }
        /// <summary>
        /// Huyens and Xas start as null, so code must assign a list before adding to or looping
        /// over either one.
        /// </summary>
        [DataMember]
        public List<DiaBanSelect> Huyens { get; set; }
        [DataMember]
        public List<DiaBanSelect> Xas { get; set; }
        [DataMember]
        public string DON_VI_TINH_BDS { get; set; }
    }
}
