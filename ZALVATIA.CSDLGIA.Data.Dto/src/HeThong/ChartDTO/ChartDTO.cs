/*
 * Holds one chart entry: a label, a nullable decimal value, an optional list of string values and
 * a Tinh string.
 */
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Data.Dto.HeThong.ChartDTO
{   
    public class ChartDTO
    {        
        public string Label { get; set; }

        public decimal? Data { get; set; }

        public List<string> DataString { get; set; }

        public string Tinh { get; set; }
    }
}
