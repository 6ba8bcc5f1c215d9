/*
 * Adds a non-nullable integer ScoreboardDisplayForDq column to both SwimmingSettings and
 * SessionSpecificSettings, and Down drops both columns again.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace LanviTia.Gen7.Swimming.DataAccess.Migrations.Swimming
{
    public partial class v20250_Migration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing rows need a value for a non-nullable column; they get 3, which matches
            // HasDefaultValue(3) in the model snapshot.
            migrationBuilder.AddColumn<int>(
                name: "ScoreboardDisplayForDq",
                table: "SwimmingSettings",
                type: "INTEGER",
                nullable: false,
                defaultValue: 3);

            // This uses the same default, so existing global and per-session settings hold equal
            // values after upgrading.
            migrationBuilder.AddColumn<int>(
                name: "ScoreboardDisplayForDq",
                table: "SessionSpecificSettings",
                type: "INTEGER",
                nullable: false,
                defaultValue: 3);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping discards stored values; re-running Up restores only the default 3.
            migrationBuilder.DropColumn(
                name: "ScoreboardDisplayForDq",
                table: "SwimmingSettings");

            migrationBuilder.DropColumn(
                name: "ScoreboardDisplayForDq",
                table: "SessionSpecificSettings");
        }
    }
}
