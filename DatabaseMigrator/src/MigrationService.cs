/*
 * Moves diving meet data from an older SQLite schema into the current one. LoadOldDbMeetCount and
 * LoadDivingMeetDataModel read the old database through OldDivingContext, skipping meets titled
 * "Sample Meet". MapToDivingMeets turns the loaded old object graph into new DivingMeet entities
 * with an AutoMapper configuration. AddDivingMeetsToEfCore2Db or AddDivingMeetToEfCore2Db then
 * write them to the new database. Each method builds and disposes its own context, so calls share
 * no state, and the data flows through load, then map, then add.
 */
using AutoMapper;
using LanviTia.Gen7.Diving.DataAccess;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Settings;
using DatabaseMigrator.Diving;
using DatabaseMigrator.Diving.Models;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DatabaseMigrator
{
    public static class MigrationService
    {
        public static void AddDivingMeetsToEfCore2Db(ICollection<DivingMeet> divingMeets, string dbPath)
        {
            var optionsBuilder = new DbContextOptionsBuilder<DivingContext>();
            // With ForeignKeys set to false, SQLite does not check foreign key constraints for
            // rows written over this connection; the empty lambda adds no provider-specific
            // options.
            optionsBuilder.UseSqlite(new Microsoft.Data.Sqlite.SqliteConnectionStringBuilder(dbPath) { ForeignKeys = false }.ToString(),
                                     builder => { }
                                    );
            // Lets EF Core include parameter values in log output and exception messages, which
            // helps when a migrated row fails to insert.
            optionsBuilder.EnableSensitiveDataLogging(true);

            using (DivingContext db = new DivingContext(optionsBuilder.Options))
            {
                using (var transaction = db.Database.BeginTransaction())
                {
                    // AddRange marks each meet and every entity reachable through its navigation
                    // properties as Added, so SaveChanges inserts the whole graph; if SaveChanges
                    // throws, Commit is skipped and disposing the transaction rolls it back.
                    db.DivingMeets.AddRange(divingMeets);
                    db.SaveChanges();
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Single-meet form of AddDivingMeetsToEfCore2Db, with the same connection settings and
        /// transaction handling.
        /// </summary>
        public static void AddDivingMeetToEfCore2Db(DivingMeet divingMeet, string dbPath)
        {
            var optionsBuilder = new DbContextOptionsBuilder<DivingContext>();
            optionsBuilder.UseSqlite(new Microsoft.Data.Sqlite.SqliteConnectionStringBuilder(dbPath) { ForeignKeys = false }.ToString(),
                                     builder => { }
                                    );
            optionsBuilder.EnableSensitiveDataLogging(true);
            
            using (DivingContext db = new DivingContext(optionsBuilder.Options))
            {
                using (var transaction = db.Database.BeginTransaction())
                {
                    db.DivingMeets.Add(divingMeet);
                    db.SaveChanges();
                    transaction.Commit();
                }
            }
        }

        public static int LoadOldDbMeetCount(string dbPath)
        {
            var optionsBuilder = new DbContextOptionsBuilder<OldDivingContext>();
            // Here dbPath goes straight in as the connection string, without the ForeignKeys
            // override used on the write side.
            optionsBuilder.UseSqlite(dbPath);
            optionsBuilder.EnableSensitiveDataLogging(true);

            using (OldDivingContext oldDb = new OldDivingContext(optionsBuilder.Options))
            {
                var oldMeets = oldDb.DivingMeet
                               .Where(m => m.Title != "Sample Meet")
                               .AsNoTracking();

                // ToList loads every matching row into memory before counting, so the result is
                // the number of meets other than "Sample Meet".
                return oldMeets.ToList().Count();
            }
        }

        public static ICollection<OldDivingMeet> LoadDivingMeetDataModel(string dbPath)
        {
            var optionsBuilder = new DbContextOptionsBuilder<OldDivingContext>();
            optionsBuilder.UseSqlite(dbPath);
            optionsBuilder.EnableSensitiveDataLogging(true);

            using (OldDivingContext oldDb = new OldDivingContext(optionsBuilder.Options))
            {
                // Each Include restarts at the meet so the ThenInclude chains can reach separate
                // branches under DivingEvents: divers with athlete, synchro athlete and dives with
                // awards, the judge pattern with its entries, judges, referee and assistant
                // referee, plus teams with athletes. AsNoTrackingWithIdentityResolution gives one
                // instance per row even when a row is reached by several paths, such as an athlete
                // on a team who is also a diver.
                var oldMeets = oldDb.DivingMeet
                               .Where(m => m.Title != "Sample Meet")
                               .Include(m => m.DivingEvents)
                               .ThenInclude(de => de.Divers)
                               .ThenInclude(diver => diver.Athlete)
                               .Include(m => m.DivingEvents)
                               .ThenInclude(de => de.Divers)
                               .ThenInclude(diver => diver.SynchroAthlete)
                               .Include(m => m.DivingEvents)
                               .ThenInclude(de => de.Divers)
                               .ThenInclude(diver => diver.Dives)
                               .ThenInclude(dive => dive.JudgesAwards)
                               .Include(m => m.DivingEvents)
                               .ThenInclude(de => de.JudgePattern)
                               .ThenInclude(j => j.JudgeNumberAndTypes)
                               .Include(m => m.DivingEvents)
                               .ThenInclude(de => de.Judges)
                               .Include(m => m.DivingEvents)
                               .ThenInclude(m => m.Referee)
                               .Include(m => m.DivingEvents)
                               .ThenInclude(m => m.AsstReferee)
                               .Include(m => m.Teams)
                               .ThenInclude(t => t.Athletes)
                               .AsNoTrackingWithIdentityResolution()
                               .ToList();


                // The query already ran in ToList, so the returned graph stays usable after the
                // context is disposed.
                return oldMeets;
            }
        }

        /// <summary>
        /// Every map ignores Id and the foreign key ids, so the new database assigns keys and the
        /// links come from the mapped navigation objects; members with matching names are copied by
        /// convention.
        /// </summary>
        private static IMapper CreateMeetMapper() => (new MapperConfiguration((cfg => {
            //foreign key is @Id, then model load will populate instantiate and cause a loop
            cfg.CreateMap<OldAthlete, Athlete>()
            .ForMember(a => a.Id, opt => opt.Ignore())
            .ForMember(a => a.TeamId, opt => opt.Ignore());

            cfg.CreateMap<OldDive, Dive>()
            .ForMember(a => a.Id, opt => opt.Ignore())
            .ForMember(a => a.DiverId, opt => opt.Ignore())
            .ForMember(a => a.AwardsDb, opt => opt.MapFrom(b => b.JudgesAwards));

            cfg.CreateMap<OldDiver, Diver>()
            .ForMember(a => a.Id, opt => opt.Ignore())
            .ForMember(a => a.AthleteId, opt => opt.Ignore())
            .ForMember(a => a.DivingEventId, opt => opt.Ignore())
            .ForMember(a => a.MeetManagementId, opt => opt.Ignore())
            .ForMember(a => a.SynchroAthleteId, opt => opt.Ignore())
            .ForMember(a => a.DivesDb, opt => opt.MapFrom(b => b.Dives));

            cfg.CreateMap<OldDivingEvent, DivingEvent>()
            .ForMember(a => a.Id, opt => opt.Ignore())
            .ForMember(a => a.AsstRefereeId, opt => opt.Ignore())
            .ForMember(a => a.DivingMeetId, opt => opt.Ignore())
            .ForMember(a => a.JudgePatternId, opt => opt.Ignore())
            .ForMember(a => a.RefereeId, opt => opt.Ignore())
            .ForMember(a => a.PanelJudges, opt => opt.MapFrom(b => b.Judges))
            .ForMember(a => a.DiversDb, opt => opt.MapFrom(b => b.Divers));

            cfg.CreateMap<OldDivingMeet, DivingMeet>()
            .ForMember(a => a.Id, opt => opt.Ignore())
            .ForMember(a => a.EventsDb, opt => opt.MapFrom(b => b.DivingEvents));

            // AutoMapper applies this map and the others for settings and scoreboard types
            // wherever those types appear as members of a mapped object.
            cfg.CreateMap<OldDivingSettings, DivingSettings>()
            .ForMember(a => a.Id, opt => opt.Ignore());

            cfg.CreateMap<OldJudgeNumberAndType, JudgeNumberAndType>()
            .ForMember(a => a.Id, opt => opt.Ignore())
            .ForMember(a => a.JudgePatternId, opt => opt.Ignore());

            cfg.CreateMap<OldJudgePattern, JudgePattern>()
            .ForMember(a => a.Id, opt => opt.Ignore())
            .ForMember(a => a.JudgeTypes, opt => opt.MapFrom(b => b.JudgeNumberAndTypes));

            cfg.CreateMap<OldJudge, Judge>()
            .ForMember(a => a.Id, opt => opt.Ignore())
            .ForMember(a => a.DivingEventId, opt => opt.Ignore());

            cfg.CreateMap<OldJudgesAward, JudgesAward>()
            .ForMember(a => a.Id, opt => opt.Ignore())
            .ForMember(a => a.DiveId, opt => opt.Ignore());

            // SwimmingSettingsId is ignored as well, so the link is not copied from the old row.
            cfg.CreateMap<OldScoreboardMapping, ScoreboardMapping>()
            .ForMember(a => a.Id, opt => opt.Ignore())
            .ForMember(a => a.SwimmingSettingsId, opt => opt.Ignore());

            cfg.CreateMap<OldTeam, Team>()
            .ForMember(a => a.Id, opt => opt.Ignore())
            .ForMember(a => a.DivingMeetId, opt => opt.Ignore());
        })))
        .CreateMapper();

        public static ICollection<DivingMeet> MapToDivingMeets(ICollection<OldDivingMeet> meets)
        {
            // A new configuration is built on each call; mapping the collection walks nested
            // collections using the element maps above, yielding one DivingMeet per OldDivingMeet.
            var mapper = CreateMeetMapper();
            return mapper.Map<ICollection<OldDivingMeet>, ICollection<DivingMeet>>(meets);
        }
    }
}
