/*
 * Builds a static catalogue of scoreboard data codes from a multi-sport definitions XML file, then
 * answers the host's requests for those codes. The static constructor runs once, before the type
 * is first used. It checks the host executable's key, refreshes a local copy of the XML, reads
 * every Sport and turns its data and GUI items into TemplateDataItem entries keyed
 * "MSD_<prefix>_<name>" or "MSG_<prefix>_<name>", and loads flag images. Each instance opens up to
 * five scoreboard inputs from configuration. MSG text codes are answered from GuiTextItems, and
 * other codes from the scoreboard chosen by source, or from defaults when its port is not open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Xml.Linq;

using Welvanix.DisplayLink.CentralCore;
using Welvanix.DisplayLink.Interfaces.DataInput;
using Welvanix.DisplayLink.Interfaces.Inputs;

using WeifenLuo.WinFormsUI.Docking;

namespace Welvanix.DisplayLink.Inputs.SelreRen
{
	/// <summary>
	/// Code that links to this class must carry the strong-name key given here; the same key string
	/// is compared against the host executable in the static constructor.
	/// </summary>
	[ModuleName("SelreRen")]
	[StrongNameIdentityPermission(SecurityAction.LinkDemand, PublicKey = "002400000480000094000000060200000024000052534131000400000100010003A3416B5CFA322CA0965F80A95F37AEB929298B134DFA5F13EA297FD18C571C62880830B55F56A02D317C48B12EC8FCA8605FB48C7E91CE50DB851AE3D1F851B31217386C5DBAD56BD1C47E216B1C738FEF13E2388EC9A77E6902D19F1E20B21920A7EB94664AD6649FE4F86E99CEE5A67DB16C81E9DAFA8D5122C4CA5939C2")]
	internal sealed class SelreRenInput: IDisposable, IDataInput
	{
		internal Dictionary<string, bool> GuiBooleanItems = new Dictionary<string, bool>();
		/// <summary>
		/// Text values keyed by full MSG code. GetDataItem returns them for MSG text codes, and
		/// GetDataItemBMP reads the team-name entries to choose a flag image.
		/// </summary>
		internal Dictionary<string, string> GuiTextItems = new Dictionary<string, string>();
		/// <summary>
		/// One slot per timer: slot 0 is timer 1. InitializeComPorts fills or replaces the slots.
		/// </summary>
		internal List<WelvanixEnhancedScoreboard> scoreboardInputs = new List<WelvanixEnhancedScoreboard>(NumberOfScoreboardInputs);

		private const int NumberOfScoreboardInputs = 5;
		private const string ExePublicKey = "002400000480000094000000060200000024000052534131000400000100010003A3416B5CFA322CA0965F80A95F37AEB929298B134DFA5F13EA297FD18C571C62880830B55F56A02D317C48B12EC8FCA8605FB48C7E91CE50DB851AE3D1F851B31217386C5DBAD56BD1C47E216B1C738FEF13E2388EC9A77E6902D19F1E20B21920A7EB94664AD6649FE4F86E99CEE5A67DB16C81E9DAFA8D5122C4CA5939C2";

		static readonly List<Sport> _sports;
		/// <summary>
		/// Shared by all instances and built once in the static constructor; ItemList exposes this
		/// same dictionary.
		/// </summary>
		static readonly Dictionary<string, TemplateDataItem> items;
		private readonly DisplayLinkCore dlc;
		
		/// <summary>
		/// GetDataItem returns an empty string while this is false; the constructor and
		/// Authenticate both set it.
		/// </summary>
		private bool _authenticated;
		/// <summary>
		/// Created on the first ShowWindow call and reused after that.
		/// </summary>
		private DockContent _multiSportWindow;

		static SelreRenInput()
		{
			_sports = new List<Sport>();
			items = new Dictionary<string, TemplateDataItem>();

			// The entry assembly's public key as uppercase hex without dashes. A mismatch throws
			// inside the static constructor, so every later use of the type fails with a
			// TypeInitializationException.
			string s = BitConverter.ToString(Assembly.GetEntryAssembly().GetName().GetPublicKey()).Replace("-", "");
			// exe has had the public key changed, something fishy!
			if (s != ExePublicKey)
			{
				throw new SecurityException();
			}
			string xfile = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			// Added before the XML is read, so this entry exists even when no definitions file is
			// found.
			items.Add("MSD_HIDDEN_SPORT", new TemplateDataItem("Current Sport", false, "Basketball", "Basketball", false, 1, 1, 1, TemplateDataFormat.Text));

			// copy the xml to the local machine
			if (File.Exists(Path.Combine(xfile, "MultiSportDefs.xml")))
			{
				// Copies only when the local copy is missing or the shipped file has a later write
				// time, so a local copy that is newer than the shipped file is kept.
				if (!File.Exists(Path.Combine(StaticData.StoredDataPath, "MultiSportDefs.xml")) || File.GetLastWriteTime(Path.Combine(xfile, "MultiSportDefs.xml")) > File.GetLastWriteTime(Path.Combine(StaticData.StoredDataPath, "MultiSportDefs.xml")))
				{
					if (!Directory.Exists(StaticData.StoredDataPath))
					{
						Directory.CreateDirectory(StaticData.StoredDataPath);
					}

					File.Copy(Path.Combine(xfile, "MultiSportDefs.xml"), Path.Combine(StaticData.StoredDataPath, "MultiSportDefs.xml"),true);
				}
			}

			//open the xml
			if (File.Exists(Path.Combine(StaticData.StoredDataPath, "MultiSportDefs.xml")))
			{
				String content = File.ReadAllText(Path.Combine(StaticData.StoredDataPath, "MultiSportDefs.xml"));
				XDocument doc;
				// A file that starts with the six-character marker has the marker cut off and the
				// rest decrypted into XML text. For example, "ENCMSDabc" passes "abc" to the
				// decryptor. Any other file is loaded directly as XML.
				if (content.StartsWith("ENCMSD"))
				{
					var trimmedContent = content.Substring(6, content.Length - 6);
					CryptoService cryptor = new CryptoService();
					doc = XDocument.Parse(cryptor.DecryptStringAES(trimmedContent, ""));

				}
				else {
					doc = XDocument.Load(Path.Combine(StaticData.StoredDataPath, "MultiSportDefs.xml"));
				}
				
				foreach (var sport in doc.Descendants("Sport").Select(x => x))
				{
					Sport newSport = new Sport();
					// Each Sport needs a Name element, a Prefix attribute and an Icon element. The
					// Icon text may be empty, and then no image is set.
					newSport.Name = sport.Element("Name").Value;
					newSport.Prefix = sport.Attribute("Prefix").Value;
					var str = sport.Element("Icon").Value;

					if (!string.IsNullOrEmpty(str))
					{
						newSport.Icon = Base64ToImage(str);
					}
					
					// Items at any depth under GuiItems are read; LoadFromXml results that are
					// null are skipped.
					foreach (var guiItem in sport.Descendants("GuiItems").Elements().Select(x => x) )
					{
						var newGuiItem = GuiItem.LoadFromXml(guiItem);
						if (newGuiItem != null)
						{
							newSport.GuiItems.Add(newGuiItem);
						}
					}
					foreach (var dataItem in sport.Descendants("DataItems").Elements().Select(x => x))
					{
						var newDataItem = DataItem.LoadFromXml(dataItem);
						if (newDataItem != null)
						{
							newSport.DataItems.Add(newDataItem);
						}
					}
					_sports.Add(newSport);

					// Each data item becomes one entry keyed "MSD_<prefix>_<name>". Dictionary.Add
					// throws on a repeated key, so two items that build the same code stop the
					// static constructor.
					foreach (var item in newSport.DataItems)
					{
						ExtraDataOtpions temp = new ExtraDataOtpions();

						temp.PrefixText = item.PrefixText;
						temp.RepeatPattern = item.RepeatPattern;
						temp.TrueCharacter = item.TrueCharacter;
						temp.TrueFontName = item.TrueFontName;
						temp.FalseCharacter = item.FalseCharacter;
						temp.FalseFontName = item.FalseFontName;
						temp.StartingSegment = item.StartingSegment;
						//ScoreDataItem, PackedDigitDataItem, PackedDigitGlyphItem, SetScoreDataItem
						temp.IsScoreType = item.ItemType == DataItemType.ScoreDataItem;
						temp.IsSetScoreType = item.ItemType == DataItemType.SetScoreDataItem;
						temp.IsPackedData = item.ItemType == DataItemType.PackedDigitDataItem || item.ItemType == DataItemType.PackedDigitGlyphItem;
						temp.SegmentCount = item.MaxCount;
						// The branches are tested in order, so a packed item that also has a
						// DecimalPosition takes the packed branch. The repeat flag is true unless
						// RepeatMode is None.
						if (item.ItemType ==  DataItemType.DecimalBooleanItem || item.ItemType == DataItemType.SegmentBooleanItem)
						{
							// Boolean items default to TrueCharacter repeated MaxCount times; for
							// example 'X' with MaxCount 3 gives "XXX".
							items.Add(BuildItemCodeData(newSport.Prefix, item.Name), new TemplateDataItem(item.DisplayName, (item.RepeatPattern.RepeatMode == RepeatMode.None ? false : true), newSport.Name, new string(item.TrueCharacter, item.MaxCount), false, item.Module, item.StartDigit, item.DigitCount, GetTDF(item)) { Options = temp });
						}
						else if (item.ItemType == DataItemType.DynamicGraphicItem)
						{
							// Graphic items use their display name as the default and carry no
							// extra options.
							items.Add(BuildItemCodeData(newSport.Prefix, item.Name), new TemplateDataItem(item.DisplayName, false, newSport.Name, item.DisplayName, false, 1, 1, 1, TemplateDataFormat.Graphic));
						}
						else if (item.ItemType == DataItemType.PackedDigitGlyphItem)
						{
							var tempList = new List<string>();
							tempList.Add(item.PrefixText);
							items.Add(BuildItemCodeData(newSport.Prefix, item.Name), new TemplateDataItem(item.DisplayName, ( item.RepeatPattern.RepeatMode == RepeatMode.None? false : true), newSport.Name, item.DefaultValue ,false, item.Module, item.StartDigit, item.DigitCount, GetTDF(item)) { Options = temp });


						}
						else if (item.ItemType == DataItemType.PackedDigitDataItem)
						{
							var tempList = new List<string>();
							tempList.Add(item.PrefixText);
							// AppendDefault is true here, so callers add the index to the default;
							// for example default "0" with index 2 gives "02".
							items.Add(BuildItemCodeData(newSport.Prefix, item.Name), new TemplateDataItem(item.DisplayName, (item.RepeatPattern.RepeatMode == RepeatMode.None ? false : true), newSport.Name, item.DefaultValue, true, item.Module, item.StartDigit, item.DigitCount, GetTDF(item)) { Options = temp });
						
							
						}

						else if (item.DecimalPosition != null)
						{
							items.Add(BuildItemCodeData(newSport.Prefix, item.Name), new TemplateDataItem(item.DisplayName, (item.RepeatPattern.RepeatMode == RepeatMode.None ? false : true), newSport.Name, item.DefaultValue, false, item.Module, item.StartDigit, item.DigitCount,  GetTDF(item)) { DecimalPointPosition = item.DecimalPosition.GetValueOrDefault(), Options = temp });
						}
						else
						{
							var tempList = new List<string>();
							tempList.Add(item.PrefixText);
							// AppendDefault is set only for names ending in "CapNumber", which
							// GetDataItem answers with repeatOffset + 1.
							items.Add(BuildItemCodeData(newSport.Prefix, item.Name), new TemplateDataItem(item.DisplayName, (item.RepeatPattern.RepeatMode == RepeatMode.None ? false : true), newSport.Name, item.DefaultValue, item.Name.EndsWith("CapNumber"), item.Module, item.StartDigit, item.DigitCount, GetTDF(item)){ Options = temp });
						}
							
					}
					// GUI items are keyed "MSG_<prefix>_<name>". Boolean items default to their
					// TrueCharacter as text and carry their true and false glyph settings; all
					// other GUI items default to their display name.
					foreach (var item in newSport.GuiItems)
					{
						if (item.ItemType == GuiItemType.BooleanItem)
						{
							ExtraDataOtpions temp = new ExtraDataOtpions();
							temp.TrueCharacter = item.TrueCharacter;
							temp.TrueFontName = item.TrueFontName;
							temp.FalseCharacter = item.FalseCharacter;
							temp.FalseFontName = item.FalseFontName;
							items.Add(BuildItemCodeGui(newSport.Prefix, item.Name), new TemplateDataItem(item.DisplayName, false, newSport.Name, item.TrueCharacter.ToString()??"", false, 1, 1, 1, GetTDF(item)) { Options = temp });
						} else { items.Add(BuildItemCodeGui(newSport.Prefix, item.Name), new TemplateDataItem(item.DisplayName, false, newSport.Name, item.DisplayName, false, 1, 1, 1, GetTDF(item))); }
							
							
						
					}
				}
				// Only the sport list is sorted; the items dictionary is unaffected.
				_sports.Sort((x, y) => x.Name.CompareTo(y.Name));
			}
			// Flag images are loaded whether or not a definitions file was found.
			LoadResultGraphics();
		}

		/// <summary>
		/// Flag images keyed by file name without extension; for example "Team1.png" is stored
		/// under "Team1". A later file with the same base name replaces the earlier one.
		/// </summary>
		private static Dictionary<string, Bitmap> flagGraphics = new Dictionary<string, Bitmap>();
		private static void LoadResultGraphics()
		{
			string[] imageExtensions = { ".bmp", ".jpg", ".jpeg", ".gif", ".png" };
			// Images are read from the "TemplateLogos" folder under "DisplayLink Library" in the
			// user's Personal folder.
			var dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "DisplayLink Library");
			// Check and load flag graphics from disk
			if (Directory.Exists(Path.Combine(dataPath, "TemplateLogos")))
			{
				var files = new DirectoryInfo(Path.Combine(dataPath, "TemplateLogos")).GetFileSystemInfos().ToList();
				foreach (var file in files)
				{
					// The extension is lower-cased first, so ".PNG" also matches.
					if (imageExtensions.Contains(file.Extension.ToLowerInvariant()))
					{
						flagGraphics[Path.GetFileNameWithoutExtension(file.FullName)] = Welvanix.DisplayLink.Interfaces.DataRouter.ImageFast.FromFile(file.FullName) as Bitmap;
					}
				}
			}
		}

		public SelreRenInput()
		{
			dlc = DisplayLinkCore.GetDisplayLinkCore();
			_authenticated = true;
			// Creates all five scoreboard slots, so they exist before GetDataItem indexes into the
			// list.
			InitializeComPorts(true);
			
		}

		/// <summary>
		/// The finalizer path does not dispose the scoreboard inputs; only Dispose() does.
		/// </summary>
		~SelreRenInput()
		{
			Dispose(false);
		}

		public Dictionary<string, TemplateDataItem> ItemList
		{
			get { return items; }
		}

		public List<string> OptionPanelList
		{
			get 
			{
				return new List<string>() { "General" };
			}

		}

		public List<Sport> Sports
		{
			get { return _sports; }
		}

		public List<string> WindowList
		{
			get { return new List<string>() { "MultiSport" }; }
		}

		/// <summary>
		/// Ignores hostAuth, always marks the input authenticated and always returns an empty
		/// string.
		/// </summary>
		public string Authenticate(string hostAuth)
		{
			_authenticated = true;
			return string.Empty;

		}

		public TemplateDataFormat? GetDataFormat(string code)
		{
			TemplateDataItem item;
			if (ItemList.TryGetValue(code, out item))
			{
				return item.Format;
			}
			return null;
		}

		/// <summary>
		/// source is 1-based, and both null and 0 select the first slot. For example, source 3
		/// reads slot 2 and source 0 reads slot 0.
		/// </summary>
		public string GetDataItem(string code, int? source, int? index, int? repeatOffset, string options)
		{
			if (_authenticated)
			{
				int deviceIndex = source ?? 0;
				deviceIndex = deviceIndex > 0 ? deviceIndex - 1 : deviceIndex;
				// Check if the code is in our list, and return data for that field
				TemplateDataItem item;
				if (ItemList.TryGetValue(code, out item) )
				{
					// MSG codes are answered only when they are text and have a stored value.
					// Checkbox codes and text codes with no value fall through to the empty
					// string.
					if (code.StartsWith("MSG"))
					{
						if (item.Format == TemplateDataFormat.Text)
						{
							string val;
							if (this.GuiTextItems.TryGetValue(code, out val))
							{
								return val;
							}
						}
					}
				 else {
				
					// For example, repeatOffset 0 gives "1".
					if (code.EndsWith("CapNumber")) { return (repeatOffset + 1).ToString(); }


						
						if (scoreboardInputs[deviceIndex] != null && scoreboardInputs[deviceIndex].PortOpen)
						{
							return scoreboardInputs[deviceIndex].GetDataItem(deviceIndex, code, index, options, repeatOffset, item);
						}
						else
						{
							// When no port is open the default is used, with index appended when
							// AppendDefault is set; for example "0" and index 4 give "04".
							if (item.AppendDefault)
							{
								return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", item.DefaultValue, index);
							}
							else {
								return item.DefaultValue;
							}
						}
					}
				}
				return string.Empty;
			}
			else { return string.Empty; }
		}

		/// <summary>
		/// Only codes containing "HomeCF" or "GuestCF" give an image. The stored team name is used
		/// as the flag file name, and no match gives null.
		/// </summary>
		public Bitmap GetDataItemBMP(string code, int? source, int? index, int? repeatOffset, string options)
		{
			string flagPath= null;
			if (code.Contains("HomeCF"))
			{
				this.GuiTextItems.TryGetValue("MSG_WP_HomeTeamName", out flagPath);
			
			} else if (code.Contains("GuestCF"))
			{
				this.GuiTextItems.TryGetValue("MSG_WP_GuestTeamName", out flagPath);
			}
			return GetResultGraphic(flagPath);
		}

		/// <summary>
		/// A null or blank name, or a name with no loaded image, returns null.
		/// </summary>
		internal static Bitmap GetResultGraphic(string code)
		{
			if (string.IsNullOrWhiteSpace(code))
			{
				return null;
			}

			Bitmap result = null;
			flagGraphics.TryGetValue(code, out result);
			return result;
		}

		public string GetDataItemDefault(string code, int? source, int? index, int? repeatOffset, string options)
		{
			TemplateDataItem item;
			if (ItemList.TryGetValue(code, out item))
			{
				// With a repeat mode the number appended is repeatOffset + 1; for example "P" with
				// offset 1 gives "P2". Without one the index is appended. The static constructor
				// gives options to every entry it builds with AppendDefault true, so the cast
				// finds them.
				if (item.AppendDefault)
				{
					if((item.Options as ExtraDataOtpions).RepeatPattern.RepeatMode != RepeatMode.None)
	            		return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", item.DefaultValue, repeatOffset + 1 );
					else
						return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", item.DefaultValue, index);

					
				}else if(item.Format == TemplateDataFormat.Number)
				{
					// Number items with prefix text return prefix plus default; every other found
					// item returns its plain default.
					if (item.Options is ExtraDataOtpions && !string.IsNullOrEmpty((item.Options as ExtraDataOtpions).PrefixText))
					{
						return (item.Options as ExtraDataOtpions).PrefixText + item.DefaultValue;
					}


			}
				return item.DefaultValue;
			}
			return string.Empty;
		}

		public string GetItemDescription(string code)
		{
			TemplateDataItem item;
			if (ItemList.TryGetValue(code, out item))
			{
				return item.Description;
			}
			return string.Empty;
		}

		public Bitmap GetModuleIcon(string module)
		{
			if (module == "MultiSport")
			{
				return Welvanix.DisplayLink.Inputs.SelreRen.Properties.Resources.ResourceManager.GetObject("MainIcon") as Bitmap;
			}
			return null;
		}

		public OptionPanel GetOptionPanel(string optionPanel)
		{
			if (optionPanel == "General")
			{
				return new OptionPanel_General(this);
			}
			return null;
		}

		public void LoadDataFromDisk()
		{

			
			
		}

		public void SaveDataToDisk()
		{
		}

		/// <summary>
		/// winToShow is ignored; the single MultiSport window is shown as a document each time.
		/// </summary>
		public void ShowWindow(string winToShow, DockPanel dockPanel)
		{
			if (_multiSportWindow == null)
			{
				_multiSportWindow = new Form_MultiSport(this);
			}
			_multiSportWindow.Show(dockPanel, DockState.Document);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// For example, prefix "BB" and name "Score" give "MSD_BB_Score".
		/// </summary>
		internal static string BuildItemCodeData(string prefix, string name)
		{
			return "MSD_" + prefix + "_" + name;
		}

		internal static string BuildItemCodeGui(string prefix, string name)
		{
			return "MSG_" + prefix + "_" + name;
		}

		/// <summary>
		/// Disposes and clears each slot, then InitializeComPorts fills the same slots in place,
		/// because the list already holds five entries.
		/// </summary>
		internal void ReinitializeComPorts()
		{
			for (var i = 0; i < scoreboardInputs.Count; i++)
			{
				scoreboardInputs[i].Dispose();
				scoreboardInputs[i] = null;
			}
			InitializeComPorts(false);
		}

		/// <summary>
		/// Decodes the Base64 icon text into bytes and builds a Bitmap from an in-memory stream
		/// over them.
		/// </summary>
		private static Bitmap Base64ToImage(string value)
		{
			return new Bitmap(new MemoryStream(Convert.FromBase64String(value)));
		}
		/// <summary>
		/// Maps GUI and data item kinds to display formats. Any kind not listed, including a GUI
		/// item kind outside the two cases, falls back to Number.
		/// </summary>
		private static TemplateDataFormat GetTDF(object item)
		{
			if (item is GuiItem)
			{
				switch ((item as GuiItem).ItemType)
				{
					case GuiItemType.TextIem: return TemplateDataFormat.Text;
					case GuiItemType.BooleanItem: return TemplateDataFormat.Checkbox;

				}


			} else if (item is DataItem) {
				DataItem di = item as DataItem;
				switch (di.ItemType)
				{
					case DataItemType.DigitDataItem:
						// Digit items whose name contains "PenaltyShotDots" are drawn as dots;
						// other digit items are Decimal when a decimal position is set, and Number
						// otherwise.
						if (di.Name.Contains("PenaltyShotDots"))
						{
							return TemplateDataFormat.Dots;
						}
						return di.DecimalPosition == null ? TemplateDataFormat.Number : TemplateDataFormat.Decimal;
					case DataItemType.PackedDigitDataItem: return TemplateDataFormat.Number;
					
					case DataItemType.TimeDataItem: return TemplateDataFormat.Time;
					case DataItemType.DecimalBooleanItem: return TemplateDataFormat.Checkbox;
					case DataItemType.SegmentBooleanItem: return TemplateDataFormat.Checkbox;
					case DataItemType.PackedDigitGlyphItem: return TemplateDataFormat.Glyph;


				}
			}
			return TemplateDataFormat.Number;
		}

		/// <summary>
		/// Only the disposing path releases the scoreboard inputs.
		/// </summary>
		private void Dispose(bool isDisposing)
		{
			if (isDisposing)
			{
				for (var i = 0; i < scoreboardInputs.Count; i++)
				{
					scoreboardInputs[i].Dispose();
				}
			}
		}

		/// <summary>
		/// Timers are numbered 1 to 5. A timer that is not enabled gets an empty port name, but a
		/// scoreboard object is still created for its slot.
		/// </summary>
		private void InitializeComPorts(bool firstTime)
		{
			// Load the wanted ports from the config store

			for (int i = 1; i <= NumberOfScoreboardInputs; i++)
			{
				string portName = "";
				if (dlc.Config.GetValue<bool>("SelreRen", string.Format(System.Globalization.CultureInfo.InvariantCulture, "WELVANIX Timer {0} Enabled", i), false))
				{				
					portName = dlc.Config.GetValue<string>("SelreRen", string.Format(System.Globalization.CultureInfo.InvariantCulture, "WELVANIX Timer {0} Port", i), "");
				}

				WelvanixEnhancedScoreboard esb;
				// Existing slots are replaced in place, and missing ones are appended, so slot i -
				// 1 always matches timer i.
				if (scoreboardInputs.Count >= i)
				{
					esb = new WelvanixEnhancedScoreboard(portName);
					scoreboardInputs[i - 1] = esb;
				}
				else {
					scoreboardInputs.Add(new WelvanixEnhancedScoreboard(portName));
					esb = scoreboardInputs.Last();
				}
				esb.TimerNumber = i;
			}
		}
	}
}
