/*
 * Records which report was picked. Each command sets ReportType, sets the sort, results or export
 * flag for some reports, then calls the base class's Ok. Because Ok always runs after the
 * properties are assigned, anything reacting to it sees the chosen values. Each command is created
 * on first access to its property and cached in its field, so every binding gets the same
 * instance.
 */
using LanviTia.WpfHelpers.BaseClasses;

using LanviTia.WpfHelpers.Data.Commands;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Properties;

namespace LanviTia.Gen7.Diving.WpfCommon.ViewModels
{
	public class ReportChooserViewModel : ConfirmationViewModelBase
	{
		#region Member Variables

		/// <summary>
		/// Each command field starts null and is filled by its property getter on first read.
		/// </summary>
		private DebouncedDelegateCommand _exportDetailsToExcelCommand;
		private DebouncedDelegateCommand _exportWorldAquaticsXmlCommand;
		/// <summary>
		/// Written only by ExportDetailsToExcel and ExportWorldAquaticsXml, both of which set it to
		/// true.
		/// </summary>
		private bool _isExport;

		private ReportType _reportType;
		private DebouncedDelegateCommand _showAnnouncersListCommand;
		private DebouncedDelegateCommand _showBroadcastGridCommand;
		private DebouncedDelegateCommand<bool?> _showDetailedResultsCommand;
		private DebouncedDelegateCommand _showDetailedStartListCommand;
		private DebouncedDelegateCommand<bool?> _showDiveSheetsCommand;
		private DebouncedDelegateCommand _showEvaluatorsListCommand;
		private DebouncedDelegateCommand _showJudgesEvalCommand;
		private DebouncedDelegateCommand<bool?> _showResultsCommand;
		private DebouncedDelegateCommand _showStartListCommand;

		/// <summary>
		/// Written by ShowResults and ShowDetailedResults from their parameter, and by
		/// ShowEvaluatorsList as true.
		/// </summary>
		private bool _sortByOrder;
		/// <summary>
		/// Written only by ShowDiveSheets.
		/// </summary>
		private bool _withResults;

		#endregion // Member Variables

		#region Constructor

		public ReportChooserViewModel()
		{
			// The title comes from the shared resource strings, so it follows the resource
			// culture.
			Title = Resources.Reports;
		}

		#endregion // Constructor

		#region Public Properties

		public DebouncedDelegateCommand ExportDetailsToExcelCommand
		{
			get
			{
				// The null-coalescing assignment builds the command once; later reads return the
				// cached instance.
				return _exportDetailsToExcelCommand
					   ?? (_exportDetailsToExcelCommand = new DebouncedDelegateCommand(ExportDetailsToExcel));
			}
		}

		public DebouncedDelegateCommand ExportWorldAquaticsXmlCommand
		{
			get
			{
				return _exportWorldAquaticsXmlCommand
					   ?? (_exportWorldAquaticsXmlCommand = new DebouncedDelegateCommand(ExportWorldAquaticsXml));
			}
		}

		public bool IsExport
		{
			get { return _isExport; }
			set { SetProperty(ref _isExport, value, nameof(IsExport)); }
		}

		public ReportType ReportType
		{
			get { return _reportType; }
			set { SetProperty(ref _reportType, value, nameof(ReportType)); }
		}

		public DebouncedDelegateCommand ShowAnnouncersListCommand
		{
			get
			{
				return _showAnnouncersListCommand
					   ?? (_showAnnouncersListCommand = new DebouncedDelegateCommand(ShowAnnouncersList));
			}
		}

		public DebouncedDelegateCommand ShowBroadcastGridCommand
		{
			get
			{
				return _showBroadcastGridCommand
					   ??
					   (_showBroadcastGridCommand = new DebouncedDelegateCommand(ShowBroadcastGrid));
			}
		}

		/// <summary>
		/// The bool? variants receive their argument as the command parameter; their execute
		/// methods turn a null parameter into false.
		/// </summary>
		public DebouncedDelegateCommand<bool?> ShowDetailedResultsCommand
		{
			get
			{
				return _showDetailedResultsCommand
					   ?? (_showDetailedResultsCommand = new DebouncedDelegateCommand<bool?>(ShowDetailedResults));
			}
		}

