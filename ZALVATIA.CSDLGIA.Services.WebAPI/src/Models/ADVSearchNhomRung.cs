/*
 * Converts the NhomRung search fields into expression-tree conditions over NhomRungDTO. A
 * condition is added only for a field whose text form is neither empty nor "0". Code, name and
 * note are case-insensitive substring tests; ID, order number, status, creator and creation time
 * must match exactly. The returned list is empty when nothing was filled in.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchNhomRung : IAdvanceSearch<NhomRungDTO>
    {
        public int ID { get; set; }
        public string MA_NHOM { get; set; }
        public string TEN_NHOM { get; set; }
        public string GHICHU { get; set; }
        public int? STT { get; set; }
        public bool? TRANGTHAI { get; set; }
        public int? NGUOITAO_ID { get; set; }
        public DateTime? NGAYTAO { get; set; }
        public List<Expression<Func<NhomRungDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<NhomRungDTO, bool>>>();

            // ID is a plain int that defaults to 0, so an ID left unset means no filter.
            if ((this.ID.ToString() ?? "") != "")
            {
                if ((this.ID.ToString() ?? "") != "0")
                {
                    predicates.Add(x => x.ID == this.ID);
                }
            }

            if ((this.MA_NHOM ?? "") != "")
            {
                if ((this.MA_NHOM ?? "") != "0")
                {
                    // Example: MA_NHOM "ab" matches a row coded "XAB1", since both sides are
                    // lowercased before IndexOf. A null code becomes "" and does not match.
                    predicates.Add(x => (x.MA_NHOM + "").ToLower().IndexOf(this.MA_NHOM.ToLower()) >= 0);
                }
            }

            if ((this.TEN_NHOM ?? "") != "")
            {
                if ((this.TEN_NHOM ?? "") != "0")
                {
                    predicates.Add(x => (x.TEN_NHOM + "").ToLower().IndexOf(this.TEN_NHOM.ToLower()) >= 0);
                }
            }

            if ((this.GHICHU ?? "") != "")
            {
                if ((this.GHICHU ?? "") != "0")
                {
                    predicates.Add(x => (x.GHICHU + "").ToLower().IndexOf(this.GHICHU.ToLower()) >= 0);
                }
            }

            // STT of 0 is indistinguishable from no value and adds nothing.
            if ((this.STT.ToString() ?? "") != "")
            {
                if ((this.STT.ToString() ?? "") != "0")
                {
                    predicates.Add(x => x.STT == this.STT);
                }
            }

            // False prints as "False", not "0", so it still filters; only a null status is
            // ignored.
            if ((this.TRANGTHAI.ToString() ?? "") != "")
            {
                if ((this.TRANGTHAI.ToString() ?? "") != "0")
                {
                    predicates.Add(x => x.TRANGTHAI == this.TRANGTHAI);
                }
            }

            if ((this.NGUOITAO_ID.ToString() ?? "") != "")
            {
                if ((this.NGUOITAO_ID.ToString() ?? "") != "0")
                {
                    predicates.Add(x => x.NGUOITAO_ID == this.NGUOITAO_ID);
                }
            }

            // A given creation time must equal the column exactly; no day range is applied here.
            if ((this.NGAYTAO.ToString() ?? "") != "")
            {
                if ((this.NGAYTAO.ToString() ?? "") != "0")
                {
                    predicates.Add(x => x.NGAYTAO == this.NGAYTAO);
                }
            }
            return predicates;
        }
    }
}
