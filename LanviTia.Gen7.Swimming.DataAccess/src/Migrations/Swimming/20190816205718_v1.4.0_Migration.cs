/*
 * Moves the swimming database schema between the previous migration and the model built in this
 * partial class's BuildTargetModel. Up adds a backstroke start-reaction flag to both settings
 * tables and a backup comparison interval to heats. It also adds near-end and far-end advanced
 * lane mapping strings to session settings, and splits the single split display time into two
 * columns in both settings tables. Down reverses each of these changes.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace LanviTia.Gen7.Swimming.DataAccess.Migrations.Swimming
{
    public partial class v140_Migration : Migration
    {
        /// <summary>
        /// Down drops SplitDisplayTimeTicks2 before renaming SplitDisplayTimeTicks1 back, so the
        /// first column's values survive and the second column's values are lost.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "SplitDisplayTimeTicks2",
                table: "SessionSpecificSettings");

            migrationBuilder.RenameColumn(
                name: "SplitDisplayTimeTicks1",
                table: "SessionSpecificSettings",
                newName: "SplitDisplayTimeTicks");

            migrationBuilder.DropColumn(
                name: "SplitDisplayTimeTicks2",
                table: "SwimmingSettings");

            migrationBuilder.RenameColumn(
                name: "SplitDisplayTimeTicks1",
                table: "SwimmingSettings",
                newName: "SplitDisplayTimeTicks");

            migrationBuilder.DropColumn(
                name: "OnlyUseBackstrokeStartReactionForBackstrokeEvents",
                table: "SwimmingSettings");

            // Dropped heat intervals are gone for good; running Up again fills every heat with 0
            // ticks.
            migrationBuilder.DropColumn(
                name: "BackupComparisonIntervalTicks",
                table: "SwimHeats");

            migrationBuilder.DropColumn(
                name: "FarEndAdvancedLaneMappingString",
                table: "SessionSpecificSettings");

            migrationBuilder.DropColumn(
                name: "NearEndAdvancedLaneMappingString",
                table: "SessionSpecificSettings");

            migrationBuilder.DropColumn(
                name: "OnlyUseBackstrokeStartReactionForBackstrokeEvents",
                table: "SessionSpecificSettings");
        }

        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A non-nullable column added to a table that already has rows needs a default, so
            // every existing settings row receives false.
            migrationBuilder.AddColumn<bool>(
                name: "OnlyUseBackstrokeStartReactionForBackstrokeEvents",
                table: "SwimmingSettings",
                nullable: false,
                defaultValue: false);

            // Existing heats receive an interval of 0 ticks.
            migrationBuilder.AddColumn<long>(
                name: "BackupComparisonIntervalTicks",
                table: "SwimHeats",
                nullable: false,
                defaultValue: 0L);

            // Nullable string columns need no default, so existing session settings rows hold null
            // for both lane mapping strings.
            migrationBuilder.AddColumn<string>(
                name: "FarEndAdvancedLaneMappingString",
                table: "SessionSpecificSettings",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "NearEndAdvancedLaneMappingString",
                table: "SessionSpecificSettings",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "OnlyUseBackstrokeStartReactionForBackstrokeEvents",
                table: "SessionSpecificSettings",
                nullable: false,
                defaultValue: false);

            // The single split display time becomes the first of two, as the target model has it;
            // the second starts at 0 ticks.
            migrationBuilder.RenameColumn(
                name: "SplitDisplayTimeTicks",
                table: "SwimmingSettings",
                newName: "SplitDisplayTimeTicks1");

            migrationBuilder.AddColumn<long>(
                name: "SplitDisplayTimeTicks2",
                table: "SwimmingSettings",
                nullable: false,
                defaultValue: 0L);

            // This is the same rename-then-add pair as for SwimmingSettings. Each session's stored
            // value moves into SplitDisplayTimeTicks1 unchanged.
            migrationBuilder.RenameColumn(
                name: "SplitDisplayTimeTicks",
                table: "SessionSpecificSettings",
                newName: "SplitDisplayTimeTicks1");

            migrationBuilder.AddColumn<long>(
                name: "SplitDisplayTimeTicks2",
                table: "SessionSpecificSettings",
                nullable: false,
                defaultValue: 0L);
        }
    }
}
