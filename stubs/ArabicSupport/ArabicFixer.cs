// Replacement for ArabicSupport's ArabicFixer, written from the game's calls: joins Arabic letters and lays them out for a left-to-right renderer.
using System.Text;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        // Forms per letter U+0621..U+064A (1: isolated only, 2: isolated/final, 4: isolated/final/initial/medial,
        // 0: none); each letter's forms follow the previous one's in Presentation Forms-B from U+FE80.
        const string FormCounts = "12222424244444222244444444" + "000000" + "4444444224";
        static readonly int[] Count = new int[42], Base = new int[42];

        static ArabicFixer()
        {
            int b = 0xFE80;
            for (int i = 0; i < 42; i++) { Count[i] = FormCounts[i] - '0'; Base[i] = b; b += Count[i]; }
        }

        static bool IsLetter(char c) { return c >= '\u0621' && c <= '\u064A'; }
        static bool IsHaraka(char c) { return c >= '\u064B' && c <= '\u0652'; }
        static int Forms(char c) { return c == '\u0640' ? 4 : IsLetter(c) ? Count[c - 0x621] : -1; }
        static bool IsRtl(char c) { return (c >= '\u0590' && c <= '\u08FF' && !char.IsDigit(c)) || (c >= '\uFB1D' && c <= '\uFEFC'); }
        static bool IsLtr(char c) { return char.IsDigit(c) || (char.IsLetter(c) && !IsRtl(c)); }

        public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
        {
            if (string.IsNullOrEmpty(str)) return str;
            bool arabic = false;
            foreach (char c in str) if (IsLetter(c)) { arabic = true; break; }
            if (!arabic) return str;
            string[] lines = str.Split('\n');
            for (int i = 0; i < lines.Length; i++) lines[i] = FixLine(lines[i], showTashkeel, useHinduNumbers);
            return string.Join("\n", lines);
        }

        // Digits become Arabic-Indic only in strings that hold Arabic letters; only lines with Arabic are shaped and reversed.
        static string FixLine(string line, bool showTashkeel, bool useHinduNumbers)
        {
            var sb = new StringBuilder();
            foreach (char c in line)
            {
                if (IsHaraka(c) && !showTashkeel) continue;
                sb.Append(useHinduNumbers && c >= '0' && c <= '9' ? (char)(c - '0' + 0x0660) : c);
            }
            string s = sb.ToString();
            bool arabic = false;
            foreach (char c in s) if (IsLetter(c)) { arabic = true; break; }
            if (!arabic) return s;
            return Reverse(Shape(s));
        }

        static int Neighbour(string s, int i, int step)
        {
            for (i += step; i >= 0 && i < s.Length; i += step) if (!IsHaraka(s[i])) return i;
            return -1;
        }

        static string Shape(string s)
        {
            var sb = new StringBuilder();
            var skip = new bool[s.Length];
            for (int i = 0; i < s.Length; i++)
            {
                if (skip[i]) continue;
                char c = s[i];
                int forms = Forms(c);
                if (forms <= 0 || c == '\u0640') { sb.Append(c); continue; }
                int p = Neighbour(s, i, -1), n = Neighbour(s, i, 1);
                bool prev = p >= 0 && Forms(s[p]) == 4;
                char next = n >= 0 ? s[n] : '\0';
                if (c == '\u0644' && (next == '\u0622' || next == '\u0623' || next == '\u0625' || next == '\u0627'))
                {
                    int lig = next == '\u0622' ? 0xFEF5 : next == '\u0623' ? 0xFEF7 : next == '\u0625' ? 0xFEF9 : 0xFEFB;
                    sb.Append((char)(lig + (prev ? 1 : 0)));
                    skip[n] = true;
                    continue;
                }
                bool joinNext = forms == 4 && n >= 0 && Forms(next) >= 2;
                if (forms == 1) prev = false;
                int form = prev && joinNext ? 3 : joinNext ? 2 : prev ? 1 : 0;
                sb.Append((char)(Base[c - 0x621] + form));
            }
            return sb.ToString();
        }

        // Right-to-left line for a left-to-right renderer: the whole line is reversed (mirroring brackets, harakat
        // kept after their letter), then each Latin/digit run is put back in its own order.
        static string Reverse(string s)
        {
            var r = new char[s.Length];
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[s.Length - 1 - i];
                int m = "()[]{}<>".IndexOf(c);
                r[i] = m >= 0 ? ")(][}{><"[m] : c;
            }
            for (int i = 0; i < r.Length; i++)
            {
                int j = i;
                while (j < r.Length && IsHaraka(r[j])) j++;
                if (j == i || j == r.Length) continue;
                char b = r[j];
                for (int k = j; k > i; k--) r[k] = r[k - 1];
                r[i] = b;
                i = j;
            }
            for (int i = 0; i < r.Length; i++)
            {
                if (!IsLtr(r[i])) continue;
                int end = i;
                for (int j = i; j < r.Length && !IsRtl(r[j]); j++) if (IsLtr(r[j])) end = j;
                for (int a = i, b = end; a < b; a++, b--) { char t = r[a]; r[a] = r[b]; r[b] = t; }
                for (int a = i; a <= end; a++) { int m = ")(][}{><".IndexOf(r[a]); if (m >= 0) r[a] = "()[]{}<>"[m]; }
                i = end;
            }
            return new string(r);
        }
    }
}
