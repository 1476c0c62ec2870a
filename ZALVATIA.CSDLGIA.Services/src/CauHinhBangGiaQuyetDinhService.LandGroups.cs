/*
 * Builds the list of price-table groups for a service type and area, each holding its own
 * price-data rows, and keeps only the groups that have at least one row.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;

namespace ZALVATIA.CSDLGIA.Services
{
    public partial class CauHinhBangGiaQuyetDinhService : GenericService<CH_BANG_GIA, int>, ICauHinhBangGiaQuyetDinhService
    {
        public List<NhomDatBangGiaDTO> getNhomDatBangGiaDuLieu(string LoaiDichVu, string MaDiaBan)
        {
            // The rows are fetched once and then split among the groups in memory, not queried
            // once per group.
            List<BangGiaDuLieuDTO> lstBangGia = getBangGiaDuLieu(LoaiDichVu, MaDiaBan);

            // Contains is a substring test, so a group whose LOAI_DICH_VU is "AB" also matches
            // LoaiDichVu "A". Only groups with TRANG_THAI equal to 1 are kept, and they are
            // ordered by STT.
            List<NhomDatBangGiaDTO> listNhom = _repository.Filter<C_NHOM_BANG_GIA>(x => x.LOAI_DICH_VU.Contains(LoaiDichVu) && x.TRANG_THAI == 1).Select(x =>
            new NhomDatBangGiaDTO()
            {
                TEN_NHOM_DAT = x.TEN_NHOM,
                NHOM_BANG_GIA_ID = x.NHOM_BANG_GIA_ID,
                NGAY_TAO = x.NGAY_TAO,
                STT = x.STT
            }).OrderBy(p => p.STT).ToList();
            foreach (NhomDatBangGiaDTO item in listNhom)
            {
                // A row whose NHOM_BANG_GIA_ID matches none of the listed groups lands in no group
                // and is not returned.
                item.bangGiaDuLieus = lstBangGia.Where(x => x.NHOM_BANG_GIA_ID == item.NHOM_BANG_GIA_ID).ToList();
            }

            // Groups that received zero rows are dropped from the result.
            return listNhom.Where(x => x.bangGiaDuLieus.Count > 0).ToList();
        }
    }
}
