/*
 * Adds nullable TEXT columns CustomGender, CustomRound and CustomStroke to both SwimHeats and
 * SwimEvents when applied. Rolling it back drops the same six columns. Down mirrors Up table by
 * table and name by name.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace LanviTia.Gen7.Swimming.DataAccess.Migrations.Swimming
{
    /// <inheritdoc />
    public partial class AddCustomEventTags : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // There is no default value, so existing heat rows read null here after Up and no
            // stored data is rewritten.
            migrationBuilder.AddColumn<string>(
                name: "CustomGender",
                table: "SwimHeats",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CustomRound",
                table: "SwimHeats",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CustomStroke",
                table: "SwimHeats",
                type: "TEXT",
                nullable: true);

            // These are the same three columns on SwimEvents, matching the properties the target
            // model declares on both SwimEvent and SwimHeat.
            migrationBuilder.AddColumn<string>(
                name: "CustomGender",
                table: "SwimEvents",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CustomRound",
                table: "SwimEvents",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CustomStroke",
                table: "SwimEvents",
                type: "TEXT",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping a column discards any custom text written since Up ran; nothing is copied
            // elsewhere first.
            migrationBuilder.DropColumn(
                name: "CustomGender",
                table: "SwimHeats");

            migrationBuilder.DropColumn(
                name: "CustomRound",
                table: "SwimHeats");

            migrationBuilder.DropColumn(
                name: "CustomStroke",
                table: "SwimHeats");

            // The SwimEvents columns are removed last, in the same order Up added them.
            migrationBuilder.DropColumn(
                name: "CustomGender",
                table: "SwimEvents");

            migrationBuilder.DropColumn(
                name: "CustomRound",
                table: "SwimEvents");

            migrationBuilder.DropColumn(
                name: "CustomStroke",
                table: "SwimEvents");
        }
    }
}
