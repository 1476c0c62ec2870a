/*
 * Serializable goods-group node that carries its own code, name, order and level, plus the
 * BCHangHoaDTO lines under it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    [Serializable]
    [DataContract]
    public class BCLoaiHangHoaDTO
    {
        #region FIELDS
        [DataMember]
        public int? BC_LOAI_HANG_HOA { get; set; }
        [DataMember]
        public string BC_MA_LOAI_HANG_HOA { get; set; }
        [DataMember]
        public string BC_TEN_HANG_HOA { get; set; }
        [DataMember]
        public String STT { get; set; }
        [DataMember]
        public int? CAP { get; set; }
        /// <summary>
        /// listHangHoa has no initialiser, so it is null until a caller assigns a list; check it
        /// before adding items.
        /// </summary>
        [DataMember]
        public List<BCHangHoaDTO> listHangHoa { get; set; }
        #endregion
        [DataMember]
        public string test { get; set; }
        [DataMember]
        public string testSave { get; set; }

        [DataMember]
        public string MA_TINH { get; set; }
    }
}
