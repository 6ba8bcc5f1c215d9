/*
 * Creates the help database's HelpEntries table, with an integer primary key and four nullable
 * text columns, and drops it again. Up and Down are inverses, and BuildTargetModel describes the
 * model as it stands once this migration has been applied, identical to the snapshot.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace LanviTia.Gen7.Diving.WpfCommon.Migrations.HelpDb
{
	[DbContext(typeof(Helpers.HelpDbContext))]
	[Migration("20170606164402_InitialMigration")]
	public class InitialMigration : Migration
	{
		/// <summary>
		/// The Sqlite Autoincrement annotation lets the database assign Id on insert; all four
		/// string columns accept null.
		/// </summary>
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
					// The primary key constraint is named PK_HelpEntries and covers only Id.
					table.PrimaryKey("PK_HelpEntries", x => x.Id);
				});
		}

		/// <summary>
		/// Dropping the table also discards every stored help entry.
		/// </summary>
		protected override void Down(MigrationBuilder migrationBuilder)
		{
			migrationBuilder.DropTable(
				name: "HelpEntries");
		}

		protected override void BuildTargetModel(ModelBuilder modelBuilder)
		{
			modelBuilder
				.HasAnnotation("ProductVersion", "1.1.2");

			modelBuilder.Entity("LanviTia.Gen7.Swimming.ClientShared.Models.HelpDbEntry", b =>
				{
					b.Property<int>("Id")
						.ValueGeneratedOnAdd();

					b.Property<string>("Keywords");

					b.Property<string>("OverlayText");

					b.Property<string>("Path");

					b.Property<string>("ToolTipContent");

					b.HasKey("Id");

					b.ToTable("HelpEntries");
				});
		}
	}
}
