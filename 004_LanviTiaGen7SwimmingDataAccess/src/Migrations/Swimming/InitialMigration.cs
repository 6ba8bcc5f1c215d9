using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using LanviTia.Gen7.Swimming.DataAccess;

namespace LanviTia.Gen7.Swimming.DataAccess.Migrations.Swimming
{
    [DbContext(typeof(SwimmingContext))]
    [Migration("20170415234451_InitialMigration")]
    public partial class InitialMigration : Migration
    {
        /// <summary>
        /// Rolling back this first migration drops every table listed here, so all rows in them are
        /// lost. Nothing is copied or kept.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Keep this order when editing. Tables named earlier are dropped before those named
            // later, and SwimMeets goes last.
            migrationBuilder.DropTable(name: "RecordTag");

            migrationBuilder.DropTable(name: "RecordTimes");

            migrationBuilder.DropTable(name: "RelayAthletes");

            migrationBuilder.DropTable(name: "SplitTimes");

            migrationBuilder.DropTable(name: "ScoreboardMappings");

            migrationBuilder.DropTable(name: "Lanes");

            migrationBuilder.DropTable(name: "SwimmingSettings");

            migrationBuilder.DropTable(name: "Athletes");

            migrationBuilder.DropTable(name: "SwimHeats");

            migrationBuilder.DropTable(name: "Teams");

            migrationBuilder.DropTable(name: "PerformanceMetrics");

            migrationBuilder.DropTable(name: "SwimEvents");

            migrationBuilder.DropTable(name: "Sessions");

            migrationBuilder.DropTable(name: "SwimMeets");
        }
    }
}
