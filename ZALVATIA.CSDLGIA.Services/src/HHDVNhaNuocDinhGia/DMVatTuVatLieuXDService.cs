/*
 * Reads building-material category records by id through the inherited repository and builds
 * display names from a record and its parent.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using ZALVATIA.CSDLGIA.Data.Context;

using ZALVATIA.Utils.Repository;

using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services.HHDVNhaNuocDinhGia
{
    public class DMVatTuVatLieuXDService : GenericService<C_LOAI_VAT_LIEU_XD, int>, IDMVatTuVatLieuXDService
    {
        public DMVatTuVatLieuXDService(IRepository<int> repository) : base(repository)
        {
        }

        /// <summary>
        /// Returns the parent's name when the record has a parent, otherwise the record's own name;
        /// when no record matches the id, the result is an empty string.
        /// </summary>
        public async Task<string> GetTenLoaiVatLieuCha(int? id)
        {
            string name = "";
            var result = await this._repository.FindAsync<C_LOAI_VAT_LIEU_XD>(x => x.LOAI_VAT_LIEU_XD_ID == id);
            if (result != null)
            {
                if (result.LOAI_CHA_ID.HasValue)
                {
                    var parent = await this._repository.FindAsync<C_LOAI_VAT_LIEU_XD>(x => x.LOAI_VAT_LIEU_XD_ID == result.LOAI_CHA_ID);
                    name = parent.TEN_VAT_LIEU;
                }
                else
                {
                    name = result.TEN_VAT_LIEU;
                }
            }
            return name;
        }

        public async Task<string> GetTenVatLieuCha(int? id)
        {
            var Child = await _repository.FindAsync<C_LOAI_VAT_LIEU_XD>(x => x.LOAI_VAT_LIEU_XD_ID == id);
            // Gives the record's own name in parentheses with a leading space, such as " (Name)",
            // only when the record has a parent, so the text can be appended to another name; a
            // record without a parent, or no match at all, gives an empty string.
            return Child == null ? "" : Child.LOAI_CHA_ID.HasValue ? string.Format(" ({0})", Child.TEN_VAT_LIEU) : "";
        }

    }
}
