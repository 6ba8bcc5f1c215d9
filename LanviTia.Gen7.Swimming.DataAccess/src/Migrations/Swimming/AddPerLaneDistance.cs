/*
 * An EF Core migration: Up adds a non-null AllowPerLaneDistanceSetting flag to both settings
 * tables and a non-null StartType to SwimHeats, and Down drops the same three columns. Because
 * every new column is non-nullable with a default, existing rows are filled rather than rejected.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace LanviTia.Gen7.Swimming.DataAccess.Migrations.Swimming
{
    public partial class AddPerLaneDistance : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The bool is mapped to an INTEGER column, so the false default is stored as 0 in
            // existing rows.
            migrationBuilder.AddColumn<bool>(
                name: "AllowPerLaneDistanceSetting",
                table: "SwimmingSettings",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "AllowPerLaneDistanceSetting",
                table: "SessionSpecificSettings",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // StartType is in this migration's target model; existing heats get 0.
            migrationBuilder.AddColumn<int>(
                name: "StartType",
                table: "SwimHeats",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);
        }

        /// <summary>
        /// Dropping these columns discards whatever values were saved in them after Up ran.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "AllowPerLaneDistanceSetting",
                table: "SwimmingSettings");

            migrationBuilder.DropColumn(
                name: "AllowPerLaneDistanceSetting",
                table: "SessionSpecificSettings");

            migrationBuilder.DropColumn(
                name: "StartType",
                table: "SwimHeats");
        }
    }
}