		public DebouncedDelegateCommand ShowDetailedStartListCommand
		{
			get
			{
				return _showDetailedStartListCommand
					   ?? (_showDetailedStartListCommand = new DebouncedDelegateCommand(ShowDetailedStartList));
			}
		}

		public DebouncedDelegateCommand<bool?> ShowDiveSheetsCommand
		{
			get
			{
				return _showDiveSheetsCommand
					   ?? (_showDiveSheetsCommand = new DebouncedDelegateCommand<bool?>(ShowDiveSheets));
			}
		}

		public DebouncedDelegateCommand ShowEvaluatorsListCommand
		{
			get
			{
				return _showEvaluatorsListCommand
					   ?? (_showEvaluatorsListCommand = new DebouncedDelegateCommand(ShowEvaluatorsList));
			}
		}

		public DebouncedDelegateCommand ShowJudgesEvalCommand
		{
			get
			{
				return _showJudgesEvalCommand
					   ?? (_showJudgesEvalCommand = new DebouncedDelegateCommand(ShowJudgesEval));
			}
		}

		public DebouncedDelegateCommand<bool?> ShowResultsCommand
		{
			get
			{
				return _showResultsCommand
					   ?? (_showResultsCommand = new DebouncedDelegateCommand<bool?>(ShowResults));
			}
		}

		public DebouncedDelegateCommand ShowStartListCommand
		{
			get
			{
				return _showStartListCommand
					   ?? (_showStartListCommand = new DebouncedDelegateCommand(ShowStartList));
			}
		}

		public bool SortByOrder
		{
			get { return _sortByOrder; }
			set { SetProperty(ref _sortByOrder, value, nameof(SortByOrder)); }
		}

		public bool WithResults
		{
			get { return _withResults; }
			set { SetProperty(ref _withResults, value, nameof(WithResults)); }
		}

		#endregion // Public Properties

		#region Commands Execute

		private void ExportDetailsToExcel()
		{
			// ReportType and IsExport are assigned before Ok so both are already in place when Ok
			// runs.
			ReportType = ReportType.RosterExcel;
			IsExport = true;

			Ok();
		}

		private void ExportWorldAquaticsXml()
		{
			ReportType = ReportType.WorldAquaticsXml;
			IsExport = true;

			Ok();
		}

		private void ShowAnnouncersList()
		{
			ReportType = ReportType.AnnouncersList;

			Ok();
		}

		private void ShowBroadcastGrid()
		{
			ReportType = ReportType.BroadcastGrid;

			Ok();
		}

		private void ShowDetailedResults(bool? byOrder)
		{
			ReportType = ReportType.DetailedResults;
			// A null byOrder becomes false; true asks for sorting by order.
			SortByOrder = byOrder ?? false;

			Ok();
		}

		private void ShowDetailedStartList()
		{
			ReportType = ReportType.DetailedStartList;

			Ok();
		}

		private void ShowDiveSheets(bool? withResults)
		{
			ReportType = ReportType.DiveSheets;
			// A null withResults becomes false, so dive sheets are shown without results.
			WithResults = withResults ?? false;

			Ok();
		}

		private void ShowEvaluatorsList()
		{
			ReportType = ReportType.EvaluatorsList;
			// The evaluators list takes no parameter and always sets SortByOrder to true.
			SortByOrder = true;

			Ok();
		}

		private void ShowJudgesEval()
		{
			ReportType = ReportType.JudgesEval;

			Ok();
		}

		private void ShowResults(bool? byOrder)
		{
			ReportType = ReportType.Results;
			SortByOrder = byOrder ?? false;

			Ok();
		}

		private void ShowStartList()
		{
			// Only ReportType changes here; SortByOrder, WithResults and IsExport keep their
			// current values.
			ReportType = ReportType.StartList;

			Ok();
		}

		#endregion // Commands Execute
	}
}
