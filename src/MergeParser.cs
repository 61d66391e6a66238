/*
 * Declares parsing limits and the private shapes that hold parsed content. A section has a name,
 * raw lines, and three record lists for added, changed and removed entries. A record has a key, a
 * value, comments and a section label. These types are private, so only code inside MergeParser
 * can use them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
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

    public static string Filter => "Source files|" + string.Join(";", SupportedExtensions.Select(e => "*." + e));

    public static bool IsSupported(string path) => SupportedExtensions.Contains(Path.GetExtension(path).TrimStart('.'));

    public static string Read(string path) => File.ReadAllText(path, SourceEncoding);

    public static void Write(string path, string text) => File.WriteAllText(path, text, SourceEncoding);

    public static string Hash(string text) => BitConverter.ToString(SHA256.Create().ComputeHash(SourceEncoding.GetBytes(text)));

    public static string[] Lines(string text) => text.Length == 0 ? new string[0] : text.TrimEnd('\r', '\n').Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);

    public static string Check(string path, string text)
    {
        if (new FileInfo(path).Length > MaxFileSize) return $"File is larger than {MaxFileSize} bytes.";
        return Lines(text).Any(l => l.Length > MaxLineLength) ? $"A line is longer than {MaxLineLength} characters." : null;
    }

    public static void Merge(MergeItem item, List<string> texts)
    {
        var sections = new List<MergeSection>();
        Func<string, MergeSection> section = name =>
        {
            var found = sections.Find(s => s.Name == name);
            if (found == null) sections.Add(found = new MergeSection { Name = name });
            return found;
        };
        var merged = Parse(texts[0]);
        foreach (var record in merged) section(record.Section);
        var baseRecords = new List<MergeRecord>(merged);
        foreach (var text in texts.Skip(1))
        {
            var next = Parse(text);
            foreach (var record in next)
            {
                var old = merged.Find(m => m.Section == record.Section && m.Key == record.Key);
                if (old == null)
                {
                    merged.Add(record);
                    section(record.Section).Added.Add(record);
                }
                else if (old.Value != record.Value)
                {
                    old.Value = record.Value;
                    old.Comments.Clear();
                    old.Comments.AddRange(record.Comments);
                    if (!section(old.Section).Changed.Contains(old)) section(old.Section).Changed.Add(old);
                }
            }
            foreach (var old in baseRecords.Where(b => merged.Contains(b) && !next.Any(r => r.Section == b.Section && r.Key == b.Key)).ToList())
            {
                merged.Remove(old);
                section(old.Section).Changed.Remove(old);
                section(old.Section).Removed.Add(old);
            }
        }
        var html = new StringBuilder("<html><body><pre>");
        foreach (var s in sections)
        {
            if (s.Name != "0") Append(s, null, new[] { "[" + s.Name + "]" }, html);
            foreach (var record in merged.Where(r => r.Section == s.Name)) Append(s, s.Added.Contains(record) ? "lightgreen" : s.Changed.Contains(record) ? "khaki" : null, Format(record), html);
            foreach (var record in s.Removed) Append(null, "lightpink", Format(record), html);
        }
        item.Added = sections.Sum(s => s.Added.Count);
        item.Changed = sections.Sum(s => s.Changed.Count);
        item.Removed = sections.Sum(s => s.Removed.Count);
        item.Text = string.Concat(sections.SelectMany(s => s.Lines).Select(l => l + "\r\n"));
        item.Html = html.Append("</pre></body></html>").ToString();
    }

    private static IEnumerable<string> Format(MergeRecord record) => record.Comments.Concat(new[] { record.Value == null ? record.Key : record.Key + "=" + record.Value });

    // Adds the lines to the section's text (none for a removed record) and to the preview HTML.
    private static void Append(MergeSection target, string colour, IEnumerable<string> lines, StringBuilder html)
    {
        foreach (var line in lines)
        {
            target?.Lines.Add(line);
            var encoded = WebUtility.HtmlEncode(line);
            html.AppendLine(colour == null ? encoded : $"<span style=\"background-color:{colour}\">{encoded}</span>");
        }
    }

    private static List<MergeRecord> Parse(string text)
    {
        var records = new List<MergeRecord>();
        var comments = new List<string>();
        string section = "0";
        foreach (var line in Lines(text))
        {
            string trimmed = line.Trim();
            if (trimmed.Length == 0) continue;
            if (trimmed.StartsWith("//") || trimmed.StartsWith(";")) comments.Add(line);
            else if (trimmed.StartsWith("[") && trimmed.EndsWith("]")) section = trimmed.Substring(1, trimmed.Length - 2);
            else
            {
                int split = trimmed.IndexOf('=');
                var record = new MergeRecord { Section = section, Key = split < 0 ? trimmed : trimmed.Substring(0, split), Value = split < 0 ? null : trimmed.Substring(split + 1) };
                record.Comments.AddRange(comments);
                comments.Clear();
                records.Add(record);
            }
        }
        return records;
    }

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
