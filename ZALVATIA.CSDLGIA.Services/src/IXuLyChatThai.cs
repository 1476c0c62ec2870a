/*
 * Declares the service contract for D_DULIEU_BANGGIA_XLVCR keyed by Int32. Create is asynchronous,
 * while Update is synchronous and returns an int, and both take XulyChatThaiDTO forms.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using System;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IXuLyChatThai : IGenericService<D_DULIEU_BANGGIA_XLVCR, Int32>
    {
        Task Create(BangGiaQuyetDinhFormDTO<XulyChatThaiDTO> model, int userId);
        int Update(int id, BangGiaQuyetDinhFormDTO<XulyChatThaiDTO> model, int userId);
        void DeleteByQuyetDinhId(int id, int userId);
    }
}
