/*
 * Gathers every Word from the loaded table, duplicates included, and hands the whole list to the
 * filter in one AddBadWords call. HasBadWord and Filter only forward to that filter.
 */
using System.Collections.Generic;
using UFramework;


public class CFG_MaskWord_Loader : ConfigLoaderT<CFG_MaskWord_ARRAY>
{
	public static readonly string resName = "CFG_MaskWord";
	private BadWordsFilterWithReplace m_data = new BadWordsFilterWithReplace();
	protected override void OnLoaded(CFG_MaskWord_ARRAY table)
	{
		List<string> words = new List<string>();
		for (int i = 0; i < table.Items.Count; i++)
		{
			words.Add(table.Items[i].Word);
		}
		m_data.AddBadWords(words);
	}

	public bool HasBadWord(string str)
	{
		return m_data.HasBadWord(str);
	}

	public string Filter(string str)
	{
		return m_data.Filter(str);
	}
}
