/*
 * Turns optional search fields into a list of LINQ expression predicates over HoSoFileDinhKemDTO.
 * Each field that counts as supplied adds one predicate, so a search with no fields set yields an
 * empty list. Numeric and date fields match exactly, and text fields match as case-insensitive
 * substrings.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchHoSoFileDinhKem : IAdvanceSearch<HoSoFileDinhKemDTO>
    {
        public int ID { get; set; }
        public Nullable<int> HSVB_ID { get; set; }
        public string FILE_PATH { get; set; }
        public string FILE_EXT { get; set; }
        public string FILE_XTYPE { get; set; }
        public Nullable<long> FILE_LENGTH { get; set; }
        public string TEN_FILE_DINHKEM { get; set; }
        public string TOMTAT { get; set; }
        public string GHICHU { get; set; }
        public Nullable<int> STT { get; set; }
        public Nullable<int> NGUOITAO_ID { get; set; }
        public Nullable<System.DateTime> NGAYTAO { get; set; }

        /// <summary>
        /// The lambdas refer to this object's properties, not to copies, so the values used are the
        /// ones held when a predicate is evaluated.
        /// </summary>
        public List<Expression<Func<HoSoFileDinhKemDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<HoSoFileDinhKemDTO, bool>>>();


            // For a plain int, ToString never gives an empty string, so this skips ID only when it
            // is 0.
            if ((ID.ToString() ?? "") != "" && (ID.ToString() ?? "") != "0")
                predicates.Add(x => x.ID == ID);

            // On a Nullable<int>, ToString returns an empty string when there is no value, so both
            // null and 0 leave HSVB_ID out. FILE_LENGTH, STT and NGUOITAO_ID use the same test.
            if ((HSVB_ID.ToString() ?? "") != "" && (HSVB_ID.ToString() ?? "") != "0")
                predicates.Add(x => x.HSVB_ID == HSVB_ID);
            
            // Text fields are skipped when null, empty or exactly "0". Appending "" turns a null
            // column into empty text before lowering, and IndexOf >= 0 is a substring test, so
            // "PDF" matches a path containing "report.pdf".
            if ((FILE_PATH ?? "") != "" && (FILE_PATH ?? "") != "0")
                predicates.Add(x => (x.FILE_PATH+"").ToLower().IndexOf(FILE_PATH.ToLower()) >= 0);
            
            if ((FILE_EXT ?? "") != "" && (FILE_EXT ?? "") != "0")
                predicates.Add(x => (x.FILE_EXT+"").ToLower().IndexOf(FILE_EXT.ToLower()) >= 0);
            
            if ((FILE_XTYPE ?? "") != "" && (FILE_XTYPE ?? "") != "0")
                predicates.Add(x => (x.FILE_XTYPE+"").ToLower().IndexOf(FILE_XTYPE.ToLower()) >= 0);

            if ((FILE_LENGTH.ToString() ?? "") != "" && (FILE_LENGTH.ToString() ?? "") != "0")
                predicates.Add(x => x.FILE_LENGTH == FILE_LENGTH);
            
            if ((TEN_FILE_DINHKEM ?? "") != "" && (TEN_FILE_DINHKEM ?? "") != "0")
                predicates.Add(x => (x.TEN_FILE_DINHKEM+"").ToLower().IndexOf(TEN_FILE_DINHKEM.ToLower()) >= 0);
            
            if ((TOMTAT ?? "") != "" && (TOMTAT ?? "") != "0")
                predicates.Add(x => (x.TOMTAT+"").ToLower().IndexOf(TOMTAT.ToLower()) >= 0);
            
            if ((GHICHU ?? "") != "" && (GHICHU ?? "") != "0")
                predicates.Add(x => (x.GHICHU+"").ToLower().IndexOf(GHICHU.ToLower()) >= 0);
            
            if ((STT.ToString() ?? "") != "" && (STT.ToString() ?? "") != "0")
                predicates.Add(x => x.STT == STT);
            
            if ((NGUOITAO_ID.ToString() ?? "") != "" && (NGUOITAO_ID.ToString() ?? "") != "0")
                predicates.Add(x => x.NGUOITAO_ID == NGUOITAO_ID);
            
            // A DateTime's text is never "0", so any NGAYTAO with a value adds an exact equality
            // match, time of day included.
            if ((NGAYTAO.ToString() ?? "") != "" && (NGAYTAO.ToString() ?? "") != "0")
                predicates.Add(x => x.NGAYTAO == NGAYTAO);


            return predicates;
        }
    }
}
