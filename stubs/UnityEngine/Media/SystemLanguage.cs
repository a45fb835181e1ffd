// Stand-in for UnityEngine.SystemLanguage (Unity engine): the members src/ uses, and English, the language Application reports.
namespace UnityEngine
{
	public enum SystemLanguage
	{
		Bulgarian,
		Czech,
		Dutch,
		English,
		French,
		German,
		Greek,
		Hungarian,
		Italian,
		Polish,
		Portuguese,
		Romanian,
		Russian,
		Serbian,
		Slovak,
		Slovenian,
		Spanish,
		Turkish,
		Ukrainian
	}
}
