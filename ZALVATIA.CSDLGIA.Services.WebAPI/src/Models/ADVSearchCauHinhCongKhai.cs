/*
 * Carries search fields for CauHinhCongKhaiDTO records under the IAdvanceSearch contract, but its
 * GetPredicates builds an empty list, so none of the fields set here narrows a result through that
 * method.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using ZALVATIA.CSDLGIA.Data.Dto;
using System.ComponentModel.DataAnnotations;
namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models {
    public class ADVSearchCauHinhCongKhai : IAdvanceSearch<CauHinhCongKhaiDTO> {
        public int ID { get; set; }

        public string LOAI_DICHVU_ID { get; set; }

        public string TEN_PHAN_LOAI_GIA { get; set; }

        public string TEN_HHDV { get; set; }

        public int? TRANGTHAI { get; set; }

        public int? NGUOITAO_ID { get; set; }

        public DateTime? NGAYTAO { get; set; }
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }
        /// <summary>
        /// Returns a new empty list on every call, so any caller that applies its items adds no
        /// condition.
        /// </summary>
        public List<Expression<Func<CauHinhCongKhaiDTO, bool>>> GetPredicates() {
            List<Expression<Func<CauHinhCongKhaiDTO, bool>>> result = new List<Expression<Func<CauHinhCongKhaiDTO, bool>>>();
            return result;
        }
    }
}
