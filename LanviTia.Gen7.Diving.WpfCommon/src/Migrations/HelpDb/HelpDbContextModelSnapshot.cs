/*
 * Records the current EF Core model for the help database context: one HelpEntries table. The
 * migrations tooling compares against it when generating the next migration, so it must match the
 * latest migration's BuildTargetModel.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using LanviTia.Gen7.Diving.WpfCommon.Helpers;

namespace LanviTia.Gen7.Diving.WpfCommon.Migrations.HelpDb
{
	[DbContext(typeof(HelpDbContext))]
	class HelpDbContextModelSnapshot : ModelSnapshot
	{
		protected override void BuildModel(ModelBuilder modelBuilder)
		{
			modelBuilder
				.HasAnnotation("ProductVersion", "1.1.2");

			// The entity is identified by a full type-name string, not a CLR type reference; Id is
			// an int key generated on insert, and the other four properties are strings.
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
