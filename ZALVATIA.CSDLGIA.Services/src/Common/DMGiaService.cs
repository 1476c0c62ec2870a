/*
 * Holds fixed lookup lists of id/text pairs in the Select2Item shape. Getters return either a
 * whole list or the single entry for an id. The lists are static, and the getters hand out those
 * same instances, so a caller that changes a returned list changes it for every later caller.
 * Lookups by id use SingleOrDefault. It returns null for an unknown id and would throw if an id
 * occurred twice.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System.Collections.Generic;
using System.Linq;

namespace ZALVATIA.CSDLGIA.Services.Common
{
    public class DMGiaService
    {
        /// <summary>
        /// Ids 1 to 4; getDVT maps a stored id back to this entry.
        /// </summary>
        private static List<Select2Item<int>> donvitinh = new List<Select2Item<int>>()
        {
           new Select2Item<int>{ id = 1, text = "ha/vụ"},
           new Select2Item<int>{ id=2, text = "m3"},
           new Select2Item<int>{ id=3, text = "m2 mặt thoáng/năm"},
           new Select2Item<int>{ id=4, text = "ha/năm"},
        };

        private static List<Select2Item<int>> pp_capnuoc = new List<Select2Item<int>>()
        {
           new Select2Item<int>{ id = 1, text = "Bơm"},
           new Select2Item<int>{ id=2, text = "Hồ đập, kênh cống"},

        };

        /// <summary>
        /// Its ids overlap with donvitinh (both run 1 to 4, and 2 is m3 in each), so an id only
        /// means something together with the list it came from.
        /// </summary>
        private static List<Select2Item<int>> donvitinhXLCT = new List<Select2Item<int>>()
        {
           new Select2Item<int>{ id = 1, text = "tấn"},
           new Select2Item<int>{ id=2, text = "m3"},
           new Select2Item<int>{ id=3, text = "lượt"},
           new Select2Item<int>{ id=4, text = "tháng"},
        };

        private static List<Select2Item<int>> loaiDVXLCT = new List<Select2Item<int>>()
        {
           new Select2Item<int>{ id = 1, text = "Giá tối đa dịch vụ xử lý chất thải rắn sinh hoạt sử dụng nguồn vốn ngân sách nhà nước"},
           new Select2Item<int>{ id=2, text = "Giá tối đa dịch vụ thu gom, vận chuyển rác thải sinh hoạt sử dụng nguồn vốn ngân sách nhà nước"},

        };

        /// <summary>
        /// Here id and text are the same string, so the stored value is the display text itself;
        /// lookups compare it exactly and case-sensitively.
        /// </summary>
        private static List<Select2Item<string>> phanloaiHHDVInternet = new List<Select2Item<string>>()
        {
           new Select2Item<string>{ id = "Tivi", text = "Tivi"},
           new Select2Item<string>{ id="Loa, thiết bị âm thanh", text = "Loa, thiết bị âm thanh"},
           new Select2Item<string>{ id="Tủ lạnh", text = "Tủ lạnh"},
           new Select2Item<string>{ id="Máy giặt", text = "Máy giặt"},
           new Select2Item<string>{ id="Bình nóng lạnh", text = "Bình nóng lạnh"},
           new Select2Item<string>{ id="Điện thoại, tablet", text = "Điện thoại, tablet"},
           new Select2Item<string>{ id="Laptop, PC", text = "Laptop, PC"},
           new Select2Item<string>{ id="Máy ảnh, máy quay", text = "Máy ảnh, máy quay"},
           new Select2Item<string>{ id="Điều hòa nhiệt độ", text = "Điều hòa nhiệt độ"},
           new Select2Item<string>{ id="Máy văn phòng", text = "Máy văn phòng"},
           new Select2Item<string>{ id="Máy in", text = "Máy in"},
           new Select2Item<string>{ id="Máy chiếu", text = "Máy chiếu"},
           new Select2Item<string>{ id="Máy phô tô", text = "Máy phô tô"},
        };


        /// <summary>
        /// Returns the shared static list, not a copy.
        /// </summary>
        public static List<Select2Item<int>> DM_DonViTinh()
        {
            return donvitinh;
        }

        public static List<Select2Item<int>> DM_PP_CapNuoc()
        {
            return pp_capnuoc;
        }
        public static List<Select2Item<int>> DM_DonViTinh_XLCT()
        {
            return donvitinhXLCT;
        }

        public static List<Select2Item<int>> DM_LoaiDV_XLCT()
        {
            return loaiDVXLCT;
        }

        public static List<Select2Item<string>> PLHANGHOADVInternet()
        {
            return phanloaiHHDVInternet;
        }
        /// <summary>
        /// For example, getDVT(2) returns the m3 entry and getDVT(5) returns null.
        /// </summary>
        public static Select2Item<int> getDVT(int id)
        {
            return donvitinh.Where(x => x.id == id).SingleOrDefault();
        }
        public static Select2Item<int> getPPCN(int id)
        {
            return pp_capnuoc.Where(x => x.id == id).SingleOrDefault();
        }
        public static Select2Item<int> getDVTXLCT(int id)
        {
            return donvitinhXLCT.Where(x => x.id == id).SingleOrDefault();
        }
        public static Select2Item<int> getLoaiDV(int id)
        {
            return loaiDVXLCT.Where(x => x.id == id).SingleOrDefault();
        }
        /// <summary>
        /// A null id matches no entry, since every id here is non-null, so the result is null.
        /// </summary>
        public static Select2Item<string> getPLHANGHOADVInternet(string id)
        {
            return phanloaiHHDVInternet.Where(x => x.id == id).SingleOrDefault();
        }
    }
}
