/*
 * Configures AutoMapper conversions between the swimming database models and the meet-management
 * V1 DTOs. Outbound maps for lanes and heats filter child collections and derive display values
 * from enums and flags. Most maps call ReverseMap, so the same profile also converts DTOs back
 * into models. The inbound maps for event descriptions and record times ignore every destination
 * member they do not set. AutoMapper then leaves those members untouched, and configuration
 * validation does not report them as unmapped.
 */
using AutoMapper;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.NetworkModule.Models.MeetManagement.V1;
using System.Linq;

namespace LanviTia.Gen7.Swimming.NetworkModule.Profiles
{
    public class MeetManagementProfile : Profile
    {
        /// <summary>
        /// All maps are registered here. They take effect once the profile is added to a mapper
        /// configuration.
        /// </summary>
        public MeetManagementProfile()
        {

            // Each of the three ForMember calls below is needed because the source and DTO member
            // names differ or the value is filtered. ReverseMap adds a Lane-from-DTO map, and
            // AutoMapper inverts the simple member paths such as PadTime.
            CreateMap<Lane, MeetManagementLaneDto>()
                .ForMember(dest => dest.PadTime, opt =>
                {
                    // PadTime is read from OriginalOfficialFinishTime, so later changes to other
                    // finish-time fields on the lane do not show up here.
                    opt.MapFrom(src => src.OriginalOfficialFinishTime);
                })
                .ForMember(dest => dest.IsManualFinishTime, opt =>
                {
                    opt.MapFrom(src => src.IsManaualFinishTime);
                })
                .ForMember(dest => dest.SplitTimes, opt =>
                {
                    // Dummy splits and disregarded splits are dropped. For example, a lane with
                    // four splits, one dummy and one disregarded, yields two DTO split times.
                    opt.MapFrom(src => src.SplitTimes.Where(l => !l.IsDummy && !l.DisregardThisSplit));
                })
                .ReverseMap();

            CreateMap<SplitTime, MeetManagementSplitTimeDto>()
                .ReverseMap();

            // This map has no ReverseMap, so heats are only converted from model to DTO.
            CreateMap<SwimHeat, MeetManagementSwimHeatDto>()
            .ForMember(dest => dest.Lanes, opt =>
            {
                // Only active lanes are sent. For example, an eight-lane heat with lanes 1 and 8
                // inactive produces six lane DTOs.
                opt.MapFrom(src => src.Lanes.Where(l => l.IsActive));
            })
            .ForMember(dest => dest.EventNumber, opt =>
            {
                // Flattens the parent event's number onto the heat. AutoMapper's MapFrom
                // expressions guard member chains against null, so a heat without a SwimEvent gets
                // the default event number.
                opt.MapFrom(src => src.SwimEvent.EventNumber);
            })
            .ForMember(dest => dest.AgeGroup, opt =>
            {
                opt.MapFrom(src => src.AgeGroupString);
            })
            .ForMember(dest => dest.StartType, opt =>
            {
                // Starts from the start system at either end are reported as "Automatic". Every
                // other StartType value becomes "Manual".
                opt.MapFrom(src => src.StartType == Common.Enums.StartType.NearEnd || src.StartType == Common.Enums.StartType.FarEnd ? "Automatic" : "Manual");
            })
            .ForMember(dest => dest.FarEndEnabled, opt =>
            {
                // RaceOptions is a flag set. Only the FarEndSplits bit is tested, so other options
                // set alongside it do not affect this value.
                opt.MapFrom(src => (src.RaceOptions & Common.Enums.RaceOptions.FarEndSplits) != 0);
            })
            .ForMember(dest => dest.NumberOfRelaySwimmers, opt =>
            {
                // A non-relay heat always reports 0, even if a swimmer count is stored on it.
                opt.MapFrom(src => src.IsRelay ? src.NumberOfRelaySwimmers : 0);
            });

            CreateMap<StartList, MeetManagementStartListDto>()
                .ReverseMap();

            CreateMap<StartListLane, MeetManagementStartListLaneDto>()
                .ReverseMap();



            // Converts an incoming event description into a SwimEvent. The ignored members include
            // the key, the session link and the segment links. Mapping onto an existing event
            // keeps those values, and mapping into a new one leaves their defaults.
            CreateMap<MeetManagementEventDescriptionDto, SwimEvent>()
              .ForMember(dest => dest.EventStatus, opt =>
              {
                  opt.Ignore();
              })
              .ForMember(dest => dest.EventNumberString, opt =>
              {
                  opt.Ignore();
              })
              .ForMember(dest => dest.FinishEnd, opt =>
              {
                  opt.Ignore();
              })
              .ForMember(dest => dest.Heats, opt =>
              {
                  opt.Ignore();
              })
              .ForMember(dest => dest.NextSegment, opt =>
              {
                  opt.Ignore();
              })
              .ForMember(dest => dest.NextSegmentEventId, opt =>
              {
                  opt.Ignore();
              })
              .ForMember(dest => dest.PreviousNextSegmentEventId, opt =>
              {
                  opt.Ignore();
              })
              .ForMember(dest => dest.PreviousSegment, opt =>
              {
                  opt.Ignore();
              })
              .ForMember(dest => dest.RaceOptions, opt =>
              {
                  opt.Ignore();
              })
              .ForMember(dest => dest.RecordTimes, opt =>
              {
                  opt.Ignore();
              })
              .ForMember(dest => dest.Session, opt =>
              {
                  opt.Ignore();
              })
              .ForMember(dest => dest.SessionId, opt =>
              {
                  opt.Ignore();
              })
              .ForMember(dest => dest.StartEnd, opt =>
              {
                  opt.Ignore();
              })
              .ForMember(dest => dest.Tag, opt =>
              {
                  opt.Ignore();
              })
              .ForMember(dest => dest.Id, opt =>
              {
                  opt.Ignore();
              })
              .ForMember(dest => dest.CustomString, opt =>
              {
                  opt.Ignore();
              })
              .ForMember(dest => dest.IsCustom, opt =>
              {
                  opt.Ignore();
              })
              .ForMember(dest => dest.PoolLength, opt =>
              {
                  opt.Ignore();
              })
              .ForMember(dest => dest.PoolUnit, opt =>
              {
                  opt.Ignore();
              });

            // The same API result type feeds both the heat-level DTO and the event-level DTO
            // below. Members are matched by name in both directions.
            CreateMap<MeetManagementApiResult, MeetManagementHeatResultDto>()
              .ReverseMap();

            CreateMap<MeetManagementApiResult, MeetManagementEventResultDto>()
                .ReverseMap();

            CreateMap<MeetManagementApiResultLine, MeetManagementResultLineDto>()
                .ReverseMap();

            CreateMap<MeetManagementApiTeamScore, MeetManagementTeamScoreDto>()
                .ReverseMap();

            // The DTO's Tag becomes the record tag's Code, and ReverseMap turns Code back into
            // Tag. The meet link, ordering and scoreboard flags are left to the caller.
            CreateMap<MeetManagementRecordTimeDto, RecordTag>()
                .ForMember(dest => dest.Code, opt =>
                {
                    opt.MapFrom(src => src.Tag);
                })
                .ForMember(dest => dest.Order, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(dest => dest.OriginalCode, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(dest => dest.SwimMeet, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(dest => dest.SwimMeetId, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(dest => dest.UsedForScoreboard, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(dest => dest.Id, opt =>
                {
                    opt.Ignore();
                })
                .ReverseMap();

            // Same Tag-to-Code pairing as the RecordTag map. The holder name and team, the event
            // link and the display settings are ignored. Only Code and the members whose names
            // match are filled from the DTO.
            CreateMap<MeetManagementRecordTimeDto, RecordTime>()
                .ForMember(dest => dest.Code, opt =>
                {
                    opt.MapFrom(src => src.Tag);
                })
                .ForMember(dest => dest.Order, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(dest => dest.OriginalCode, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(dest => dest.UsedForScoreboard, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(dest => dest.Id, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(dest => dest.DisplayCode, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(dest => dest.SwimEvent, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(dest => dest.SwimEventId, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(dest => dest.Hidden, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(dest => dest.HolderName, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(dest => dest.HolderTeam, opt =>
                {
                    opt.Ignore();
                })
                .ReverseMap();
        }
    }
}
