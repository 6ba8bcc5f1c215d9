/*
 * Filters the help entries from HelpRepo.HelpDb by SearchText and shows the result through a view
 * sorted by OverlayText. The constructor filters once with no text, so every entry is shown at
 * first. Changing SearchText does not refilter by itself; FilterCommand does. Each run replaces
 * both the collection and its view.
 */
#nullable enable

using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;
using LanviTia.Gen7.Diving.WpfCommon.Helpers;
using LanviTia.Gen7.Diving.WpfCommon.Models;
using LanviTia.WpfHelpers.BaseClasses;
using Prism.Commands;

namespace LanviTia.Gen7.Diving.WpfCommon.ViewModels;

public class HelpSearchViewModel : ConfirmationViewModelBase
{
    private DelegateCommand? _filterCommand;
    private ObservableCollection<HelpDbEntry>? _filteredEntries;
    private ListCollectionView? _filteredEntriesView;
    private string? _searchText;
    private HelpDbEntry? _selectedEntry;

    public HelpSearchViewModel()
    {
        Title = "Search Help";
        FilterEntries();
    }

    public DelegateCommand FilterCommand => _filterCommand ??= new DelegateCommand(FilterEntries);

    public ObservableCollection<HelpDbEntry>? FilteredEntries
    {
        get => _filteredEntries;
        set => SetProperty(ref _filteredEntries, value);
    }

    public ListCollectionView? FilteredEntriesView
    {
        get => _filteredEntriesView;
        set => SetProperty(ref _filteredEntriesView, value);
    }

    public string? SearchText
    {
        get => _searchText;
        set => SetProperty(ref _searchText, value);
    }

    public HelpDbEntry? SelectedEntry
    {
        get => _selectedEntry;
        set => SetProperty(ref _selectedEntry, value);
    }

    private void FilterEntries()
    {
        // A null, empty or whitespace-only search shows every entry.
        if (string.IsNullOrWhiteSpace(SearchText))
        {
            FilteredEntries = new ObservableCollection<HelpDbEntry>(HelpRepo.HelpDb.HelpEntries);
        }
        else
        {
            // An entry matches if its Keywords, OverlayText or ToolTipContent contains the text,
            // ignoring case. A null field never matches.
            FilteredEntries = new ObservableCollection<HelpDbEntry>(HelpRepo.HelpDb.HelpEntries.AsEnumerable().Where(h =>
                h.Keywords?.Contains(SearchText, StringComparison.OrdinalIgnoreCase) == true
                || h.OverlayText?.Contains(SearchText, StringComparison.OrdinalIgnoreCase) == true
                || h.ToolTipContent?.Contains(SearchText, StringComparison.OrdinalIgnoreCase) == true));
        }

        FilteredEntriesView = new ListCollectionView(FilteredEntries);
        FilteredEntriesView.SortDescriptions.Add(new SortDescription("OverlayText", ListSortDirection.Ascending));
    }
}
