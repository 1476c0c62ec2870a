namespace ZALVATIA.CSDLGIA.Data.Dto
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    /// <summary>
    /// Description of ChucDanhDTO.
    /// </summary>
    [DataContract]
    [Serializable]
    public class ChucDanhDTO
    {
        #region Properties

        /// <summary>
        /// No DataAnnotations are present here, so the lengths in the trailing comments are not
        /// checked by validation.
        /// </summary>
        [DataMember]
        public int Id { get; set; } // ID (Primary key)

        [DataMember]
        public string MaChucDanh { get; set; } // MaChucDanh (length: 50)

        [DataMember]
        public string TenChucDanh { get; set; } // TenChucDanh (length: 255)

        [DataMember]
        public string MoTa { get; set; } // MoTa (length: 50)

        #endregion Properties
    }
}
