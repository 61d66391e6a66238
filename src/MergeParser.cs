/*
 * Declares parsing limits and the private shapes that hold parsed content. A section has a name,
 * raw lines, and three record lists for added, changed and removed entries. A record has a key, a
 * value, comments and a section label. These types are private, so only code inside MergeParser
 * can use them.
 */
using System;
using System.Collections.Generic;
using System.Text;

public static class MergeParser
{
    /// <summary>
    /// Code page 1252 is fetched once and shared, and .NET Framework provides it without
    /// registering extra encoding providers.
    /// </summary>
    private static readonly Encoding SourceEncoding = Encoding.GetEncoding(1252);
    private const int MaxFileSize = 1048576;
    private const int MaxLineLength = 1048576;
    /// <summary>
    /// Entries have no leading dot and match case-insensitively, so "CPP" and "cpp" are the same
    /// entry.
    /// </summary>
    private static readonly HashSet<string> SupportedExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "body", "idl", "hea", "ehd", "cpp", "c", "h", "sec", "ics" };

    private sealed class MergeSection
    {
        private string name = string.Empty;
        private readonly List<string> lines = new List<string>();
        private readonly List<MergeRecord> added = new List<MergeRecord>();
        private readonly List<MergeRecord> changed = new List<MergeRecord>();
        private readonly List<MergeRecord> removed = new List<MergeRecord>();

        public string Name { get => name; set => name = value; }
        public List<string> Lines => lines;
        public List<MergeRecord> Added => added;
        public List<MergeRecord> Changed => changed;
        public List<MergeRecord> Removed => removed;
        public int EntryCount => added.Count + changed.Count + removed.Count;
    }

    private sealed class MergeRecord
    {
        private string key = string.Empty;
        private string value = string.Empty;
        private readonly List<string> comments = new List<string>();
        private string section = "0";

        public string Key { get => key; set => key = value; }
        public string Value { get => this.value; set => this.value = value; }
        public List<string> Comments => comments;
        public string Section { get => section; set => section = value; }
    }
}
