/*
 * Data contract with three string settings and no validation.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    #region DTO
    [Serializable, DataContract]
    public class ThamSoChung
    {


        [DataMember]
        public string DuyetTaiSan { get; set; }
    
        /// <summary>
        /// Held as a string, so any numeric use needs parsing by the caller.
        /// </summary>
        [DataMember]
        public string NguyenGiaToiThieuTaiSan { get; set; }

        [DataMember]
        public string Template { get; set; }


    }
    #endregion
}
