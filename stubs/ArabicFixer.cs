// Stand-in for the ArabicSupport plugin, written here: Fix gives each Arabic letter its
// contextual presentation form (isolated, final, initial, medial; lam-alef ligatures), keeps or
// drops the diacritics (tashkeel), turns 0-9 into Arabic-Indic digits when asked, and puts each
// line that holds Arabic in visual order for a left-to-right renderer (runs of Latin letters and
// digits keep their own order).
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport
{
	public static class ArabicFixer
	{
		// Forms of U+0621..U+063A, then U+0641..U+064A, in the order of the presentation forms
		// from U+FE80: 1 isolated only, 2 isolated and final, 4 isolated, final, initial, medial.
		const string FormCounts = "12222424244444222244444444" + "4444444224";
		static Dictionary<char, int> isolated, counts;

		static void Init ()
		{
			isolated = new Dictionary<char, int> ();
			counts = new Dictionary<char, int> ();
			int form = 0xFE80;
			for (int i = 0; i < FormCounts.Length; i++) {
				char letter = (char)(i < 26 ? 0x621 + i : 0x641 + i - 26);
				isolated [letter] = form;
				counts [letter] = FormCounts [i] - '0';
				form += counts [letter];
			}
		}

		static bool IsMark (char c) { return (c >= '\u064B' && c <= '\u0652') || c == '\u0670'; }
		static bool IsArabic (char c) { return c >= '\u0600' && c <= '\u06FF'; }
		static bool JoinsNext (char c) { return c == '\u0640' || (counts.ContainsKey (c) && counts [c] == 4); }
		static bool JoinsPrevious (char c) { return c == '\u0640' || (counts.ContainsKey (c) && counts [c] > 1); }

		public static string Fix (string text, bool tashkeel, bool hinduNumbers)
		{
			if (isolated == null) {
				Init ();
			}
			string[] lines = text.Split ('\n');
			for (int i = 0; i < lines.Length; i++) {
				lines [i] = FixLine (lines [i], tashkeel, hinduNumbers);
			}
			return string.Join ("\n", lines);
		}

		static string FixLine (string line, bool tashkeel, bool hinduNumbers)
		{
			StringBuilder shaped = new StringBuilder ();
			char previous = ' ';
			for (int i = 0; i < line.Length; i++) {
				char c = line [i];
				if (IsMark (c)) {
					if (tashkeel) {
						shaped.Append (c);
					}
					continue;
				}
				if (hinduNumbers && c >= '0' && c <= '9') {
					c = (char)('\u0660' + c - '0');
				}
				int next = i + 1;
				while (next < line.Length && IsMark (line [next])) {
					next++;
				}
				char following = next < line.Length ? line [next] : ' ';
				bool joinBefore = JoinsNext (previous) && JoinsPrevious (c);
				int alef = "\u0622\u0623\u0625\u0627".IndexOf (following);
				if (c == '\u0644' && alef >= 0) {
					shaped.Append ((char)(0xFEF5 + alef * 2 + (joinBefore ? 1 : 0)));
					for (int m = i + 1; m < next; m++) {
						if (tashkeel) {
							shaped.Append (line [m]);
						}
					}
					i = next;
					previous = following;
					continue;
				}
				if (counts.ContainsKey (c)) {
					bool joinAfter = JoinsNext (c) && JoinsPrevious (following);
					int form = (joinBefore ? 1 : 0) + (joinAfter ? 2 : 0);
					shaped.Append ((char)(isolated [c] + form));
				} else {
					shaped.Append (c);
				}
				previous = c;
			}
			return Visual (shaped.ToString ());
		}

		// Reverses the line, keeping each run of Latin letters and digits in its own order.
		static string Visual (string line)
		{
			bool hasArabic = false;
			foreach (char c in line) {
				hasArabic |= IsArabic (c) || c >= '\uFB50';
			}
			if (!hasArabic) {
				return line;
			}
			List<string> runs = new List<string> ();
			for (int i = 0; i < line.Length;) {
				int end = i + 1;
				if (IsLeftToRight (line [i])) {
					while (end < line.Length && (IsLeftToRight (line [end]) || (line [end] == ' ' && end + 1 < line.Length && IsLeftToRight (line [end + 1])))) {
						end++;
					}
				}
				runs.Add (line.Substring (i, end - i));
				i = end;
			}
			runs.Reverse ();
			return string.Concat (runs);
		}

		static bool IsLeftToRight (char c)
		{
			return (c < '\u0590' && char.IsLetterOrDigit (c)) || (c >= '\u0660' && c <= '\u0669');
		}
	}
}
