/*
 * Carries one file as a name, a string body, a type string and a Loai string.
 */
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto.QuanTri.ImportFile
{
    public class ImportFileDTO
    {
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string FileData { get; set; }
        /// <summary>
        /// With no DataContract on the class, this member is serialized along with the marked ones.
        /// </summary>
        public string FileType { get; set; }

        [DataMember]
        public string Loai { get; set; }
    }
}
