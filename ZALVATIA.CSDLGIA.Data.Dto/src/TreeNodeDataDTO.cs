using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// Dữ liệu cây tree nó trả về
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class TreeNodeDataDTO<T>
    {
        /// <summary>
        /// Fill id node kiểu T string hoặc int or Guid
        /// </summary>
        public T key { get; set; }
        /// <summary>
        /// title
        /// </summary>
        public string title { get; set; }
        /// <summary>
        /// Id node cha
        /// </summary>
        public T parent { get; set; }

        /// <summary>
        /// Tên datatype
        /// </summary>
        public string datatype { get; set; }

        /// <summary>
        /// Tên component
        /// </summary>
        public string component { get; set; }

        /// <summary>
        /// Hiển thị icon
        /// </summary>
        public Nullable<bool> icons { get; set; }

        /// <summary>
        /// Dữ liệu để tra cứu
        /// </summary>
        public Nullable<bool> istracuu { get; set; }

        /// <summary>
        /// Số level của node
        /// </summary>
        public Nullable<int> level { get; set; }


        /// <summary>
        /// Whether the node is expanded in the tree. Null means no state has been given.
        /// </summary>
        public Nullable<bool> expanded { get; set; }
    }

    /// <summary>
    /// Column tree node with string keys. Each node can carry land, form and price-table ids and an
    /// entered value.
    /// </summary>
    public class CotTreeNodeDataDTO : TreeNodeDataDTO<string>
    {
        /// <summary>
        /// Nullable row number, left null when not given.
        /// </summary>
        public Nullable<int> SO_HANG { get; set; }
        /// <summary>
        /// Id Loại đất
        /// </summary>
        public Nullable<int> LOAI_DAT_ID { get; set; }

        /// <summary>
        /// Id vị trí đất
        /// </summary>
        public Nullable<int> VI_TRI_DAT_ID { get; set; }

        /// <summary>
        /// id form nhập
        /// </summary>
        public Nullable<int> FORM_NHAP_ID { get; set; }

        /// <summary>
        /// Id Bảng giá
        /// </summary>
        public Nullable<int> CH_BANG_GIA_ID { get; set; }

        /// <summary>
        /// Guid of the data row this cell belongs to.
        /// </summary>
        public Nullable<Guid> HANG_DU_LIEU_ID { get; set; }
        /// <summary>
        /// Giá trị nhập liệu
        /// </summary>
        public string GiaTri { get; set; }

        /// <summary>
        /// Child nodes. Null and empty both mean the node has no children shown.
        /// </summary>
        public List<CotTreeNodeDataDTO> children { get; set; }
        /// <summary>
        /// Set apart from children, so it can differ from children.Count.
        /// </summary>
        public Nullable<int> child_count { get; set; }
    }
}
