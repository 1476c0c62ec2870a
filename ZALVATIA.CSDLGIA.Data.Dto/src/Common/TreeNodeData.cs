/*
 * Defines tree nodes whose members serialize under lower-case client names such as key, title,
 * lazy, expanded and children. Each node holds its own list of child nodes and an unserialized
 * back reference to its parent. One subclass has a string key and a string parent id. The other
 * limits its key to value types, so its parent id can be null.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALVATIA.CSDLGIA.Data.Dto.Common
{
    [Serializable]
    [DataContract]
    public class TreeNodeDataBase<TKey>
    {
        [JsonProperty("key")]
        [DataMember(Name = "key")]
        public TKey Value { get; set; }

        [JsonProperty("title")]
        [DataMember(Name = "title")]
        public string Text { get; set; }

        [JsonProperty("tooltip")]
        [DataMember(Name = "tooltip")]
        public string Tooltip { get; set; }

        /// <summary>
        /// This is sent as "lazy" and marks that the node has children that can still be loaded.
        /// </summary>
        [JsonProperty("lazy")]
        [DataMember(Name = "lazy")]
        public bool HasChildren { get; set; }

        [JsonProperty("unselectable")]
        [DataMember(Name = "unselectable")]
        public bool UnSelectable { get; set; }

        [JsonProperty("expanded")]
        [DataMember(Name = "expanded")]
        public bool IsExpanded { get; set; }

        /// <summary>
        /// Parent has no DataMember or JsonProperty, and the class opts into DataContract, so
        /// Parent is never serialized. This keeps the child-to-parent link from forming a loop in
        /// the output.
        /// </summary>
        public TreeNodeDataBase<TKey> Parent { get; set; }

        [JsonProperty("children")]
        [DataMember(Name = "children")]
        public List<TreeNodeDataBase<TKey>> Children { get; set; }

        /// <summary>
        /// Every node starts with an empty Children list, so a leaf serializes as an empty array
        /// rather than null.
        /// </summary>
        public TreeNodeDataBase()
        {            
            Children = new List<TreeNodeDataBase<TKey>>();
        }
    }

    [Serializable]
    [DataContract]
    public class TreeNodeData : TreeNodeDataBase<string>
    {
        public string ParentId { get; set; }
    }

    [Serializable]
    [DataContract]
    public class TreeNodeData<TKey> : TreeNodeDataBase<TKey>
        where TKey : struct
    {
        /// <summary>
        /// This is not serialized. It is nullable because TKey is limited to struct, so it can be
        /// left null when a node has no parent.
        /// </summary>
        public TKey? ParentId { get; set; }
    }
}
