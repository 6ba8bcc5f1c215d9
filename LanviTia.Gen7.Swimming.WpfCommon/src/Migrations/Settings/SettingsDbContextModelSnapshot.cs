/*
 * Records the settings database model as last migrated; EF Core migration tooling compares
 * SettingsDbContext's current model against it to decide what a new migration must change. It
 * describes two SQLite tables, AskedQuestions of boolean flags and Settings of preference values,
 * each keyed on an integer Id the database assigns on insert.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using LanviTia.Gen7.Swimming.WpfCommon.Settings;

#pragma warning disable CS8981

namespace LanviTia.Gen7.Swimming.WpfCommon.Migrations.Settings
{
	[DbContext(typeof(SettingsDbContext))]
	partial class SettingsDbContextModelSnapshot : ModelSnapshot
	{
		protected override void BuildModel(ModelBuilder modelBuilder)
		{
#pragma warning disable 612, 618
			modelBuilder
				.HasAnnotation("ProductVersion", "9.0.8");

			// Entities are named by string, so the snapshot compiles without referring to the
			// model classes.
			modelBuilder.Entity("LanviTia.Gen7.Swimming.WpfCommon.Models.ClientAskedQuestions", b =>
				{
					b.Property<int>("Id")
						.ValueGeneratedOnAdd()
						.HasColumnType("INTEGER");

					// ValueGeneratedOnAdd with HasDefaultValue makes EF Core omit the column from
					// an INSERT when the property holds its CLR default, so the database default
					// fills it; with false as both, a new row stores false either way.
					b.Property<bool>("AcceptedEula")
						.ValueGeneratedOnAdd()
						.HasColumnType("INTEGER")
						.HasDefaultValue(false);

					b.Property<bool>("AcceptedPrivacyPolicy")
						.ValueGeneratedOnAdd()
						.HasColumnType("INTEGER")
						.HasDefaultValue(false);

					b.Property<bool>("AutoConnectTimer")
						.ValueGeneratedOnAdd()
						.HasColumnType("INTEGER")
						.HasDefaultValue(false);

					// On a nullable bool the unset value is null: inserting null takes the
					// database default false, while an explicit true or false is written as given.
					b.Property<bool?>("HideInternetConnectionWarning")
						.ValueGeneratedOnAdd()
						.HasColumnType("INTEGER")
						.HasDefaultValue(false);

					// This flag and the next three default to true, so a row inserted with null
					// reads back true.
					b.Property<bool?>("HideWhatsNew_1_2_0")
						.ValueGeneratedOnAdd()
						.HasColumnType("INTEGER")
						.HasDefaultValue(true);

					b.Property<bool?>("HideWhatsNew_1_3_0")
						.ValueGeneratedOnAdd()
						.HasColumnType("INTEGER")
						.HasDefaultValue(true);

					b.Property<bool?>("HideWhatsNew_1_4_0")
						.ValueGeneratedOnAdd()
						.HasColumnType("INTEGER")
						.HasDefaultValue(true);

					b.Property<bool?>("HideWhatsNew_1_6_0")
						.ValueGeneratedOnAdd()
						.HasColumnType("INTEGER")
						.HasDefaultValue(true);

					// The 2022 to 2026 flags have no default, so an insert writes the entity's
					// value and null stays NULL; readers see three states.
					b.Property<bool?>("HideWhatsNew_2022_0_0")
						.HasColumnType("INTEGER");

					b.Property<bool?>("HideWhatsNew_2023_0_0")
						.HasColumnType("INTEGER");

					b.Property<bool?>("HideWhatsNew_2024_0_0")
						.HasColumnType("INTEGER");

					b.Property<bool?>("HideWhatsNew_2025_0_0")
						.HasColumnType("INTEGER");

					b.Property<bool?>("HideWhatsNew_2026_0_0")
						.HasColumnType("INTEGER");

					b.Property<bool>("LaunchDiving")
						.ValueGeneratedOnAdd()
						.HasColumnType("INTEGER")
						.HasDefaultValue(false);

					b.Property<bool>("PurchaseDiving")
						.ValueGeneratedOnAdd()
						.HasColumnType("INTEGER")
						.HasDefaultValue(false);

					b.Property<bool>("SignupForUpdate")
						.ValueGeneratedOnAdd()
						.HasColumnType("INTEGER")
						.HasDefaultValue(false);

					b.HasKey("Id");

					b.ToTable("AskedQuestions");
				});

			modelBuilder.Entity("LanviTia.Gen7.Swimming.WpfCommon.Models.ClientSettings", b =>
				{
					b.Property<int>("Id")
						.ValueGeneratedOnAdd()
						.HasColumnType("INTEGER");

					// A null string on insert takes the default: Accent becomes Blue, and Culture,
					// SelectedPrinter, Server and Theme likewise take en, default, auto and Dark.
					b.Property<string>("Accent")
						.ValueGeneratedOnAdd()
						.HasColumnType("TEXT")
						.HasDefaultValue("Blue");

					b.Property<bool>("AutoPrintOnReset")
						.ValueGeneratedOnAdd()
						.HasColumnType("INTEGER")
						.HasDefaultValue(false);

					b.Property<string>("Culture")
						.ValueGeneratedOnAdd()
						.HasColumnType("TEXT")
						.HasDefaultValue("en");

					b.Property<bool>("DisableClientMm")
						.ValueGeneratedOnAdd()
						.HasColumnType("INTEGER")
						.HasDefaultValue(false);

					// With a non-nullable bool defaulting to true, EF Core treats false as unset
					// and omits it on insert, so a new row created with false stores true; updates
					// write false normally. The three Show columns share this mapping.
					b.Property<bool>("EnableAnimations")
						.ValueGeneratedOnAdd()
						.HasColumnType("INTEGER")
						.HasDefaultValue(true);

					b.Property<bool>("EnableMeetMgmtExport")
						.ValueGeneratedOnAdd()
						.HasColumnType("INTEGER")
						.HasDefaultValue(false);

					b.Property<bool>("HideVersionInTitle")
						.ValueGeneratedOnAdd()
						.HasColumnType("INTEGER")
						.HasDefaultValue(false);

					b.Property<int>("LastCourseSelected")
						.ValueGeneratedOnAdd()
						.HasColumnType("INTEGER")
						.HasDefaultValue(0);

					// No default: an unset value is stored as NULL, as with MeetMgmtExportPath.
					b.Property<string>("ManuallyAddedIpAddresses")
						.HasColumnType("TEXT");

					b.Property<string>("MeetMgmtExportPath")
						.HasColumnType("TEXT");

					b.Property<int>("OnScreenLaneOrder")
						.ValueGeneratedOnAdd()
						.HasColumnType("INTEGER")
						.HasDefaultValue(0);

					b.Property<int>("PaperSize")
						.ValueGeneratedOnAdd()
						.HasColumnType("INTEGER")
						.HasDefaultValue(0);

					b.Property<string>("SelectedPrinter")
						.ValueGeneratedOnAdd()
						.HasColumnType("TEXT")
						.HasDefaultValue("default");

					b.Property<string>("Server")
						.ValueGeneratedOnAdd()
						.HasColumnType("TEXT")
						.HasDefaultValue("auto");

					b.Property<bool>("ShowLengthsCompleted")
						.ValueGeneratedOnAdd()
						.HasColumnType("INTEGER")
						.HasDefaultValue(true);

					b.Property<bool>("ShowPrintPreview")
						.ValueGeneratedOnAdd()
						.HasColumnType("INTEGER")
						.HasDefaultValue(true);

					b.Property<bool>("ShowStartReaction")
						.ValueGeneratedOnAdd()
						.HasColumnType("INTEGER")
						.HasDefaultValue(true);

					b.Property<string>("Theme")
						.ValueGeneratedOnAdd()
						.HasColumnType("TEXT")
						.HasDefaultValue("Dark");

					b.HasKey("Id");

					b.ToTable("Settings");
				});
#pragma warning restore 612, 618
		}
	}
}
