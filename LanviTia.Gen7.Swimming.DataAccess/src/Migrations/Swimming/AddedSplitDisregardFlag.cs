/*
 * Adds a non-nullable boolean DisregardThisSplit column to SplitTimes; Down removes it again.
 */
using Microsoft.EntityFrameworkCore.Migrations;

// ReSharper disable once CheckNamespace

namespace LanviTia.Gen7.Swimming.DataAccess.Migrations.Swimming
{
    public partial class AddedSplitDisregardFlag : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Rows already in the table get false, which the non-null column requires.
            migrationBuilder.AddColumn<bool>(
                name: "DisregardThisSplit",
                table: "SplitTimes",
                nullable: false,
                defaultValue: false);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Any flag values set since Up ran are lost here.
            migrationBuilder.DropColumn(
                name: "DisregardThisSplit",
                table: "SplitTimes");
        }
    }
}
