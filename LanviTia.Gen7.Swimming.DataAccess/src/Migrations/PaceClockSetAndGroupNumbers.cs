using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using LanviTia.Gen7.Swimming.DataAccess;

namespace LanviTia.Gen7.Swimming.DataAccess.Migrations
{
    /// <summary>
    /// Stores the order of the sets in a group (Sets.SetNumber) and the group's number on the
    /// scoreboard (Groups.CurrentGroupNumber), which race control writes and reads back. Rows of
    /// older databases start at 0: their sets keep storage order and their groups are numbered when
    /// the workout is next loaded onto the scoreboard.
    /// </summary>
    [DbContext(typeof(PaceClockContext))]
    [Migration("20251101120000_PaceClockSetAndGroupNumbers")]
    public class PaceClockSetAndGroupNumbers : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<int>(
                                            name: "SetNumber",
                                            table: "Sets",
                                            nullable: false,
                                            defaultValue: 0);

            migrationBuilder.AddColumn<byte>(
                                             name: "CurrentGroupNumber",
                                             table: "Groups",
                                             nullable: false,
                                             defaultValue: (byte)0);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                                        name: "SetNumber",
                                        table: "Sets");

            migrationBuilder.DropColumn(
                                        name: "CurrentGroupNumber",
                                        table: "Groups");
        }
    }
}
