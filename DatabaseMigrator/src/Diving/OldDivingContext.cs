/*
 * EF Core context over the legacy diving database, exposing a set for each old entity.
 * OnModelCreating maps each ticks property onto the column named after its DateTime wrapper. It
 * sets explicit relations wherever two navigations target the same type. It also sets required
 * flags and delete behavior, so deleting a meet's event removes its judges, its divers, their
 * dives and those dives' awards.
 */
using DatabaseMigrator.Diving.Models;
using Microsoft.EntityFrameworkCore;

namespace DatabaseMigrator.Diving
{
    public class OldDivingContext : DbContext
    {
        public OldDivingContext()
        {
        }

        /// <summary>
        /// Provider and connection come from options built by the caller.
        /// </summary>
        public OldDivingContext(DbContextOptions<OldDivingContext> options)
            : base(options)
        {
        }

        public virtual DbSet<OldAthlete> Athlete { get; set; }
        public virtual DbSet<OldDive> Dive { get; set; }
        public virtual DbSet<OldDiver> Diver { get; set; }
        public virtual DbSet<OldDivingEvent> DivingEvent { get; set; }
        public virtual DbSet<OldDivingMeet> DivingMeet { get; set; }
        public virtual DbSet<OldDivingSettings> DivingSettings { get; set; }
        public virtual DbSet<OldJudge> Judge { get; set; }
        public virtual DbSet<OldJudgeNumberAndType> JudgeNumberAndType { get; set; }
        public virtual DbSet<OldJudgePattern> JudgePattern { get; set; }
        public virtual DbSet<OldJudgesAward> JudgesAward { get; set; }
        public virtual DbSet<OldScoreboardMapping> ScoreboardMapping { get; set; }
        public virtual DbSet<OldTeam> Team { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Model metadata only; it does not change any table or column mapping.
            modelBuilder.HasAnnotation("ProductVersion", "2.2.3-servicing-35854");

            modelBuilder.Entity<OldDivingMeet>(entity =>
            {
                // Renaming the column lets the long ticks property and the unmapped StartDate
                // wrapper coexist. The same holds for EndDate, StartTime and TimeEntered below.
                entity.Property(e => e.StartDateTicks)
                    .HasColumnName("StartDate");

                entity.Property(e => e.EndDateTicks)
                    .HasColumnName("EndDate");

                // Required relation with no OnDelete given, so EF's default for required
                // relations, cascade, applies; the same holds for athletes to teams.
                entity.HasMany(e => e.Teams)
                    .WithOne(e => e.DivingMeet)
                    .IsRequired()
                    .HasForeignKey(e => e.DivingMeetId);

                entity.HasMany(e => e.DivingEvents)
                    .WithOne(e => e.DivingMeet)
                    .IsRequired()
                    .HasForeignKey(e => e.DivingMeetId);
            });

            modelBuilder.Entity<OldDivingEvent>(entity =>
            {
                entity.Property(e => e.StartTimeTicks)
                    .HasColumnName("StartTime");
            });

            // IsRequired(false) matches the nullable DivingEventId. Cascade still deletes an
            // event's judges with it.
            modelBuilder.Entity<OldDivingEvent>()
                .HasMany(e => e.Judges)
                .WithOne(e => e.DivingEvent)
                .IsRequired(false)
                .HasForeignKey(j => j.DivingEventId)
                .OnDelete(DeleteBehavior.Cascade);

            // One-to-one with the key on OldDivingEvent, making the event the dependent.
            modelBuilder.Entity<OldDivingEvent>()
                .HasOne(e => e.JudgePattern)
                .WithOne(e => e.DivingEvent)
                .IsRequired(true)
                .HasForeignKey<OldDivingEvent>(e => e.JudgePatternId)
                .OnDelete(DeleteBehavior.Cascade);

            // OldDivingEvent reaches OldJudge through Judges, Referee and AsstReferee, so each
            // relation is configured explicitly. Otherwise EF could not tell which key serves
            // which navigation.
            modelBuilder.Entity<OldDivingEvent>()
                 .HasOne(e => e.Referee)
                 .WithMany()
                 .HasForeignKey(e => e.RefereeId)
                 .OnDelete(DeleteBehavior.SetNull);

            modelBuilder.Entity<OldDivingEvent>()
                .HasOne(e => e.AsstReferee)
                .WithMany()
                .HasForeignKey(e => e.AsstRefereeId)
                .OnDelete(DeleteBehavior.SetNull);

            // Deleting an event deletes its divers, and through the next two relations their dives
            // and awards.
            modelBuilder.Entity<OldDivingEvent>()
                .HasMany(e => e.Divers)
                .WithOne(d => d.DivingEvent)
                .IsRequired(true)
                .HasForeignKey(d => d.DivingEventId)
                .OnDelete(DeleteBehavior.Cascade);

            modelBuilder.Entity<OldDiver>(entity =>
            {
                entity.Property(e => e.TimeEnteredTicks)
                    .HasColumnName("TimeEntered");
            });

            // Athlete and SynchroAthlete both target OldAthlete, so each needs its own explicit
            // relation and key.
            modelBuilder.Entity<OldDiver>()
                .HasOne(d => d.Athlete)
                .WithMany()
                .IsRequired(true)
                .HasForeignKey(d => d.AthleteId);

            // Optional, matching the nullable SynchroAthleteId.
            modelBuilder.Entity<OldDiver>()
                .HasOne(d => d.SynchroAthlete)
                .WithMany()
                .IsRequired(false)
                .HasForeignKey(d => d.SynchroAthleteId);

            modelBuilder.Entity<OldDiver>()
                .HasMany(d => d.Dives)
                .WithOne(e => e.Diver)
                .IsRequired(true)
                .HasForeignKey(e => e.DiverId)
                .OnDelete(DeleteBehavior.Cascade);

            // Last link of the cascade chain from event to diver to dive to award.
            modelBuilder.Entity<OldDive>()
                .HasMany(d => d.JudgesAwards)
                .WithOne(a => a.Dive)
                .IsRequired(true)
                .HasForeignKey(a => a.DiveId)
                .OnDelete(DeleteBehavior.Cascade);

            // Each athlete must have a team; DivingMeetId on OldAthlete is a plain column with no
            // relation here.
            modelBuilder.Entity<OldTeam>(entity =>
            {
                entity.HasMany(t => t.Athletes)
                    .WithOne(a => a.Team)
                    .IsRequired(true)
                    .HasForeignKey(a => a.TeamId);
            });
        }
    }
}
