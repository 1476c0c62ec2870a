/*
 * Declares the service contract for C_DOANH_NGHIEP entities keyed by Int32. Every member declared
 * here except CheckDublicate returns a Task. CreateDoanhNghiep yields an int, GetDoanhNghiepById
 * and IsTaiKhoanAndBangGiaExist yield a DoanhNghiepDTO, and GetAllMaSoThueDoanhNghiep yields a
 * list of DoanhNghiepDTOSelect.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.Utils.Service.Base;
using System;
using System.Collections.Generic;
using System.Data.Entity.Infrastructure;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServiceDoanhNghiep : IGenericService<C_DOANH_NGHIEP, Int32>
    {
        bool CheckDublicate(string ma);
        Task<DoanhNghiepDTO> IsTaiKhoanAndBangGiaExist(DoanhNghiepDTO idDN);
        Task<int> CreateDoanhNghiep(int idUser, DoanhNghiepDTO obj);
        Task<DoanhNghiepDTO> GetDoanhNghiepById(int idDoanhNghiep);
        Task UpdateDoanhNghiep(int userId, int doanhNghiepId, DoanhNghiepDTO doanhNghiep);
        Task<List<DoanhNghiepDTOSelect>> GetAllMaSoThueDoanhNghiep();
    }
}
