/*
 * Extends the generic service over C_NHOM_BANG_GIA keyed by Int32 with CheckDublicate and an
 * asynchronous UpdateViTri that takes a NhomBangGiaDTO.
 */
using System;
using System.Threading.Tasks;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServiceNhomBangGia : IGenericService<C_NHOM_BANG_GIA, Int32>
    {
        bool CheckDublicate(string ma);
        Task UpdateViTri(NhomBangGiaDTO banggia);
    }
}
