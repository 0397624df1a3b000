using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace TORRIFEN.DAO.ProShop
{
	/// <summary>
	/// Splits an activity's markdown into its plain text pieces and its links. A link is written
	/// [label](type:data), for example [Bob](user:42) or [Spring Open](tourney:17).
	/// </summary>
	public class CountryClubActivityHelper
	{
		public class Link
		{
			public string type;

			public string label;

			public string data;
		}

		private static readonly Regex linkPattern = new Regex(@"\[([^\]]*)\]\(([^:)]*):([^)]*)\)");

		private readonly List<string> texts = new List<string>();

		private readonly List<Link> links = new List<Link>();

		public void ParseElements(string markdown)
		{
			texts.Clear();
			links.Clear();
			if (string.IsNullOrEmpty(markdown))
				return;
			int start = 0;
			foreach (Match match in linkPattern.Matches(markdown))
			{
				AddText(markdown.Substring(start, match.Index - start));
				links.Add(new Link { label = match.Groups[1].Value, type = match.Groups[2].Value, data = match.Groups[3].Value });
				start = match.Index + match.Length;
			}
			AddText(markdown.Substring(start));
		}

		private void AddText(string text)
		{
			text = text.Trim();
			if (text.Length > 0)
				texts.Add(text);
		}

		/// <summary>
		/// The plain text piece at the index, or empty.
		/// </summary>
		public string GetTextAtIndex(int index)
		{
			return index >= 0 && index < texts.Count ? texts[index] : string.Empty;
		}

		/// <summary>
		/// The label of the first link of the type, or empty.
		/// </summary>
		public string GetLabelForType(string type)
		{
			Link link = GetLinkForType(type);
			return link != null ? link.label : string.Empty;
		}

		/// <summary>
		/// The first link of the type, or null.
		/// </summary>
		public Link GetLinkForType(string type)
		{
			return links.Find(l => l.type == type);
		}
	}
}
