/*
 * Registers the AutoMapper conversions between the price-situation report entities and their DTOs
 * in AutoMapper's static global configuration, so it has to run before any Mapper.Map call that
 * uses these type pairs. One method holds every registration. Each CreateMap result is passed
 * through Helpers.IgnoreAll, and the members are then bound one by one with ForMember and MapFrom.
 * Reports go both ways between entity and DTO. Price rows map both ways with two DTO shapes, and
 * the product and category catalogs map one way into DTOs. Several reads go through related
 * objects attached to a price row rather than through the row's own columns.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Context;
using DryIoc;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    /// <summary>
    /// Holds only the static registration method below; it has no state of its own.
    /// </summary>
    public class TinhHinhGCTTMapping
    {
        /// <summary>
        /// Builds eight maps in a single pass. Calling it again issues the same CreateMap calls for
        /// the same type pairs against the global static Mapper.
        /// </summary>
        public static void TinhHinhGCTTConfig()
        {
            // Report entity to DTO. The DTO's Id takes the entity key BC_TINHHINH_GCTT_ID, and the
            // other members copy their same-named columns. TRANG_THAI_TRUYEN_NHAN gets a fallback,
            // so a null in the entity becomes 0 in the DTO and a stored 2 stays 2. The reverse map
            // below copies that field straight across with no fallback.
            Helpers.IgnoreAll<BC_TINHHINH_GIACA_TT, TinhHinhGCTTDTO>(Mapper.CreateMap<BC_TINHHINH_GIACA_TT, TinhHinhGCTTDTO>())
                 .ForMember(des => des.Id, mo => { mo.MapFrom(src => src.BC_TINHHINH_GCTT_ID); })
                 .ForMember(des => des.TEN_BAO_CAO, mo => { mo.MapFrom(src => src.TEN_BAO_CAO); })
                 .ForMember(des => des.DON_VI_ID, mo => { mo.MapFrom(src => src.DON_VI_ID); })
                 .ForMember(des => des.MA_LINHVUC_CHUYENNGANH, mo => { mo.MapFrom(src => src.MA_LINHVUC_CHUYENNGANH); })
                 .ForMember(des => des.KY_HIEU_TEP, mo => { mo.MapFrom(src => src.KY_HIEU_TEP); })
                 .ForMember(des => des.HIEU_LUC_TU, mo => { mo.MapFrom(src => src.HIEU_LUC_TU); })
                 .ForMember(des => des.HIEU_LUC_DEN, mo => { mo.MapFrom(src => src.HIEU_LUC_DEN); })
                 .ForMember(des => des.TRANG_THAI, mo => { mo.MapFrom(src => src.TRANG_THAI); })
                 .ForMember(des => des.NAM, mo => { mo.MapFrom(src => src.NAM); })
                 .ForMember(des => des.BANG_GIA_THANG, mo => { mo.MapFrom(src => src.BANG_GIA_THANG); })
                 .ForMember(des => des.NGAY_GUI, mo => { mo.MapFrom(src => src.NGAY_GUI); })
                 .ForMember(des => des.NGAY_TAO, mo => { mo.MapFrom(src => src.NGAY_TAO); })
                 .ForMember(des => des.NGUOI_GUI, mo => { mo.MapFrom(src => src.NGUOI_GUI); })
                 .ForMember(des => des.NGUOI_TAO, mo => { mo.MapFrom(src => src.NGUOI_TAO); })
                 .ForMember(des => des.HINH_THUC_TAO, mo => { mo.MapFrom(src => src.HINH_THUC_TAO); })
                 .ForMember(des => des.TRANG_THAI_TRUYEN_NHAN, mo => { mo.MapFrom(src => src.TRANG_THAI_TRUYEN_NHAN != null ? src.TRANG_THAI_TRUYEN_NHAN : 0); });


            // Reverse map from DTO to stored report. It does not set the key BC_TINHHINH_GCTT_ID,
            // so writing a DTO onto an existing record through this map keeps it.
            Helpers.IgnoreAll<TinhHinhGCTTDTO, BC_TINHHINH_GIACA_TT>(Mapper.CreateMap<TinhHinhGCTTDTO, BC_TINHHINH_GIACA_TT>())
                 .ForMember(des => des.TEN_BAO_CAO, mo => { mo.MapFrom(src => src.TEN_BAO_CAO); })
                 .ForMember(des => des.KY_HIEU_TEP, mo => { mo.MapFrom(src => src.KY_HIEU_TEP); })
                 .ForMember(des => des.HIEU_LUC_TU, mo => { mo.MapFrom(src => src.HIEU_LUC_TU); })
                 .ForMember(des => des.HIEU_LUC_DEN, mo => { mo.MapFrom(src => src.HIEU_LUC_DEN); })

                 .ForMember(des => des.TRANG_THAI, mo => { mo.MapFrom(src => src.TRANG_THAI); })
                 .ForMember(des => des.NAM, mo => { mo.MapFrom(src => src.NAM); })
                 .ForMember(des => des.BANG_GIA_THANG, mo => { mo.MapFrom(src => src.BANG_GIA_THANG); })
                 .ForMember(des => des.NGAY_GUI, mo => { mo.MapFrom(src => src.NGAY_GUI); })
                 .ForMember(des => des.NGUOI_GUI, mo => { mo.MapFrom(src => src.NGUOI_GUI); })
                 .ForMember(des => des.NGAY_TAO, mo => { mo.MapFrom(src => src.NGAY_TAO); })
                 .ForMember(des => des.NGUOI_TAO, mo => { mo.MapFrom(src => src.NGUOI_TAO); })
                 .ForMember(des => des.HINH_THUC_TAO, mo => { mo.MapFrom(src => src.HINH_THUC_TAO); })
                 .ForMember(des => des.DON_VI_ID, mo => { mo.MapFrom(src => src.DON_VI_ID); })
                 .ForMember(des => des.MA_LINHVUC_CHUYENNGANH, mo => { mo.MapFrom(src => src.MA_LINHVUC_CHUYENNGANH); })
                 .ForMember(des => des.TRANG_THAI_TRUYEN_NHAN, mo => { mo.MapFrom(src => src.TRANG_THAI_TRUYEN_NHAN); });

            // Category entity to DTO. The DTO member named BC_LOAI_HANG_HOA is not an object: it
            // receives the numeric key BC_LOAI_HANG_HOA_ID. Code that reads the category id from
            // this DTO must use that member.
            Helpers.IgnoreAll<BC_LOAI_HANG_HOA, BCLoaiHangHoaDTO>(Mapper.CreateMap<BC_LOAI_HANG_HOA, BCLoaiHangHoaDTO>())
                .ForMember(des => des.BC_LOAI_HANG_HOA, mo => { mo.MapFrom(src => src.BC_LOAI_HANG_HOA_ID); })
                .ForMember(des => des.BC_MA_LOAI_HANG_HOA, mo => { mo.MapFrom(src => src.BC_MA_LOAI_HANG_HOA); })
                .ForMember(des => des.BC_TEN_HANG_HOA, mo => { mo.MapFrom(src => src.BC_TEN_HANG_HOA); })
                .ForMember(des => des.STT, mo => { mo.MapFrom(src => src.STT); })
                .ForMember(des => des.CAP, mo => { mo.MapFrom(src => src.CAP); })
                .ForMember(des => des.MA_TINH, mo => { mo.MapFrom(src => src.MA_TINH); });

            // Product catalog entity to the shared product DTO. Only catalog fields are filled
            // here, and the entity's DON_VI_TINH lands in TEN_DON_VI_TINH. The price fields of the
            // same DTO type are filled only by the map from a price row further down.
            Helpers.IgnoreAll<BC_HANG_HOA, BCHangHoaDTO>(Mapper.CreateMap<BC_HANG_HOA, BCHangHoaDTO>())
                .ForMember(des => des.BC_HANG_HOA_ID, mo => { mo.MapFrom(src => src.BC_HANG_HOA_ID); })
                .ForMember(des => des.BC_MA_HANG_HOA, mo => { mo.MapFrom(src => src.BC_MA_HANG_HOA); })
                .ForMember(des => des.BC_TEN_HANG_HOA, mo => { mo.MapFrom(src => src.BC_TEN_HANG_HOA); })
                .ForMember(des => des.STT, mo => { mo.MapFrom(src => src.STT); })
                .ForMember(des => des.CAP, mo => { mo.MapFrom(src => src.CAP); })
                .ForMember(des => des.BC_LOAI_HANG_HOA_ID, mo => { mo.MapFrom(src => src.BC_LOAI_HANG_HOA_ID); })
                .ForMember(des => des.DD_KINHTE_QUYCACH, mo => { mo.MapFrom(src => src.DD_KINHTE_QUYCACH); })
                .ForMember(des => des.TEN_DON_VI_TINH, mo => { mo.MapFrom(src => src.DON_VI_TINH); })
                .ForMember(des => des.MA_TINH, mo => { mo.MapFrom(src => src.MA_TINH); });

            // Price-row DTO back to the stored row. BC_BANG_GIA_ID is not bound here, so mapping
            // onto an existing row keeps its key. The DTO's TEN_DON_VI_TINH is written into the
            // row's own DON_VI_TINH column. Compare the BCHangHoaDTO reverse map at the end, which
            // does bind BC_BANG_GIA_ID.
            Helpers.IgnoreAll<BCBangGiaDTO, BC_BANG_GIA_HANG_HOA>(Mapper.CreateMap<BCBangGiaDTO, BC_BANG_GIA_HANG_HOA>())
                .ForMember(des => des.BC_TINHHINH_GCTT_ID, mo => { mo.MapFrom(src => src.BC_TINHHINH_GCTT_ID); })
                 .ForMember(des => des.GIA_KY_TRUOC, mo => { mo.MapFrom(src => src.GIA_KY_TRUOC); })
                 .ForMember(des => des.GIA_KY_SAU, mo => { mo.MapFrom(src => src.GIA_KY_SAU); })
                 .ForMember(des => des.LOAI_GIA_ID, mo => { mo.MapFrom(src => src.LOAI_GIA_ID); })
                 .ForMember(des => des.DON_VI_TINH, mo => { mo.MapFrom(src => src.TEN_DON_VI_TINH); })
                 .ForMember(des => des.NGUON_THONG_TIN, mo => { mo.MapFrom(src => src.NGUON_THONG_TIN); })
                 .ForMember(des => des.BC_LOAI_HANG_HOA_ID, mo => { mo.MapFrom(src => src.BC_LOAI_HANG_HOA_ID); })
                 .ForMember(des => des.BC_HANG_HOA_ID, mo => { mo.MapFrom(src => src.BC_HANG_HOA_ID); })
                  .ForMember(des => des.MUC_TANG, mo => { mo.MapFrom(src => src.MUC_TANG); })
                 .ForMember(des => des.TY_LE_TANG, mo => { mo.MapFrom(src => src.TY_LE_TANG); })
                 .ForMember(des => des.GHI_CHU, mo => { mo.MapFrom(src => src.GHI_CHU); });

            // Stored price row to the price-row DTO. Both Id and BC_BANG_GIA_ID take the row key.
            // Product code, names, specification and unit name are read from the attached
            // BC_HANG_HOA object, and the category name from BC_LOAI_HANG_HOA. TRANG_THAI_QD,
            // HIEU_LUC_TU, HIEU_LUC_DEN, NAM and BANG_GIA_THANG come from the parent report
            // BC_TINHHINH_GIACA_TT. These values therefore depend on the related objects that are
            // attached to the row when it is mapped. For example, TEN_DON_VI_TINH shows the
            // product's unit, not the unit stored on the row itself.
            Helpers.IgnoreAll<BC_BANG_GIA_HANG_HOA, BCBangGiaDTO>(Mapper.CreateMap<BC_BANG_GIA_HANG_HOA, BCBangGiaDTO>())
                .ForMember(des => des.Id, mo => { mo.MapFrom(src => src.BC_BANG_GIA_ID); })
                .ForMember(des => des.BC_BANG_GIA_ID, mo => { mo.MapFrom(src => src.BC_BANG_GIA_ID); })
                .ForMember(des => des.BC_TINHHINH_GCTT_ID, mo => { mo.MapFrom(src => src.BC_TINHHINH_GCTT_ID); })
                .ForMember(des => des.GIA_KY_TRUOC, mo => { mo.MapFrom(src => src.GIA_KY_TRUOC); })
                .ForMember(des => des.GIA_KY_SAU, mo => { mo.MapFrom(src => src.GIA_KY_SAU); })
                .ForMember(des => des.LOAI_GIA_ID, mo => { mo.MapFrom(src => src.LOAI_GIA_ID); })
                .ForMember(des => des.NGUON_THONG_TIN, mo => { mo.MapFrom(src => src.NGUON_THONG_TIN); })
                .ForMember(des => des.BC_LOAI_HANG_HOA_ID, mo => { mo.MapFrom(src => src.BC_LOAI_HANG_HOA_ID); })
                .ForMember(des => des.BC_HANG_HOA_ID, mo => { mo.MapFrom(src => src.BC_HANG_HOA_ID); })
                .ForMember(des => des.BC_MA_HANG_HOA, mo => { mo.MapFrom(src => src.BC_HANG_HOA.BC_MA_HANG_HOA); })
                .ForMember(des => des.TEN_LOAI_HANG_HOA, mo => { mo.MapFrom(src => src.BC_LOAI_HANG_HOA.BC_TEN_HANG_HOA); })
                .ForMember(des => des.TEN_HANG_HOA, mo => { mo.MapFrom(src => src.BC_HANG_HOA.BC_TEN_HANG_HOA); })
                .ForMember(des => des.BC_MA_HANG_HOA, mo => { mo.MapFrom(src => src.BC_HANG_HOA.BC_MA_HANG_HOA); })
                .ForMember(des => des.MUC_TANG, mo => { mo.MapFrom(src => src.MUC_TANG); })
                .ForMember(des => des.TY_LE_TANG, mo => { mo.MapFrom(src => src.TY_LE_TANG); })
                .ForMember(des => des.DD_KINHTE_QUYCACH, mo => { mo.MapFrom(src => src.BC_HANG_HOA.DD_KINHTE_QUYCACH); })
                .ForMember(des => des.TRANG_THAI_QD, mo => { mo.MapFrom(src => src.BC_TINHHINH_GIACA_TT.TRANG_THAI); })
                .ForMember(des => des.TEN_DON_VI_TINH, mo => { mo.MapFrom(src => src.BC_HANG_HOA.DON_VI_TINH); })

                .ForMember(des => des.HIEU_LUC_TU, mo => { mo.MapFrom(src => src.BC_TINHHINH_GIACA_TT.HIEU_LUC_TU); })
                .ForMember(des => des.HIEU_LUC_DEN, mo => { mo.MapFrom(src => src.BC_TINHHINH_GIACA_TT.HIEU_LUC_DEN); })

                .ForMember(des => des.NAM, mo => { mo.MapFrom(src => src.BC_TINHHINH_GIACA_TT.NAM); })
                .ForMember(des => des.BANG_GIA_THANG, mo => { mo.MapFrom(src => src.BC_TINHHINH_GIACA_TT.BANG_GIA_THANG); })
                .ForMember(des => des.GHI_CHU, mo => { mo.MapFrom(src => src.GHI_CHU); });




            // Stored price row flattened into the product DTO, so one object carries both catalog
            // and price data. Price and key fields come from the row. Product code, name, STT,
            // CAP, specification, unit name and MA_TINH come from the attached BC_HANG_HOA object,
            // as in the map from the product entity above.
            Helpers.IgnoreAll<BC_BANG_GIA_HANG_HOA, BCHangHoaDTO>(Mapper.CreateMap<BC_BANG_GIA_HANG_HOA, BCHangHoaDTO>())
                .ForMember(des => des.BC_BANG_GIA_ID, mo => { mo.MapFrom(src => src.BC_BANG_GIA_ID); })
                .ForMember(des => des.BC_TINHHINH_GCTT_ID, mo => { mo.MapFrom(src => src.BC_TINHHINH_GCTT_ID); })
                .ForMember(des => des.GIA_KY_TRUOC, mo => { mo.MapFrom(src => src.GIA_KY_TRUOC); })
                .ForMember(des => des.GIA_KY_SAU, mo => { mo.MapFrom(src => src.GIA_KY_SAU); })
                .ForMember(des => des.LOAI_GIA_ID, mo => { mo.MapFrom(src => src.LOAI_GIA_ID); })
                .ForMember(des => des.NGUON_THONG_TIN, mo => { mo.MapFrom(src => src.NGUON_THONG_TIN); })
                .ForMember(des => des.BC_LOAI_HANG_HOA_ID, mo => { mo.MapFrom(src => src.BC_LOAI_HANG_HOA_ID); })
                .ForMember(des => des.BC_HANG_HOA_ID, mo => { mo.MapFrom(src => src.BC_HANG_HOA_ID); })
                .ForMember(des => des.BC_MA_HANG_HOA, mo => { mo.MapFrom(src => src.BC_HANG_HOA.BC_MA_HANG_HOA); })
                .ForMember(des => des.BC_TEN_HANG_HOA, mo => { mo.MapFrom(src => src.BC_HANG_HOA.BC_TEN_HANG_HOA); })
                .ForMember(des => des.MUC_TANG, mo => { mo.MapFrom(src => src.MUC_TANG); })
                .ForMember(des => des.TY_LE_TANG, mo => { mo.MapFrom(src => src.TY_LE_TANG); })
                .ForMember(des => des.STT, mo => { mo.MapFrom(src => src.BC_HANG_HOA.STT); })
                .ForMember(des => des.CAP, mo => { mo.MapFrom(src => src.BC_HANG_HOA.CAP); })
                .ForMember(des => des.GHI_CHU, mo => { mo.MapFrom(src => src.GHI_CHU); })
                .ForMember(des => des.DD_KINHTE_QUYCACH, mo => { mo.MapFrom(src => src.BC_HANG_HOA.DD_KINHTE_QUYCACH); })
                .ForMember(des => des.TEN_DON_VI_TINH, mo => { mo.MapFrom(src => src.BC_HANG_HOA.DON_VI_TINH); })
                .ForMember(des => des.MA_TINH, mo => { mo.MapFrom(src => src.BC_HANG_HOA.MA_TINH); });

            // Product DTO back to the stored price row. Catalog fields such as names, STT, CAP and
            // MA_TINH are not bound, so only price data and keys reach the row, including
            // BC_BANG_GIA_ID. On a round trip, the unit read from BC_HANG_HOA.DON_VI_TINH by the
            // previous map comes back here as TEN_DON_VI_TINH and is written into the row's own
            // DON_VI_TINH column.
            Helpers.IgnoreAll<BCHangHoaDTO, BC_BANG_GIA_HANG_HOA>(Mapper.CreateMap<BCHangHoaDTO, BC_BANG_GIA_HANG_HOA>())
                .ForMember(des => des.BC_BANG_GIA_ID, mo => { mo.MapFrom(src => src.BC_BANG_GIA_ID); })
                 .ForMember(des => des.BC_TINHHINH_GCTT_ID, mo => { mo.MapFrom(src => src.BC_TINHHINH_GCTT_ID); })
                 .ForMember(des => des.GIA_KY_TRUOC, mo => { mo.MapFrom(src => src.GIA_KY_TRUOC); })
                 .ForMember(des => des.GIA_KY_SAU, mo => { mo.MapFrom(src => src.GIA_KY_SAU); })
                 .ForMember(des => des.LOAI_GIA_ID, mo => { mo.MapFrom(src => src.LOAI_GIA_ID); })
                 .ForMember(des => des.NGUON_THONG_TIN, mo => { mo.MapFrom(src => src.NGUON_THONG_TIN); })
                 .ForMember(des => des.BC_LOAI_HANG_HOA_ID, mo => { mo.MapFrom(src => src.BC_LOAI_HANG_HOA_ID); })
                 .ForMember(des => des.BC_HANG_HOA_ID, mo => { mo.MapFrom(src => src.BC_HANG_HOA_ID); })
                 .ForMember(des => des.MUC_TANG, mo => { mo.MapFrom(src => src.MUC_TANG); })
                 .ForMember(des => des.TY_LE_TANG, mo => { mo.MapFrom(src => src.TY_LE_TANG); })
                 .ForMember(des => des.GHI_CHU, mo => { mo.MapFrom(src => src.GHI_CHU); })
                   .ForMember(des => des.DON_VI_TINH, mo => { mo.MapFrom(src => src.TEN_DON_VI_TINH); });
        }
    }
}
