/*
 * Records the help database model as last migrated; EF Core migration tooling compares
 * HelpDbContext's current model against it to decide what a new migration must change.
 */
using LanviTia.Gen7.Swimming.WpfCommon.Helpers;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CS8981

namespace LanviTia.Gen7.Swimming.WpfCommon.Migrations.HelpDb
{
	[DbContext(typeof(HelpDbContext))]
	partial class HelpDbContextModelSnapshot : ModelSnapshot
	{
		protected override void BuildModel(ModelBuilder modelBuilder)
		{
#pragma warning disable 612, 618
			modelBuilder
				.HasAnnotation("ProductVersion", "1.1.2");

			// One entity, stored in HelpEntries, keyed on an int Id the database assigns on
			// insert; its four string properties are optional.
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
#pragma warning restore 612, 618
		}
	}
}
