using LanviTia.Gen7.Swimming.WpfCommon.Helpers;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CS8981

namespace LanviTia.Gen7.Swimming.WpfCommon.Migrations.HelpDb
{
	[DbContext(typeof(HelpDbContext))]
 	[Migration("20170606164402_InitialMigration")]
	public partial class InitialMigration : Microsoft.EntityFrameworkCore.Migrations.Migration
	{
		protected override void BuildTargetModel(ModelBuilder modelBuilder)
		{
#pragma warning disable 612, 618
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
#pragma warning restore 612, 618
		}
	}
}
