/*
 * Serializable record with number, name, validity dates, status, creator, replacement data and
 * file fields, plus a list of FileHSVBQLNNDTO items; a Select2 option type carries TRANGTHAI and
 * HSVB_TTBS so a picked option keeps those values.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// Options carry TRANGTHAI and HSVB_TTBS beside the base fields, so callers can read them from
    /// a selected option.
    /// </summary>
    public class HoSoVanBanQLNNDTOSelect : Select2Item<int>
    {
        public  int? TRANGTHAI { set; get; }

        public int? HSVB_TTBS { set; get; }
    }

    [Serializable]
    [DataContract]
    public class HoSoVanBanQLNNDTO
    {
        [DataMember]
        public int Id { get; set; }

        // 1 Văn bản QPPL
        // 2 Văn bản CT
        [DataMember]
        public int? LOAI_HSVB { get; set; }

        [DataMember]
        public string SO_HSVB { get; set; }

        [DataMember]
        public string TEN_HSVB { get; set; }

        [DataMember]
        public DateTime? HIEULUC_TUNGAY { get; set; }

        [DataMember]
        public DateTime? HIEULUC_DENNGAY { get; set; }

        [DataMember]
        public int? STT { get; set; }

        [DataMember]
        public int? TRANGTHAI { get; set; }

        [DataMember]
        public string RefTitleOfTRANGTHAI { get; set; }

        [DataMember]
        public int? NGUOITAO_ID { get; set; }

        [DataMember]
        public string TEN_NGUOI_TAO { get; set; }

        [DataMember]
        public DateTime? NGAYTAO { get; set; }

        [DataMember]
        public int? HSVB_TTBS { get; set; }

        // Loại quyết định (Khi loại văn bản = HSVB_QPPL)
        [DataMember]
        public int? LOAI_QUYET_DINH { get; set; }

        [DataMember]
        public string TEN_HSVB_THAYTHE { get; set; }

        /// <summary>
        /// Non-nullable int, so it reads 0 unless set.
        /// </summary>
        [DataMember]
        public int isCapNhat { get; set; }

        [DataMember]
        public string FILE_NAME { get; set; }

        /// <summary>
        /// File contents held as a string, next to FILE_NAME and FILE_CHANGED.
        /// </summary>
        [DataMember]
        public string FILE_DATA { get; set; }

        /// <summary>
        /// Nullable bool, so it has three states: null, false and true.
        /// </summary>
        [DataMember]
        public bool? FILE_CHANGED { get; set; }

        [DataMember]
        public bool? CON_HIEU_LUC { get; set; }

        /// <summary>
        /// Has no initializer, so it is null unless a caller assigns it.
        /// </summary>
        [DataMember]
        public List<FileHSVBQLNNDTO> ListFileHSVB { get; set; }
    }
}
