using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Services.HeThong;
using ZALVATIA.Utils.Common;
using Module = ZALVATIA.CSDLGIA.Data.Context.Module;
using Dto = ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers.HeThong
{
    public class ModuleController : ApiController
    {
        /// <summary>
        /// Hàm xử lý lấy về các đối tượng của ứng dụng
        /// </summary>
        /// <param name="exSp">Các đối tượng trong menu chức năng</param>
        /// <returns></returns>
        public List<Dto.Common.Module> GetModuleTree(bool? exSp = false)
        {
            // The XML file is read and deserialized again on every call, and HttpContext.Current
            // must be set, so this works only while a request is being served.
            ModuleList appDetails = XMLHelper.XMLToObject<ModuleList>(HttpContext.Current.Server.MapPath("~/ModuleTree.xml"));

            List<Dto.Common.Module> listModule = new List<Dto.Common.Module>();

            string[] exceptNodes = new string[] { };

            foreach (Module module in appDetails.Module)
            {
                if (exSp == false || !exceptNodes.Contains(module.Id))
                {
                    BuildModule(listModule, module);
                }
            }
            //end foreach
            return listModule;
        }

        /// <summary>
        /// Hàm xử lý lấy về các đối tương của dữ liệu theo triển khai
        /// </summary>
        /// <param name="exSp">Các đối tượng trong menu chức năng</param>
        /// <returns></returns>
        public List<Dto.Common.Module> GetModuleTreeDKTS(bool? exSp = false)
        {
            ModuleList appDetails = XMLHelper.XMLToObject<ModuleList>(HttpContext.Current.Server.MapPath("~/ModuleTreeDKTS.xml"));

            List<Dto.Common.Module> listModule = new List<Dto.Common.Module>();

            string[] exceptNodes = new string[] { };

            foreach (Module module in appDetails.Module)
            {
                if (exSp == false || !exceptNodes.Contains(module.Id))
                {
                    BuildModule(listModule, module);
                }
            }
            //end foreach
            return listModule;
        }

        /// <summary>
        /// hàm xử lý lấy phần quyền của chức năng
        /// </summary>
        /// <returns></returns>
        public List<Dto.Common.Module> GetModulePhanQuyen()
        {
            ModuleList appDetails = XMLHelper.XMLToObject<ModuleList>(HttpContext.Current.Server.MapPath("~/ModuleTree.xml"));
            List<Dto.Common.Module> listModule = new List<Dto.Common.Module>();

            foreach (Module module in appDetails.Module)
            {
                // Passing true keeps only modules that declare Privilege, together with their
                // qualifying descendants.
                BuildModule(listModule, module, true);
            }
            //end foreach
            return listModule;
        }

        /// <summary>
        /// hàm xử lý lấy về phần quyền chức năng theo triển khai
        /// </summary>
        /// <returns></returns>
        public List<Dto.Common.Module> GetModulePhanQuyenDKTS()
        {
            ModuleList appDetails = XMLHelper.XMLToObject<ModuleList>(HttpContext.Current.Server.MapPath("~/ModuleTreeDKTS.xml"));
            List<Dto.Common.Module> listModule = new List<Dto.Common.Module>();

            foreach (Module module in appDetails.Module)
            {
                // Same pruning as GetModulePhanQuyen, applied to the ModuleTreeDKTS.xml tree.
                BuildModule(listModule, module, true);
            }
            //end foreach
            return listModule;
        }

        /// <summary>
        /// hàm xử lý xây dựng cây
        /// </summary>
        /// <param name="list"></param>
        /// <param name="module"></param>
        /// <param name="ignoreEmptyPrivileges"></param>
        private void BuildModule(List<Dto.Common.Module> list, Module module,
            bool ignoreEmptyPrivileges = false)
        {
            // The check runs before any child is visited, so a module without Privilege drops its
            // whole subtree, even descendants that do have privileges.
            if (ignoreEmptyPrivileges && module.Privilege == null) return;

            Dto.Common.Module dtoModule = new Dto.Common.Module
            {
                Value = module.Id,
                Text = module.Name,
                IsNhapLieu = module.IsNhapLieu,
                IsDonVi = module.IsDonVi,
                IsPublic = module.IsPublic,
                IsLink = module.IsLink,
                Group = module.Group,
                Type = module.Type,
                IsSeparator = module.IsSeparator,
                View = module.View,
                ViewModel = module.ViewModel,

            };
            if (module.Privilege != null)
                dtoModule.Privileges = module.Privilege.ToList();
            // With no child modules Children stays unset; only when Module1 exists, even empty,
            // does it become a list.
            if (module.Module1 != null)
            {
                List<Dto.Common.Module> children = new List<Dto.Common.Module>();
                foreach (Module child in module.Module1)
                {
                    // Children get the same flag, so the pruning applies at every depth.
                    BuildModule(children, child, ignoreEmptyPrivileges);
                }

                dtoModule.Children = children.Select(x => (TreeNodeDataBase<string>)x).ToList();
            }
            // The node is added only after its subtree is built, so siblings keep the order they
            // have in the XML file.
            list.Add(dtoModule);
        }
    }
}
