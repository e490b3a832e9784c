using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Base
{
/// <summary>
/// A paragraph of the address bung into lines
/// </summary>
public class Paragraph : IEnumerable<Sentence>
{

	public enum ParagraphType
	{
		Base    = 0,
		Address = 1
	}

	#region "Private Fields"

	protected internal List<Sentence> m_baseSentence;
	private int m_lastPopulatedLine;

	#endregion "Private Fields"

	#region "Constructor"
	/// <summary>
	/// Create a paragraph where the sentences are populated from the paragraph string
	/// </summary>
	/// <param name="paragraph">String containing the text of the paragraph</param>
	/// <param name="LineSplit">String containing split characters for lines</param>
	/// <param name="SecondaryLineSplit">Characters to split a line into words</param>
	/// <param name="split">Looking to split a word in a SentenceLine</param>
	/// <param name="keep">Characters to keep</param>
	/// <param name="attached">Hyphen and Apostrophe specialist characters</param>
	public Paragraph(string paragraph, string LineSplit, Set SecondaryLineSplit, Set split, Set keep, Set attached, Paragraph.ParagraphType paraTypes)
	{
		this.SetupSentences(paragraph, LineSplit, SecondaryLineSplit, split, keep, attached, paraTypes);
	}

	/// <summary>
	/// Leaves the sentence list null until SetupSentences is called.
	/// </summary>
	public Paragraph()
	{

	}
	#endregion "Constructor"

	protected internal void SetupSentences(string paragraph, string LineSplit, Set SecondaryLineSplit, Set split, Set keep, Set attached, Paragraph.ParagraphType paraTypes)
	{
		m_baseSentence = new List<Sentence>();
		int i = 0;
			//Array of possible Lines for a sentence, ie if a # character was in the string, then split into two lines
		string[] Lines = paragraph.Split(new string[] { LineSplit }, StringSplitOptions.None);
		string li = "";
		for (int outer = 0; outer < Lines.Length; outer++)
		{
			li = Lines[outer];
			// A line holding a secondary split character becomes one sentence per word; otherwise
			// the whole line is one sentence.
			bool b = SecondaryLineSplit & li;
			if (b)
			{
				List<WordMatch> words = Functions.StringSplit(li, SecondaryLineSplit, null, null).Select(w => new WordMatch(w.Value, DictionaryType.None)).ToList();
				foreach (WordMatch word in words)
				{
					Sentence s;
					// Address paragraphs build QsaAdr lines, every other type builds a plain
					// Sentence.
					if (paraTypes != ParagraphType.Address)
						s = new Sentence(word.Value,split, keep, attached);
					else
						s = new Address.Sentence(word.Value, split, keep, attached);
                	this.AddSentence(s);
				}
			}
			else
			{
				Sentence s;
				if (paraTypes != ParagraphType.Address)
					s = new Sentence(li, split, keep, attached);
				else
					s = new Address.Sentence(li, split, keep, attached);
                this.AddSentence(s);
			}
			i++;
		}
	}

	void AddSentence(Sentence a)
	{
		Sentence Before = null;
		if (this.m_baseSentence.Count > 0)
			Before = m_baseSentence[this.m_baseSentence.Count-1];
		a.previousSentence = Before;
		a.paragraph = this;

		// Empty SentenceLines are not added to the paragraph
		if (a.Value.Length <= 0)
			return;

		// Add the SentenceLine to the list
		this.m_baseSentence.Add(a);

		// Link the last SentenceLine to this one
		if (Before != null)
			Before.nextSentence = a;

		// If sentenceLine[i] has a populated value then this is the last populated line
		if (a.Value.Length > 0)
		{
			m_lastPopulatedLine = this.m_baseSentence.Count-1;
		}
	}

	/// <summary>
	/// Go and find the last line in the paragraph that has something in it
	/// </summary>
	internal void UpdateLastPopulatedIndex()
	{
		int a = this.m_baseSentence.Count;
		while (a > 0 && this.m_baseSentence[a-1].Value.Length == 0)
		{
			a--;
		}
		m_lastPopulatedLine = a-1;
	}

	public Sentence this[int i] {
		get {
			// Returns null for an empty or unset paragraph, but any other out-of-range index still
			// throws.
			if (Sentences == null || Sentences.Count <= 0)
				return null;

			return this.m_baseSentence[i];
		}
	}

	public Sentence LastPopulatedLine {
		get  {
			// Position defaults to 0 and is only moved by AddSentence or UpdateLastPopulatedIndex,
			// so it can point at the first line before any update.
			if (Sentences != null && Sentences.Count > 0 && LastPopulatedLinePosition >= 0)
				return this.m_baseSentence[LastPopulatedLinePosition];
			return null;
		}
	}

	public int LastPopulatedLinePosition {
		get  {
			return this.m_lastPopulatedLine;
		}
	}

	public List<Sentence> Sentences {
		get {
			return this.m_baseSentence;
		}
	}

	public List<Sentence> Lines {
		get {
			return this.m_baseSentence;
		}
	}

	/// <summary>
	/// The index of the last line that holds text.
	/// </summary>
	public int LineCount {
		get {
			return this.m_lastPopulatedLine;
		}
	}

	/// <summary>
	/// Hack in an iterator
	/// </summary>
	/// <returns></returns>
	public IEnumerator<Sentence> GetEnumerator()
	{
		// Enumeration follows nextSentence links from the first line rather than walking the list,
		// so it stays in step with AddSentence's chaining.
		Sentence current = this[0];
		while (current != null)
		{
			yield return current;
			current = current.nextSentence;
		}
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return this.GetEnumerator();
	}

	#region "ToString Emulation to return the related string value"

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder(100);
		// Every sentence gets ", " appended, then the last two characters are removed from the
		// end.
		foreach (Sentence sent in m_baseSentence)
			sb.Append(sent + ", ");

		// Remove trailing space
		if (sb.Length > 2)
			sb.Remove(sb.Length - 2, 2);

		return sb.ToString();
	}
	#endregion "ToString Emulation to return the related string value"
}
}
