/*
 * Carries one CSGTieuDung price table for a month and year, with status, unit, user, creation
 * time, file name, data rows, report files, and an imported file's name and content. IsReference =
 * true makes DataContractSerializer preserve object identity, so a shared object is written once.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
namespace ZALVATIA.CSDLGIA.Data.Dto
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class CSGTieuDungDTO
    {
        [DataMember]
        public int Id { set; get; }
        [DataMember]
        public int? BANG_GIA_THANG { get; set; }
        [DataMember]
        public int? NAM { get; set; }
        [DataMember]
        public int? TRANG_THAI { set; get; }
        [DataMember]
        public int? DON_VI_ID { set; get; }
        [DataMember]
        public int? USER_ID { set; get; }
        [DataMember]
        public DateTime? NGAY_TAO { set; get; }
        [DataMember]
        public string TEN_FILE { set; get; }
        /// <summary>
        /// listDuLieuBangGia and listFileBC stay null until assigned, so code reading them must
        /// check for null first.
        /// </summary>
        [DataMember]
        public List<BCDuLieuCSGTD> listDuLieuBangGia { set; get; }
        [DataMember]
        public List<CSGT_File_DTO> listFileBC { get; set; }
        [DataMember]
        public string DATA_FILE_IMPORT { get; set; }
        [DataMember]
        public string TEN_FILE_IMPORT { get; set; }
    }
}
