using Microsoft.EntityFrameworkCore.Migrations;

namespace LanviTia.Gen7.Swimming.DataAccess.Migrations.Swimming
{
    public partial class AddPerLaneDistance : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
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
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "AllowPerLaneDistanceSetting",
                table: "SwimmingSettings");

            migrationBuilder.DropColumn(
                name: "AllowPerLaneDistanceSetting",
                table: "SessionSpecificSettings");
        }
    }
}
