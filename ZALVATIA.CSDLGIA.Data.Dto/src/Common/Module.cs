/*
 * Describes one entry of a module tree. It inherits the string key, title, child list and parent
 * id from TreeNodeData, and adds flags, a type, a group, view and view-model strings, a cache
 * switch and a list of privilege strings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALVATIA.CSDLGIA.Data.Dto.Common
{    
    [Serializable]
    [DataContract]
    public class Module : TreeNodeData
    {
        [DataMember]
        public bool IsNhapLieu { get; set; }
        /// <summary>
        /// IsDonVi, IsPublic and IsLink are bytes rather than bools, so they can hold values other
        /// than 0 and 1.
        /// </summary>
        [DataMember]
        public byte IsDonVi { get; set; }
        [DataMember]
        public byte IsPublic { get; set; }
        [DataMember]
        public byte IsLink { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string Group { get; set; }
        [DataMember]
        public bool IsSeparator { get; set; }
        [DataMember]
        public string View { get; set; }
        [DataMember]
        public string ViewModel { get; set; }
        [DataMember]
        public bool Cache { get; set; }
        [DataMember]
        public List<string> Privileges { get; set; }

        /// <summary>
        /// Privileges starts as an empty list, so callers can add to it without a null check. The
        /// base constructor has already created Children.
        /// </summary>
        public Module()
        {
            Privileges = new List<string>();
        }
    }
}
