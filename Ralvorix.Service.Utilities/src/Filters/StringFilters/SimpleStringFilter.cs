/*
 * Matches a string equal to one of a fixed set, compared with the given comparer or with the
 * default comparer when none is passed.
 */
using System.Collections.Generic;
using Ralvorix.Service.Utilities.Filters;

namespace Ralvorix.Service.Utilities.Filters.StringFilters;

public class SimpleStringFilter : IFilter<string> {
    private readonly Dictionary<string, string?> _filteredStrings;
    public SimpleStringFilter(IEnumerable<string> filteredStrings, IEqualityComparer<string>? comparer = null) {
        this._filteredStrings = new Dictionary<string, string?>(comparer);
        // Dictionary has no AddRange method.
        foreach (var filteredString in filteredStrings) {
            // Assigning through the indexer instead of Add lets duplicate input strings collapse
            // without throwing.
            _filteredStrings[filteredString] = null;
        }
    }

    public bool IsMatch(string? s) {
        // A null candidate never matches, because the dictionary would throw on a null key.
        if (s is null) {
            return false;
        }

        return _filteredStrings.ContainsKey(s);
    }
}
