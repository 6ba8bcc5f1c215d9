/*
 * Adds two nullable text columns for far-end and near-end advanced lane mapping strings to the
 * SwimmingSettings table; Down drops the same two columns, so reverting restores the earlier
 * schema.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace LanviTia.Gen7.Swimming.DataAccess.Migrations.Swimming
{
    public partial class FixingUserDefaults_140 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing settings rows get null and no default value is needed.
            migrationBuilder.AddColumn<string>(
                name: "FarEndAdvancedLaneMappingString",
                table: "SwimmingSettings",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "NearEndAdvancedLaneMappingString",
                table: "SwimmingSettings",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping discards any mapping strings stored since Up ran.
            migrationBuilder.DropColumn(
                name: "FarEndAdvancedLaneMappingString",
                table: "SwimmingSettings");

            migrationBuilder.DropColumn(
                name: "NearEndAdvancedLaneMappingString",
                table: "SwimmingSettings");
        }
    }
}
