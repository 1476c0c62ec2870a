/*
 * Plain file-carrying payloads with no serialization attributes. FileHSVBDTO, FileBDSDTO,
 * FileHDSDDTO, FileHSVBQLNNDTO and FileLuuDTO each pair a file id, name and content string with a
 * nullable id of the owning record (HSVB_ID, BANGGIA_GDBDS_ID, TAILIEU_HDSD_ID, HSVB_QLNN_ID or
 * BANGGIA_GDTT_ID). FileDTO is the broadest: it can reference three decision tables, a report, a
 * temporary file and a decision template, and it records size, import flag and whether the file
 * changed.
 */
namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class FileHSVBDTO
    {

        public int FILE_ID { set; get; }
        public string FILE_NAME { set; get; }
        public string FILE_DATA { set; get; }
        public int? HSVB_ID { get; set; }
    }
    public class FileBDSDTO
    {

        public int FILE_ID { set; get; }
        public string FILE_NAME { set; get; }
        public string FILE_DATA { set; get; }
        public int? BANGGIA_GDBDS_ID { get; set; }
    }
    public class FileDTO
    {
        public int? BANGGIA_QUYETDINH_ID { set; get; }
        public int? BANGGIA_QUYETDINH_TDG_ID { set; get; }
        public int? BANGGIA_QUYETDINH_TTMS_ID { set; get; }
        public string TEN_FILE { set; get; }
        public string DATA_FILE { set; get; }
        public int? IS_IMPORT { set; get; }
        /// <summary>
        /// BC_ID, BANGGIA_FILE_ID, BC_TINHHINH_GCTT_ID and BC_FILE_ID are non-nullable, so an unset
        /// one reads 0, unlike the nullable ids above.
        /// </summary>
        public int BC_ID { set; get; }
        public bool? FILE_CHANGED { set; get; }
        public int BANGGIA_FILE_ID { set; get; }
        public string FILE_NAME { set; get; }
        public long? FILE_SIZE { set; get; }
        public int? FILE_TMP_ID { set; get; }
        public int? QUYETDINH_TEMP_ID { set; get; }
        public int BC_TINHHINH_GCTT_ID { set; get; }
        public int BC_FILE_ID { set; get; }
    }
    public class FileHDSDDTO
    {

        public int FILE_ID { set; get; }
        public string FILE_NAME { set; get; }
        public string FILE_DATA { set; get; }
        public int? TAILIEU_HDSD_ID { set; get; }
    }
    public class FileHSVBQLNNDTO
    {
        public int FILE_ID { set; get; }
        public string FILE_NAME { set; get; }
        public string FILE_DATA { set; get; }
        /// <summary>
        /// Nullable, so null, false and true are three distinct states.
        /// </summary>
        public bool? FILE_CHANGED { get; set; }
        public int? HSVB_QLNN_ID { set; get; }
    }
    public class FileLuuDTO
    {
        public int FILE_ID { set; get; }

        public string FILE_NAME { set; get; }

        public string FILE_DATA { set; get; }

        public int? BANGGIA_GDTT_ID { get; set; }
    }
}
