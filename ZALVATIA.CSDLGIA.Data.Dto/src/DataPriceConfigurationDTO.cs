/*
 * Generic result wrappers holding an error flag and message, integer counts and a list of T, plus
 * filePath in the one-type form. The two-type form adds a list of T1 with its own pair of counts.
 * The counts are plain ints set by the caller and are not derived from the lists.
 */
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class DataPriceConfigurationDTO<T> 
    {
        public bool iserror { get; set; }

        public string errormess { get; set; }

        public int soBanGhi { get; set; }

        public int tongSoBanGhi { get; set; }

        public string filePath { get; set; }

        public List<T> ListDataPriceConfiguration { get; set; }
    }

    public class DataPriceConfigurationDTO<T, T1>
    {
        public bool iserror { get; set; }

        public string errormess { get; set; }

        public int soBanGhi { get; set; }

        public int tongSoBanGhi { get; set; }

        public int soBanGhi1 { get; set; }

        public int tongSoBanGhi1 { get; set; }

        public List<T> ListDataPriceConfiguration { get; set; }

        public List<T1> ListDataPriceConfiguration1 { get; set; }
    }
}
