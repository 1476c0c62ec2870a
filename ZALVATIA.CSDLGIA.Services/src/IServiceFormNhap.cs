/*
 * Declares the service contract for CH_FORM_NHAP keyed by Int32, and every member it declares is
 * asynchronous.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IServiceFormNhap : IGenericService<CH_FORM_NHAP, Int32>
    {
        Task CreateFormNhap(int userId, FormNhapDTO model);
        Task UpdateFormCot(int userId, FormNhapDTO model);
        Task UpdateTrangThai(int id);
        /// <summary>
        /// The lookup key is a Guid, and type defaults to 0 when the caller omits it.
        /// </summary>
        Task<List<CotTreeNodeDataDTO>> GetListCotByNhomBangGia(Guid id, int type = 0);
    }
}
