/*
 * Plain model with an int Id, file content, file name fields and an int NamChotSoDu.
 */
using ZALVATIA.Utils.Repository.Audit;

namespace ZALVATIA.CSDLGIA.Data.Dto.HeThong
{
    public class ImportProfile:IIdentifier,IIdentifier<int>
    {
        public int Id { get; set; }
        public string File { get; set; }
        public string FileData { get; set; }
        public string FileName { get; set; }
        public int NamChotSoDu { get; set; }
    }
}
