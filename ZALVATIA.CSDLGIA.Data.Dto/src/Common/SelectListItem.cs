/*
 * Represents one option of a selection list, with a key of any type, display text, a selected flag
 * and a description. The non-generic form fixes the key to int.
 */
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto.Common
{
    [Serializable]
    [DataContract]
    public class SelectListItem<TKey>
    {
        [DataMember]
        public TKey Value { get; set; }

        [DataMember]
        public string Text { get; set; }

        [DataMember]
        public bool Selected { get; set; }

        [DataMember]
        public string Description { get; set; }
    }

    [Serializable]
    [DataContract]
    public class SelectListItem : SelectListItem<int> { }
}
