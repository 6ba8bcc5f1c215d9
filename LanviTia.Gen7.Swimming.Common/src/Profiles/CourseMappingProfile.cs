/*
 * Registers an AutoMapper map from CourseMapping to CourseMappingDto and, through ReverseMap, the
 * reverse direction too.
 */
using AutoMapper;
using LanviTia.Gen7.Swimming.Common.OtherModels;

namespace LanviTia.Gen7.Swimming.Common.Profiles
{
    public class CourseMappingProfile : Profile
    {
        public CourseMappingProfile()
        {
            CreateMap<CourseMapping, CourseMappingDto>()
                .ReverseMap();
        }
    }
}
