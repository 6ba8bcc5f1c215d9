/*
 * Filters the shared help entries from HelpRepo by the search text and exposes the result both as
 * a collection and as a view sorted by overlay text. Filtering runs once in the constructor, where
 * SearchText is still null so every entry is listed. After that it runs only when FilterCommand
 * executes, so setting SearchText alone does not refilter.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;
using Prism.Commands;
using LanviTia.Gen7.Swimming.WpfCommon.Helpers;
using LanviTia.Gen7.Swimming.WpfCommon.Models;
using LanviTia.WpfHelpers.BaseClasses;

namespace LanviTia.Gen7.Swimming.WpfCommon.ViewModels;

public class HelpSearchViewModel : ConfirmationViewModelBase
{
    private DelegateCommand _filterCommand;
    private ObservableCollection<HelpDbEntry> _filteredEntries;
    private ListCollectionView _filteredEntriesView;
    private string _searchText;
    private HelpDbEntry _selectedEntry;
    
    public HelpSearchViewModel() {
        Title = "Search Help";
        FilterEntries();
    }

    public DelegateCommand FilterCommand {
        get
        {
            // Created on first access and reused afterwards.
            return _filterCommand ?? (_filterCommand = new DelegateCommand(FilterEntries));
        }
    }

    public ObservableCollection<HelpDbEntry> FilteredEntries {
        get => _filteredEntries;
        set => SetProperty(ref _filteredEntries, value);
    }

    public ListCollectionView FilteredEntriesView {
        get => _filteredEntriesView;
        set => SetProperty(ref _filteredEntriesView, value);
    }

    public string SearchText {
        get => _searchText;
        set => SetProperty(ref _searchText, value);
    }

    public HelpDbEntry SelectedEntry {
        get => _selectedEntry;
        set => SetProperty(ref _selectedEntry, value);
    }

    /// <summary>
    /// An entry matches when SearchText occurs, ignoring case, in any of Keywords, OverlayText or
    /// ToolTipContent; empty or whitespace text lists all entries.
    /// </summary>
    private void FilterEntries() {
        if (string.IsNullOrWhiteSpace(SearchText)) {
            FilteredEntries = new ObservableCollection<HelpDbEntry>(HelpRepo.HelpDb.HelpEntries);
        }
        else {
            FilteredEntries = new ObservableCollection<HelpDbEntry>(
                HelpRepo.HelpDb.HelpEntries.AsEnumerable().Where(h =>
                    h.Keywords.Contains(SearchText, StringComparison.OrdinalIgnoreCase) ||
                    h.OverlayText.Contains(SearchText, StringComparison.OrdinalIgnoreCase) ||
                    h.ToolTipContent.Contains(SearchText, StringComparison.OrdinalIgnoreCase)));
        }

        // A new view is built on every run, so bindings must follow the FilteredEntriesView change
        // notice rather than hold on to the old view.
        FilteredEntriesView = new ListCollectionView(FilteredEntries);
        FilteredEntriesView.SortDescriptions.Add(new SortDescription(propertyName: "OverlayText",
            direction: ListSortDirection.Ascending));

    }
}
