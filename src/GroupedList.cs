/*
 * Buckets items into lists keyed by a string and pairs a SourceFileInfo with two strings. Count
 * counts keys, not items, and Groups exposes the live dictionary.
 */
using System.Collections.Generic;

internal class GroupedList<T>
{
    private Dictionary<string, List<T>> _groups = new Dictionary<string, List<T>>();
    internal GroupedList() { }
    internal void Clear() { _groups.Clear(); }
    internal int Count { get { return _groups.Count; } }
    internal Dictionary<string, List<T>> Groups { get { return _groups; } }
    /// <summary>
    /// Creates the key's list on first use, so items sharing a key append in call order; a null key
    /// throws from the dictionary.
    /// </summary>
    internal void Add(T item, string groupKey)
    {
        var key = groupKey;
        if (!_groups.ContainsKey(key))
        {
            _groups.Add(key, new List<T>());
        }
        _groups[key].Add(item);
    }
    internal List<T> Get(string groupKey)
    {
        // An unknown key yields null, not an empty list.
        return _groups.ContainsKey(groupKey) ? _groups[groupKey] : null;
    }
}

internal class ElementEntry
{
    internal SourceFileInfo Element;
    internal string FirstText;
    internal string SecondText;

    internal ElementEntry(SourceFileInfo element, string firstText, string secondText)
    {
        Element = element;
        FirstText = firstText;
        SecondText = secondText;
    }
}
