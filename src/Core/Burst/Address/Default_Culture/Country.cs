/*
 * Serves as the fallback country with no specific culture: it never grants credentials, reads its
 * name from the string table, and its matching only stores the paragraph and fixes block start
 * lines without any database lookup.
 */
using SydaVan.Core.Burst.Base;
namespace SydaVan.Core.Burst.Address.Default_Culture;
public class Country : Address.Country
{
    public Country()
    {
        m_country = Countrys.Unknown;
    }
	#region overrides
	public override bool HasCredentials(int Level, Paragraph Paragrapgh)
	{
		return false;
	}
	public override string Name
	{
		get { return StringTable.Lookup(26000); }
	}
	public override void FindDBMatches(Paragraph address)
	{
        this.FindDBMatches(address, null, false);
    }
	public override void FindDBMatches(Paragraph address, string forcedRule)
	{
        this.FindDBMatches(address, forcedRule, false);
    }
	public override void FindDBMatches(Paragraph address, string forcedRule, bool assumeClean)
	{
        m_baseAddress = address;
        // The bottom block start is set to -1, and the top block starts at index 0, the
        // paragraph's first line.
        m_addressBottomStartLine = -1;
        m_addressTopBlockStartLine = 0;
    }
	public override string GetTopPattern(Paragraph address)
	{
        return "";
	}
	public override string GetBottomPattern(Paragraph address)
	{
		return "";
	}
	#endregion

}
