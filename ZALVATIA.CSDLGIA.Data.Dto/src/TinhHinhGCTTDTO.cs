/*
 * Receives a TinhHinhGCTT report: name, file code, status, owning unit and field, validity window,
 * month and year, creator, sender and send time, creation method and a transfer status. An
 * imported file travels as TEN_FILE_IMPORT plus DATA_FILE_IMPORT, with FILE_CHANGED_IMPORT beside
 * them. Attachments go in listFileBC as FileDTO entries and BCLoaiHangHoaDTO entries go in
 * listLoaiHangHoa; both lists are null unless assigned.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using ZALVATIA.CSDLGIA.Data.Context.Commons.BaoCaoTinhHinhGCTT;
using ZALVATIA.CSDLGIA.Data.Context;
namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// dto nhận dữ liệu
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class TinhHinhGCTTDTO
    {
        [DataMember]
        public int Id { set; get; }
        [DataMember]
        public string TEN_BAO_CAO { get; set; }
        [DataMember]
        public string KY_HIEU_TEP { set; get; }
        [DataMember]
        public int? TRANG_THAI { set; get; }
        [DataMember]
        public int? DON_VI_ID { set; get; }
        [DataMember]
        public string MA_LINHVUC_CHUYENNGANH { get; set; }
        [DataMember]
        public DateTime? HIEU_LUC_TU { set; get; }
        [DataMember]
        public DateTime? HIEU_LUC_DEN { set; get; }
        [DataMember]
        public string TEN_FILE { set; get; }
        [DataMember]
        public string TEN_FILE_IMPORT { set; get; }
        [DataMember]
        public string DATA_FILE_IMPORT { get; set; }
        /// <summary>
        /// Nullable bool: null, false and true are three separate states.
        /// </summary>
        [DataMember]
        public bool? FILE_CHANGED_IMPORT { set; get; }
        [DataMember]
        public int? NGUOI_TAO { set; get; }
        [DataMember]
        public DateTime? NGAY_TAO { set; get; }
        [DataMember]
        public int? NAM { set; get; }
        [DataMember]
        public int? BANG_GIA_THANG { get; set; }
        [DataMember]
        public int? NGUOI_GUI { set; get; }
        [DataMember]
        public DateTime? NGAY_GUI { set; get; }
        [DataMember]
        public int? HINH_THUC_TAO { set; get; }
        [DataMember]
        public List<BCLoaiHangHoaDTO> listLoaiHangHoa { set; get; }
        /// <summary>
        /// Entries are FileDTO, which carries its own BC_TINHHINH_GCTT_ID and BC_FILE_ID.
        /// </summary>
        [DataMember]
        public List<FileDTO> listFileBC { set; get; }
        [DataMember]
        public int? TRANG_THAI_TRUYEN_NHAN { set; get; }
    }
}
