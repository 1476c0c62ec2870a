/*
 * Base tree node whose JSON names key, title, tooltip, lazy, unselectable, expanded and children
 * are fixed for both data-contract and Json.NET output, so renaming a C# property leaves the wire
 * format unchanged; nodes nest through Children.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
namespace ZALVATIA.CSDLGIA.Data.Dto.HeThong
{
    [System.Serializable]
    [DataContract]
    public class TreeNodeDataDiaBanBase
    {
        [DataMember(Name = "key")]
        [JsonProperty(PropertyName = "key")]
        public string Value { get; set; }

        /// <summary>
        /// Text to display for the node.
        /// </summary>
        [DataMember(Name = "title")]
        [JsonProperty(PropertyName = "title")]
        public string Text { get; set; }

        /// <summary>
        /// Tooltop to display for the node.
        /// </summary>
        [DataMember(Name = "tooltip")]
        [JsonProperty(PropertyName = "tooltip")]
        public string Tooltip { get; set; }

        /// <summary>
        /// Serialized as "lazy"; it is a stored flag, not computed from Children.
        /// </summary>
        [DataMember(Name = "lazy")]
        [JsonProperty(PropertyName = "lazy")]
        public bool HasChildren { get; set; }

        [DataMember(Name = "unselectable")]
        [JsonProperty(PropertyName = "unselectable")]
        public bool UnSelectable { get; set; }

        [DataMember(Name = "expanded")]
        [JsonProperty(PropertyName = "expanded")]
        public bool IsExpanded { get; set; }
        
        /// <summary>
        /// Has no DataMember on this DataContract class, so it is not serialized, and writing a
        /// tree never follows a child back up to its parent.
        /// </summary>
        public TreeNodeDataDiaBanBase Parent { get; set; }

        /// <summary>
        /// Child nodes of this node.
        /// </summary>
        [DataMember(Name = "children")]
        [JsonProperty(PropertyName = "children")]
        public List<TreeNodeDataDiaBanBase> Children { get; set; }
        /// <summary>
        /// Runs for Json.NET and for direct construction, but data-contract deserialization skips
        /// constructors, so Children can be null there when "children" is absent; nothing here sets
        /// Parent when a node is added.
        /// </summary>
        public TreeNodeDataDiaBanBase()
        {
            Children = new List<TreeNodeDataDiaBanBase>();
        }
    }
}
