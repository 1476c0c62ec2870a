/*
 * Extends TreeNodeDataDTO<string> with row fields and two separate CotTreeNodeDataDTO lists, which
 * stay null until assigned.
 */
using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class DongDataDTO : TreeNodeDataDTO<string>
    {
        public string MA_COT { get; set; }
        public string TEN_COT { get; set; }
        public Guid? BANG_GIA_HANG_ID { get; set; }
        public int? CH_BANG_GIA_ID { get; set; }
        public int? STT { get; set; }
        /// <summary>
        /// LA_CHA is nullable and is not computed here from the tree data.
        /// </summary>
        public bool? LA_CHA { get; set; }
        public List<CotTreeNodeDataDTO> ListCotHienThi { get; set; }
        public List<CotTreeNodeDataDTO> ListCotNhapDuLieu { get; set; }
    }
}
