using AutoMapper;
using AutoMapper.Configuration;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Bootstrapper
{
    /// <summary>
    /// The static CreateMap of old AutoMapper on AutoMapper 8: every map is collected in one
    /// configuration that AutoMapper.Configure hands to the library's Mapper.Initialize. As before,
    /// a second CreateMap of the same pair adds to the map already made.
    /// </summary>
    public class Mapper
    {
        internal static readonly MapperConfigurationExpression Configuration = new MapperConfigurationExpression();
        private static readonly Dictionary<TypePair, object> Maps = new Dictionary<TypePair, object>();

        public static IMappingExpression<TSource, TDestination> CreateMap<TSource, TDestination>(MemberList memberList = MemberList.Destination)
        {
            var types = new TypePair(typeof(TSource), typeof(TDestination));
            if (!Maps.TryGetValue(types, out var expression))
                Maps[types] = expression = Configuration.CreateMap<TSource, TDestination>(memberList);
            return (IMappingExpression<TSource, TDestination>)expression;
        }
    }
}
