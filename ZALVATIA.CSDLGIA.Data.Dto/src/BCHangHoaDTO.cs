/*
 * Holds ids, current and earlier price figures, per-district minimum prices and two display names
 * for one goods line. LOAI_GIA_ID and NGUON_THONG_TIN are the only inputs to those names: each
 * getter passes the id to a lookup class and returns what it gives. Nothing is cached, so changing
 * an id changes the name on the next read.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using ZALVATIA.CSDLGIA.Data.Context.Commons.BaoCaoTinhHinhGCTT;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// Goods line used while building a market price report. Its two name properties are computed
    /// and ignore any assigned value.
    /// </summary>
    [Serializable]
    [DataContract]
    public class BCHangHoaDTO
    {
        #region FIELDS

        [DataMember]
        public int? BC_BANG_GIA_ID { get; set; }
        [DataMember]
        public int? BC_TINHHINH_GCTT_ID { get; set; }
        [DataMember]
        public int? BC_HANG_HOA_ID { get; set; }
        [DataMember]
        public string BC_MA_HANG_HOA { get; set; }
        [DataMember]
        public string BC_TEN_HANG_HOA { get; set; }
        [DataMember]
        public int? BC_LOAI_HANG_HOA_ID { get; set; }
        [DataMember]
        public int? DON_VI_TINH_ID { get; set; }
        [DataMember]
        public string DD_KINHTE_QUYCACH { get; set; }
        [DataMember]
        public int? CAP { get; set; }
        [DataMember]
        public int? LOAI_GIA_ID { get; set; }
        [DataMember]
        public decimal? GIA_KY_TRUOC { get; set; }
        [DataMember]
        public decimal? GIA_KY_SAU { get; set; }
        [DataMember]
        public decimal? GIA_KY_TRUOC_CU { get; set; }
        [DataMember]
        public decimal? GIA_KY_SAU_CU { get; set; }
        [DataMember]
        public decimal? GIA_KY_TRUOC_TB { get; set; }
        [DataMember]
        public decimal? GIA_KY_SAU_TB { get; set; }
        [DataMember]
        public decimal? MUC_TANG { get; set; }
        [DataMember]
        public decimal? TY_LE_TANG { get; set; }
        [DataMember]
        public int? NGUON_THONG_TIN { get; set; }
        [DataMember]
        public String STT { get; set; }
        [DataMember]
        public string TEN_DON_VI_TINH { get; set; }
        /// <summary>
        /// Derived from LOAI_GIA_ID. It returns null when the id is absent, and it ignores any assigned
        /// value, so deserialisation cannot set it.
        /// </summary>
        [DataMember]
        public string TEN_LOAI_GIA {
            get {
                if(this.LOAI_GIA_ID.HasValue)
                {
                    return LoaiGia.GetTenLoaiGia(this.LOAI_GIA_ID.Value);
                }
                return null;
            }
            // The empty private setter gives DataContractSerializer the set accessor it requires
            // for a [DataMember] property, while discarding any value read from the stream.
            private set { }
        }
        /// <summary>
        /// Same pattern as TEN_LOAI_GIA, reading NGUON_THONG_TIN through
        /// NguonThongTin.GetTenNguonThongTin. A null id returns null without calling the lookup.
        /// </summary>
        [DataMember]
        public string TEN_NGUON_THONG_TIN {
            get {
                if (this.NGUON_THONG_TIN.HasValue)
                {
                    return NguonThongTin.GetTenNguonThongTin(this.NGUON_THONG_TIN.Value);
                }
                return null;
            }
            private set { }
        }
        [DataMember]
        public string GHI_CHU { get; set; }
        [DataMember]
        public string MA_TINH { get; set; }
        /// <summary>
        /// The four ...CacHuyenMin values are plain nullable figures with no link to GIA_KY_SAU or
        /// to each other, so each one must be set on its own.
        /// </summary>
        [DataMember]
        public Decimal? GiaBanBuonKySauCacHuyenMin { get; set; }
        [DataMember]
        public Decimal? GiaBanLeKySauCacHuyenMin { get; set; }
        [DataMember]
        public Decimal? GiaKeKhaiKySauCacHuyenMin { get; set; }
        [DataMember]
        public Decimal? GiaDangKyKySauCacHuyenMin { get; set; }
        #endregion
    }
}
