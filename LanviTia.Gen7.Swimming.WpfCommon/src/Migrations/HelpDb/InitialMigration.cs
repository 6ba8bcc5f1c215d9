/*
 * Creates and removes the HelpEntries SQLite table: Up builds it with an autoincrementing integer
 * key and four nullable text columns, and Down drops it, reversing Up.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace LanviTia.Gen7.Swimming.WpfCommon.Migrations.HelpDb
{
    public partial class InitialMigration : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <summary>
        /// Dropping the table also discards every help entry stored in it.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "HelpEntries");
        }

        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "HelpEntries",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Keywords = table.Column<string>(nullable: true),
                    OverlayText = table.Column<string>(nullable: true),
                    Path = table.Column<string>(nullable: true),
                    ToolTipContent = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // The key is named PK_HelpEntries; with the Autoincrement annotation on Id,
                    // SQLite picks each new row's Id.
                    table.PrimaryKey("PK_HelpEntries", x => x.Id);
                });
        }
    }
}
