using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto.Audit;
using ZALVATIA.Utils.Repository.Audit;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Bootstrapper
{
    public static class Helpers
    {
        /// <summary>
        /// Marks every destination member with no matching source member as ignored, so
        /// configuration validation does not fail on them.
        /// </summary>
        public static IMappingExpression<TSource, TDestination> IgnoreAllNonExisting<TSource, TDestination>
            (this IMappingExpression<TSource, TDestination> expression)
        {
            var sourceType = typeof(TSource);
            var destinationType = typeof(TDestination);
            // AutoMapper 8 makes the type maps only when the configuration is built; the members
            // still unmapped then are ignored.
            Mapper.Configuration.ForAllMaps((map, mapExpression) =>
            {
                if (map.SourceType.Equals(sourceType) && map.DestinationType.Equals(destinationType))
                    foreach (var property in map.GetUnmappedPropertyNames())
                        mapExpression.ForMember(property, opt => opt.Ignore());
            });

            return expression;
        }

        public static IMappingExpression<TSource, TDestination> IgnoreAll<TSource, TDestination>
            (this IMappingExpression<TSource, TDestination> expression)
        {
            // Turns off mapping for every destination member; any ForMember added afterwards can
            // still map selected members.
            expression.ForAllOtherMembers(x => x.Ignore());
            return expression;
        }
        /// <summary>
        /// Ánh xạ thông tin xóa (DeletedDate, DeletedUserId, DeletedUsername) từ thực thể sang Dto MarkDeleted.
        /// DeletedUsername lấy từ DeletedUser.UserName, rỗng nếu không có DeletedUser.
        /// </summary>
        /// <typeparam name="TSource">IDeleteInfo</typeparam>
        /// <typeparam name="TDestination">MarkDeleted</typeparam>
        /// <returns>Biểu thức ánh xạ đã cấu hình</returns>
        public static IMappingExpression<TSource, TDestination> MapMarkDeleted<TSource, TDestination>
            (this IMappingExpression<TSource, TDestination> expression)
            where TDestination : MarkDeleted
            where TSource : class, IDeleteInfo<ASPNETUSER, int>
        {
            // The casts to MarkDeleted let the member expressions target base-class properties
            // through the generic TDestination.
            return expression.ForMember(des => ((MarkDeleted)des).DeletedDate, opt => opt.MapFrom(src => src.DeletedDate))
   .ForMember(des => ((MarkDeleted)des).DeletedUserId, opt => opt.MapFrom(src => src.DeletedUserId))
   .ForMember(des => ((MarkDeleted)des).DeletedUsername,
                    opt => opt.MapFrom(src => src.DeletedUser != null ? src.DeletedUser.UserName : string.Empty));
        }

    }
}
